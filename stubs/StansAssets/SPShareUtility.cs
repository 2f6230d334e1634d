// Stand-in for Stan's Assets SPShareUtility (the system share sheet): every share is recorded.
using System.Collections.Generic;
using SA.Common.Models;
using UnityEngine;

public static class SPShareUtility
{
    /// <summary>Every FacebookShare, TwitterShare and ShareMedia asked for, in order.</summary>
    public static readonly List<ShareRecord> Shares = new List<ShareRecord>();

    public static void FacebookShare(string message)
    {
        FacebookShare(message, null);
    }

    public static void FacebookShare(string message, Texture2D image)
    {
        Shares.Add(new ShareRecord("FacebookShare", new string[] { message }, image));
    }

    public static void TwitterShare(string status)
    {
        TwitterShare(status, null);
    }

    public static void TwitterShare(string status, Texture2D texture)
    {
        Shares.Add(new ShareRecord("TwitterShare", new string[] { status }, texture));
    }

    public static void ShareMedia(string caption, string message, Texture2D texture)
    {
        Shares.Add(new ShareRecord("ShareMedia", new string[] { caption, message }, texture));
    }
}
