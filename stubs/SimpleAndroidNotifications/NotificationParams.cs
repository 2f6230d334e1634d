// Stand-in for Simple Android Notifications' NotificationParams and its enums (NotificationIcon, NotificationExecuteMode).
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// This stub defines only Paw; the library's enum offers many more icons.
    /// </summary>
    public enum NotificationIcon
    {
        Paw
    }

    public enum NotificationExecuteMode
    {
        Inexact
    }

    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public bool Repeat;
        public TimeSpan RepeatInterval;
        public string Title;
        public string Message;
        public string Ticker;
        public bool Sound;
        public bool Vibrate;
        public bool Light;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
        public NotificationExecuteMode ExecuteMode;
    }
}
