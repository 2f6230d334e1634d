/*
 * Registers a push notification device token with brainCloud. The platform sent is Google Play
 * Android when the android flag is set, and iOS otherwise, which is the default when the flag is
 * omitted.
 */
using BrainCloud;
using BrainCloud.Common;

namespace IxroMex.BackEnd.BrainCloud
{
    public class BCPushNotificationRegister : BCApiBase
    {
        private bool forAndroid;
        private string token;

        public BCPushNotificationRegister(string tokenString, bool android = false) : base("RegisterPushNotificationDeviceToken")
        {
            token = tokenString;
            forAndroid = android;
        }

        public override void Execute()
        {
            BrainCloudClient.Instance.PushNotificationService.
                RegisterPushNotificationDeviceToken(forAndroid ? Platform.GooglePlayAndroid : Platform.iOS,
                    token, OnApiSuccess, OnApiFailure);
        }
    }
}
