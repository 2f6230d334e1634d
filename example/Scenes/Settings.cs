/*
 * Wires the home screen's settings, sharing and help buttons, and sets up the match's sounds. Each
 * button is an opener placed under the canvas, given a popup prefab built under the prefabs
 * holder, plus a UI Button whose click calls the opener; two openers also react to their popup's
 * events. SettingsPopup, ProfileCard and BoothConfirmation build those prefabs, and OnOff adds an
 * on/off caption to a toggle. The extension methods Slide and RateNow wrap component calls in the
 * shapes that slider and button listeners accept. PlaySounds fills a sound manager with named
 * sources and takes the music equalizer from the active scene's roots.
 */
using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.UI;
using Ricimi;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// The home screen's settings, sharing and help: Settings (music, sound, notifications, rating, version),
        /// Screenshot and ProfileCard (shared), PhotoBooth (asks first), Guide, About and Tip.
        /// </summary>
        static void Settings(GameObject canvas, GameObject prefabs)
        {
            // The popup prefab is built first, as the argument, so the opener is created already
            // holding it. The Button added next is what makes the opener clickable.
            var settings = Build.Opener<PopupOpener>(canvas, "Settings", SettingsPopup(prefabs));
            settings.gameObject.AddComponent<Button>().onClick.AddListener(settings.OpenPopup);

            var screenshot = Build.Opener<ScreenshotShareOpener>(canvas, "Screenshot", Share(prefabs));
            // APP_NAME, APP_URL and HASH_TAGS are left as literal tokens in this text; nothing
            // here fills them in.
            screenshot.shareDesc = "Playing APP_NAME with my dog! APP_URL HASH_TAGS";
            screenshot.gameObject.AddComponent<Button>().onClick.AddListener(screenshot.OpenPopup);

            var card = Build.Opener<AppCardOpener>(canvas, "ProfileCard", ProfileCard(prefabs));
            // A click captures the card rather than opening a popup.
            card.gameObject.AddComponent<Button>().onClick.AddListener(card.CreateAppCard);
            // The share runs from onPopupClosed, so it happens only after the card popup closes.
            // The lambda captures this opener, so every close shares this card with the fixed
            // text.
            card.onPopupClosed.AddListener(() => card.SocialShare("My dogs and me in APP_NAME APP_URL HASH_TAGS"));

            // The confirmation prefab carries its own scene change on OK. Title and message are
            // set on the opener, not on the popup.
            var booth = Build.Opener<ConfirmationOpener>(canvas, "PhotoBooth", BoothConfirmation(prefabs));
            booth.title = "Photo booth";
            booth.message = "Take a picture with your dog? The camera opens.";
            booth.gameObject.AddComponent<Button>().onClick.AddListener(booth.OpenPopup);

            // The guide popup is built inline: only its headline label and content Image are
            // bound.
            var guidePopup = Build.Popup<GameGuidePopup>(prefabs, "GameGuidePopup");
            guidePopup.headlineText = Build.Label(guidePopup.gameObject, "Headline");
            guidePopup.contentImage = Build.Add<Image>(guidePopup.gameObject, "Content");
            var guide = Build.Opener<GameGuideOpener>(canvas, "Guide", guidePopup);
            guide.headline = "How to play: match two alike items joined by a short path";
            // The guide image comes from GameData.Blank(); no picture is loaded here.
            guide.guideImage = GameData.Blank();
            guide.gameObject.AddComponent<Button>().onClick.AddListener(guide.OpenPopup);

            var infoPopup = Build.Popup<InfoPopup>(prefabs, "InfoPopup");
            infoPopup.titleText = Build.Label(infoPopup.gameObject, "Title");
            infoPopup.subtitleText = Build.Label(infoPopup.gameObject, "Subtitle");
            infoPopup.infoText = Build.Label(infoPopup.gameObject, "Info");
            // The info image is a SpritesHolder rather than a plain Image.
            infoPopup.imageHolder = Build.Add<SpritesHolder>(infoPopup.gameObject, "Image");
            var about = Build.Opener<InfoOpener>(canvas, "About", infoPopup);
            about.title = "About";
            about.infoMessage = "Play missions with your dog, collect treats and unlock dog cards.";
            about.gameObject.AddComponent<Button>().onClick.AddListener(about.OpenPopup);

            // The tip has no popup prefab. It is a QuickInfo component whose Button calls Alert
            // directly.
            var tip = Build.Add<QuickInfo>(canvas, "Tip");
            tip.title = "Tip";
            tip.message = "A hint shows a pair that matches.";
            tip.gameObject.AddComponent<Button>().onClick.AddListener(tip.Alert);
        }

        /// <summary>Mute buttons, volume sliders, the notifications switch, Rate, the version and Save.</summary>
        static SettingsPopup SettingsPopup(GameObject prefabs)
        {
            var popup = Build.Popup<SettingsPopup>(prefabs, "SettingsPopup");
            GameObject go = popup.gameObject;
            // Each toggle pairs its component with a Button that calls the component's toggle
            // method, then gets an on/off caption under it.
            var music = Build.Add<MusicButton>(go, "Music");
            music.gameObject.AddComponent<Button>().onClick.AddListener(music.Toogle);
            OnOff(music.gameObject, "Music");
            var sound = Build.Add<SoundButton>(go, "Sound");
            sound.gameObject.AddComponent<Button>().onClick.AddListener(sound.Toogle);
            OnOff(sound.gameObject, "Sound");
            var musicVolume = Build.Add<Slider>(go, "MusicVolume");
            // Each slider gets its own MusicManager or SoundManager on the slider's object. The
            // Slide extension below adapts it to the slider's float listener.
            musicVolume.onValueChanged.AddListener(musicVolume.gameObject.AddComponent<MusicManager>().Slide);
            var soundVolume = Build.Add<Slider>(go, "SoundVolume");
            soundVolume.onValueChanged.AddListener(soundVolume.gameObject.AddComponent<SoundManager>().Slide);
            var notifications = Build.Add<SettingToggleButton>(go, "Notifications");
            // The key under which this switch keeps its state; anything else reading the
            // notifications setting needs the same string.
            notifications.prefKey = "notification_on";
            notifications.gameObject.AddComponent<Button>().onClick.AddListener(notifications.Toggle);
            OnOff(notifications.gameObject, "Notifications");
            var rate = Build.Add<RateButton>(go, "Rate");
            rate.gameObject.AddComponent<Button>().onClick.AddListener(rate.RateNow);
            // CurrentVersionText is added to the label's own object; no text is set here.
            Build.Label(go, "Version").gameObject.AddComponent<CurrentVersionText>();
            // Save and Close are passed in that order to one button.
            Build.Button(go, "Save", popup.Save, popup.Close);
            return popup;
        }

        /// <summary>A caption that reads "NAME: on" or "NAME: off" with its button's state.</summary>
        static void OnOff(GameObject button, string name)
        {
            // The child's name is the button's name plus "State". For "Music" that gives
            // "MusicState", reading "Music: on" or "Music: off".
            var text = Build.Label(button, name + "State").gameObject.AddComponent<TextSwapper>();
            text.enabledText = name + ": on";
            text.disabledText = name + ": off";
        }

        /// <summary>The inspector's persistent call of a volume slider (its value is read from the slider).</summary>
        static void Slide(this MusicManager manager, float volume)
        {
            // The float is there only to match the slider's listener signature; SwitchMusic itself
            // takes no value.
            manager.SwitchMusic();
        }

        static void Slide(this SoundManager manager, float volume)
        {
            // Same shape for the sound slider: the listener needs the float, and the call takes
            // none.
            manager.SwitchMusic();
        }

        /// <summary>The inspector's persistent call: ShowRateBox(force: true).</summary>
        static void RateNow(this RateButton button)
        {
            // Gives RateButton a parameterless method that a Button's onClick can take, always
            // passing true.
            button.ShowRateBox(true);
        }

        /// <summary>The player's card, captured and shared: name, level, counts and dogs.</summary>
        static PlayerProfileAppCard ProfileCard(GameObject prefabs)
        {
            var popup = Build.Popup<PlayerProfileAppCard>(prefabs, "PlayerProfileAppCard", false);
            GameObject go = popup.gameObject;
            popup.avatarLoader = Build.Picture(go, "Avatar");
            popup.nameText = Build.Label(go, "Name");
            // Each counter has its own format: level 7 reads "Level 7", and 120 exp reads "120
            // exp".
            popup.levelCounter = Build.Counter(go, "Level", "Level {0}");
            popup.expCounter = Build.Counter(go, "Exp", "{0} exp");
            popup.starsCounter = Build.Counter(go, "Stars", "{0} stars");
            popup.missionsCounter = Build.Counter(go, "Missions", "{0} missions");
            popup.badgesCounter = Build.Counter(go, "Badges", "{0} badges");
            popup.candiesCounter = Build.Counter(go, "Candies", "{0} candies");
            popup.dogBreedConfig = GameData.DogShop();
            // The dog template, an Image with a DogName label, is built beside this holder rather
            // than inside it.
            popup.dogsHolder = Build.Child(go, "Dogs").transform;
            popup.dogItem = Build.Add<Image>(go, "Dog").gameObject;
            Build.Label(popup.dogItem, "DogName");
            return popup;
        }

        /// <summary>OK goes to the photo booth with the active dog; Cancel stays.</summary>
        static ConfirmationPopup BoothConfirmation(GameObject prefabs)
        {
            var popup = Build.Popup<ConfirmationPopup>(prefabs, "ConfirmationPopup", false);
            popup.titleText = Build.Label(popup.gameObject, "Title");
            popup.infoText = Build.Label(popup.gameObject, "Info");
            // The scene change sits on the confirmation popup's own object, so its OK button can
            // reach it.
            var booth = popup.gameObject.AddComponent<SceneTransition>();
            booth.scene = "PhotoBoothScene";
            // The init action string is passed to the transition as is; its parts are not read
            // here.
            booth.initAction = "MyDog|Active";
            // Close and PerformTransition are passed in that order; Cancel gets only Close.
            Build.Button(popup.gameObject, "OK", popup.Close, booth.PerformTransition);
            Build.Button(popup.gameObject, "Cancel", popup.Close);
            return popup;
        }

        /// <summary>
        /// The match's sounds: one per tile event, for a plain pair's matching and match, and for collecting; and
        /// the music of each game state, in place of the scene's theme.
        /// </summary>
        static void PlaySounds(GameObject root)
        {
            var sounds = Build.Add<GameSoundManager>(root, "Sounds");
            GameObject go = sounds.gameObject;
            // Each event sound is an AudioSource child named after the event, holding a clip of
            // the same name, built by Sound.
            sounds.selectSound = Sound(go, "Select");
            sounds.deselectSound = Sound(go, "Deselect");
            sounds.mismatchedSound = Sound(go, "Mismatched");
            sounds.unmatchableSound = Sound(go, "Unmatchable");
            sounds.hintSound = Sound(go, "Hint");
            sounds.shuffleSound = Sound(go, "Shuffle");
            sounds.matchingSounds = new[]
            {
                new GameSoundManager.MatchingSound { itemType = ItemType.None, matchingSound = Sound(go, "Matching"), matchedSound = Sound(go, "Matched") },
            };
            // The RandomSound has one clip to choose from, and this one component serves as both
            // the matching and the collectible sound below.
            var collect = Sound(go, "Collect").gameObject.AddComponent<RandomSound>();
            collect.audioClips = new[] { new AudioClip() };
            sounds.collectibleSounds = new[]
            {
                new GameSoundManager.CollectibleSound { nameMatching = new MatchingSetting(MatchingSetting.Type.Any, ""), matchingSound = collect, collectibleSound = collect },
            };

            var music = Build.Add<GamePlayMusic>(root, "Music");
            // Scans the active scene's root objects for the one tagged BackgroundMusic. If several
            // carry the tag, the last one found wins.
            foreach (GameObject scene in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                if (scene.tag == "BackgroundMusic")
                {
                    music.soundEqualizer = scene.GetComponent<SoundEqualizer>();
                }
            }
            // Relies on the scan above having set soundEqualizer. Its background source then gets
            // a clip named Theme.
            music.soundEqualizer.backgroundMusic.clip = new AudioClip { name = "Theme" };
            music.matingTimeMusic = new AudioClip { name = "MatingTime" };
            music.powerTimeMusic = new AudioClip { name = "PowerTime" };
            music.gamePauseMusic = new AudioClip { name = "Pause" };
            music.gameCompleteMusic = new AudioClip { name = "Complete" };
            music.gameOverMusic = new AudioClip { name = "GameOver" };
            music.transitionSound = Sound(music.gameObject, "Transition");
        }

        /// <summary>A sound that plays until stopped, so that it shows as played.</summary>
        static AudioSource Sound(GameObject parent, string name)
        {
            var sound = Build.Add<AudioSource>(parent, name);
            // The clip takes the source's name, so the Select source holds a clip named Select.
            sound.clip = new AudioClip { name = name };
            return sound;
        }
    }
}
