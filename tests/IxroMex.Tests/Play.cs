using System.Collections.Generic;
using IxroMex.Config;
using IxroMex.Core;

namespace IxroMex.Tests
{
    /// <summary>
    /// A level started on Game as GamePlayManager starts it; it records the states the game reports
    /// and ignores tile changes (the board view's part).
    /// </summary>
    internal sealed class Play : IGameStateChange, ITileChangeListener
    {
        public readonly List<GameState> states = new List<GameState>();
        public readonly LevelConfig level;
        public readonly Game game;

        public Play(LevelConfig level)
        {
            this.level = level;
            level.Initialize(Stage.Park, MissionDifficulty.Easy);
            game = new Game(level, level, level.GetItemGenerators(), this, this);
            level.Reset(game);
            game.NewBoard();
        }

        public GameState Last
        {
            get { return states[states.Count - 1]; }
        }

        public void ChangeState(GameState newState)
        {
            states.Add(newState);
        }

        public void OnTileChanged(Tile tile, TileChanges change, IItemAttachable item, ItemType causePower)
        {
        }

        /// <summary>
        /// Taps both tiles, then matches them as the matching delay does.
        /// </summary>
        public GameState TryPair(int row1, int col1, int row2, int col2)
        {
            game.SelectTile(new BoardPosition(row1, col1));
            game.SelectTile(new BoardPosition(row2, col2));
            game.MatchTiles();
            return Last;
        }

        /// <summary>
        /// What follows a match: clear the tiles, apply the path's items when the animation ends,
        /// renew the board.
        /// </summary>
        public GameState ApplyAndRenew()
        {
            MatchingPath path = game.MatchingPaths[0];
            game.ApplyMatching();
            game.ApplyMatchedItems(path);
            game.RenewBoard();
            return Last;
        }
    }
}
