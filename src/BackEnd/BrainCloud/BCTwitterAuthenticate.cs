/*
 * Logs the player into brainCloud with Twitter: Execute runs a TwitterAction that keeps any
 * existing Twitter session, then passes the returned user id, token and secret to the wrapper's
 * Twitter authentication. Twitter-side errors go to OnFailure with code -1.
 */
using UnityEngine;
using IxroMex.BackEnd;

namespace IxroMex.BackEnd.BrainCloud
{
	public class BCTwitterAuthenticate : BCApiBase
	{	
		public BCTwitterAuthenticate() : base("AuthenticateTwitter")
		{
			network = PlayerProfile.SocialNetwork.Twitter;
		}

		public override void Execute()
		{
			Debug.Log("Login BrainCloud with Twitter...");
			new TwitterAction(false, delegate(string userId, string authToken, string authSecret) 
			{
				externalId = userId;
				BrainCloudWrapper.GetInstance().AuthenticateTwitter(userId, authToken, authSecret, true, OnApiSuccess, OnApiFailure);
		
			}, delegate(string error) {
				OnFailure(-1, error);
			});
		}
	}
}
