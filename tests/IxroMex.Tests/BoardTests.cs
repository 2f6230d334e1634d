/*
 * Tests a Board built from text layouts by Assets.Board: finding a route between two cells,
 * finding a playable pair, shuffling, and the clearance ratio. Layout rows are either split on '/'
 * or passed as separate strings. Digits are item faces, and '#' walls a cell off. A listener
 * records tile moves so that the test can check why each tile moved.
 */
using System.Collections.Generic;
using IxroMex.Core;
using Xunit;

namespace IxroMex.Tests
{
    public class BoardTests : EngineTest
    {
        /// <summary>
        /// Hears the board's tile changes, as the board view does.
        /// </summary>
        private sealed class Listener : ITileChangeListener
        {
            /// <summary>
            /// Keeps the cause of each Moved change, so the shuffle test can check that every move
            /// was reported as a Shuffle.
            /// </summary>
            public readonly List<ItemType> moveCauses = new List<ItemType>();

            public void OnTileChanged(Tile tile, TileChanges change, IItemAttachable item, ItemType causePower)
            {
                if (change == TileChanges.Moved)
                {
                    moveCauses.Add(causePower);
                }
            }
        }

        /// <summary>
        /// Corners are the route's two turning points as row,col, and a straight route gives the
        /// endpoints themselves. A row of -1 lies above the board: "1#1" is joined by going up to
        /// -1,0, across to -1,2 and back down, while a pair walled in on every side has no route.
        /// </summary>
        [Theory]
        [InlineData("1.1", 0, 0, 0, 2, "0,0 0,2")]
        [InlineData("1../##1", 0, 0, 1, 2, "0,0 0,2")]
        [InlineData(".../1#1/###", 1, 0, 1, 2, "0,0 0,2")]
        [InlineData("1#1", 0, 0, 0, 2, "-1,0 -1,2")]
        [InlineData("#####/#1#1#/#####", 1, 1, 1, 3, "none")]
        public void FindRouteTakesAtMostTwoTurnsAndMayGoRoundTheBoard(string layout, int row1, int col1, int row2, int col2, string corners)
        {
            Board board = Assets.Board(layout.Split('/'));
            MatchingPath path = board.FindRoute(new BoardPosition(row1, col1), new BoardPosition(row2, col2));
            // A missing route prints as "none", so every case compares a single string.
            Assert.Equal(corners, path == null ? "none" : path.row1 + "," + path.col1 + " " + path.row2 + "," + path.col2);
            if (path != null)
            {
                Assert.Same(board[row1, col1], path.tile1);
                Assert.Same(board[row2, col2], path.tile2);
            }
        }

        [Fact]
        public void FindMoveNeedsTheSameFaceARouteAndNoLockUnlessLocksAreIgnored()
        {
            Board open = Assets.Board("1#1");
            // SamePair compares the move that was found with the two 1s.
            Assert.True(open.FindMove(false).SamePair(new TilePair { first = open[0, 0], second = open[0, 2] }));

            Board locked = Assets.Board("11");
            // A lock on one of the 1s stops FindMove(false), yet HasMoreMove still reports a move,
            // so the locked pair counts there.
            Assert.True(locked[0, 0].AddItem(new LockAccessoryItem(new ItemIdentifier("Lock", 1), new MatchingSetting(MatchingSetting.Type.Any, null))));
            Assert.Null(locked.FindMove(false));
            Assert.True(locked.HasMoreMove());

            // Different faces, or the same face with every route walled off, leave no move.
            Assert.False(Assets.Board("12").HasMoreMove());
            Assert.False(Assets.Board("#####", "#1#1#", "#####").HasMoreMove());
        }

        [Fact]
        public void ShuffleMovesTheTilesWithTheirItemsUntilAMoveExists()
        {
            // The 2s start walled in, with an open bottom row below them; after the shuffle both
            // are expected in row 3, where they can pair.
            Board board = Assets.Board("#####", "#2#2#", "#####", "..");
            Listener listener = new Listener();
            board.AddListener(listener);
            Assert.False(board.HasMoreMove());

            Assert.True(board.Shuffle());
            Assert.True(board.HasMoreMove());
            Assert.Equal(2, board.CountItems<PairMatchingItem>());
            Assert.Equal(2, board[3, 0].FindItem<PairMatchingItem>().GetItemNumber());
            Assert.Equal(2, board[3, 1].FindItem<PairMatchingItem>().GetItemNumber());
            // Each tile's position field must match the cell it was moved into.
            for (int r = 0; r < board.Rows; r++)
            {
                for (int c = 0; c < board.Columns; c++)
                {
                    Assert.Equal(new BoardPosition(r, c), board[r, c].position);
                }
            }
            Assert.NotEmpty(listener.moveCauses);
            Assert.All(listener.moveCauses, cause => Assert.Equal(ItemType.Shuffle, cause));

            // Without the open bottom row the same pockets cannot gain a move, so Shuffle returns
            // false.
            Assert.False(Assets.Board("#####", "#2#2#", "#####").Shuffle());
        }

        [Fact]
        public void ClearanceRatioCountsOnlyNormalTiles()
        {
            Board board = Assets.Board("1_.", "#.1");
            // Four cells count here: the two '.' cells are already clear and the two 1s are not,
            // giving 2/4 = 0.5; the '#' and '_' cells are left out, and clearing both 1s gives 4/4
            // = 1.
            Assert.Equal(0.5f, board.GetClearanceRatio());
            board[0, 0].Clear();
            board[1, 2].Clear();
            Assert.Equal(1f, board.GetClearanceRatio());
        }
    }
}
