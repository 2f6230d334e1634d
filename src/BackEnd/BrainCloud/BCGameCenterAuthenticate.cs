/*
 * Signs the player in to brainCloud with a Game Center identity. Execute runs a GameCenterAction,
 * stores the returned user id as externalId and authenticates with it. If Game Center reports an
 * error, it goes to the failure callback with code -1.
 */
using UnityEngine;
using UnityEngine.Events;
using BrainCloud;

namespace IxroMex.BackEnd.BrainCloud
{
    public class BCGameCenterAuthenticate : BCApiBase
    {
        public BCGameCenterAuthenticate() : base("AuthenticateGameCenter")
        {
            network = PlayerProfile.SocialNetwork.GameCenter;
        }

        public override void Execute()
        {
            Debug.Log("Login BrainCloud with GameCenter...");
            new GameCenterAction(
                (string userId) => {
                    externalId = userId;
                    BrainCloudWrapper.GetInstance().AuthenticateGameCenter(userId,
                        true, OnApiSuccess, OnApiFailure);
                },
                (string error) => {
                    OnFailure(-1, error);
                }
            );
        }
    }
}
