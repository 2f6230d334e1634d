/*
 * Tests the match rules of a Game through the Play helper, which runs a level and keeps each
 * GameState the game reports in states, with Last as the newest. The tests cover selection
 * toggling, the face and route checks on a pair, winning by clearing every pair, losing on time or
 * on an unmet mission, and reviving after no moves remain. TryPair selects two cells and returns
 * the resulting state, and ApplyAndRenew applies the match and returns the state that follows it.
 */
using IxroMex.Config;
using IxroMex.Core;
using UnityEngine;
using Xunit;

namespace IxroMex.Tests
{
    public class GameRulesTests : EngineTest
    {
        // The 3s are walled in by the other faces until the 1s are gone; (2, 2) is a Block.
        private static readonly string[] Layout = { "311", "232", "44#" };

        [Fact]
        public void NewBoardFillsTheLevelAndATapSelectsOrDeselects()
        {
            Play play = new Play(Assets.Level(1f, Layout));
            Assert.Equal(GameState.BoardUpdated, play.Last);
            Assert.Equal(8, play.game.board.CountItems<PairMatchingItem>());
            // A new level starts with all 3 stars.
            Assert.Equal(3, play.level.levelCompletion.collectedStars);

            // Clearing states drops the setup states, so the taps below are compared on their own.
            play.states.Clear();
            // Five taps give four states: (0,1) is selected and then deselected, the Block at
            // (2,2) reports nothing, and (0,1) then (1,0) make a pair.
            play.game.SelectTile(new BoardPosition(0, 1));
            play.game.SelectTile(new BoardPosition(0, 1));
            play.game.SelectTile(new BoardPosition(2, 2));
            play.game.SelectTile(new BoardPosition(0, 1));
            play.game.SelectTile(new BoardPosition(1, 0));
            Assert.Equal(new[] { GameState.TileSelected, GameState.NoSelection, GameState.TileSelected, GameState.PairSelected }, play.states);
            Assert.Equal(2, play.game.SelectedTiles.Length);
        }

        [Fact]
        public void MatchingNeedsTheSameFaceAndARoute()
        {
            Play play = new Play(Assets.Level(1f, Layout));
            Board board = play.game.board;

            // Both cells hold 3s but no route joins them yet, which gives PairMismatched;
            // different faces, 1 and 2 below, give PairUnmatchable instead.
            Assert.Equal(GameState.PairMismatched, play.TryPair(0, 0, 1, 1));
            // Selections must be cleared before the next attempt, and a failed pair leaves both
            // items where they were.
            play.game.ClearSelections();
            Assert.Equal(GameState.NoSelection, play.Last);
            Assert.False(board[0, 0].IsEmpty);
            Assert.False(board[1, 1].IsEmpty);

            Assert.Equal(GameState.PairUnmatchable, play.TryPair(0, 1, 1, 0));
            play.game.ClearSelections();

            // The 1s at (0,1) and (0,2) are neighbours and match; ApplyMatching then empties both
            // cells and drops the selection and its paths.
            Assert.Equal(GameState.PairMatched, play.TryPair(0, 1, 0, 2));
            play.game.ApplyMatching();
            Assert.True(board[0, 1].IsEmpty);
            Assert.True(board[0, 2].IsEmpty);
            Assert.Empty(play.game.SelectedTiles);
            Assert.Empty(play.game.MatchingPaths);

            // The cleared cell opens a route for the 3s.
            Assert.Equal(GameState.PairMatched, play.TryPair(0, 0, 1, 1));
        }

        [Fact]
        public void ClearingEveryPairWinsTheLevel()
        {
            Play play = new Play(Assets.Level(1f, Layout));
            // Each entry is row1, col1, row2, col2, and the order matters because the 3s only get
            // a route once the 1s are gone.
            int[][] pairs = { new[] { 0, 1, 0, 2 }, new[] { 0, 0, 1, 1 }, new[] { 1, 0, 1, 2 }, new[] { 2, 0, 2, 1 } };
            foreach (int[] p in pairs)
            {
                Assert.Equal(GameState.PairMatched, play.TryPair(p[0], p[1], p[2], p[3]));
                GameState renewed = play.ApplyAndRenew();
                // ApplyAndRenew reports MatchingApplied and then the renewed state, so the
                // second-to-last entry is checked.
                Assert.Equal(GameState.MatchingApplied, play.states[play.states.Count - 2]);
                // Only removing the last pair wins; the earlier removals give BoardUpdated.
                Assert.Equal(p == pairs[3] ? GameState.GameWin : GameState.BoardUpdated, renewed);
            }
            Assert.Equal(0, play.game.board.CountItems<IItemAttachable>());
        }

        [Fact]
        public void LevelIsLostWhenTheStarsRunOutOrTheBoardEmptiesShortOfTheMission()
        {
            // 9 cells at 1 s each: the last star goes after 9 s.
            Play play = new Play(Assets.Level(1f, Layout));
            // UpdateTime recomputes the stars from the time run before each check: at 8 s a star
            // remains, and at 10 s none do.
            Host.Run(8f);
            play.level.levelCompletion.UpdateTime(false);
            Assert.False(play.game.CheckGameOver());
            Host.Run(2f);
            play.level.levelCompletion.UpdateTime(false);
            Assert.True(play.game.CheckGameOver());
            Assert.Equal(GameState.GameLose, play.Last);

            // One Candy is required and this board has no Candy, so clearing its only pair empties
            // the board and loses the level.
            LevelConfig level = Assets.Level(1f, "11");
            level.missions = new[] { Assets.Mission("Candy", 1) };
            Play unfinished = new Play(level);
            unfinished.TryPair(0, 0, 0, 1);
            Assert.Equal(GameState.GameLose, unfinished.ApplyAndRenew());
        }

        [Fact]
        public void NoMovesLeftThenReviveShufflesAMoveBack()
        {
            // The 2s sit in walled pockets; only the 1s can be matched.
            Play play = new Play(Assets.Level(1f, "#####", "#2#2#", "#####", "11"));
            // Matching the open 1s leaves only the walled 2s, which gives NoMoves; Revive then
            // reshuffles the board and reports Revived.
            Assert.Equal(GameState.PairMatched, play.TryPair(3, 0, 3, 1));
            Assert.Equal(GameState.NoMoves, play.ApplyAndRenew());

            Assert.True(play.game.Revive());
            Assert.Equal(GameState.Revived, play.Last);
            Assert.True(play.game.board.HasMoreMove());
        }
    }
}
