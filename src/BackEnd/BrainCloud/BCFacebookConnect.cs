/*
 * Links a Facebook identity to the current player through the BCScriptRunner request named
 * SocialConnect. The constructor adds the fixed parameters authenticationType and autoMerge.
 * Execute obtains the Facebook user id and token, adds them as externalId and authenticationToken,
 * and then runs the base request.
 */
using UnityEngine;
using UnityEngine.Events;

namespace IxroMex.BackEnd.BrainCloud
{
    public class BCFacebookConnect : BCScriptRunner
    {
        public BCFacebookConnect() : base("SocialConnect")
        {
            network = PlayerProfile.SocialNetwork.Facebook;
            AddParam("authenticationType", network.ToString());
            AddParam("autoMerge", true);
        }

        public override void Execute()
        {
            Debug.Log("Connecting Facebook With BrainCloud...");
            new FacebookAction(
                (string userId, string authToken) =>
                {
                    externalId = userId;
                    AddParam("externalId", externalId);
                    AddParam("authenticationToken", authToken);
                    // Runs only after both identity parameters have been added, so the request
                    // carries them.
                    base.Execute();
                },
                (string error) =>
                {
                    OnFailure(-1, error);
                }
            );
        }
    }
}
