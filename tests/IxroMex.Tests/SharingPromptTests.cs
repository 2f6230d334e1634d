/*
 * Drives the game through clicks, taps, waits and keys, then checks sharing, the photo booth,
 * scheduled notifications, sound settings, rating and quit prompts, and the info popups. The
 * share, post, notification and rate-box classes keep lists of what they were asked to do; the
 * tests read these back, and the constructor empties them before each test. Helpers choose the
 * first dog, queue a server config answer, move past the tutorials and close reward popups, and
 * Columns finds pairs of board cells to tap.
 */
using System.Collections.Generic;
using BrainCloud;
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.UI;
using NatCamU.Core;
using PaperPlaneTools;
using SA.Common.Models;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Notifications = Assets.SimpleAndroidNotifications.NotificationManager;
using NotificationParams = Assets.SimpleAndroidNotifications.NotificationParams;
using Object = UnityEngine.Object;

namespace IxroMex.Tests
{
    /// <summary>Sharing, the photo booth, notifications, sound settings and prompts: J32-J36.</summary>
    public class SharingPromptTests : GameTest
    {
        /// <summary>
        /// Suffix that each shared text ends with once its placeholder is replaced.
        /// </summary>
        const string Tags = "https://play.google.com/store/apps/details?id=YOUR_ANDROID_BUNDLE_ID #WIMD #FidgetSpinner";

        /// <summary>
        /// xUnit builds a new instance for each test, but these lists live on shared objects, so
        /// they are emptied here to keep one test's shares, posts, notifications and rating
        /// requests out of the next.
        /// </summary>
        public SharingPromptTests()
        {
            SPShareUtility.Shares.Clear();
            SPTwitter.Instance.Posts.Clear();
            SPInstagram.Instance.Posts.Clear();
            Notifications.Scheduled.Clear();
            RateBox.Instance.Requests.Clear();
        }

        void ChooseDog()
        {
            // The first Play opens the dog choice; tests that need a dog call this before anything
            // else.
            Run("click Play", "click Male", "click Beagle", "click Confirm");
        }

        /// <summary>The server's config, answered when the game loads it after signing in.</summary>
        static void ServerConfig(string name, string value)
        {
            // Queued, so it answers the next LoadGlobalConfig request; the returned config holds a
            // single entry with the given name and value.
            BrainCloudServer.Queue("LoadGlobalConfig", "{\"status\":200,\"data\":{\"response\":{\"scriptSuccess\":true,\"scriptReturn\":{"
                + "\"a\":{\"name\":\"" + name + "\",\"value\":\"" + value + "\"}}}}}");
        }

        /// <summary>As if the tutorials were played: the missions after them are made.</summary>
        static void FinishTutorials()
        {
            GameProgressManager progress = GameManager.instance.progressManager;
            // GenerateNewMissions runs after SetProgress so that the new missions are made from
            // the updated progress.
            progress.playerProgress.SetProgress(2, 2);
            progress.GenerateNewMissions();
        }

        /// <summary>Takes the rewards shown (level-up and milestone rewards come one after another).</summary>
        void CloseRewards()
        {
            // Loops because more than one reward popup can follow another.
            while (Screen().Contains("popup RewardPopup"))
            {
                Run("click Close");
            }
        }

