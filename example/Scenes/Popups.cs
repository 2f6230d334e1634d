/*
 * Builds the popup prefabs that the scenes' openers show, each under the given prefabs holder.
 * Every factory first creates the popup component with Build.Popup. It then builds that popup's
 * labels, buttons, counters and icons as children of its game object and stores them in the
 * popup's fields, so the popup holds direct links to its parts. The icon settings passed to
 * Reward, AchievementReward and Toasts go to the icons built here. Each factory returns its popup,
 * or the toast holder, for the caller to hand to an opener or a manager.
 */
using IxroMex.Config;
using IxroMex.Graphics;
using IxroMex.UI;
using UnityEngine;

namespace Example
{
    /// <summary>Popup prefabs that the kept managers and the scenes open.</summary>
    static partial class Scenes
    {
        /// <summary>The alert PaperPlaneTools shows; AlertOpener captions and wires the three buttons.</summary>
        static AlertPopup Alert(GameObject prefabs)
        {
            var popup = Build.Popup<AlertPopup>(prefabs, "AlertPopup", false);
            popup.titleText = Build.Label(popup.gameObject, "Title");
            popup.messageText = Build.Label(popup.gameObject, "Message");
            // Only the buttons are built and stored here; no listener is added, unlike the Login
            // buttons.
            popup.positiveButton = Build.Captioned(popup.gameObject, "OK");
            popup.neutralButton = Build.Captioned(popup.gameObject, "Neutral");
            popup.negativeButton = Build.Captioned(popup.gameObject, "Cancel");
            return popup;
        }

        static LoadingPopup Loading(GameObject prefabs)
        {
            var popup = Build.Popup<LoadingPopup>(prefabs, "LoadingPopup", false);
            popup.statusText = Build.Label(popup.gameObject, "Status");
            return popup;
        }

        /// <summary>A network's button connects that network and closes the popup.</summary>
        static LoginPopup Login(GameObject prefabs)
        {
            var popup = Build.Popup<LoginPopup>(prefabs, "LoginPopup");
            // The two network buttons are built under this group object rather than directly under
            // the popup.
            popup.buttonGroup = Build.Child(popup.gameObject, "Networks");
            Build.Button(popup.buttonGroup, "Facebook", popup.ConnectFacebook, popup.Close);
            Build.Button(popup.buttonGroup, "Twitter", popup.ConnectTwitter, popup.Close);
            // Only the label's game object is kept. It is switched off on the next line, so
            // "Logging in..." stays hidden until something activates it.
            popup.loginStatus = Build.Label(popup.gameObject, "Status", "Logging in...").gameObject;
            popup.loginStatus.SetActive(false);
            return popup;
        }

        /// <summary>A network's button connects that network and closes the popup.</summary>
        static LoginReminderPopup LoginReminder(GameObject prefabs)
        {
            var popup = Build.Popup<LoginReminderPopup>(prefabs, "LoginReminderPopup");
            Build.Label(popup.gameObject, "Message", "Connect your account and get coins");
            // The counter's format puts the reward amount at {0}: a reward of 50 reads "+50
            // coins".
            popup.rewardCounter = Build.Counter(popup.gameObject, "Reward", "+{0} coins");
            Build.Button(popup.gameObject, "Facebook", popup.ConnectFacebook, popup.Close);
            Build.Button(popup.gameObject, "Twitter", popup.ConnectTwitter, popup.Close);
            return popup;
        }

        static RewardPopup Reward(GameObject prefabs, SpritesSetting icons)
        {
            var popup = Build.Popup<RewardPopup>(prefabs, "RewardPopup");
            popup.itemHolder = Build.Icon(popup.gameObject, "Item", icons);
            // An amount of 3 reads "x3".
            popup.itemCounter = Build.Counter(popup.gameObject, "Amount", "x{0}");
            popup.noGiftBoxSwapper = Build.Add<StateSwapper>(popup.gameObject, "NoGiftBox");
            popup.alternativeGiftBoxSwapper = Build.Add<StateSwapper>(popup.gameObject, "OtherGiftBox");
            // An empty array, not null: this popup is given no such swappers.
            popup.noRewardSwappers = new StateSwapper[0];
            return popup;
        }

        static AchievementRewardPopup AchievementReward(GameObject prefabs, SpritesSetting icons)
        {
            var popup = Build.Popup<AchievementRewardPopup>(prefabs, "AchievementRewardPopup");
            popup.titleText = Build.Label(popup.gameObject, "Title");
            popup.descriptionText = Build.Label(popup.gameObject, "Description");
            popup.achievementImage = Build.Picture(popup.gameObject, "Image");
            // The icon settings are handed over whole, besides the picture built above.
            popup.achievementIcons = icons;
            // The share buttons get only the share call and do not close the popup, unlike the
            // Login buttons.
            Build.Button(popup.gameObject, "Facebook", popup.ShareFacebook);
            Build.Button(popup.gameObject, "Twitter", popup.ShareTwitter);
            return popup;
        }

        /// <summary>The toast holder: each toast is a MessageAlert under it.</summary>
        static TopNotifications Toasts(GameObject prefabs, SpritesSetting icons)
        {
            var toasts = Build.Add<TopNotifications>(prefabs, "TopNotifications");
            // The alert is built under prefabs, not under the toast holder, so it stays a
            // template.
            var alert = Build.Add<MessageAlert>(prefabs, "MessageAlert");
            alert.messageText = Build.Label(alert.gameObject, "Message");
            alert.iconHolder = Build.Icon(alert.gameObject, "Icon", icons);
            // Only the alert's game object is passed on, as the prefab the holder makes toasts
            // from.
            toasts.messageAlertPrefab = alert.gameObject;
            return toasts;
        }
    }
}
