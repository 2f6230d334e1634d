/*
 * Signs the player in to brainCloud anonymously. The constructor records the network and the
 * stored anonymous id, and Execute sends the result to the base class callbacks.
 */
using BrainCloud;
using UnityEngine;

namespace IxroMex.BackEnd.BrainCloud
{
    public class BCAnonymousAuthenticate : BCApiBase
    {
        public BCAnonymousAuthenticate() : base("AuthenticateAnonymous")
        {
            network = PlayerProfile.SocialNetwork.Anonymous;
            externalId = BrainCloudWrapper.GetInstance().GetStoredAnonymousId();
        }

        public override void Execute()
        {
            Debug.Log("Login BrainCloud as Anonymous ID: " + externalId);
            BrainCloudWrapper.GetInstance().AuthenticateAnonymous(OnApiSuccess, OnApiFailure);
        }
    }
}