        [Fact]
        public void J32_AScreenshotAndTheProfileCardAreSharedWithThePlaceholdersReplaced()
        {
            Run("click Screenshot", "click Facebook");
            Assert.Contains("Opening Facebook...", Screen());
            ShareRecord share = SPShareUtility.Shares[0];
            Assert.Equal("FacebookShare", share.Method);
            // The placeholder in the text is replaced and Tags is appended.
            Assert.Equal("Playing IxroMex with my dog! " + Tags, share.Texts[0]);
            Assert.NotNull(share.Texture);

            Run("click ProfileCard", "wait 1");
            share = SPShareUtility.Shares[1];
            Assert.Equal("ShareMedia", share.Method);
            Assert.Equal("My dogs and me in IxroMex " + Tags, share.Texts[1]);
            Assert.NotNull(share.Texture);
            // After the one-second wait, the profile card used for the picture is gone again.
            Assert.DoesNotContain("PlayerProfileAppCard", Screen());
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void J32_ATweetMayGiveTheShareBonusThenNoneForFiveMinutes()
        {
            Run("wait 2", "click Login", "click Twitter", "click Close", "click Close");
            int coins = GameManager.instance.playerManager.playerData.GetInventory(ItemType.Coin).balance;
            int tweets = 0;
            // The bonus comes by chance, so tweets repeat until a reward popup shows; the guard
            // fails the test after nine tries instead of looping forever.
            while (!Screen().Contains("RewardPopup"))
            {
                Assert.True(++tweets < 10);
                Run("click Screenshot", "click Twitter");
            }
            Assert.Equal(tweets, SPTwitter.Instance.Posts.Count);
            Assert.Equal("Playing IxroMex with my dog! " + Tags, SPTwitter.Instance.Posts[0].Texts[0]);
            Run("click Close");
            // The share bonus is 20 coins.
            Assert.Equal(coins + 20, GameManager.instance.playerManager.playerData.GetInventory(ItemType.Coin).balance);

            // Right after a bonus, four more tweets give none: the clock is not moved, so they all
            // fall inside the five minutes.
            for (int i = 0; i < 4; i++)
            {
                Run("click Screenshot", "click Twitter");
                Assert.DoesNotContain("RewardPopup", Screen());
            }
        }

        [Fact]
        public void J33_ThePhotoBoothPosesTheDogAndSharesThePictureTaken()
        {
            ChooseDog();
            Run("click PhotoBooth", "click OK");
            PhotoBoothUI booth = Object.FindObjectOfType<PhotoBoothUI>();
            Assert.NotNull(booth.dogHolder.Find("BeagleRig(Clone)"));
            // No .Scene.InitAction key is left in PlayerPrefs once the booth is open.
            Assert.False(PlayerPrefs.HasKey(".Scene.InitAction"));

            Run("click Flip", "click HatOn", "click Sticker");
            // Flip mirrors the dog through a negative x scale.
            Assert.Equal(-1f, booth.dogHolder.localScale.x);
            Assert.True(booth.dogOverlayEffects[0].effect.activeSelf);
            Assert.Equal(1, Object.FindObjectOfType<PhotoDecorItems>().itemHolder.childCount);

            Run("click TakePicture");
            Assert.False(booth.uiHolder.activeSelf);
            Assert.Contains("popup SharePopup: Say cheese!", Screen());
            // The texture is kept so it can be checked after sharing.
            Texture photo = booth.natCam.preview.material.mainTexture;
            Assert.True(photo != null);

            Run("click Instagram");
            // Unity's overloaded == reports a destroyed object as null, which Assert.Null would
            // not detect; sharing frees the photo texture.
            Assert.True(photo == null);
            Assert.Equal("Me and my dog in IxroMex " + Tags, SPInstagram.Instance.Posts[0].Texts[0]);
            // A first pixel other than transparent black shows that the posted picture has
            // content.
            Assert.NotEqual(default(Color32), SPInstagram.Instance.Posts[0].Texture.GetPixels32()[0]);
            Assert.True(booth.uiHolder.activeSelf);
            Assert.True(NatCam.IsPlaying);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void J33_AClubCardsPhotoPosesItsPictureInsteadOfTheDog()
        {
            ChooseDog();
            GameManager.instance.playerManager.playerCollectibles.UnlockDogCard("corgi-1");
            Run("click Club", "click Photo");
            PhotoBoothUI booth = Object.FindObjectOfType<PhotoBoothUI>();
            Assert.False(booth.dogHolder.gameObject.activeSelf);
            // The card's thumbnail takes the place of the dog.
            Assert.Equal(booth.dogCardConfig["corgi-1"].thumbnail, booth.dogSprite.sprite);
        }

        [Fact]
        public void J33_WithNoCameraTheErrorClosesTheBooth()
        {
            DeviceCamera camera = DeviceCamera.Cameras[0];
            // Cameras is shared between tests, so the removed camera is put back in finally even
            // when an assertion fails.
            DeviceCamera.Cameras.Clear();
            try
            {
                ChooseDog();
                Run("click PhotoBooth", "click OK");
                Assert.Contains("popup AlertPopup: Device Camera | No available camera found", Screen());
                // Neutral is the alert's button; pressing it leaves the booth for HomeScene.
                Run("click Neutral");
                Assert.Contains("scene: HomeScene", Screen());
            }
            finally
            {
                DeviceCamera.Cameras.Add(camera);
            }
        }

        [Fact]
        public void J33_HeldUpsideDownTheControlsAndThePictureTurnTheOtherWay()
        {
            ChooseDog();
            Run("click PhotoBooth", "click OK");
            Transform button = GameObject.Find("TakePicture").transform;
            // The third argument is the number of decimal places compared.
            Assert.Equal(90f, button.localEulerAngles.z, 3);

            Input.deviceOrientation = DeviceOrientation.PortraitUpsideDown;
            // The short wait lets the controls follow the new orientation before the picture is
            // taken.
            Run("wait 0.1", "click TakePicture");
            Assert.Equal(270f, button.localEulerAngles.z, 3);
            Texture2D picture = Object.FindObjectOfType<SharePopup>().imageHolder.texture;
            // The picture is rotated, so its width equals the screen's height.
            Assert.Equal(UnityEngine.Screen.height, picture.width);
        }

        [Fact]
        public void J34_PausingSchedulesTheReadyMissionAndTheDogsReminderResumingCancelsThem()
        {
            // The delay scale is queued before the game loads the server config.
            ServerConfig("next_mission_delay_scale", "60");
            Host.ApplicationPause(true);
            // With no dog and no missions yet, pausing schedules nothing.
            Assert.Empty(Notifications.Scheduled);

            ChooseDog();
            FinishTutorials();
            Host.ApplicationPause(true);
            List<NotificationParams> sent = Notifications.Scheduled;
            Assert.Equal(2, sent.Count);
            Assert.Equal("Your mission is ready! #WIMD", sent[0].Message);
            // The range allows for time passing between scheduling and this check.
            Assert.InRange(sent[0].Delay.TotalSeconds, 599, 600);
            Assert.Equal("IxroMex", sent[1].Title);
            Assert.Equal("Buddy misses you! Come and play with him.", sent[1].Message);
            Assert.Equal(24, sent[1].Delay.TotalHours);

            // Resuming cancels both notifications.
            Host.ApplicationPause(false);
            Assert.Empty(Notifications.Scheduled);

            // Turning notifications off in settings and saving stores notification_on as 0, and
            // later pauses schedule nothing.
            Run("click Settings", "click Notifications", "click Save");
            Host.ApplicationPause(true);
            Assert.Empty(Notifications.Scheduled);
            Assert.Equal(0, PlayerPrefs.GetInt("notification_on"));
        }

        [Fact]
        public void J35_MutingKeepsTheVolumeSetAndUnmutingBringsItBack()
        {
            Run("click Settings");
            Object.FindObjectOfType<MusicManager>().GetComponent<Slider>().value = 0.5f;
            // The volume is saved, then the settings are opened again to read it back.
            Run("click Save", "click Settings");
            SoundEqualizer music = Object.FindObjectOfType<SoundEqualizer>();
            Assert.Equal(0.5f, music.MusicVolume);

            Run("click Music");
            // Muting sets both the stored volume and the playing source to 0.
            Assert.Equal(0f, music.MusicVolume);
            Assert.Equal(0f, music.backgroundMusic.volume);
            Assert.Contains("Music \"Music: off\"", Screen());
            Run("click Music");
            // Unmuting restores 0.5, the volume set before muting.
            Assert.Equal(0.5f, music.MusicVolume);
            Assert.Equal(0.5f, music.backgroundMusic.volume);
        }

        [Fact]
        public void J35_InPlayEachTileEventHasItsSoundAndEachGameStateItsMusic()
        {
            ChooseDog();
            Run("click Play", "wait 2");
            GameSoundManager sounds = Object.FindObjectOfType<GameSoundManager>();
            GamePlayMusic musicState = Object.FindObjectOfType<GamePlayMusic>();
            AudioSource music = Object.FindObjectOfType<SoundEqualizer>().backgroundMusic;
            Board board = Object.FindObjectOfType<GamePlayManager>().game.board;
            // Two cells whose items don't match, used for the select, deselect and unmatchable
            // sounds.
            int[] unlike = Columns(board, false);

            Run("tap 0 " + unlike[0]);
            Assert.True(sounds.selectSound.isPlaying);
            // Tapping the selected cell again deselects it.
            Run("tap 0 " + unlike[0]);
            Assert.True(sounds.deselectSound.isPlaying);
            Run("tap 0 " + unlike[0], "tap 0 " + unlike[1]);
            Assert.True(sounds.unmatchableSound.isPlaying);

            Run("click Pause");
            Assert.Equal(musicState.gamePauseMusic, music.clip);
            Run("click Resume");
            Assert.Equal("Theme", music.clip.name);

            // Matches alike pairs until the board has no items left, which completes the level and
            // changes the music.
            while (board.CountItems<IItemAttachable>() > 0)
            {
                int[] alike = Columns(board, true);
                Run("tap 0 " + alike[0], "tap 0 " + alike[1]);
            }
            Assert.True(sounds.matchingSounds[0].matchedSound.isPlaying);
            Assert.Equal(musicState.gameCompleteMusic, music.clip);
        }

        /// <summary>Two columns of the one-row board whose items are alike, or not.</summary>
        static int[] Columns(Board board, bool alike)
        {
            // Tries each pair of columns once, left before right, and returns the first pair that
            // fits the request.
            for (int a = 0; a < board.Columns; a++)
            {
                for (int b = a + 1; b < board.Columns; b++)
                {
                    List<IItemAttachable> first = board[0, a].GetItems<IItemAttachable>();
                    List<IItemAttachable> second = board[0, b].GetItems<IItemAttachable>();
                    // Only the first item in each cell is compared, and cells with no items are
                    // skipped; two items are alike when both their group and their number match.
                    if (first.Count > 0 && second.Count > 0 && alike == (first[0].GetItemGroup() == second[0].GetItemGroup()
                        && first[0].GetItemNumber() == second[0].GetItemNumber()))
                    {
                        return new[] { a, b };
                    }
                }
            }
            // Null when no pair fits.
            return null;
        }

        [Fact]
        public void J36_EscapeAsksBeforeQuittingAndRateOpensTheRateBox()
        {
            Run("click Settings", "click Rate", "click Close");
            // Rate from the settings asks the rate box for ForceShow.
            Assert.Equal(new[] { "ForceShow" }, RateBox.Instance.Requests);

            Run("key escape");
            Assert.Contains("popup AlertPopup: Oops, hold on... | Are you sure to quit?", Screen());
            Run("click Cancel");
            Assert.False(Host.QuitRequested);
            // After two escapes and two cancels, no quit alert is left open.
            Run("key escape", "key escape", "click Cancel", "click Cancel");
            Assert.DoesNotContain("AlertPopup", Screen());
            Run("key escape", "click OK");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void J36_ALevelUpAsksForARatingOnTheNextSceneButNotInPlay()
        {
            ChooseDog();
            // These 60 points raise the level, which leads to the rating request.
            GameManager.instance.playerManager.UpdateScore(new MissionScore { starsScore = new MissionScore.ScoreScheme { expPoints = 60 } });
            Run("wait 5", "click Close");
            CloseRewards();
            Run("click Play");
            Assert.Contains("scene: PlayScene", Screen());
            // No rating is requested while in play.
            Assert.Empty(RateBox.Instance.Requests);

            Run("wait 2", "click Pause", "click Quit");
            Assert.Contains("scene: HomeScene", Screen());
            // Leaving play for home requests the rating once, and no RatingReminder key is left
            // afterwards.
            Assert.Equal(new[] { "Show" }, RateBox.Instance.Requests);
            Assert.False(PlayerPrefs.HasKey("RatingReminder"));
        }

        [Fact]
        public void J36_TheLoginReminderShowsTheFirstTimeThenByChanceNeverOnTheMap()
        {
            // The reminder setting is queued as the server config before the game loads it.
            ServerConfig("login_reminder", "0");
            ChooseDog();
            FinishTutorials();
            Run("click Play");
            Assert.Contains("scene: MapScene", Screen());
            // The map does not show the login reminder.
            Assert.DoesNotContain("LoginReminderPopup", Screen());

            CloseRewards();
            Run("click Home");
            // The first visit home after that shows it.
            Assert.Contains("popup LoginReminderPopup", Screen());
            Run("click Close", "click Club");
            // Closing it and moving on does not bring it back.
            Assert.DoesNotContain("LoginReminderPopup", Screen());
        }

        [Fact]
        public void J36_TheGuideInfoAndTipPopupsShowTheirTexts()
        {
            Run("click Guide");
            Assert.Contains("popup GameGuidePopup: How to play", Screen());
            Run("click Close", "click About");
            Assert.Contains("popup InfoPopup: About | Play missions with your dog", Screen());
            Run("click Close", "click Tip");
            Assert.Contains("popup AlertPopup: Tip | A hint shows a pair that matches.", Screen());
        }
    }
}
