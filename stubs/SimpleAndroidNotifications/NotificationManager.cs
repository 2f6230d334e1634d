// Stand-in for Simple Android Notifications' NotificationManager: nothing is shown; what is scheduled and cancelled is recorded.
using System.Collections.Generic;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        /// <summary>The notifications sent with SendCustom since the last CancelAll, in order.</summary>
        public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

        /// <summary>Every notification that CancelAll removed, in order.</summary>
        public static readonly List<NotificationParams> Cancelled = new List<NotificationParams>();

        /// <summary>How many times CancelAll was called.</summary>
        public static int CancelAllCount;

        public static void SendCustom(NotificationParams notificationParams)
        {
            Scheduled.Add(notificationParams);
        }

        public static void CancelAll()
        {
            CancelAllCount++;
            Cancelled.AddRange(Scheduled);
            Scheduled.Clear();
        }
    }
}
