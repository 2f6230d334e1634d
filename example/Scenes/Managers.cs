/*
 * Assembles the persistent manager object. Each sub-manager is added as a component of one
 * GameObject and filled with settings from GameData. Popup and dog prefabs are built under a
 * holder that is given that same object. GameManager is then added and handed a reference to every
 * sub-manager, plus a SceneTransition of its own, before Build.Wake runs. Every link between
 * managers is a field set in this method, so a new manager needs both its AddComponent call and a
 * matching GameManager field assignment.
 */
using IxroMex.Config;
using IxroMex.Graphics;
using IxroMex.UI;
using PaperPlaneTools;
using Ricimi;
using UnityEngine;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// The kept GameManager with its sub-managers on one object, GameManager last, so that each manager is
        /// awake with its fields set when GameManager.Awake loads them. The popups it opens go to the scene's Canvas.
        /// </summary>
        public static void Managers()
        {
            GameObject go = Build.Root("GameManager");
            // The holder is made with go as its argument, whereas the scene builders in the other
            // files pass null.
            GameObject prefabs = Build.Holder(go);
            // Fetched once and shared by the toasts and by both reward popups below.
            SpritesSetting icons = GameData.Sprites();

            var baas = go.AddComponent<BrainCloudManager>();

            var player = go.AddComponent<PlayerManager>();
            player.expLevelConfig = GameData.ExpLevels();

            var progress = go.AddComponent<GameProgressManager>();
            progress.progressConfig = GameData.Progress();

            var companions = go.AddComponent<CompanionsManager>();
            companions.activeDogInitiator = Build.Add<GameObjectInitiator>(go, "ActiveDogInitiator");
            // The dog prefab gets its breed setting from GameData.DogBreeds, built under the same
            // holder, and the initiator is given the dog's GameObject as its objectPrefab.
            companions.activeDogInitiator.objectPrefab = ActiveDog(prefabs, GameData.DogBreeds(prefabs));
            companions.activeDogInitiator.rootParent = true;
            companions.dialogOpener = Build.Opener<DogDialogOpener>(go, "DialogOpener", DogDialog(prefabs));

            var events = go.AddComponent<GameEventManager>();

            var clock = go.AddComponent<PlayingClockManager>();
            clock.missionDelaySettings = GameData.MissionDelays();

            var popups = go.AddComponent<PopupManager>();
            popups.notificationInitiator = Build.Add<GameObjectInitiator>(go, "Notifications");
            popups.notificationInitiator.objectPrefab = Toasts(prefabs, icons).gameObject;
            popups.notificationInitiator.rootParent = true;
            popups.notificationInitiator.autoDestroyDuration = 3f;
            // An empty array, so the popup manager is given zero item intro dialogs rather than a
            // null field.
            popups.itemIntroDialogs = new PopupManager.ItemIntroDialog[0];
            popups.loadingProgressOpener = Build.Opener<PopupOpener>(go, "LoadingOpener", Loading(prefabs));
            popups.loginOpener = Build.Opener<PopupOpener>(go, "LoginOpener", Login(prefabs));
            popups.loginReminderOpener = Build.Opener<PopupOpener>(go, "LoginReminderOpener", LoginReminder(prefabs));
            // One alert prefab serves all three alert openers below, so a change to it alters
            // info, confirm and notification alerts alike.
            AlertPopup alert = Alert(prefabs);
            // Only each opener's GameObject is stored in the popup manager, not the AlertOpener
            // component itself.
            popups.infoAlertUI = Build.Opener<AlertOpener>(go, "InfoAlert", alert).gameObject;
            popups.confirmAlertUI = Build.Opener<AlertOpener>(go, "ConfirmAlert", alert).gameObject;
            popups.notificationAlertUI = Build.Opener<AlertOpener>(go, "NotificationAlert", alert).gameObject;
            popups.errorIcon = "Error";
            popups.messageIcon = "Mail";

            var rewards = go.AddComponent<RewardManager>();
            rewards.rewardOpener = Build.Opener<PopupOpener>(go, "RewardOpener", Reward(prefabs, icons));
            rewards.achievementRewardOpener = Build.Opener<PopupOpener>(go, "AchievementOpener", AchievementReward(prefabs, icons));

            var ads = go.AddComponent<AdsManager>();
            var leaderboards = go.AddComponent<LeaderboardManager>();

            var notifications = go.AddComponent<NotificationManager>();
            notifications.reminder = GameData.Reminder();

            var social = go.AddComponent<SocialManager>();
            social.rateBoxScript = go.AddComponent<RateBoxPrefabScript>();
            // APP_NAME, APP_URL and HASH_TAGS stay as literal tokens in these strings; the photo
            // booth's share description uses the same tokens.
            social.inviteFriendsTemplate = new SocialManager.ShareTemplate { title = "APP_NAME", content = "Play APP_NAME with me! APP_URL HASH_TAGS" };
            social.socialShareBonusSetting = GameData.ShareBonus();

            var iap = go.AddComponent<IAPManager>();
            iap.comboSetting = GameData.Products();
            // Each product gets a list item prefab built from its own entry, written back into the
            // same array element; an empty products array adds none.
            for (int i = 0; i < iap.comboSetting.products.Length; i++)
            {
                iap.comboSetting.products[i].listItemPrefab = ComboItem(prefabs, iap.comboSetting.products[i]);
            }

            // Every assignment below points at a component on this same object, so the managers
            // share one GameObject and are destroyed together with it.
            var manager = go.AddComponent<GameManager>();
            manager.baasManager = baas;
            manager.playerManager = player;
            manager.progressManager = progress;
            manager.companionsManager = companions;
            manager.eventManager = events;
            manager.clockManager = clock;
            manager.popupManager = popups;
            manager.rewardManager = rewards;
            manager.adsManager = ads;
            manager.leaderboardManager = leaderboards;
            manager.notificationManager = notifications;
            manager.socialManager = social;
            manager.iapManager = iap;
            manager.sceneTransition = go.AddComponent<SceneTransition>();
            // Runs last, once every field above is set; each scene builder in these files ends the
            // same way.
            Build.Wake();
        }

        /// <summary>The dog that runs in: its animation holds the breed's rig, which the breed setting adds.</summary>
        static GameObject ActiveDog(GameObject prefabs, DogBreedSetting breeds)
        {
            var dog = Build.Add<ActiveDog>(prefabs, "ActiveDog");
            dog.dogBreedSetting = breeds;
            dog.dogAnimation = Build.Add<DogNPCAnimation>(dog.gameObject, "Dog");
            // dogHolder is the animation object's transform, so the Dog child, not the ActiveDog
            // root, is where the rig goes.
            dog.dogHolder = dog.dogAnimation.transform;
            // The dismiss trigger sits on the root object beside ActiveDog, not on the animated
            // child.
            dog.dismissTrigger = dog.gameObject.AddComponent<AnimationTrigger>();
            return dog.gameObject;
        }

        /// <summary>The dog's talk: each line's content comes under Content; Next and Close show when due.</summary>
        static DogDialogPopup DogDialog(GameObject prefabs)
        {
            var popup = Build.Popup<DogDialogPopup>(prefabs, "DogDialogPopup", false);
            popup.calloutAnimator = popup.gameObject.AddComponent<Animator>();
            popup.headlineText = Build.Label(popup.gameObject, "Headline");
            popup.contentInitiator = Build.Add<GameObjectInitiator>(popup.gameObject, "Content");
            // The initiator's parent is its own transform, so the Content object itself is the
            // parent it is given for the lines it creates.
            popup.contentInitiator.parent = popup.contentInitiator.transform;
            popup.contentInitiator.keepPosition = true;
            // The popup stores each button's AnimationToggle, not the Button. Both button objects
            // start inactive; Next calls ResumeDialog and Close calls Close.
            popup.nextButtonHidden = Build.Button(popup.gameObject, "Next", popup.ResumeDialog).gameObject.AddComponent<AnimationToggle>();
            popup.nextButtonHidden.gameObject.SetActive(false);
            popup.closeButtonHidden = Build.Button(popup.gameObject, "Close", popup.Close).gameObject.AddComponent<AnimationToggle>();
            popup.closeButtonHidden.gameObject.SetActive(false);
            return popup;
        }
    }
}
