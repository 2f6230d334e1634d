/*
 * Follows the player's progress across scenes, sessions and reboots: tutorial milestones,
 * submitting missions and their rewards, experience levels, the play clock's overheat and cooling,
 * the mission popup and the map camera. Win and Pair clear a board by scanning every cell for a
 * repeated face and tapping the two positions. PlayFirstTutorial and PlayTutorials reach the map.
 * QuickOverheat queues a LoadGlobalConfig response with short timings before a test plays. Several
 * tests reboot through Example.Program.Boot and compare values against those held before, calling
 * PlayerPrefs.Save first so stored values carry over.
 */
using System.Collections.Generic;
using System.Linq;
using BrainCloud;
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.UI;
using IxroMex.Utils;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace IxroMex.Tests
{
    public class ProgressTests : GameTest
    {
        static GameManager Game => GameManager.instance;

        /// <summary>
        /// Re-read on every access, so it follows the manager after a reboot.
        /// </summary>
        static PlayerProgress Progress => Game.progressManager.playerProgress;

        static int[] Ids(IEnumerable<MissionScore> missions) => missions.Select(m => m.mission.id).ToArray();

        static int Coins => Game.playerManager.playerData.GetInventory(ItemType.Coin).balance;

        /// <summary>Taps pairs of like items until none is left (the levels here are one row: every pair connects).</summary>
        void Win()
        {
            // Gives the board a moment before scanning.
            Run("wait 1");
            for (string[] pair = Pair(); pair != null; pair = Pair())
            {
                Run("tap " + pair[0], "tap " + pair[1]);
            }
            // Lets the result popup appear.
            Run("wait 2");
        }

        /// <summary>
        /// Returns the first repeated face in row-major order as two "row col" strings, earlier
        /// cell first, or null when no face repeats. Only the first item of each cell counts.
        /// </summary>
        static string[] Pair()
        {
            Board board = Object.FindObjectOfType<GamePlayManager>().game.board;
            var seen = new Dictionary<string, string>();
            for (int row = 0; row < board.Rows; row++)
            {
                for (int col = 0; col < board.Columns; col++)
                {
                    List<IItemAttachable> items = board[row, col].GetItems<IItemAttachable>();
                    // Group and number joined as the face; a cell with no items is skipped.
                    string face = items.Count > 0 ? items[0].GetItemGroup() + items[0].GetItemNumber() : null;
                    if (face != null && seen.ContainsKey(face))
                    {
                        return new[] { seen[face], row + " " + col };
                    }
                    if (face != null)
                    {
                        seen[face] = row + " " + col;
                    }
                }
            }
            return null;
        }

        /// <summary>Chooses a dog and plays the first tutorial up to its result.</summary>
        void PlayFirstTutorial()
        {
            Run("click Play", "click Male", "click Beagle", "click Confirm", "click Play");
            Win();
        }

        /// <summary>Both tutorials, resting on the second's board as long as asked; ends on the map.</summary>
        void PlayTutorials(int wait = 0)
        {
            PlayFirstTutorial();
            // Rests for the given number of seconds on the second board before winning it, which
            // adds to the play clock.
            Run("click Next", "click Close", "wait " + wait);
            Win();
            Run("click Next", "click Close");
        }

        /// <summary>The server's config: overheated after 20 s of play, plus 300 s to cool off, ten times the idle time.</summary>
        static void QuickOverheat()
        {
            BrainCloudServer.Queue("LoadGlobalConfig", "{\"status\":200,\"data\":{\"response\":{\"scriptSuccess\":true,\"scriptReturn\":"
                + "{\"a\":{\"name\":\"overheat_time\",\"value\":\"20\"},\"b\":{\"name\":\"cooling_time\",\"value\":\"300\"},"
                + "\"c\":{\"name\":\"resting_scale\",\"value\":\"10\"}}}}}");
        }

        [Fact]
        public void PlayingOverheatsTheClockAndCoolingDownBringsTheNextMission()
        {
            QuickOverheat();
            // 25 s on the second board pushes play time past the 20 s limit.
            PlayTutorials(25);
            PlayingClockManager clock = Game.clockManager;
            Assert.True(clock.playerOverheated);
            // 20 s played, then the 300 s cooling time on top, less what the rests since took off.
            Assert.InRange(clock.playingTime, 250, 320);
            Assert.Equal(new[] { 1, 2 }, Ids(Progress.MissionHistory));
            // While overheated, no new missions arrive.
            Assert.Empty(Game.progressManager.NewMissions);

            var waits = new List<int>();
            Game.progressManager.onMissionReady.AddListener(m => waits.Add(m.SecondsToReady));
            // 40 s later the clock has cooled. Mission 3 arrives with a 10 s wait.
            Run("wait 40");
            Assert.False(clock.playerOverheated);
            Assert.InRange(clock.playingTime, 0, 20);
            Assert.Equal(new[] { 3 }, Ids(Game.progressManager.NewMissions));
            Assert.Equal(new[] { 10 }, waits);

            float before = clock.playingTime;
            Run("click Home");
            // Going home saves play time in the encrypted prefs, within 0.1 s of the value read
            // before.
            float saved = UEncryptPrefs.GetFloat("lastPlayingTime", -1);
            Assert.InRange(saved, before - 0.1f, before);
            PlayerPrefs.Save();
            Example.Program.Boot(dataPath);
            // After a reboot the clock resumes from the saved value, less up to 3 s.
            Assert.InRange(Game.clockManager.playingTime, saved - 3, saved);
        }

        [Fact]
        public void SubmittingWhileOverheatedWarnsAndDelaysTheNewMissionsByAnHour()
        {
            QuickOverheat();
            PlayTutorials(25);
            var waits = new List<int>();
            Game.progressManager.onMissionReady.AddListener(m => waits.Add(m.SecondsToReady));
            // Submitting while overheated shows the warning, and both new missions wait 3600 s.
            Run("click Submit mission 2");
            Assert.Contains("Playing Overheat", Screen());
            Assert.Equal(new[] { 3, 4 }, Ids(Game.progressManager.NewMissions));
            Assert.Equal(new[] { 3600, 3600 }, waits);

            // The app closes: the clock saved on the way out is the one the game had, not the one of the last scene.
            float atExit = Game.clockManager.playingTime;
            Application.Quit();
            PlayerPrefs.Save();
            Example.Program.Boot(dataPath);
            Assert.InRange(Game.clockManager.playingTime, atExit - 3, atExit);
        }

        [Fact]
        public void FreshStartMakesTheFirstMissionAndTheNextStartReadsThePlayerBack()
        {
            GameManager first = Game;
            Assert.NotNull(first);
            Assert.Equal(new[] { 1 }, Ids(Progress.MissionHistory));
            Assert.Equal(0, Progress.CurrentMilestoneId);
            Assert.Equal(1, Game.playerManager.playerData.ExpLevel);
            // Notifications default to on for a fresh player.
            Assert.Equal(1, PlayerPrefs.GetInt("notification_on"));
            var second = new GameObject("SecondGameManager");
            second.AddComponent<GameManager>();
            Run("wait 0.1");
            // The second GameManager is destroyed within 0.1 s; Unity's == treats a destroyed
            // object as null.
            Assert.True(second == null);
            Assert.Same(first, Game);

            PlayFirstTutorial();
            Run("click Next", "click Close");
            // Reboots, so a new GameManager reads the player back.
            Example.Program.Boot(dataPath);

            Assert.NotSame(first, Game);
            Assert.Equal(1, Progress.CurrentMilestoneId);
            Assert.Equal(new[] { 1, 2 }, Ids(Progress.MissionHistory));
            Assert.Equal(3, Progress.MissionHistory[0].AchievedStars);
            // Tutorial 1 left three stars and 20 coins.
            Assert.Equal(20, Coins);

            // The second tutorial and both missions, then a new process: the server reads its players back from its
            // file, and the sign-in takes the record that the first start's changes went into.
            Run("click Play");
            Win();
            Run("click Next", "click Close", "click Submit mission 2", "click Submit mission 1");
            PlayerState player = Game.playerManager.playerData;
            int[] kept = { Coins, player.GetInventory(ItemType.Hint).balance, player.ExpLevel, player.ExpPoints };
            Application.Quit();
            PlayerPrefs.Save();
            BrainCloudServer.Reset();
            Example.Program.Boot(dataPath);
            Run("wait 1");
            player = Game.playerManager.playerData;
            Assert.True(Game.baasManager.IsOnline);
            // Before the restart the player had 60 coins, 2 hints, level 2 and 60 exp.
            Assert.Equal(new[] { 60, 2, 2, 60 }, kept);
            // The new process signs in online and reads back the same values.
            Assert.Equal(kept, new[] { Coins, player.GetInventory(ItemType.Hint).balance, player.ExpLevel, player.ExpPoints });
        }

        [Fact]
        public void EachTutorialMovesToTheNextMilestoneAndAfterThemHomePlayGoesToTheMap()
        {
            PlayFirstTutorial();
            Run("click Next");
            // Each tutorial's Next advances the milestone and shows its reward.
            Assert.Equal(1, Progress.CurrentMilestoneId);
            Assert.Contains("popup RewardPopup: <Coin> | x20", Screen());
            Run("click Close");
            Assert.Equal(20, Coins);
            Assert.Equal("PlayScene", SceneManager.GetActiveScene().name);
            Assert.Equal("Tutorial2", Game.progressManager.PlayingLevel.name);

            Win();
            Run("click Next");
            // After the second tutorial, the tutorials are finished and the result is the map with
            // a 2-hint reward.
            Assert.True(Game.progressManager.FinishedTutorials);
            Assert.Equal(2, Progress.CurrentMilestoneId);
            Assert.Contains("scene: MapScene\npopup RewardPopup: <Hint> | x2", Screen());
            // After the tutorials, Play on Home goes to the map.
            Run("click Close", "click Home", "click Close", "click Play");
            Assert.Equal(2, Game.playerManager.playerData.GetInventory(ItemType.Hint).balance);
            Assert.Equal("MapScene", SceneManager.GetActiveScene().name);
            // No exception was logged during the run.
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void SubmittingAFinishedMissionPaysItLevelsUpAndBringsNewMissions()
        {
            PlayTutorials();
            int coins = Coins;
            // Submitting pays 20 coins and 30 exp.
            Run("click Submit mission 2");
            Assert.Equal(coins + 20, Coins);
            Assert.Equal(30, Game.playerManager.playerData.ExpPoints);
            Assert.Equal(new[] { 1 }, Ids(Progress.MissionHistory));
            // Submitted missions leave the history, and missions 3 and 4 become new.
            Assert.Equal(new[] { 3, 4 }, Ids(Game.progressManager.NewMissions));

            // 550 points after the submit: past the table's three levels and level 4 (350-549, the cap's 200 wide).
            Game.playerManager.playerData.IncreaseExp(490);
            Run("click Submit mission 1");
            Assert.Equal(5, Game.playerManager.playerData.ExpLevel);
            // Reaching level 5 sets the rating reminder.
            Assert.Equal(1, PlayerPrefs.GetInt("RatingReminder"));
            // A 50-coin level-up reward waits in the queue.
            Assert.Contains(Game.rewardManager.pendingRewards, r => r.reward.itemType == ItemType.Coin && r.reward.amount == 50);
            Assert.Equal(new[] { 3, 4, 5 }, Ids(Game.progressManager.NewMissions));
            var saved = new PlayerProgress();
            saved.Load();
            // Both submitted missions are gone from the saved history, and three missions are
            // ready.
            Assert.Empty(saved.MissionHistory);
            Assert.Equal(new[] { 3, 4, 5 }, Ids(saved.GetReadyMissions(3)));
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void AMissionWithoutStarsCannotBeSubmitted()
        {
            PlayTutorials();
            // The Forest mission: an ad skips its wait, 60 s then runs its clock out, and Quit
            // leaves it with no stars.
            Run("click Submit mission 2", "click Forest", "click WatchAd", "click Play", "click Close", "wait 60", "click Quit");
            MissionScore lost = Progress.MissionHistory.Single(m => m.mission.id == 3);
            Assert.Equal(0, lost.AchievedStars);
            // Run returns the screen's answer; the button for a starless mission is disabled.
            Assert.Contains("Submit mission 3 is disabled", Run("click Submit mission 3"));

            int coins = Coins;
            // Calling SubmitMission directly also leaves the mission in place and pays nothing.
            Game.progressManager.SubmitMission(lost);
            Assert.Contains(lost, Progress.MissionHistory);
            Assert.Equal(coins, Coins);
        }

        [Fact]
        public void AMissionOnTheMapShowsItsNumberAndWaitAndPlayStartsIt()
        {
            PlayTutorials();
            Run("click Submit mission 2", "click Forest");
            MissionScore third = Game.progressManager.NewMissions[0];
            Assert.Equal(3, Object.FindObjectOfType<MissionPopup>().missionNumber.Value);
            Assert.Contains("popup MissionPopup: Mission 3 | ready in 00:0", Screen());
            // While the wait counts down, the popup has no Play button.
            Assert.Contains("nothing to click named Play", Run("click Play"));

            Run("click WatchAd", "click Play");
            Assert.Equal("PlayScene", SceneManager.GetActiveScene().name);
            Assert.Same(third, Game.progressManager.PlayingMission);
            // Starting the mission puts it into the history.
            Assert.Contains(third, Progress.MissionHistory);

            // Back on the map, the camera glides to the mission's spot; a drag and a pinch stay within the map.
            Run("click Close");
            Win();
            Run("click Next", "wait 5");
            Camera camera = Camera.main;
            // After the result the camera ends within 10 units of (-200, 650).
            Assert.InRange(Vector2.Distance(camera.transform.position, new Vector2(-200, 650)), 0, 10);
            // A drag far past the map's edge.
            camera.GetComponent<ScreenTransformGesture>().Move(new Vector3(-100000, 0, 0), 100f);
            Assert.Equal(500, camera.orthographicSize);
            // The bound is (2000 - 850 * 2 * 1080 / 1920) / 2 = (2000 - 956.25) / 2 = 521.875.
            Assert.InRange(camera.transform.position.x, 0, (2000 - 850 * 2 * 1080 / 1920f) / 2);
        }
    }
}
