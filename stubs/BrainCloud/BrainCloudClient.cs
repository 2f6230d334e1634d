// Stand-in for the brainCloud client and its services: each call goes to BrainCloudServer.
using BrainCloud.Common;

namespace BrainCloud
{
    public class BrainCloudClient
    {
        public static BrainCloudClient Instance { get; } = new BrainCloudClient();

        public BrainCloudScript ScriptService { get; } = new BrainCloudScript();
        public BrainCloudFriend FriendService { get; } = new BrainCloudFriend();
        public BrainCloudEntity EntityService { get; } = new BrainCloudEntity();
        public BrainCloudIdentity IdentityService { get; } = new BrainCloudIdentity();
        public BrainCloudGamification GamificationService { get; } = new BrainCloudGamification();
        public BrainCloudPushNotification PushNotificationService { get; } = new BrainCloudPushNotification();
    }

    public class BrainCloudScript
    {
        public void RunScript(string scriptName, string jsonScriptData, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            // Unlike brainCloud, which runs the named cloud script, no script runs here: the
            // answer comes from responses queued under the script name, else a success with an
            // empty scriptReturn.
            BrainCloudServer.Call("RunScript", success, failure, cbObject, "scriptName", scriptName, "jsonScriptData", jsonScriptData);
        }
    }

    /// <summary>
    /// Unlike brainCloud, these calls neither change nor search any friends: each is only recorded
    /// and gets a queued response or an empty success.
    /// </summary>
    public class BrainCloudFriend
    {
        public void AddFriends(string[] profileIds, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            BrainCloudServer.Call("AddFriends", success, failure, cbObject, "profileIds", profileIds);
        }

        public void RemoveFriends(string[] profileIds, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            BrainCloudServer.Call("RemoveFriends", success, failure, cbObject, "profileIds", profileIds);
        }

        public void FindUsersBySubstrName(string searchText, int maxResults, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            BrainCloudServer.Call("FindUsersBySubstrName", success, failure, cbObject, "searchText", searchText, "maxResults", maxResults);
        }
    }

    public class BrainCloudEntity
    {
        public void DeleteEntity(string entityId, int version, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            BrainCloudServer.Call("DeleteEntity", success, failure, cbObject, "entityId", entityId, "version", version);
        }
    }

    public class BrainCloudIdentity
    {
        public void DetachGameCenterIdentity(string gameCenterId, bool continueAnon, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            BrainCloudServer.Call("DetachGameCenterIdentity", success, failure, cbObject, "gameCenterId", gameCenterId, "continueAnon", continueAnon);
        }
    }

    public class BrainCloudGamification
    {
        public void ReadAllGamification(bool includeMetaData, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            BrainCloudServer.Call("ReadAllGamification", success, failure, cbObject, "includeMetaData", includeMetaData);
        }

        public void ReadCompletedMilestones(bool includeMetaData, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            BrainCloudServer.Call("ReadCompletedMilestones", success, failure, cbObject, "includeMetaData", includeMetaData);
        }
    }

    public class BrainCloudPushNotification
    {
        public void RegisterPushNotificationDeviceToken(Platform platform, string token, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            BrainCloudServer.Call("RegisterPushNotificationDeviceToken", success, failure, cbObject, "platform", platform, "token", token);
        }
    }
}
