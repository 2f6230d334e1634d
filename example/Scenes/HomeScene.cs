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
            Common();

            GameObject home = Build.Root("Home");
            var scene = home.AddComponent<HomeScene>();
            home.AddComponent<SceneTransition>();
            home.AddComponent<PopupOpener>().popupPrefab = DogChooser(prefabs);
            Build.Button(canvas, "Play", scene.StartPlaying);

            var identity = Build.Add<PlayerIdentity>(canvas, "Identity");
            identity.displayNameText = Build.Label(identity.gameObject, "Name");
            identity.profileImage = Build.Picture(identity.gameObject, "Avatar");
            identity.loginButton = Build.Animated(identity.gameObject, "Login", identity.Login);
            identity.loginMessage = Build.Label(identity.loginButton.gameObject, "LoginMessage");
            identity.identityButtonPrefabs = GameData.SocialButtons();
            identity.holder = Build.Child(identity.gameObject, "Network").transform;
            identity.onlineStatus = Build.Add<ChildrenStateSwaper>(identity.gameObject, "Online");
            identity.loginOpener = Build.Opener<PopupOpener>(identity.gameObject, "LoginOpener", Login(prefabs));

            var ranking = Build.Add<PlayerRankingUI>(canvas, "Ranking");
            ranking.levelProgress = Bar(ranking.gameObject, "LevelBar");
            ranking.currentLevelHolder = Build.Counter(ranking.gameObject, "Level", "Level {0}");
            ranking.nextLevelHolder = Build.Counter(ranking.gameObject, "NextLevel", "next: level {0}");
            ranking.levelUpDialog = GameData.Dialog(prefabs, "LevelUpDialog", "Level up! Well done!");
            ranking.levelUpSound = ranking.gameObject.AddComponent<AudioSource>();

            var inventory = Build.Add<PlayerInventoryUI>(canvas, "Inventory");
            inventory.counterHolders = new[]
            {
                Stock(inventory.gameObject, ItemType.Coin, "Coins"),
                Stock(inventory.gameObject, ItemType.Diamond, "Diamonds"),
                Stock(inventory.gameObject, ItemType.Hint, "Hints"),
                Stock(inventory.gameObject, ItemType.Shuffle, "Shuffles"),
                Stock(inventory.gameObject, ItemType.TenSeconds, "TenSeconds"),
            };
            Build.Wake();
        }

        /// <summary>What every scene has: the main camera and the background music with its equalizer.</summary>
        static void Common()
        {
            GameObject camera = Build.Root("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();

            GameObject music = Build.Root("BackgroundMusic");
            music.tag = "BackgroundMusic";
            music.AddComponent<SoundEqualizer>().backgroundMusic = music.AddComponent<AudioSource>();
        }

        /// <summary>A progress bar: its fill is sized by the value.</summary>
        static ProgressBar Bar(GameObject parent, string name)
        {
            GameObject go = Build.Child(parent, name);
            go.AddComponent<RectTransform>();
            var bar = go.AddComponent<ProgressBar>();
            bar.progressTransform = Build.Child(go, "Fill").AddComponent<RectTransform>();
            return bar;
        }

        /// <summary>An item count, shown with its name.</summary>
        static PlayerInventoryUI.HolderSetting Stock(GameObject parent, ItemType item, string name)
        {
            var stock = Build.Add<ItemStockButton>(parent, name);
            stock.noUseButton = true;
            Build.Counter(stock.gameObject, name + "Count", name + " {0}");
            return new PlayerInventoryUI.HolderSetting { itemType = item, button = stock };
        }

        /// <summary>A button per breed opens the naming popup; confirming it makes that dog the player's first.</summary>
        static GameObject DogChooser(GameObject prefabs)
        {
            DogSetupPopup setup = DogSetup(prefabs);
            var chooser = Build.Popup<DogChooserPopup>(prefabs, "DogChooserPopup");
            Build.Label(chooser.gameObject, "Title", "Choose your dog");
            chooser.pagesAnimator = chooser.gameObject.AddComponent<Animator>();
            chooser.leftArrow = Build.Button(chooser.gameObject, "Previous", chooser.PrevPage).gameObject;
            chooser.leftArrow.SetActive(false);
            chooser.rightArrow = Build.Button(chooser.gameObject, "More", chooser.NextPage).gameObject;
            var male = Build.Add<Toggle>(chooser.gameObject, "Male");
            foreach (DogBreed breed in Enum.GetValues(typeof(DogBreed)))
            {
                var opener = Build.Opener<DogSetupOpener>(chooser.gameObject, breed.ToString(), setup);
                opener.chosenDogBreed = breed;
                opener.onConfirmed.AddListener(chooser.SetChosenDog);
                opener.gameObject.AddComponent<Button>().onClick.AddListener(opener.OpenPopup);
                male.onValueChanged.AddListener(opener.SetMale);
            }
            return chooser.gameObject;
        }

        /// <summary>The dog's name comes filled in; Confirm takes it.</summary>
        static DogSetupPopup DogSetup(GameObject prefabs)
        {
            var popup = Build.Popup<DogSetupPopup>(prefabs, "DogSetupPopup");
            popup.headline = Build.Label(popup.gameObject, "Breed");
            popup.dogNameField = Build.Add<InputField>(popup.gameObject, "DogName");
            popup.dogNameField.text = "Buddy";
            popup.okButton = Build.Button(popup.gameObject, "Confirm", popup.Confirm).gameObject.AddComponent<StateSwapper>();
            return popup;
        }

        /// <summary>The inspector's persistent call: the gender toggle sets the opener's chosenDogMale.</summary>
        static void SetMale(this DogSetupOpener opener, bool male)
        {
            opener.chosenDogMale = male;
        }

        /// <summary>The inspector's persistent calls of the OK button: confirmed = true, then Close.</summary>
        static void Confirm(this DogSetupPopup popup)
        {
            popup.confirmed = true;
            popup.Close();
        }
    }
}
