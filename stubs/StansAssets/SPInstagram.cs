// Stand-in for Stan's Assets SPInstagram and InstagramPostResult: shares are recorded and reported done.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

public class InstagramPostResult
{
}

public class SPInstagram : Singleton<SPInstagram>
{
    public static Action<InstagramPostResult> OnPostingCompleteAction = delegate { };

    /// <summary>Every Share asked for, in order.</summary>
    public readonly List<ShareRecord> Posts = new List<ShareRecord>();

    public void Share(Texture2D image, string message)
    {
        Posts.Add(new ShareRecord("Share", new string[] { message }, image));
        OnPostingCompleteAction(new InstagramPostResult());
    }
}
