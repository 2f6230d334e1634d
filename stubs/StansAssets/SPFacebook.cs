// Stand-in for Stan's Assets SPFacebook: init and login succeed with an id and a token made here; posts and invites are recorded and reported done.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;

public class SPFacebook : Singleton<SPFacebook>
{
    private const string StandInUserId = "100000000000001";

    public static Action OnInitCompleteAction = delegate { };
    public static Action<FB_Result> OnAuthCompleteAction = delegate { };
    public static Action<FB_PostResult> OnPostingCompleteAction = delegate { };
    public static Action<FB_AppInviteResult> OnAppInviteSent = delegate { };
    public static Action<FB_AppRequestResult> OnAppRequestCompleteAction = delegate { };
    /// <summary>Raised with false when the app loses focus and true when it gets it back; the stand-in never loses focus.</summary>
    public static Action<bool> OnFocusChangedAction = delegate { };

    /// <summary>Every FeedShare, SendAppInvite and SendInvite asked for, in order.</summary>
    public readonly List<ShareRecord> Posts = new List<ShareRecord>();

    private int loginCount;

    public bool IsInited { get; private set; }

    public bool IsLoggedIn { get; private set; }

    public string UserId { get; private set; }

    public string AccessToken { get; private set; }

    public void Init()
    {
        IsInited = true;
        OnInitCompleteAction();
    }

    public void Login()
    {
        loginCount++;
        IsLoggedIn = true;
        UserId = StandInUserId;
        AccessToken = "fb_token_" + loginCount;
        OnAuthCompleteAction(new FB_Result(true, "{\"user_id\":\"" + UserId + "\"}", null));
    }

    /// <summary>The user's id is already held since Login.</summary>
    public void LoadUserData()
    {
    }

    public void FeedShare(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string actionName, string actionLink, string reference)
    {
        Posts.Add(new ShareRecord("FeedShare", new string[] { toId, link, linkName, linkCaption, linkDescription, picture, actionName, actionLink, reference }, null));
        OnPostingCompleteAction(new FB_PostResult(UserId + "_" + Posts.Count));
    }

    public void SendAppInvite(string appLinkUrl, string previewImageUrl)
    {
        Posts.Add(new ShareRecord("SendAppInvite", new string[] { appLinkUrl, previewImageUrl }, null));
        OnAppInviteSent(new FB_AppInviteResult("{\"didComplete\":true}"));
    }

    public void SendInvite(string title, string message, string data, string[] to)
    {
        Posts.Add(new ShareRecord("SendInvite", new string[] { title, message, data }, null));
        OnAppRequestCompleteAction(new FB_AppRequestResult("{\"request\":\"" + Posts.Count + "\"}"));
    }
}
