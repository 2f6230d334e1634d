/*
 * Signs the player in to brainCloud with a Facebook identity. Execute first runs a FacebookAction.
 * When it yields a user id and token, the id is stored as externalId and brainCloud authentication
 * starts. Otherwise the error goes to the failure callback with code -1 and no request is sent.
 */
using UnityEngine;
using UnityEngine.Events;
using BrainCloud;

namespace IxroMex.BackEnd.BrainCloud
{
    public class BCFacebookAuthenticate : BCApiBase
    {
        public BCFacebookAuthenticate() : base("AuthenticateFacebook")
        {
            network = PlayerProfile.SocialNetwork.Facebook;
        }

        public override void Execute()
        {
            Debug.Log("Login BrainCloud with Facebook...");
            new FacebookAction(
                (string userId, string authToken) =>
                {
                    externalId = userId;
                    BrainCloudWrapper.GetInstance().AuthenticateFacebook(userId, authToken,
                        true, OnApiSuccess, OnApiFailure);
                },
                (string error) => {
                    OnFailure(-1, error);
                }
            );
        }
    }
}
