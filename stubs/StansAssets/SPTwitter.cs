// Stand-in for Stan's Assets SPTwitter: init and sign-in succeed with an id, a token and a secret made here; posts are recorded and reported done.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

public class SPTwitter : Singleton<SPTwitter>
{
    private const string StandInUserId = "200000000000001";

    public Action<TWResult> OnTwitterInitedAction = delegate { };
    public Action<TWResult> OnAuthCompleteAction = delegate { };
    public Action<TWResult> OnUserDataRequestCompleteAction = delegate { };
    public Action<TWResult> OnPostingCompleteAction = delegate { };

    /// <summary>Every Post asked for, in order.</summary>
    public readonly List<ShareRecord> Posts = new List<ShareRecord>();

    private int authCount;

    public bool IsAuthed { get; private set; }

    public TwitterUserInfo userInfo { get; private set; }

    public void Init()
    {
        OnTwitterInitedAction(new TWResult(true, "inited"));
    }

    public void AuthenticateUser()
    {
        authCount++;
        IsAuthed = true;
        Singleton<AndroidTwitterManager>.Instance.AccessToken = "tw_token_" + authCount;
        Singleton<AndroidTwitterManager>.Instance.AccessTokenSecret = "tw_secret_" + authCount;
        // The callback runs before AuthenticateUser returns and needs no user sign-in, whereas the
        // real plugin reports later, after the native sign-in.
        OnAuthCompleteAction(new TWResult(true, "authenticated"));
    }

    public void LoadUserData()
    {
        userInfo = new TwitterUserInfo(StandInUserId);
        OnUserDataRequestCompleteAction(new TWResult(true, "{\"id\":\"" + StandInUserId + "\"}"));
    }

    public void LogOut()
    {
        IsAuthed = false;
        userInfo = null;
        Singleton<AndroidTwitterManager>.Instance.AccessToken = null;
        Singleton<AndroidTwitterManager>.Instance.AccessTokenSecret = null;
    }

    public void Post(string status)
    {
        Post(status, null);
    }

    public void Post(string status, Texture2D texture)
    {
        Posts.Add(new ShareRecord("Post", new string[] { status }, texture));
        OnPostingCompleteAction(new TWResult(true, "posted"));
    }
}
