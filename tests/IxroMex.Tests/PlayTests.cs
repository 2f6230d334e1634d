/*
 * Plays levels through scripted clicks, taps and waits, then checks the board, selection and
 * matching effects, the clock and stars, power items, shuffles and revives, pause and help, and
 * the scores kept afterwards. The static properties re-read GameManager.instance and the current
 * GamePlayManager on every use, so they follow scene changes and reboots. Moves lists every pair a
 * player could match now. Match taps the first pair a filter allows, retrying while none is free.
 * Win repeats Match until a popup appears, and StartMission walks both tutorials and the map to
 * reach one spot's mission.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ads;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace IxroMex.Tests
{
    /// <summary>Playing a level: J5-J13.</summary>
    public class PlayTests : GameTest
    {
        static GameManager Game => GameManager.instance;

        /// <summary>
        /// Found anew on every access, so it tracks whichever play scene is loaded now.
        /// </summary>
        static GamePlayManager Play => Object.FindObjectOfType<GamePlayManager>();

        static Board Board => Play.game.board;

        /// <summary>
        /// The current level's timer: play time, stars and pause state.
        /// </summary>
        static LevelCompletion Clock => Play.levelConfig.levelCompletion;

        static int Balance(ItemType item) => Game.playerManager.playerData.GetInventory(item).balance;

        /// <summary>The star markers left on the play-time bar.</summary>
        int StarMarks() => Screen().Split('\n').First(line => line.StartsWith("texts:")).Split(' ').Count(word => word == "*");

        /// <summary>
        /// Builds the tap command as row then column.
        /// </summary>
        static string Tap(Tile tile) => "tap " + tile.position.row + " " + tile.position.col;

        /// <summary>The pairs a player could match now, first tile leftmost.</summary>
        static List<Tile[]> Moves()
        {
            // The tiles a player may select now; the true argument is passed on as is.
            IList<Tile> tiles = Board.GetSelectableTiles(true);
            // Each unordered pair appears once through index order. It is kept when the faces are
            // matchable and FindRoute finds a path, e.g. tiles A, B, C give AB, AC, BC before
            // filtering.
            return (from a in tiles from b in tiles
                    where tiles.IndexOf(a) < tiles.IndexOf(b) && a.MatchableWith(b, false) && Board.FindRoute(a.position, b.position) != null
                    select new[] { a, b }).ToList();
        }

        /// <summary>Taps the first pair whose tiles both pass the test, waiting a little while a bubble locks it.</summary>
        void Match(Func<Tile, bool> pick = null)
        {
            Tile[] pair = null;
            // Checks up to five times, waiting 2 s before each retry. Because && binds tighter
            // than ||, a null pick allows any pair, and a given pick must accept both tiles.
            for (int i = 0; i < 5 && (pair = Moves().FirstOrDefault(p => pick == null || pick(p[0]) && pick(p[1]))) == null; i++)
            {
                Run("wait 2");
            }
            Run(Tap(pair[0]), Tap(pair[1]));
        }

        /// <summary>Matches pairs until a popup covers the board.</summary>
        void Win()
        {
            // Any popup stops it, whether the result, revive or game-over popup.
            while (!Screen().Contains("popup "))
            {
                Match();
            }
        }

        void StartTutorial()
        {
            // Chooses Male and the Beagle, then starts the first tutorial.
            Run("click Play", "click Male", "click Beagle", "click Confirm", "click Play");
        }

        /// <summary>
        /// Both tutorials, both submitted on the map (a level-up comes with its reward), then the mission on that spot
        /// (an ad skips its wait), once the milestone rewards are closed.
        /// </summary>
        void StartMission(string spot)
        {
            StartTutorial();
            Win();
            Run("click Next", "click Close");
            Win();
            // Submits both tutorial missions, waits for the level-up, then closes the dialog and
            // its reward.
            Run("click Next", "click Close", "click Submit mission 1", "click Submit mission 2", "wait 5", "click Close", "click Close");
            // WatchAd skips the mission's wait so that Play is enabled.
            Run("click " + spot, "click WatchAd", "click Play");
            // Milestone reward popups can stand before the match starts, so this closes up to five
            // of them until a game exists.
            for (int i = 0; i < 5 && Play.game == null; i++)
            {
                Run("click Close");
            }
        }

        [Fact]
        public void PlayFromHomeStartsTheTutorialOnAFullBoardWithAMove()
        {
            Run("click Play", "click Male", "click Beagle", "click Confirm");
            // Attached after the dog is chosen and before Play, so they catch the level's events
            // in order.
            var events = new List<string>();
            Game.eventManager.onGameReady.AddListener((sender, args) => events.Add("ready"));
            Game.eventManager.onGameStart.AddListener((sender, args) => events.Add("start"));
            Run("click Play");

            Assert.Equal("PlayScene", SceneManager.GetActiveScene().name);
            Assert.Equal(new[] { "ready", "start" }, events);
            BoardConfig config = Play.levelConfig.boardConfig;
            Assert.Equal("Tutorial1", Play.levelConfig.name);
            // The board has the rows and columns of its config.
            Assert.Equal(new[] { config.Rows, config.Columns }, new[] { Board.Rows, Board.Columns });
            Assert.All(Board.GetAttachableTiles(), tile => Assert.False(tile.IsEmpty));
            Assert.True(Board.HasMoreMove());
            // A fresh tutorial starts with three stars and an estimated 32 s.
            Assert.Equal(3, Clock.collectedStars);
            Assert.Equal(32, Clock.estimatedPlayTime);
        }

        [Fact]
        public void CardChallengeShowsItsIntroOnceThenTakesTheChosenItemsIntoPlay()
        {
            Run("click Play", "click Male", "click Beagle", "click Confirm");
            // Two hints given directly before the Club level.
            Game.playerManager.UpdateInventory(ItemType.Hint, 2);
            Run("click Club", "click Play", "wait 8", "click Next", "wait 6");
            Assert.Contains("Bring the items you want to use.", Screen());
            Run("click Close");
            Assert.Contains("popup PlayingInventoryPopup: Take items along | Hint 2 | taken 0", Screen());
            // No game exists yet: the board waits for Start.
            Assert.Null(Play.game);

            Run("click TakeHint", "click Start");
            Assert.True(Board.HasMoreMove());
            // The taken hint still counts in memory while the save already shows 0.
            Assert.Equal(2, Balance(ItemType.Hint));
            var saved = new PlayerState();
            saved.Load();
            Assert.Equal(0, saved.GetInventory(ItemType.Hint).balance);

            Run("click Pause", "click Quit");
            // Quitting drops the taken hint from memory as well.
            Assert.Equal(0, Balance(ItemType.Hint));
            Run("click Club", "click Play");
            // The intro is shown once; the second time goes straight to the inventory popup.
            Assert.Contains("popup PlayingInventoryPopup", Screen());
        }

        [Fact]
        public void TapsSelectDeselectAndMatchAndEachAttemptCostsThePenalty()
        {
            StartTutorial();
            Tile[] pair = Moves()[0];
            // A selectable tile whose face cannot match pair[0].
            Tile other = Board.GetSelectableTiles(true).First(tile => !tile.MatchableWith(pair[0], false) && tile != pair[0]);
            int finished = 0, updates = 0;
            Game.eventManager.onMatchingFinish.AddListener((sender, args) => finished++);
            Game.eventManager.onGameBoardUpdate.AddListener((sender, args) => updates++);
            // Both clocks are read so that real time passed can be taken out of the play time.
            float playTime = Clock.playTime, time = Time.time;

            Run(Tap(pair[0]));
            Assert.Equal(new[] { pair[0] }, Play.game.SelectedTiles);
            // The second tap deselects pair[0] and the third selects it again. A tap on the
            // unmatchable tile then clears the selection without removing either tile.
            Run(Tap(pair[0]), Tap(pair[0]), Tap(other));
            Assert.Empty(Play.game.SelectedTiles);
            Assert.False(pair[0].IsEmpty || other.IsEmpty);

            Run(Tap(pair[0]), Tap(pair[1]));
            Assert.True(pair[0].IsEmpty && pair[1].IsEmpty);
            Assert.Equal(1, finished);
            Assert.Equal(1, updates);
            // Play time grew by 2 s more than the real time passed, compared to one decimal place.
            Assert.Equal(2f, Clock.playTime - playTime - (Time.time - time), 1);
        }

        [Fact]
        public void MatchedItemsGoToTheInventoryTheMissionAndTheBoardUntilTheClearanceLosesTheLevel()
        {
            StartMission("Park");
            Assert.Equal("Powers", Play.levelConfig.name);
            // Start counts: two ghost faces, one bubble lock, four collectibles.
            Assert.Equal(2, Board.CountItems<NoFaceAccessoryItem>());
            Assert.Equal(1, Board.CountItems<BubbleLockAccessoryItem>());
            Assert.Equal(4, Board.CountItems<CollectibleAccessoryItem>());

            // The bonus at row 0, column 4. Its type and count give the expected balance.
            BonusMatchingItem bonus = Board[0, 4].FindItem<BonusMatchingItem>();
            int balance = Balance(bonus.bonusType);
            Match(tile => tile.ContainItem<BonusMatchingItem>());
            Assert.Equal(balance + bonus.numItems, Balance(bonus.bonusType));
            // After the bonus match, two spawning accessories are on the board.
            Assert.Equal(2, Board.CountItems<SpawningAccessoryItem>());

            // A collectible tile free of spawning and lock accessories.
            Match(tile => tile.ContainItem<CollectibleAccessoryItem>() && !tile.ContainItem<SpawningAccessoryItem>() && !tile.ContainItem<LockAccessoryItem>());
            // Mission progress is 1 of 2, both in data and on screen.
            Assert.Equal(1, Play.levelConfig.missions[0].currentQuantity);
            Assert.Contains("Candies | 1/2", Screen());
            Assert.Equal(2, Board.CountItems<ClearanceMatchingItem>());

            // The snack's spawn and the ghosts' change fall in one renewal: the ghosts' tiles get new treats.
            IList<Tile> ghosts = Board.GetTiles(tile => tile.ContainItem<NoFaceAccessoryItem>());
            // Faces recorded so the next check can show each ghost tile got a new one.
            List<PairMatchingItem> faces = ghosts.Select(tile => tile.FindItem<PairMatchingItem>()).ToList();
            int toys = Board.CountItems(new MatchingSetting(MatchingSetting.Type.StartsWith, "Toy"));
            int treats = Board.CountItems(new MatchingSetting(MatchingSetting.Type.StartsWith, "Treat"));
            Match(tile => tile.ContainItem<SpawningAccessoryItem>());
            Assert.All(ghosts, tile => Assert.DoesNotContain(tile.FindItem<PairMatchingItem>(), faces));
            Assert.Equal(2, Board.CountItems<NoFaceAccessoryItem>());
            // Renewal kept the total counts of Toy and Treat items.
            Assert.Equal(toys, Board.CountItems(new MatchingSetting(MatchingSetting.Type.StartsWith, "Toy")));
            Assert.Equal(treats, Board.CountItems(new MatchingSetting(MatchingSetting.Type.StartsWith, "Treat")));

            Match(tile => tile.ContainItem<ClearanceMatchingItem>());
            Run("wait 2");
            // The clearance match removed every Toy item after the 2 s wait.
            Assert.Equal(0, Board.CountItems(new MatchingSetting(MatchingSetting.Type.StartsWith, "Toy")));
            Win();
            Assert.Contains("popup GameOverPopup", Screen());
            // The board is empty, yet the game-over popup is shown.
            Assert.Equal(0, Board.CountItems<IItemAttachable>());
            Run("click Quit");
            Assert.Equal("MapScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void WinningShowsTheScoreAndKeepsItAsTheMissionsRecord()
        {
            var complete = new List<bool>();
            // The cast reads whether the game ended complete.
            Game.eventManager.onGameOver.AddListener((sender, args) => complete.Add(((GameOverEvent)args).complete));
            StartTutorial();
            Win();

            Assert.Contains("popup MissionCompletePopup: Mission complete! | Mission 1 | +30 exp | +20 coins | New record!", Screen());
            Assert.Equal(new[] { true }, complete);
            var saved = new PlayerProgress();
            saved.Load();
            // A saved three-star record with 30 exp.
            Assert.Equal(3, saved.LastMission.AchievedStars);
            Assert.Equal(30, saved.LastMission.TotalScore.expPoints);
        }

        [Fact]
        public void RunningOutOfTimeOpensTheGameOverPopupAndQuitGoesHome()
        {
            StartTutorial();
            // 40 s of waiting runs the tutorial's clock out.
            Run("wait 40");
            Assert.Contains("popup GameOverPopup: Game over!", Screen());
            Assert.Equal(0, Clock.collectedStars);
            // A lost tutorial does not advance the milestone.
            Assert.Equal(0, Game.progressManager.playerProgress.CurrentMilestoneId);
            Run("click Quit");
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void OutOfMovesTheBoardIsShuffledFreeThreeTimesThenARewardedVideoRevivesIt()
        {
            StartMission("Beach");
            Assert.Equal("Pockets", Play.levelConfig.name);
            // These two tiles cannot be matched now: both stay and the selection clears.
            Run(Tap(Board[1, 1]), Tap(Board[1, 3]));
            Assert.False(Board[1, 1].IsEmpty || Board[1, 3].IsEmpty);
            Assert.Empty(Play.game.SelectedTiles);

            // Each of the first three move-outs is shuffled free, leaving moves and no popup.
            for (int i = 0; i < 3; i++)
            {
                Match();
                Assert.True(Board.HasMoreMove());
                Assert.DoesNotContain("popup ", Screen());
            }
            Match();
            Assert.Contains("popup GameRevivePopup: No more moves!", Screen());
            // The fourth move-out opens the revive popup with the clock paused.
            Assert.True(Clock.IsPause);

            int videos = AdNetwork.Shown.Count;
            // FreeShuffle plays one video, shuffles and resumes the clock.
            Run("click FreeShuffle");
            Assert.Equal(videos + 1, AdNetwork.Shown.Count);
            Assert.DoesNotContain("popup ", Screen());
            Assert.True(Board.HasMoreMove());
            Assert.False(Clock.IsPause);
        }

        [Fact]
        public void PowerItemsShowTheirIntroOnceThenHintShuffleAndTurnTheClockBack()
        {
            Run("click Play", "click Male", "click Beagle", "click Confirm");
            Game.playerManager.UpdateInventory(ItemType.Hint, 2);
            Game.playerManager.UpdateInventory(ItemType.Shuffle, 1);
            Game.playerManager.UpdateInventory(ItemType.TenSeconds, 1);
            Run("click Play");
            var hinted = new List<Tile>();
            // One listener per tile view records the tiles a hint marks.
            foreach (TileBehaviour view in Play.boardBehaviour.tileBehaviours.Values)
            {
                view.onTileHint.AddListener(() => hinted.Add(view.tile));
            }

            // The first use shows the item's intro; the wait lets it appear.
            Run("click Hint", "wait 5");
            Assert.Contains("A hint shows you a pair that matches.", Screen());
            // After the intro closes, the second Hint is spent.
            Run("click Close", "click Hint");
            Assert.Equal(1, Balance(ItemType.Hint));
            Assert.Equal(4, hinted.Count);
            // Four hint events for one hint; the first two tiles are a matching pair.
            Assert.True(hinted[0].MatchableWith(hinted[1], false));

            float playTime = Clock.playTime;
            Run("click TenSeconds", "wait 5", "click Close");
            Assert.Equal(0, Balance(ItemType.TenSeconds));
            // Play time moved back by at most 10 s.
            Assert.InRange(Clock.playTime, playTime - 10, playTime);
            Run("click Shuffle", "wait 5", "click Close");
            Assert.Equal(0, Balance(ItemType.Shuffle));
            Assert.False(Clock.IsPause);
            Assert.True(Board.HasMoreMove());

            Run("click Pause", "click Quit");
            // Reboots to check that spent items stay spent: 1 hint, no shuffle and no ten-seconds
            // left.
            Example.Program.Boot(dataPath);
            Assert.Equal(new[] { 1, 0, 0 }, new[] { Balance(ItemType.Hint), Balance(ItemType.Shuffle), Balance(ItemType.TenSeconds) });
        }

        [Fact]
        public void PauseAndHelpStopTheClockAndQuitLeavesForHomeDuringTheTutorials()
        {
            StartTutorial();
            Run("click Pause");
            float playTime = Clock.playTime;
            Run("wait 5");
            Assert.Contains("popup GamePausePopup: Paused", Screen());
            // The Help button is hidden while paused, and the clock holds still.
            Assert.DoesNotContain("Help", Screen());
            Assert.Equal(playTime, Clock.playTime);
            Run("click Resume");
            Assert.False(Clock.IsPause);
            Assert.Contains("Help", Screen());
            Assert.True(Clock.playTime > playTime);

            // Help's popup is given time to open before the play time is read.
            Run("click Help", "wait 5");
            playTime = Clock.playTime;
            Assert.Contains("Tap two same items", Screen());
            Run("wait 5");
            Assert.Equal(playTime, Clock.playTime);
            Run("click Close");
            Assert.False(Clock.IsPause);

            Run("click Pause", "click Quit");
            // Quitting a tutorial goes to HomeScene, not the map.
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void StarsDrainWithTheClockAndTheScoreFollowsThem()
        {
            StartTutorial();
            // After 11 s all three stars are still on the bar.
            Run("wait 11");
            Assert.Equal(3, StarMarks());
            Assert.Equal(3, Clock.collectedStars);
            Win();
            // Finishing between 16 and 25.6 s of play leaves two stars.
            Assert.Equal(2, Clock.collectedStars);
            Assert.InRange(Clock.playTime, 16, 25.6f);
            // Two stars pay +20 exp and +10 coins, against +30 and +20 for three.
            Assert.Contains("popup MissionCompletePopup: Mission complete! | Mission 1 | +20 exp | +10 coins", Screen());
            Assert.Equal(2, StarMarks());
        }
    }
}
