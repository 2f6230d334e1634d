/*
 * Links a Game Center identity to the current player through the BCScriptRunner request named
 * SocialConnect. Game Center yields only a user id, so authenticationToken is sent as an empty
 * string alongside authenticationType, autoMerge and externalId. Errors end in the failure
 * callback with code -1 and no request.
 */
using UnityEngine;
using UnityEngine.Events;

namespace IxroMex.BackEnd.BrainCloud
{
    public class BCGameCenterConnect : BCScriptRunner
    {
        public BCGameCenterConnect() : base("SocialConnect")
        {
            network = PlayerProfile.SocialNetwork.GameCenter;
            AddParam("authenticationType", network.ToString());
            AddParam("autoMerge", true);
        }

        public override void Execute()
        {
            Debug.Log("Connecting Twitter With GameCenter...");
            new GameCenterAction(
                (string userId) => {
                    externalId = userId;
                    AddParam("externalId", externalId);
                    AddParam("authenticationToken", string.Empty);
                    base.Execute();
                },
                (string error) => {
                    OnFailure(-1, error);
                }
            );
        }
    }
}
