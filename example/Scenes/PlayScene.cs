using IxroMex;
using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.UI;
using Ricimi;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// The match: GamePlayManager with its board view and the popups it opens, the play-time bar, the mission
        /// counters, the power items with their stock, and the pause button.
        /// </summary>
        public static void Play()
        {
            GameObject canvas = Build.Canvas();
            GameObject prefabs = Build.Holder(null);
            Common();

            GameObject root = Build.Root("GamePlay");
            var play = root.AddComponent<GamePlayManager>();
            Build.Add<BoardBehaviour>(root, "Board").tilePrefab = Build.Add<TileBehaviour>(prefabs, "Tile");
            play.timeSetting = GameData.Timing();
            play.playSetting = GameData.Play();
            play.attentionTrigger = new RandomTrigger(5f, 10f);
            play.classicLimitIntro = GameData.Dialog(prefabs, "ClassicLimitIntro", "A challenge! Bring the items you want to use.");
            play.gameOverOpener = Build.Opener<PopupOpener>(root, "GameOverOpener", GameOver(prefabs));
            play.gameCompleteOpener = Build.Opener<PopupOpener>(root, "CompleteOpener", MissionComplete(prefabs));
            play.gameReviveOpener = Build.Opener<PopupOpener>(root, "ReviveOpener", GameRevive(prefabs));
            play.challengeCompleteOpener = Build.Opener<PopupOpener>(root, "ChallengeOpener", ChallengeComplete(prefabs));
            play.inventoryOpener = Build.Opener<PopupOpener>(root, "InventoryOpener", Build.Popup<PlayingInventoryPopup>(prefabs, "PlayingInventoryPopup", false));
            var inventoryPopup = play.inventoryOpener.popupPrefab.GetComponent<PlayingInventoryPopup>();
            inventoryPopup.itemHolders = new PlayingInventoryPopup.ItemHolder[0];
            Build.Button(inventoryPopup.gameObject, "Start", inventoryPopup.ConfirmPlay, inventoryPopup.Close);
            play.classicGameSwapper = Build.Add<ClassicGameSwapper>(root, "ClassicSwapper");
            play.classicGameSwapper.disableButtons = new AnimatedButton[0];
            play.classicGameSwapper.disableStates = new StateSwapper[0];

            PlayTimeBar timeBar = TimeBar(canvas);
            Build.Add<GameMissionsUI>(canvas, "Missions").counterPrefabs = new CollectiblesUI.PrefabSetting[0];

            var items = Build.Add<GameInventoryUI>(canvas, "PowerItems");
            var hint = PowerItem<HintItem>(items.gameObject, "Hint");
            hint.itemIntroDialog = GameData.Dialog(prefabs, "HintIntro", "A hint shows you a pair that matches.");
            var shuffle = PowerItem<ShuffleItem>(items.gameObject, "Shuffle");
            var freezer = PowerItem<TimeFreezerItem>(items.gameObject, "TenSeconds");
            freezer.playTimeBar = timeBar;
            items.counterHolders = new[] { Stock(ItemType.Hint, hint), Stock(ItemType.Shuffle, shuffle), Stock(ItemType.TenSeconds, freezer) };

            var pause = Build.Opener<PopupOpener>(canvas, "Pause", GamePause(prefabs));
            pause.gameObject.AddComponent<Button>().onClick.AddListener(pause.PauseGame);
            pause.GetComponent<Button>().onClick.AddListener(pause.OpenPopup);
            pause.onPopupClosed.AddListener(pause.ResumeGame);
            Build.Wake();
        }

        /// <summary>A power item button that shows its stock; the stock turns it off at zero.</summary>
        static T PowerItem<T>(GameObject parent, string name) where T : PowerItem
        {
            AnimatedButton button = Build.Animated(parent, name);
            T item = button.gameObject.AddComponent<T>();
            button.onClick.AddListener(item.UseItem);
            Build.Counter(button.gameObject, name + "Count");
            button.gameObject.AddComponent<ItemStockButton>();
            return item;
        }

        static PlayerInventoryUI.HolderSetting Stock(ItemType type, PowerItem item)
        {
            return new PlayerInventoryUI.HolderSetting { itemType = type, button = item.GetComponent<ItemStockButton>() };
        }

        /// <summary>The bar counts the level's time down; star markers drop as stars are lost.</summary>
        static PlayTimeBar TimeBar(GameObject canvas)
        {
            var bar = Build.Add<PlayTimeBar>(canvas, "PlayTime");
            Bar(bar.gameObject, "Bar");
            bar.starsHolder = Build.Child(bar.gameObject, "Stars").transform;
            bar.starInstance = Build.Child(bar.starsHolder.gameObject, "Star");
            bar.starInstance.AddComponent<RectTransform>();
            bar.starInstance.AddComponent<Animator>();
            bar.starInstance.SetActive(false);
            bar.highlightingToggle = Build.Add<AnimationToggle>(bar.gameObject, "Highlight");
            bar.highlightingToggle.gameObject.AddComponent<Animator>();
            bar.hourglassInstance = Build.Child(bar.gameObject, "Hourglass");
            bar.hourglassInstance.SetActive(false);
            bar.pausingToggle = Build.Add<AnimationToggle>(bar.gameObject, "Pausing");
            bar.highlightingSound = bar.gameObject.AddComponent<AudioSource>();
            return bar;
        }

        static RatingStars Stars(GameObject parent)
        {
            var stars = Build.Add<RatingStars>(parent, "Stars");
            stars.yellowStar = GameData.Blank();
            stars.greyStar = GameData.Blank();
            stars.starHolders = new RatingStars.SpriteHoder[3];
            for (int i = 0; i < 3; i++)
            {
                stars.starHolders[i] = new RatingStars.SpriteHoder { image = Build.Add<Image>(stars.gameObject, "Star" + (i + 1)) };
            }
            return stars;
        }

        /// <summary>Quit leaves for the map, or home during the tutorials.</summary>
        static GameOverPopup GameOver(GameObject prefabs)
        {
            var popup = Build.Popup<GameOverPopup>(prefabs, "GameOverPopup", false);
            Build.Label(popup.gameObject, "Title", "Time is up!");
            popup.quitSceneTransition = popup.gameObject.AddComponent<SceneTransition>();
            popup.quitSceneTransition.scene = "MapScene";
            Build.Button(popup.gameObject, "Quit", popup.OnQuit, popup.quitSceneTransition.PerformTransition);
            return popup;
        }

        /// <summary>Next goes on to the map, or to the next tutorial while there is one.</summary>
        static MissionCompletePopup MissionComplete(GameObject prefabs)
        {
            var popup = Build.Popup<MissionCompletePopup>(prefabs, "MissionCompletePopup", false);
            GameObject go = popup.gameObject;
            Build.Label(go, "Title", "Mission complete!");
            popup.missionNumberHolder = Build.Counter(go, "Mission", "Mission {0}");
            popup.archieveStars = Stars(go);
            popup.collectibleCounters = Build.Add<CollectiblesUI>(go, "Collectibles");
            popup.collectibleCounters.counterPrefabs = new CollectiblesUI.PrefabSetting[0];
            popup.expCounter = Build.Counter(go, "Exp", "+{0} exp");
            popup.coinsCounter = Build.Counter(go, "Coins", "+{0} coins");
            popup.crazyGameHolder = Build.Label(go, "Crazy", "Crazy mission!").gameObject;
            popup.newRecordSticker = Build.Label(go, "NewRecord", "New record!").gameObject;
            popup.nextSceneTransition = go.AddComponent<SceneTransition>();
            popup.nextSceneTransition.scene = "MapScene";
            Build.Button(go, "Next", popup.OnNext, popup.nextSceneTransition.PerformTransition);
            return popup;
        }

        /// <summary>Out of moves: use a shuffle, watch a video for a free one, or quit.</summary>
        static GameRevivePopup GameRevive(GameObject prefabs)
        {
            var popup = Build.Popup<GameRevivePopup>(prefabs, "GameRevivePopup", false);
            GameObject go = popup.gameObject;
            Build.Label(go, "Title", "No more moves!");
            popup.useShuffleButton = Build.Animated(go, "UseShuffle");
            var shuffle = popup.useShuffleButton.gameObject.AddComponent<ShuffleItem>();
            popup.useShuffleButton.onClick.AddListener(shuffle.UseItem);
            popup.useShuffleButton.onClick.AddListener(popup.Close);
            popup.shuffleItemCounter = Build.Counter(popup.useShuffleButton.gameObject, "Shuffles");
            popup.freeShuffleButton = Build.Animated(go, "FreeShuffle", popup.FreeShuffle);
            popup.quitSceneTransition = go.AddComponent<SceneTransition>();
            popup.quitSceneTransition.scene = "MapScene";
            Build.Button(go, "Quit", popup.OnQuit, popup.quitSceneTransition.PerformTransition);
            return popup;
        }

        /// <summary>A card challenge's result; Next returns to the club.</summary>
        static ChallengeCompletePopup ChallengeComplete(GameObject prefabs)
        {
            var popup = Build.Popup<ChallengeCompletePopup>(prefabs, "ChallengeCompletePopup", false);
            GameObject go = popup.gameObject;
            popup.archieveStars = Stars(go);
            popup.coinsCounter = Build.Counter(go, "Coins", "+{0} coins");
            popup.completeHolder = Build.Label(go, "Complete", "Challenge complete!").gameObject;
            popup.completeSticker = Build.Label(go, "Unlocked", "Card unlocked!").gameObject;
            popup.incompleteHolder = Build.Label(go, "Incomplete", "Get 3 stars to unlock the card.").gameObject;
            popup.nextSceneTransition = go.AddComponent<SceneTransition>();
            popup.nextSceneTransition.scene = "ClubScene";
            Build.Button(go, "Next", popup.OnNext, popup.nextSceneTransition.PerformTransition);
            return popup;
        }

        static GamePausePopup GamePause(GameObject prefabs)
        {
            var popup = Build.Popup<GamePausePopup>(prefabs, "GamePausePopup", false);
            Build.Label(popup.gameObject, "Title", "Paused");
            popup.quitSceneTransition = popup.gameObject.AddComponent<SceneTransition>();
            popup.quitSceneTransition.scene = "MapScene";
            Build.Button(popup.gameObject, "Resume", popup.Close);
            Build.Button(popup.gameObject, "Quit", popup.OnQuit, popup.quitSceneTransition.PerformTransition);
            return popup;
        }
    }
}
