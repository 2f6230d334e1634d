/*
 * Runs the player's social features. Friends and item-request messages live in PlayerFriends and
 * PlayerMessages, and BrainCloud script, entity and friend actions keep them in sync with the
 * server. Posts, invites and app requests go out through Facebook and Twitter, with a native share
 * sheet as the fallback. Load creates fresh friend and message objects, and LoadData then fetches
 * both lists in one script call before raising onFriendList and onMessageList. Friend additions
 * and removals queued meanwhile are sent when the shop scene unloads. A successful share may grant
 * a timed random bonus, which then replaces the usual success toast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using LitJson;
using Gamelogic.Extensions.Algorithms;
using Facebook.Unity;
using AssetPackage;
using IxroMex.Config;
using IxroMex.BackEnd;
using IxroMex.BackEnd.BrainCloud;
using IxroMex.Utils;
using PaperPlaneTools;

namespace IxroMex.Graphics
{
  public class SocialManager : MonoBehaviour
  {
    /// <summary>
    /// HashTagsStr holds these same tags joined by spaces and is what ReplaceShareText inserts, so
    /// the two must be edited together.
    /// </summary>
    public static string[] HashTags = { "#WIMD", "#FidgetSpinner" };
    public static string HashTagsStr = "#WIMD #FidgetSpinner";

    public const string AndroidAppBundleID = "YOUR_ANDROID_BUNDLE_ID";
    public const string iOSAppID = "YOUR_IOS_APP_ID";
    public const string AppLandingPageUrl = "https://app.example/landing";
    public const string AppLogoUrl = "https://app.example/logo.png";
    public const string AppPrevieImageUrl = "https://app.example/preview.png";

    /// <summary>
    /// RequestItem compares this against playerMessages.Count. For example, with 3 messages already
    /// held, a fourth request returns an error string and makes no network call.
    /// </summary>
    public const int MaxRequestsPerPlayer = 3;

    /// <summary>
    /// Recomputed on every read, with RateBox choosing the store link from the iOS id or the
    /// Android bundle id.
    /// </summary>
    public static string AppStoreUrl
    {
      get { return PaperPlaneTools.RateBox.GetStoreUrl(iOSAppID, AndroidAppBundleID); }
    }

    public RateBoxPrefabScript rateBoxScript;
    public ShareTemplate inviteFriendsTemplate;

    [Header("Bonus Settings")]
    public BonusGenerator socialShareBonusSetting;
    /// <summary>
    /// Minimum gap, in minutes, that RandomSocialBonus requires between two granted bonuses.
    /// </summary>
    public float minutesBetweenSocialShareBonus = 5;

    // events
    public UnityEvent onFriendList = new UnityEvent();
    public UnityEvent onMessageList = new UnityEvent();

    // data
    public PlayerFriends playerFriends;
    public PlayerMessages playerMessages;

    // private properties
    private bool dataLoaded;

    [Serializable]
    public sealed class ShareTemplate
    {
      public string title;
      [Multiline]
      public string content;
    }

    /// <summary>
    /// Swaps placeholders for real values. For example, "Get APP_NAME HASH_TAGS" becomes the
    /// product name followed by "#WIMD #FidgetSpinner". The matching is case sensitive, so
    /// "app_name" is left as is.
    /// </summary>
    public static string ReplaceShareText(string text)
    {
      return text.Replace("APP_NAME", Application.productName).
                  Replace("APP_URL", AppStoreUrl).
                  Replace("HASH_TAGS", HashTagsStr);
    }

    private void Start()
    {
      SceneManager.sceneUnloaded += OnSceneUnloaded;
    }

    /// <summary>
    /// Queued friend changes are flushed only when the shop scene unloads. Adds and removals go as
    /// two separate requests, each settled by its own success and failure handlers.
    /// </summary>
    private void OnSceneUnloaded(Scene scene)
    {
      // Only run when leaving the shop
      if (scene.name != "ShopScene")
      {
        return;
      }

      // Check for pending FB friends
      if (playerFriends.PendingCount > 0)
      {
        Debug.Log("SocialManager - Add pending friends");
        // The first argument is true for adding friends here and false for removing them further
        // down.
        var action = new BCFriendRequest(true, playerFriends.PendingFriendIds)
                    .SetSuccessCallback(OnFriendsAdded)
                    .SetFailureCallback(OnFriendsAddError);
        BrainCloudManager.RunAuthenticatedAction(action);
      }

      // Check for friends pending removal
      if (playerFriends.RemovingCount > 0)
      {
        Debug.Log("SocialManager - Remove pending friends");
        var action = new BCFriendRequest(false, playerFriends.RemovingFriendIds)
                    .SetSuccessCallback(OnFriendsRemoved)
                    .SetFailureCallback(OnFriendsRemoveError);
        BrainCloudManager.RunAuthenticatedAction(action);
      }
    }

    // Friends & Messages
    public void Load()
    {
      // Pushes the store ids into the rate box before the friend and message data are read.
      rateBoxScript.appStoreAppId = iOSAppID;
      rateBoxScript.playMarketAppBundleId = AndroidAppBundleID;

      // Load friends data
      playerFriends = new PlayerFriends();
      // Load replaces both containers with new instances, so earlier listeners reading the old
      // objects won't see later updates.
      playerFriends.Load();
      Debug.Log("SocialManager Current friends: " + playerFriends.Count);

      // Load messages data
      playerMessages = new PlayerMessages();
      playerMessages.Load();
      Debug.Log("SocialManager Current messages: " + playerMessages.Count);
    }

    // Load friends and messages from BrainCloud, return true if its good to refreh
    public bool LoadData(bool forceReload = false)
    {
      // PlayerProfile
      var profile = GameManager.instance.playerManager.playerProfile;

      // Prevent re-acquiring of data when PlayerProfile not fully loaded.
      if (profile.ConnectedNetwork == PlayerProfile.SocialNetwork.Anonymous)
      {
        Debug.Log("No Friend Data for Anonymous mode");
        return false;
      }

      // Load everything in one script
      if (forceReload || !dataLoaded)
      {
        // The profile's network enum is sent by name as the script's network parameter.
        BCApiBase action = new BCScriptRunner("LoadSocialData")
                    .AddParam("network", profile.ConnectedNetwork.ToString())
                    .SetSuccessCallback(OnDataLoaded)
                    .SetFailureCallback(OnDataLoadError);

        BrainCloudManager.RunAuthenticatedAction(action);
      }
      else
      {
        onFriendList.Invoke();
        onMessageList.Invoke();
      }

      return true;
    }

    /// <summary>
    /// Makes the next LoadData call fetch from the server again, even without forceReload.
    /// </summary>
    public void Invalidate()
    {
      dataLoaded = false;
    }

    // Request for item from friends
    public void RequestItem(string item, int quantity, UnityAction<string> callback)
    {
      Debug.Log("SocialManager: RequestItem " + item + " x" + quantity);

      // Checked locally, so at the limit no request reaches the server.
      if (playerMessages.Count >= MaxRequestsPerPlayer)
      {
        callback.Invoke("You can only send up to " + MaxRequestsPerPlayer + " requests");
        return;
      }

      // Across RequestItem, SendItem and DeleteItemRequest, the callback gets null on success and
      // user-facing error text on failure.
      BCApiBase action = new BCScriptRunner("RequestItem")
                  .AddParam("item", item)
                  .AddParam("quantity", quantity)
                  .SetSuccessCallback((JsonData data) =>
                  {
                    PlayerMessage message = PlayerMessage.ParseJson(data);
                    // Item type and quantity are taken from the request arguments, not the parsed
                    // response.
                    message.itemType = item;
                    message.itemQuantity = quantity;
                    // The new message is stored before the callback and onMessageList run, so
                    // listeners already see it.
                    playerMessages.AddMessage(message, true);
                    callback.Invoke(null);
                    onMessageList.Invoke();
                  })
                  .SetFailureCallback((int code, string error) =>
                  {
                    callback.Invoke("Network Error. Please try again later.");
                  });

      BrainCloudManager.RunAuthenticatedAction(action);
    }

    // Send item to friend
    public void SendItem(PlayerMessage requestMessage, UnityAction<string> callback)
    {
      Debug.Log("SocialManager: SendItem " + requestMessage.entityId);
      // The request is removed locally only after the server confirms the send. A failed send
      // leaves it in the list.
      BCApiBase action = new BCScriptRunner("SendItem")
                  .AddParam("requestId", requestMessage.entityId)
                  .AddParam("friendId", requestMessage.recipient.id)
                  .SetSuccessCallback((JsonData data) =>
                  {
                    // Remove the message and send item
                    playerMessages.Remove(requestMessage, false);
                    callback.Invoke(null);
                    onMessageList.Invoke();
                  })
                  .SetFailureCallback((int code, string error) =>
                  {
                    callback.Invoke("Network Error. Please try again later.");
                  });

      BrainCloudManager.RunAuthenticatedAction(action);
    }

    // Delete an item request
    public void DeleteItemRequest(string entityId, UnityAction<string> callback)
    {
      // A message missing from the local list is reported as already removed, with no delete sent.
      PlayerMessage message = playerMessages.GetMessage(entityId);
      if (message == null)
      {
        callback.Invoke("Request has been removed.");
        return;
      }

      // Remove the entity that was requesting
      BCApiBase action = new BCEntityDelete(entityId)
                  .SetSuccessCallback((JsonData response) =>
                  {
                    // Remove the message
                    playerMessages.Remove(message, true);
                    callback.Invoke(null);
                    onMessageList.Invoke();
                  })
                  .SetFailureCallback((int code, string error) =>
                  {
                    callback.Invoke("Network Error. Please try again later.");
                  });

      BrainCloudManager.RunAuthenticatedAction(action);
    }

    // Share a status on Facebook
    public void FacebookShare(string text, Texture2D image)
    {
      PopupManager.ToastMessage("Opening Facebook...", "Mail");
      SPShareUtility.FacebookShare(text, image);
    }

    /// <summary>
    /// When Facebook is both connected and initialized, this posts a feed share and waits for
    /// OnFacebookPost. Otherwise it opens a native share holding one text.
    /// </summary>
    public void FacebookShare(String title, String message, String pictureUrl)
    {
      PlayerProfile.SocialNetwork network = GameManager.instance.playerManager.playerProfile.ConnectedNetwork;

      if (network == PlayerProfile.SocialNetwork.Facebook && SPFacebook.Instance.IsInited)
      {
        PopupManager.ToastMessage("Posting on Facebook...", "Facebook");
        SPFacebook.OnPostingCompleteAction += OnFacebookPost;
        SPFacebook.Instance.FeedShare(String.Empty, AppLandingPageUrl, Application.productName,
                                      ReplaceShareText(title), ReplaceShareText(message), pictureUrl, String.Empty, String.Empty, String.Empty);
      }
      else
      {
        PopupManager.ToastMessage("Opening Facebook...", "Mail");
        // The placeholders are out of order on purpose, giving title, message, landing URL, then
        // picture URL.
        SPShareUtility.FacebookShare(String.Format("{0}\n{1}\n{3}\n{2}", ReplaceShareText(title), ReplaceShareText(message), pictureUrl, AppLandingPageUrl));
      }

    }

    public void SendAppInvite()
    {
      Debug.Log("SocialManager - Sending App Invite");

      // The handler is attached just before the invite is sent and detached again in
      // OnAppInviteSent.
      new FacebookNonAuthAction(() =>
      {
        SPFacebook.OnAppInviteSent += OnAppInviteSent;
        SPFacebook.Instance.SendAppInvite(AppStoreUrl, AppPrevieImageUrl);
      },
                                () =>
                                {
                                  PopupManager.ServiceErrorPoup("Facebook service");
                                });
    }

    public void InviteFriends()
    {
      Debug.Log("SocialManager - Inviting Friends");

      // The request title and body come from inviteFriendsTemplate after placeholder replacement.
      new FacebookAction((string userId, string authToken) =>
      {
        SPFacebook.OnAppRequestCompleteAction += OnAppRequestCompleteAction;
        SPFacebook.Instance.SendInvite(ReplaceShareText(inviteFriendsTemplate.title),
                                       ReplaceShareText(inviteFriendsTemplate.content), String.Empty, null);
      },
                         (string error) =>
                         {
                           PopupManager.ErrorPoup("Invite Friends", "Facebook service", "Dismiss", null);
                         });
    }

    /// <summary>
    /// A direct post, answered by OnTwitterPosted, only happens when the profile's network is
    /// Twitter. Otherwise the native Twitter share opens.
    /// </summary>
    public void TwitterShare(string text, Texture2D image)
    {
      PlayerProfile.SocialNetwork network = GameManager.instance.playerManager.playerProfile.ConnectedNetwork;

      if (network == PlayerProfile.SocialNetwork.Twitter)
      {
        PopupManager.ToastMessage("Posting a Tweet...", "Twitter");
        SPTwitter.Instance.OnPostingCompleteAction += OnTwitterPosted;
        SPTwitter.Instance.Post(text, image);
      }
      else
      {
        PopupManager.ToastMessage("Starting Twitter...", "Mail");
        SPShareUtility.TwitterShare(text, image);
      }
    }

    public void TweetShare(String title, String message, String pictureUrl)
    {
      // The tweet is the title, the message and the picture URL, each on its own line.
      var post = String.Format("{0}\n{1}\n{2}", ReplaceShareText(title), ReplaceShareText(message), pictureUrl);
      PlayerProfile.SocialNetwork network = GameManager.instance.playerManager.playerProfile.ConnectedNetwork;
      if (network == PlayerProfile.SocialNetwork.Twitter)
      {
        var manager = GameManager.instance.socialManager;
        PopupManager.ToastMessage("Posting a Tweet...", "Twitter");
        // Subscribes the handler of the GameManager's socialManager instance rather than this
        // component's own.
        SPTwitter.Instance.OnPostingCompleteAction += manager.OnTwitterPosted;
        SPTwitter.Instance.Post(post);
      }
      else
      {
        PopupManager.ToastMessage("Starting Twitter...", "Mail");
        SPShareUtility.TwitterShare(post);
      }
    }

    public void SendAppTweet(Texture2D appCard)
    {
      Debug.Log("SocialManager - Send App Tweet");
      // Builds the template content, a newline, the title, a space, and then the store URL.
      TwitterShare(ReplaceShareText(inviteFriendsTemplate.content) + "\n" + ReplaceShareText(inviteFriendsTemplate.title) + " " + AppStoreUrl, appCard);
    }

    /// <summary>
    /// Routes by connected network. Any other network uses a generic media share with the status as
    /// both text arguments.
    /// </summary>
    public void SocialShare(string status, Texture2D texture)
    {
      PlayerProfile.SocialNetwork network = GameManager.instance.playerManager.playerProfile.ConnectedNetwork;

      switch (network)
      {
        case PlayerProfile.SocialNetwork.Facebook: FacebookShare(status, texture); break;
        case PlayerProfile.SocialNetwork.Twitter: TwitterShare(status, texture); break;
        default:
          {
            PopupManager.ToastMessage("Start sharing...", "Mail");
            SPShareUtility.ShareMedia(status, status, texture);
            break;
          }
      }
    }

    // FACEBOOK CALLBACKS

    void OnFacebookPost(FB_PostResult res)
    {
      // Each handler detaches itself first, so one subscription answers one post. Handlers
      // attached on every share would otherwise stack.
      SPFacebook.OnPostingCompleteAction -= OnFacebookPost;
      if (res.IsSucceeded)
      {
        Debug.Log("SocialManager - Facebook Posted ID " + res.PostId);
        // The toast only shows when no bonus was granted.
        if (!RandomSocialBonus())
        {
          PopupManager.ToastMessage("Facebook Post Success", "Facebook");
        }
      }
      else
      {
        Debug.Log("SocialManager - Facebook Post Error " + res.Error);
        PopupManager.ToastMessage("Facebook Post Error", "Skull");
      }
    }

    void OnAppRequestCompleteAction(FB_AppRequestResult result)
    {
      SPFacebook.OnAppRequestCompleteAction -= OnAppRequestCompleteAction;
      if (result.IsSucceeded)
      {
        Debug.Log("SocialManager: App Request success: " + result.RawData);
        if (!RandomSocialBonus())
        {
          PopupManager.ToastMessage("Facebook Post Success", "Facebook");
        }
      }
      else
      {
        Debug.LogWarning("SocialManager: App Request error: " + result.Error);
        PopupManager.ToastMessage("Facebook Post Error", "Skull");
      }
    }

    void OnAppInviteSent(FB_AppInviteResult result)
    {
      SPFacebook.OnAppInviteSent -= OnAppInviteSent;
      if (result.IsSucceeded)
      {
        Debug.Log("SocialManager: App Invite success: " + result.RawData);
        if (!RandomSocialBonus())
        {
          PopupManager.ToastMessage("Facebook Post Success", "Facebook");
        }
      }
      else
      {
        Debug.LogWarning("SocialManager: App Invite error: " + result.Error);
        PopupManager.ToastMessage("Facebook Post Error", "Skull");
      }
    }

    // TWITTER CALLBACKS

    void OnTwitterPosted(TWResult result)
    {
      SPTwitter.Instance.OnPostingCompleteAction -= OnTwitterPosted;
      if (result.IsSucceeded)
      {
        Debug.Log("SocialManager: Twitter Post success");
        if (!RandomSocialBonus())
        {
          PopupManager.ToastMessage("Tweet Success", "Twitter");
        }
      }
      else
      {
        Debug.LogWarning("SocialManager: Twitter Post error: " + result.data);
        PopupManager.ToastMessage("Tweet was not posted. Please try again", "Skull");
      }
    }

    // SUCCESS HANDLERS

    private void OnDataLoaded(JsonData response)
    {
      // Save states
      dataLoaded = true;

      // Read the friends list
      playerFriends.LoadFromJson(response["friends"]);
      onFriendList.Invoke();

      // Read the messages
      playerMessages.LoadFromJson(response);
      onMessageList.Invoke();
    }

    private void OnDataLoadError(int code, string error)
    {
      Debug.Log("SocialManager: Error loading friends/messages: " + error);
    }
    private void OnFriendsAdded(JsonData response)
    {
      Debug.Log("SocialManager: Adding friends success");
      // Pending additions are accepted only after the server confirms them.
      playerFriends.ApprovePendingFriends();
    }

    private void OnFriendsAddError(int code, string error)
    {
      Debug.Log("SocialManager: Error adding friends: " + error);
      // On failure the pending additions are dropped, not kept for the next shop exit.
      playerFriends.ClearPendingFriends();
      PopupManager.ToastMessage("Error adding friends. Please try again later", "Skull");
    }

    private void OnFriendsRemoved(JsonData response)
    {
      Debug.Log("SocialManager: Removing friends success");
      playerFriends.ApproveRemovingFriends();
    }

    private void OnFriendsRemoveError(int code, string error)
    {
      Debug.Log("SocialManager: Error removing friends: " + error);
      // Likewise, queued removals are cleared instead of retried.
      playerFriends.ClearRemovingFriends();
      PopupManager.ToastMessage("Error removing friends. Please try again later", "Skull");
    }

    /// <summary>
    /// Grants a bonus when no time is stored, or when the span stored under that key is at least
    /// minutesBetweenSocialShareBonus. For example, with a 5-minute gap a span of 7 minutes allows
    /// a draw.
    /// </summary>
    private bool RandomSocialBonus()
    {
      var lastBonus = ExPlayerPrefs.GetTimeSpan("SocialManager.LastBonus");
      if (lastBonus == null || lastBonus.Value.TotalMinutes >= minutesBetweenSocialShareBonus)
      {
        var setting = socialShareBonusSetting.GetGenerator().Next();
        // A draw of ItemType.None grants nothing and leaves the timestamp alone, so the next share
        // can draw again.
        if (setting.itemType != Core.ItemType.None)
        {
          RewardManager.AddReward(setting.itemType, setting.numItems, true, 1);
          // Saves the current UTC time in round-trip format under the key read above, which
          // restarts the gap.
          PlayerPrefs.SetString("SocialManager.LastBonus", DateTime.UtcNow.ToString("o"));
          return true;
        }
      }
      return false;
    }
  }
}
