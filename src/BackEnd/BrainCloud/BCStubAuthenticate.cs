/*
 * Sets up anonymous authentication with the stored anonymous id, but Execute only logs that id and
 * then reports a failure with status 403 and reason code -1, with no server call.
 */
using UnityEngine;
namespace IxroMex.BackEnd.BrainCloud
{
    public class BCStubAuthenticate : BCApiBase
    {
        public BCStubAuthenticate() : base("BCStubAuthenticate")
        {
            network = PlayerProfile.SocialNetwork.Anonymous;
            externalId = BrainCloudWrapper.GetInstance().GetStoredAnonymousId();
        }

        public override void Execute()
        {
            Debug.Log("Authenticate BC with Anonymous Id: " + externalId);
            OnApiFailure(403, -1, "BCStubAuthenticate", null);
        }
    }
}
