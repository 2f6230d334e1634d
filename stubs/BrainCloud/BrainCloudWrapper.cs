// Stand-in for the brainCloud client's BrainCloudWrapper: authentication, the stored anonymous id, and the
// per-frame update that delivers the server's answers.
using BrainCloud;
using UnityEngine;

public class BrainCloudWrapper : MonoBehaviour
{
    private const string AnonymousIdKey = "brainCloud.anonymousId";

    private static BrainCloudWrapper instance;

    public static BrainCloudClient Client
    {
        get { return BrainCloudClient.Instance; }
    }

    /// <summary>The wrapper, made on a kept GameObject when there is none.</summary>
    public static BrainCloudWrapper GetInstance()
    {
        if (instance == null)
        {
            var go = new GameObject("BrainCloudWrapper");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<BrainCloudWrapper>();
        }
        return instance;
    }

    public string GetStoredAnonymousId()
    {
        return PlayerPrefs.GetString(AnonymousIdKey);
    }

    /// <summary>Makes and stores an anonymous id first when none is stored.</summary>
    public void AuthenticateAnonymous(SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
    {
        string anonymousId = GetStoredAnonymousId();
        if (anonymousId == "")
        {
            anonymousId = BrainCloudServer.NewId("anonymous");
            PlayerPrefs.SetString(AnonymousIdKey, anonymousId);
        }
        BrainCloudServer.Authenticate("AuthenticateAnonymous", "Anonymous:" + anonymousId, success, failure, cbObject,
            "anonymousId", anonymousId);
    }

    /// <summary>
    /// Unlike brainCloud, which checks the token and fails for an unknown user when forceCreate is
    /// false, this stub checks neither: any id signs in, and a new id gets a new player.
    /// </summary>
    public void AuthenticateFacebook(string fbUserId, string fbAuthToken, bool forceCreate, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
    {
        BrainCloudServer.Authenticate("AuthenticateFacebook", "Facebook:" + fbUserId, success, failure, cbObject,
            "fbUserId", fbUserId, "fbAuthToken", fbAuthToken, "forceCreate", forceCreate);
    }

    public void AuthenticateTwitter(string userId, string token, string secret, bool forceCreate, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
    {
        BrainCloudServer.Authenticate("AuthenticateTwitter", "Twitter:" + userId, success, failure, cbObject,
            "userId", userId, "token", token, "secret", secret, "forceCreate", forceCreate);
    }

    public void AuthenticateGameCenter(string gameCenterId, bool forceCreate, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
    {
        BrainCloudServer.Authenticate("AuthenticateGameCenter", "GameCenter:" + gameCenterId, success, failure, cbObject,
            "gameCenterId", gameCenterId, "forceCreate", forceCreate);
    }

    private void Update()
    {
        BrainCloudServer.Deliver();
    }
}
