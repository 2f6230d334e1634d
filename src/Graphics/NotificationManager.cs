/*
 * Schedules local Android notifications when the app pauses or quits, and cancels pending ones on
 * every pause, resume or quit. Scheduling needs an active dog and a "notification_on" preference
 * other than 0. Load stores 1 for that preference when it is absent, and reads also default to 1.
 * It posts one notification for the soonest mission that is ready far enough ahead, plus one
 * reminder per configured delay. Each reminder uses a random message whose placeholders are filled
 * from the dog.
 */
using IxroMex.BackEnd;
using UnityEngine;
using System;
using IxroMex.Utils;
using IxroMex.BackEnd.BrainCloud;
using Assets.SimpleAndroidNotifications;
using Gamelogic.Extensions.Algorithms;
namespace IxroMex.Graphics
{
    public class NotificationManager : MonoBehaviour
    {
        /// <summary>
        /// Each delayMinutes entry yields one reminder, each reminder's text is drawn from
        /// messages, and delayScale multiplies every delay.
        /// </summary>
        [Serializable]
        public sealed class Reminder
        {
            public int[] delayMinutes;
            public string[] messages;
            public float delayScale = 1f;
        }

        private const string NotificationOnPrefKey = "notification_on";

        public Reminder reminder;
        public Color iconColor;
        [Tooltip("Minimum time (in seconds) to schedule a notification.")]
        public float minScheduleTime = 300f;
        /// <summary>
        /// Minutes between repeats of each notification; 1440 is 24 hours. A value of 0 or less
        /// turns repeating off.
        /// </summary>
        public int reminderRepeatInterval = 1440;

        public void Load ()
        {
            if (!PlayerPrefs.HasKey (NotificationOnPrefKey)) 
            {
                PlayerPrefs.SetInt (NotificationOnPrefKey, 1);
            }
        }

        private void OnApplicationPause (bool isPause)
        {
            // Cancelling before scheduling makes each pause replace the pending set rather than
            // add to it.
            CancelAll ();
            if (isPause) {
                ScheduleNotification ();
            } else {
                HandleRemoteNotifications ();
            }
        }

        private void OnApplicationQuit () {
            // Quitting also schedules, so reminders are set even when no pause callback ran before
            // the quit.
            CancelAll ();
            ScheduleNotification ();
        }

        private void CancelAll ()
        {
			Assets.SimpleAndroidNotifications.NotificationManager.CancelAll ();
        }

        private void HandleRemoteNotifications ()
        {
            if (PlayerPrefs.GetInt (NotificationOnPrefKey, 1) == 0) {
                Debug.Log ("Notifications OFF");
                return;
            }
        }

        private void ScheduleNotification ()
        {
            // Returning here also guards FormatMessage, which reads fields of the active dog.
            if (GameManager.instance.ActiveDog == null)
            {
                return;
            }

            if (PlayerPrefs.GetInt (NotificationOnPrefKey, 1) == 0) {
                Debug.Log ("Notifications OFF");
                return;
            }

            Debug.Log ("Schedule notifications");

            // Remind the closest ready mission
            float? shortestDelay = null;
            var progressManager = GameManager.instance.progressManager;
            foreach (var mission in progressManager.NewMissions) {
                var delay = mission.SecondsToReady;
                // Missions closer than minScheduleTime are skipped. For example, with delays of
                // 120, 900 and 600 seconds and the default 300, 120 is skipped and 600 is chosen.
                if (delay < minScheduleTime) {
                    continue;
                }
                if (!shortestDelay.HasValue || delay < shortestDelay.Value) {
                    shortestDelay = delay;
                }
            }

            if (shortestDelay.HasValue) {
				SendNotification(TimeSpan.FromSeconds(shortestDelay.Value), "Come back to Yummy Food city", "Your mission is ready! #WIMD");
            }
				
            // Remind them playing the game
            foreach (var delayMinutes in reminder.delayMinutes) {
                // A message is drawn independently for each reminder, so two reminders can show
                // the same text.
                var message = reminder.messages.RandomItem ();
                // With delayMinutes 60 and delayScale 0.5, the reminder fires after 30 minutes.
                SendNotification(TimeSpan.FromMinutes(delayMinutes * reminder.delayScale), Application.productName, FormatMessage (message));
            }
        }

        private void SendNotification(TimeSpan delay, string action, string content)
        {
            TimeSpan repeatInterval = TimeSpan.FromMinutes (reminderRepeatInterval);

            var notificationParams = new NotificationParams
            {
                Id = NotificationIdHandler.GetNotificationId(),
                Delay = delay,
                Title = action,
                Message = content,
                Ticker = content,

                Sound = true,
                Vibrate = true,
                Light = true,

                SmallIcon = NotificationIcon.Paw,
                SmallIconColor = iconColor,
                LargeIcon = "app_icon",

                ExecuteMode = NotificationExecuteMode.Inexact,
                Repeat = reminderRepeatInterval > 0,
                RepeatInterval = repeatInterval
            };

			Assets.SimpleAndroidNotifications.NotificationManager.SendCustom(notificationParams);
        }

        private string FormatMessage(string message)
        {
            var dog = GameManager.instance.ActiveDog;
            // Replacements are case-sensitive, so {pronoun} and {Pronoun} are separate
            // placeholders. "{pronoun}" is not a substring of "{pronoun2}", so the order of the
            // calls does not matter. For example, for a male dog "{Pronoun} misses you" becomes
            // "He misses you".
            return message.Replace ("{name}", dog.name).Replace ("{pronoun}", dog.male ? "he" : "she")
                .Replace ("{Pronoun}", dog.male ? "He" : "She").Replace ("{pronoun2}", dog.male ? "him" : "her")
                .Replace ("{Pronoun2}", dog.male ? "Him" : "Her");
        }
    }
}
