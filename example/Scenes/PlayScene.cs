/*
 * Builds the match scene from a canvas, a prefab holder and the common parts. A GamePlayManager on
 * a root object is given its timing and play settings, a board with its tile prefab, and one
 * opener each for the game over, complete, revive, challenge and inventory popups. The time bar is
 * built before the power items because the time freezer item needs it. Power items are made by
 * PowerItem, which also adds the ItemStockButton that Stock later reads, so the two must be used
 * together. The roaming dog, help button and pause opener follow, and Build.Wake runs after all
 * fields are set; the remaining methods each build one piece and return it.
 */
using System.Collections.Generic;
using IxroMex;
using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.UI;
using Ricimi;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// The match: GamePlayManager with its board view and the popups it opens, the play-time bar, the mission
        /// counters, the power items with their stock, help (hidden while paused) and the pause button.
        /// </summary>
        public static void Play()
        {
            GameObject canvas = Build.Canvas();
            GameObject prefabs = Build.Holder(null);
            Common();

            GameObject root = Build.Root("GamePlay");
            var play = root.AddComponent<GamePlayManager>();
            PlaySounds(root);
            // The tile prefab is built under the holder, while the board itself is a child of the
            // root.
            Build.Add<BoardBehaviour>(root, "Board").tilePrefab = Build.Add<TileBehaviour>(prefabs, "Tile");
            play.timeSetting = GameData.Timing();
            play.playSetting = GameData.Play();
            play.attentionTrigger = new RandomTrigger(5f, 10f);
            // The intro gets two subtitle strings; only the first one's delay is changed, to 0, so
            // that line has no wait. Indexing [0] relies on at least one subtitle being made from
            // these strings.
            play.classicLimitIntro = GameData.Dialog(prefabs, "ClassicLimitIntro", "A challenge! Win it with three stars to unlock the card.", "Bring the items you want to use.");
            play.classicLimitIntro.subtitles[0].delay = 0;
            play.gameOverOpener = Build.Opener<PopupOpener>(root, "GameOverOpener", GameOver(prefabs));
            play.gameCompleteOpener = Build.Opener<PopupOpener>(root, "CompleteOpener", MissionComplete(prefabs));
            play.gameReviveOpener = Build.Opener<PopupOpener>(root, "ReviveOpener", GameRevive(prefabs));
            play.challengeCompleteOpener = Build.Opener<PopupOpener>(root, "ChallengeOpener", ChallengeComplete(prefabs));
            play.inventoryOpener = Build.Opener<PopupOpener>(root, "InventoryOpener", PlayingInventory(prefabs));
            // Empty arrays, not null, so the swapper is given no buttons or states to disable.
            play.classicGameSwapper = Build.Add<ClassicGameSwapper>(root, "ClassicSwapper");
            play.classicGameSwapper.disableButtons = new AnimatedButton[0];
            play.classicGameSwapper.disableStates = new StateSwapper[0];

            PlayTimeBar timeBar = TimeBar(canvas);
            // Candies is the only mission counter. inPlay is true here, so the counter prefab also
            // carries the flying collectible item, unlike the copy in the mission complete popup.
            Build.Add<GameMissionsUI>(canvas, "Missions").counterPrefabs = new[]
            {
                new CollectiblesUI.PrefabSetting { collectibleConfig = GameData.Candies, counterPrefab = MissionCounter(prefabs, "Candies", true) },
            };

            var items = Build.Add<GameInventoryUI>(canvas, "PowerItems");
            // Each PowerItem call puts the item on its own animated button with a counter; the
            // stock settings below read the ItemStockButton added there.
            var hint = PowerItem<HintItem>(items.gameObject, "Hint");
            hint.itemIntroDialog = GameData.Dialog(prefabs, "HintIntro", "A hint shows you a pair that matches.");
            var shuffle = PowerItem<ShuffleItem>(items.gameObject, "Shuffle");
            shuffle.itemIntroDialog = GameData.Dialog(prefabs, "ShuffleIntro", "A shuffle mixes the board up.");
            var freezer = PowerItem<TimeFreezerItem>(items.gameObject, "TenSeconds");
            freezer.itemIntroDialog = GameData.Dialog(prefabs, "TenSecondsIntro", "Ten seconds turns the clock back.");
            // The freezer is handed the time bar built above, which is why the bar is made first.
            freezer.playTimeBar = timeBar;
            // Types pair with items in order: Hint with the hint item, Shuffle with the shuffle
            // item, and TenSeconds with the freezer.
            items.counterHolders = new[] { Stock(ItemType.Hint, hint), Stock(ItemType.Shuffle, shuffle), Stock(ItemType.TenSeconds, freezer) };

            PlayDog(canvas, prefabs);
            var help = Build.Add<HelpButton>(canvas, "Help");
            help.helpDialog = GameData.Dialog(prefabs, "HelpDialog", "Tap two same items that a line with at most two turns can join.");
            help.gameObject.AddComponent<Button>().onClick.AddListener(help.ShowHelp);
            // Only the help button is in the list hidden on pause; the pause button is not in it.
            root.AddComponent<HideOnGamePause>().applyGameObjects = new[] { help.gameObject };
            var pause = Build.Opener<PopupOpener>(canvas, "Pause", GamePause(prefabs));
            // Tapping Pause calls PauseGame and then OpenPopup, in the order added. Closing the
            // popup calls ResumeGame, so the Resume button in GamePause only needs to close it.
            pause.gameObject.AddComponent<Button>().onClick.AddListener(pause.PauseGame);
            pause.GetComponent<Button>().onClick.AddListener(pause.OpenPopup);
            pause.onPopupClosed.AddListener(pause.ResumeGame);
            Build.Wake();
        }

        /// <summary>
        /// The dog beside the board: it roams, comes to watch the board and reacts to the match; SummonDog calls it
        /// over (not in crazy missions). Its two paths move it; the vantage path's end is the vantage point.
        /// </summary>
        static void PlayDog(GameObject canvas, GameObject prefabs)
        {
            GameObject go = Build.Root("Dog");
            // The NavMeshAgent is added before the dog behaviour, so it is already on the object
            // when the behaviour is added.
            go.AddComponent<NavMeshAgent>();
            var dog = go.AddComponent<DogNPCBehaviour>();
            dog.dogBreedSetting = GameData.DogBreeds(prefabs);
            dog.neutralAction = new DogNPCBehaviour.NeutralAction { actions = new[] { "walk", "idle", "smell", "sleep" } };
            dog.vantageAction = new DogNPCBehaviour.VantageAction();
            dog.summonAction = new DogNPCBehaviour.SummonAction();
            // Two navMove components sit on the same object. DogPath(go, -4, 4) makes the random
            // path with waypoints at x = -4 and x = 4; DogPath(go, 3, 5) makes the vantage path at
            // x = 3 and x = 5.
            dog.movement = new DogNPCBehaviour.MovePath { randomPath = DogPath(go, -4, 4), vantagePath = DogPath(go, 3, 5) };
            // events[1] is the second waypoint's event, so OnVantagePoint is tied to the waypoint
            // at x = 5; the index exists because DogPath makes two events.
            dog.movement.vantagePath.events[1].AddListener(dog.OnVantagePoint);
            dog.barkSound = go.AddComponent<AudioSource>();
            // Summon is wired straight to the button, and a DogSummonButton is added on the same
            // object.
            Build.Button(canvas, "SummonDog", dog.Summon).gameObject.AddComponent<DogSummonButton>();
        }

        /// <summary>A path of two waypoints, at x = from and x = to, with an event for each.</summary>
        static navMove DogPath(GameObject dog, float from, float to)
        {
            var path = dog.AddComponent<navMove>();
            // Both children are named Waypoint and are told apart only by their index in this
            // array.
            path.waypoints = new[] { Build.Child(dog, "Waypoint").transform, Build.Child(dog, "Waypoint").transform };
            path.events = new List<UnityEvent> { new UnityEvent(), new UnityEvent() };
            // Transform.position is in world space, so from and to are world x positions, not
            // offsets from the dog, with y and z at zero.
            path.waypoints[0].position = new Vector3(from, 0, 0);
            path.waypoints[1].position = new Vector3(to, 0, 0);
            return path;
        }

        /// <summary>
        /// A challenge's items: per power item what the player has, what is taken, and a Take button that takes up
        /// to three; Start moves the taken ones into the playing inventory and starts the match.
        /// </summary>
        static PlayingInventoryPopup PlayingInventory(GameObject prefabs)
        {
            var popup = Build.Popup<PlayingInventoryPopup>(prefabs, "PlayingInventoryPopup", false);
            GameObject go = popup.gameObject;
            Build.Label(go, "Title", "Take items along");
            // These three types drive the loop, and each one's ToString names its controls, so
            // Hint gives HintSlider, TakeHint, HintLeft and HintTaken.
            ItemType[] types = { ItemType.Hint, ItemType.Shuffle, ItemType.TenSeconds };
            popup.itemHolders = new PlayingInventoryPopup.ItemHolder[types.Length];
            for (int i = 0; i < types.Length; i++)
            {
                string name = types[i].ToString();
                var slider = Build.Add<Slider>(go, name + "Slider");
                // Any change of the slider's value calls Restock, which refreshes the stock
                // through UpdateStock.
                slider.onValueChanged.AddListener(popup.Restock);
                // The Take button sets the slider to 3, and the change raises onValueChanged and
                // with it Restock.
                Build.Button(go, "Take" + name, slider.TakeThree);
                // maxItems is 3 for every type, the same number the Take button sets.
                popup.itemHolders[i] = new PlayingInventoryPopup.ItemHolder
                {
                    itemType = types[i], maxItems = 3, quantitySlider = slider, stateSwapper = Build.Add<StateSwapper>(go, name + "State"),
                    availableCounter = Build.Counter(go, name + "Left", name + " {0}"), chosenCounter = Build.Counter(go, name + "Taken", "taken {0}"),
                };
            }
            // Start is given both ConfirmPlay and Close.
            Build.Button(go, "Start", popup.ConfirmPlay, popup.Close);
            return popup;
        }

        /// <summary>The inspector's persistent call of a Take button: the slider's value = 3 (it keeps to its range).</summary>
        static void TakeThree(this Slider slider)
        {
            // Slider.value clamps to the slider's range, so with a maximum of 2 the value becomes
            // 2. When the value actually changes, the slider raises onValueChanged.
            slider.value = 3;
        }

        /// <summary>The inspector's persistent call of a slider: the popup's UpdateStock.</summary>
        static void Restock(this PlayingInventoryPopup popup, float taken)
        {
            // The float parameter lets this method be an onValueChanged listener, which passes the
            // slider's new value.
            popup.UpdateStock();
        }

        /// <summary>A mission's counter, "collected/target"; in play each collected item is spawned and flies to it.</summary>
        static GameObject MissionCounter(GameObject prefabs, string name, bool inPlay)
        {
            // Called with inPlay true for the play screen and false for the mission complete
            // popup, so both counters share one shape.
            var counter = Build.Add<MissionCounter>(prefabs, name + "Counter");
            counter.gameObject.AddComponent<Animator>();
            counter.gameObject.AddComponent<AnimationTrigger>();
            Build.Label(counter.gameObject, "Title", name);
            Build.Counter(counter.gameObject, name);
            // Only the in-play counter gets an item prefab, carrying a Rigidbody2D; the popup's
            // counter has no CollectibleBehaviour.
            if (inPlay)
            {
                var item = Build.Add<CollectibleItemBehaviour>(prefabs, name + "Item");
                item.gameObject.AddComponent<Rigidbody2D>();
                counter.gameObject.AddComponent<CollectibleBehaviour>().collectibleItemPrefab = item.gameObject;
            }
            return counter.gameObject;
        }

        /// <summary>A power item button that shows its stock; the stock turns it off at zero.</summary>
        static T PowerItem<T>(GameObject parent, string name) where T : PowerItem
        {
            AnimatedButton button = Build.Animated(parent, name);
            T item = button.gameObject.AddComponent<T>();
            button.onClick.AddListener(item.UseItem);
            Build.Counter(button.gameObject, name + "Count");
            // Stock finds this component by GetComponent, so it must be added here for every power
            // item.
            button.gameObject.AddComponent<ItemStockButton>();
            return item;
        }

        /// <summary>
        /// Pairs an item type with the ItemStockButton on the item's object; the lookup yields null
        /// for an item not made by PowerItem.
        /// </summary>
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
            // starInstance is a child template of the stars holder, with a RectTransform, an
            // Animator and a * label, and it starts inactive.
            bar.starInstance = Build.Child(bar.starsHolder.gameObject, "Star");
            bar.starInstance.AddComponent<RectTransform>();
            bar.starInstance.AddComponent<Animator>();
            Build.Label(bar.starInstance, "StarMark", "*");
            bar.starInstance.SetActive(false);
            bar.highlightingToggle = Build.Add<AnimationToggle>(bar.gameObject, "Highlight");
            bar.highlightingToggle.gameObject.AddComponent<Animator>();
            bar.hourglassInstance = Build.Child(bar.gameObject, "Hourglass");
            // The hourglass object also starts inactive.
            bar.hourglassInstance.SetActive(false);
            bar.pausingToggle = Build.Add<AnimationToggle>(bar.gameObject, "Pausing");
            bar.highlightingSound = bar.gameObject.AddComponent<AudioSource>();
            return bar;
        }

        /// <summary>
        /// Builds three star images, each kept in its own holder; yellow and grey both use
        /// GameData's blank sprite.
        /// </summary>
        static RatingStars Stars(GameObject parent)
        {
            var stars = Build.Add<RatingStars>(parent, "Stars");
            stars.yellowStar = GameData.Blank();
            stars.greyStar = GameData.Blank();
            stars.starHolders = new RatingStars.SpriteHoder[3];
            for (int i = 0; i < 3; i++)
            {
                // Names count from 1, so i = 0 gives Star1 and i = 2 gives Star3.
                stars.starHolders[i] = new RatingStars.SpriteHoder { image = Build.Add<Image>(stars.gameObject, "Star" + (i + 1)) };
            }
            return stars;
        }

        /// <summary>Quit leaves for the map, or home during the tutorials.</summary>
        static GameOverPopup GameOver(GameObject prefabs)
        {
            var popup = Build.Popup<GameOverPopup>(prefabs, "GameOverPopup", false);
            Build.Label(popup.gameObject, "Title", "Game over!");
            popup.quitSceneTransition = popup.gameObject.AddComponent<SceneTransition>();
            popup.quitSceneTransition.scene = "MapScene";
            // Quit calls OnQuit and then the transition, whose scene here is MapScene.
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
            // Candies is built again with inPlay false, so this copy carries no collectible item.
            popup.collectibleCounters.counterPrefabs = new[]
            {
                new CollectiblesUI.PrefabSetting { collectibleConfig = GameData.Candies, counterPrefab = MissionCounter(prefabs, "Candies", false) },
            };
            popup.expCounter = Build.Counter(go, "Exp", "+{0} exp");
            popup.coinsCounter = Build.Counter(go, "Coins", "+{0} coins");
            // The crazy and new record labels are stored as GameObjects, not as text components.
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
            // The shuffle button carries its own ShuffleItem; a click uses it and then closes the
            // popup, in the order the listeners were added.
            var shuffle = popup.useShuffleButton.gameObject.AddComponent<ShuffleItem>();
            popup.useShuffleButton.onClick.AddListener(shuffle.UseItem);
            popup.useShuffleButton.onClick.AddListener(popup.Close);
            // The shuffle counter sits on the shuffle button itself.
            popup.shuffleItemCounter = Build.Counter(popup.useShuffleButton.gameObject, "Shuffles");
            // The free shuffle button is wired through Build.Animated to the popup's FreeShuffle.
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
            // Next here goes to ClubScene, while the other end-of-match popups in this file go to
            // MapScene.
            popup.nextSceneTransition.scene = "ClubScene";
            Build.Button(go, "Next", popup.OnNext, popup.nextSceneTransition.PerformTransition);
            return popup;
        }

        /// <summary>
        /// Resume only closes the pause popup, and the pause opener's closed event then resumes the
        /// game; Quit calls OnQuit and moves to MapScene.
        /// </summary>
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
