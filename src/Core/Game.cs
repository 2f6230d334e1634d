/*
 * Holds the board, the player's tile selection, the matching paths found, pending item requests
 * and two collection inventories, and reports each step through IGameStateChange. A turn calls
 * SelectTile until two tiles are chosen, then MatchTiles to check them and record a path.
 * ApplyMatching then captures the items and clears the matched tiles, ApplyMatchedItems runs each
 * path's captured items, and RenewBoard updates items, refills tiles and tests for a win, a loss
 * or no moves. Revive shuffles the board when no move is left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Gamelogic.Extensions.Algorithms;
using IxroMex.BackEnd;

namespace IxroMex.Core
{
    public class Game
    {
        public readonly Board board;

        private List<Tile> selectedTiles;
        private List<MatchingPath> matchingPaths;

        IGameItemGenerator[] itemGenerators;
        IGameStateChange gameState;
        IGameMission mission;

        bool gameStarted;

        /// <summary>
        /// Pending requests for generators to place items; requests that are used up are removed
        /// during RenewBoard.
        /// </summary>
        List<GameItemRequestBase> itemRequests;

        public readonly Inventory pairCollections;
        public readonly Inventory bonusCollections;

        public Game( 
            IBoardGenerator boardGenerator,
            IGameMission mission,
            IGameItemGenerator[] itemGenerators,
            IGameStateChange gameState,
            ITileChangeListener tileListener
            )
        {
            selectedTiles = new List<Tile>();
            matchingPaths = new List<MatchingPath>();

            this.gameState = gameState;
            this.mission = mission;

            pairCollections = new Inventory();
            bonusCollections = new Inventory();

            // The board is generated before each generator's Initialize receives this Game, so the
            // generators can reach it through the board field.
            board = boardGenerator.GenerateBoard();
            board.AddListener(tileListener);

            this.itemGenerators = itemGenerators;
            foreach (IGameItemGenerator generator in itemGenerators)
                generator.Initialize(this);

            itemRequests = new List<GameItemRequestBase>();
        }

        #region Query methods
        public Tile[] SelectedTiles
        {
            get
            {
                return selectedTiles.ToArray();
            }
        }

        public MatchingPath[] MatchingPaths
        {
            get
            {
                return matchingPaths.ToArray();
            }
        }
        #endregion

        #region Action methods

        /// <summary>
        /// Select a tile in Board, or deselect it if it is already selected.
        /// </summary>
        /// <param name="pos">Position to select tile.</param>
        public void SelectTile(BoardPosition pos)
        {
            Tile tile = board[pos];

            // Unselectable tiles are ignored completely: the selection does not change and no
            // state event is raised.
            if (!tile.IsSelectable)
                return;

            // Remove doubles as the toggle test: true means the tile was selected and has now been
            // deselected.
            if (selectedTiles.Remove(tile))
                board.OnTileChanged(tile, TileChanges.Deselected, null, ItemType.None);
            else
            {
                selectedTiles.Add(tile);
                board.OnTileChanged(tile, TileChanges.Selected, null, ItemType.None);
            }

            // The count is not capped at two. A third pick still reports PairSelected, and
            // MatchTiles looks only at the first two tiles.
            switch (selectedTiles.Count)
            {
                case 0:
                    gameState.ChangeState(GameState.NoSelection);
                    break;

                case 1:
                    gameState.ChangeState(GameState.TileSelected);
                    break;

                default:
                    gameState.ChangeState(GameState.PairSelected);
                    break;
            }
        }

        public void MatchTiles()
        {
            if (selectedTiles.Count < 2)
                return;

            Tile tile1 = selectedTiles[0];
            Tile tile2 = selectedTiles[1];

            // Item compatibility is checked before any route search. Unlike items give
            // PairUnmatchable, and PairMismatched comes only when alike items have no route
            // between them.
            if (!tile1.MatchableWith(tile2, false))
            {
                gameState.ChangeState(GameState.PairUnmatchable);
                return;
            }

            MatchingPath path = board.FindRoute(tile1.position, tile2.position);
            if (path != null)
            {
                matchingPaths.Add(path);
                gameState.ChangeState(GameState.PairMatched);
            }
            else
                gameState.ChangeState(GameState.PairMismatched);
        }

        public void ClearSelections()
        {
            foreach(Tile tile in selectedTiles)
                board.OnTileChanged(tile, TileChanges.Deselected, null, ItemType.None);

            selectedTiles.Clear();
            gameState.ChangeState(GameState.NoSelection);
        }


        /// <summary>
        /// Reads appliedItems, which ApplyMatching fills, so it runs after ApplyMatching for the
        /// same path. Every item is applied to tile1, the tile its items were captured from.
        /// </summary>
        public void ApplyMatchedItems(MatchingPath path)
        {
            foreach (IItemAttachable matchingItem in path.appliedItems)
                matchingItem.Apply(path.tile1, this);

            gameState.ChangeState(GameState.MatchingApplied);
        }

        public void ApplyMatching()
        {
            foreach (MatchingPath path in matchingPaths)
            {
                // Remove applied item
                path.appliedItems = path.tile1.GetItems<IItemAttachable>();
                // Items are read before Clear, which would otherwise discard them. Only tile1's
                // items are captured.
                path.collectibleItems = path.tile1.GetItems<IItemCollectible>();
                path.tile1.Clear();
                path.tile2.Clear();

                board.OnTileChanged(path.tile1, TileChanges.Clear, null, ItemType.None);
                board.OnTileChanged(path.tile2, TileChanges.Clear, null, ItemType.None);
            }

            // Both lists are emptied, so the paths to pass to ApplyMatchedItems must be read from
            // MatchingPaths before this call.
            selectedTiles.Clear();
            matchingPaths.Clear();
        }

        public void NewBoard()
        {
            // Runs a full generation pass over every generator and repeats it until HasMoreMove
            // reports a legal move.
            while (true)
            {
                foreach (IGameItemGenerator generator in itemGenerators)
                    generator.GenerateNewItems();

                if (board.HasMoreMove())
                    break;
            }
            gameState.ChangeState(GameState.BoardUpdated);

        }

        public void RenewBoard()
        {
            // The board update runs before the generators, so any requests queued during it are
            // visible to them in the same pass.
            board.Update(this, GameUpdate.BoardRenew);

            foreach (IGameItemGenerator generator in itemGenerators)
            {
                // Requests whose itemCount has reached zero or below are dropped before each
                // generator, so a later generator never sees work an earlier one finished.
                itemRequests.RemoveAll(x => x.itemCount <= 0);

                // A generator falls back to generating new items only when it served no requests.
                if (!generator.GenerateRequestedItems(itemRequests))
                    if (!generator.GenerateNewItems())
                        continue;
            }

            // BoardUpdated is reported only when no win, loss or no-move state was raised.
            if (!CheckGameMisssions())
            {
                gameState.ChangeState(GameState.BoardUpdated);
            }
        }

        public void AddItemRequest(GameItemRequestBase request)
        {
            itemRequests.Add(request);
        }

        /// <summary>
        /// This overload is chosen over the general one when the argument's static type is
        /// TilePairItemRequest. The request merges into the first queued pair request of the same
        /// group whose pair has no second member yet, so two freed tiles of one group become one
        /// request.
        /// </summary>
        public void AddItemRequest(TilePairItemRequest request)
        {
            for (int i = 0; i < itemRequests.Count; i++)
                if (itemRequests[i] is TilePairItemRequest)
                {
                    TilePairItemRequest other = itemRequests[i] as TilePairItemRequest;

                    if (other.pair.second == null && other.itemGroup.Equals(request.itemGroup))
                    {
                        other.Merge(request);
                        return;
                    }
                }

            // Served before the other requests, so none of them takes a tile it gives back.
            itemRequests.Insert(0, request);
        }

        /// <summary>
        /// Returns whether the shuffle succeeded. A failed shuffle reports NoMoves, not a loss.
        /// </summary>
        public bool Revive()
        {
            if (board.Shuffle())
            {
                gameState.ChangeState(GameState.Revived);
                return true;
            }

            gameState.ChangeState(GameState.NoMoves);
            return false;
        }

        #endregion

        public bool CheckGameOver()
        {
            if (mission.IsGameOver(this))
            {
                gameState.ChangeState(GameState.GameLose);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loss is checked before win, so a board meeting both conditions ends in GameLose. When no
        /// move is possible, remaining attachable items give NoMoves, while an empty board gives
        /// GameLose.
        /// </summary>
        private bool CheckGameMisssions(bool testMoves = true)
        {
            if (mission.IsGameOver(this))
            {
                gameState.ChangeState(GameState.GameLose);
                return true;
            }

            if (mission.MissionCompleted(this))
            {
                gameState.ChangeState(GameState.GameWin);
                return true;
            }

            if (testMoves && !board.HasMoreMove())
            {
                // players has no possible moves.
                if (board.CountItems<IItemAttachable>() > 0)
                    gameState.ChangeState(GameState.NoMoves);
                else
                    gameState.ChangeState(GameState.GameLose);
                return true;
            }

            return false;
        }
    }
}
