/*
 * Links a Twitter identity to the current profile through the "SocialConnect" cloud script. The
 * constructor sets authenticationType and autoMerge; Execute runs a TwitterAction with a forced
 * logout, then adds the user id and credentials and runs the script.
 */
using BrainCloud;
using UnityEngine;
using IxroMex.BackEnd;

namespace IxroMex.BackEnd.BrainCloud
{
	public class BCTwitterConnect : BCScriptRunner
	{
		public BCTwitterConnect() : base("SocialConnect")
		{
			network = PlayerProfile.SocialNetwork.Twitter;

			AddParam("authenticationType", network.ToString());
			AddParam("autoMerge", true);
		}

		public override void Execute()
		{
			Debug.Log("Connecting Twitter With BrainCloud...");
			new TwitterAction(true, delegate(string userId, string authToken, string authSecret) {
				externalId = userId;
				AddParam("externalId", externalId);
				// Token and secret travel as one string, e.g. token "abc" and secret "xyz" give
				// "abc:xyz".
				AddParam("authenticationToken", string.Format("{0}:{1}", authToken, authSecret));
				base.Execute();

			}, delegate(string error) {
				OnFailure(-1, error);
			});
		}
	}
}
