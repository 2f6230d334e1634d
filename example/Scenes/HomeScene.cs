/*
 * Builds the home scene and holds helpers that other scene builders share, Common among them. Home
 * lays out the canvas buttons and panels, each helper building one panel and any popup templates
 * it opens under the template holder, and Build.Wake runs last. The extension methods at the end
 * adapt popup, opener and button methods to the listener shapes UnityEvent expects, such as a bool
 * or string argument or an extra step.
 */
using System;
using IxroMex.Config;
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
        /// The home screen: Play starts the game, or first opens the dog chooser; the player's identity, level and
        /// items are shown.
        /// </summary>
        public static void Home()
        {
            GameObject canvas = Build.Canvas();
            GameObject prefabs = Build.Holder(null);
            // Camera and music come first, as in every scene.
            Common();

            GameObject home = Build.Root("Home");
            // HomeScene shares its object with a SceneTransition, given no scene here, and with
            // the opener holding the dog chooser template.
            var scene = home.AddComponent<HomeScene>();
            home.AddComponent<SceneTransition>();
            home.AddComponent<PopupOpener>().popupPrefab = DogChooser(prefabs);
            Build.Button(canvas, "Play", scene.StartPlaying);
            var club = Build.Add<SceneTransition>(canvas, "Club");
            club.scene = "ClubScene";
            // Club and Shop are SceneTransition objects made clickable by adding a Button whose
            // listener runs the transition.
            club.gameObject.AddComponent<Button>().onClick.AddListener(club.PerformTransition);

            var identity = Build.Add<PlayerIdentity>(canvas, "Identity");
            identity.displayNameText = Build.Label(identity.gameObject, "Name");
            identity.profileImage = Build.Picture(identity.gameObject, "Avatar");
            identity.loginButton = Build.Animated(identity.gameObject, "Login", identity.Login);
            identity.loginMessage = Build.Label(identity.loginButton.gameObject, "LoginMessage");
            identity.identityButtonPrefabs = GameData.SocialButtons();
            identity.holder = Build.Child(identity.gameObject, "Network").transform;
            identity.onlineStatus = Build.Add<ChildrenStateSwaper>(identity.gameObject, "Online");
            // The login popup template is kept by an opener under Identity.
            identity.loginOpener = Build.Opener<PopupOpener>(identity.gameObject, "LoginOpener", Login(prefabs));

            Ranking(canvas, prefabs);

            Inventory(canvas);
            Settings(canvas, prefabs);
            SpinButton(canvas, prefabs);
            Social(canvas, prefabs);
            var shop = Build.Add<SceneTransition>(canvas, "Shop");
            shop.scene = "ShopScene";
            shop.gameObject.AddComponent<Button>().onClick.AddListener(shop.PerformTransition);
            Build.Wake();
        }

        /// <summary>Spin is on while a rewarded video is ready; after the video the wheel opens, and Turn spins it.</summary>
        static void SpinButton(GameObject canvas, GameObject prefabs)
        {
            AnimatedButton button = Build.Animated(canvas, "Spin");
            // The AudioSource on the button is there for the bonus sound clip.
            button.gameObject.AddComponent<AudioSource>();
            var spin = button.gameObject.AddComponent<SpinButtonUI>();
            // A click asks for the rewarded video; the wheel popup template is handed to
            // SpinButtonUI at the end, not to a PopupOpener.
            button.onClick.AddListener(spin.VideoRewardSpin);
            spin.bonusSound = GameData.Clip();
            spin.adNoticeAnimator = button.gameObject.AddComponent<Animator>();

            var popup = Build.Popup<Popup>(prefabs, "SpinPopup");
            Build.Label(popup.gameObject, "Title", "Spin the wheel!");
            var wheel = Build.Add<SpinWheel>(popup.gameObject, "Wheel");
            wheel.bonusGenerator = GameData.WheelBonus();
            wheel.giftboxBonusGenerator = GameData.GiftBoxBonus();
            // One BonusItem per bonus setting, in the same order; giftBox is 1 when the setting's
            // itemType is BonusItem, else 0, so settings Coin, BonusItem, Hint give 0, 1, 0.
            wheel.bonusItems = new SpinWheel.BonusItem[wheel.bonusGenerator.bonusSettings.Length];
            for (int i = 0; i < wheel.bonusItems.Length; i++)
            {
                bool giftBox = wheel.bonusGenerator.bonusSettings[i].itemType == ItemType.BonusItem;
                wheel.bonusItems[i] = new SpinWheel.BonusItem { bonusIndex = i, giftBox = giftBox ? 1 : 0 };
            }
            // A new AnimationCurve with no keys.
            wheel.AnimationCurve = new AnimationCurve();
            AnimatedButton turn = Build.Animated(popup.gameObject, "Turn", wheel.Spin);
            // Turn's second listener, added after wheel.Spin was passed to Build.Animated.
            turn.onClick.AddListener(turn.Disable);
            spin.popupPrefab = popup.gameObject;
        }

        /// <summary>What every scene has: the main camera (returned) and the background music with its equalizer.</summary>
        static GameObject Common()
        {
            GameObject camera = Build.Root("Main Camera");
            // The MainCamera tag is what Unity's Camera.main looks for.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();

            GameObject music = Build.Root("BackgroundMusic");
            music.tag = "BackgroundMusic";
            // SoundEqualizer is given the AudioSource on its own object.
            music.AddComponent<SoundEqualizer>().backgroundMusic = music.AddComponent<AudioSource>();
            return camera;
        }

        /// <summary>The player's level and level bar; a level-up opens the dog's level-up dialog.</summary>
        static void Ranking(GameObject canvas, GameObject prefabs)
        {
            var ranking = Build.Add<PlayerRankingUI>(canvas, "Ranking");
            ranking.levelProgress = Bar(ranking.gameObject, "LevelBar");
            ranking.currentLevelHolder = Build.Counter(ranking.gameObject, "Level", "Level {0}");
            ranking.nextLevelHolder = Build.Counter(ranking.gameObject, "NextLevel", "next: level {0}");
            // The level-up dialog is made by GameData with its message, under the template holder.
            ranking.levelUpDialog = GameData.Dialog(prefabs, "LevelUpDialog", "Level up! Well done!");
            ranking.levelUpSound = ranking.gameObject.AddComponent<AudioSource>();
        }

        /// <summary>A progress bar: its fill is sized by the value.</summary>
        static ProgressBar Bar(GameObject parent, string name)
        {
            GameObject go = Build.Child(parent, name);
            // The bar object gets a RectTransform before the ProgressBar, and the Fill child gets
            // one too.
            go.AddComponent<RectTransform>();
            var bar = go.AddComponent<ProgressBar>();
            bar.progressTransform = Build.Child(go, "Fill").AddComponent<RectTransform>();
            return bar;
        }

        /// <summary>The player's item counts.</summary>
        static void Inventory(GameObject canvas)
        {
            var inventory = Build.Add<PlayerInventoryUI>(canvas, "Inventory");
            // One holder per item type, each tying an ItemType to its stock.
            inventory.counterHolders = new[]
            {
                Stock(inventory.gameObject, ItemType.Coin, "Coins"),
                Stock(inventory.gameObject, ItemType.Diamond, "Diamonds"),
                Stock(inventory.gameObject, ItemType.Hint, "Hints"),
                Stock(inventory.gameObject, ItemType.Shuffle, "Shuffles"),
                Stock(inventory.gameObject, ItemType.TenSeconds, "TenSeconds"),
            };
        }

        /// <summary>An item count, shown with its name.</summary>
        static PlayerInventoryUI.HolderSetting Stock(GameObject parent, ItemType item, string name)
        {
            var stock = Build.Add<ItemStockButton>(parent, name);
            stock.noUseButton = true;
            // For Coins the counter is named CoinsCount with the format "Coins {0}".
            Build.Counter(stock.gameObject, name + "Count", name + " {0}");
            return new PlayerInventoryUI.HolderSetting { itemType = item, button = stock };
        }

        /// <summary>A button per breed opens the naming popup; confirming it makes that dog the player's first.</summary>
        static GameObject DogChooser(GameObject prefabs)
        {
            // One setup popup template, shared by every breed's opener.
            DogSetupPopup setup = DogSetup(prefabs);
            var chooser = Build.Popup<DogChooserPopup>(prefabs, "DogChooserPopup");
            Build.Label(chooser.gameObject, "Title", "Choose your dog");
            chooser.pagesAnimator = chooser.gameObject.AddComponent<Animator>();
            chooser.leftArrow = Build.Button(chooser.gameObject, "Previous", chooser.PrevPage).gameObject;
            // Previous starts hidden and More shown.
            chooser.leftArrow.SetActive(false);
            chooser.rightArrow = Build.Button(chooser.gameObject, "More", chooser.NextPage).gameObject;
            var male = Build.Add<Toggle>(chooser.gameObject, "Male");
            // One opener per DogBreed value, named by the value, so a breed can be clicked by its
            // enum name.
            foreach (DogBreed breed in Enum.GetValues(typeof(DogBreed)))
            {
                var opener = Build.Opener<DogSetupOpener>(chooser.gameObject, breed.ToString(), setup);
                opener.chosenDogBreed = breed;
                opener.onConfirmed.AddListener(chooser.SetChosenDog);
                // The opener gets a Button so it can be clicked; the click calls OpenPopup.
                opener.gameObject.AddComponent<Button>().onClick.AddListener(opener.OpenPopup);
                // The single Male toggle reports to every opener, so all breeds share the last
                // gender set.
                male.onValueChanged.AddListener(opener.SetMale);
            }
            return chooser.gameObject;
        }

        /// <summary>The dog's name comes filled in; Confirm takes it, and is switched off while the name is empty.</summary>
        static DogSetupPopup DogSetup(GameObject prefabs)
        {
            var popup = Build.Popup<DogSetupPopup>(prefabs, "DogSetupPopup");
            popup.headline = Build.Label(popup.gameObject, "Breed");
            popup.dogNameField = Build.Add<InputField>(popup.gameObject, "DogName");
            // Prefilled with Buddy, so Confirm starts with a name.
            popup.dogNameField.text = "Buddy";
            // Every edit calls Validate through the adapter below.
            popup.dogNameField.onValueChanged.AddListener(popup.Validate);
            var confirm = Build.Button(popup.gameObject, "Confirm", popup.Confirm);
            // The EnableSwapper targets the Confirm button and serves as the popup's okButton.
            var ok = confirm.gameObject.AddComponent<EnableSwapper>();
            ok.targets = new MonoBehaviour[] { confirm };
            popup.okButton = ok;
            return popup;
        }

        /// <summary>The inspector's call of the name field's value change, which passes no text.</summary>
        static void Validate(this DogSetupPopup popup, string name)
        {
            // The typed text is dropped; popup.Validate takes no argument.
            popup.Validate();
        }

        /// <summary>The inspector's persistent call: SetInteractable(false), so a video gives one spin.</summary>
        static void Disable(this AnimatedButton button)
        {
            button.SetInteractable(false);
        }

        /// <summary>The inspector's persistent call: the gender toggle sets the opener's chosenDogMale.</summary>
        static void SetMale(this DogSetupOpener opener, bool male)
        {
            opener.chosenDogMale = male;
        }

        /// <summary>The inspector's persistent calls of the OK button: confirmed = true, then Close.</summary>
        static void Confirm(this DogSetupPopup popup)
        {
            // confirmed is set before Close, so it already reads true while the popup closes.
            popup.confirmed = true;
            popup.Close();
        }
    }
}
