// Stand-in for Simple Android Notifications' NotificationIdHandler: hands out a new notification id on each call.
namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationIdHandler
    {
        private static int lastId;

        public static int GetNotificationId()
        {
            lastId++;
            return lastId;
        }
    }
}
