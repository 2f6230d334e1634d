using System.Collections.Generic;
using UnityEngine;
using IxroMex.Core;

namespace IxroMex.Graphics
{
    /// <summary>
    /// The board view of a match: one TileBehaviour per board cell, placed at local (column, row). It
    /// hears the board's tile changes and passes each to the view of that tile.
    /// </summary>
    public class BoardBehaviour : MonoBehaviour, ITileChangeListener
    {
        /// <summary>
        /// A component on the board's object or its children that sets itself up once the board view is
        /// built.
        /// </summary>
        public interface BoardInitializer
        {
            void OnBoardInit(Board board);
        }

        public TileBehaviour tilePrefab;
        /// <summary>
        /// The mission side bar, shown unless noSideBar is set when the board is set up.
        /// </summary>
        public GameObject sideBar;

        [HideInInspector] public bool noSideBar;
        [HideInInspector] public Dictionary<Tile, TileBehaviour> tileBehaviours = new Dictionary<Tile, TileBehaviour>();

        /// <summary>
        /// Replaces the views of any earlier board. The tiles are still empty here; their items arrive
        /// later as tile changes.
        /// </summary>
        public void SetupBoard(Board board)
        {
            foreach (TileBehaviour tileBehaviour in tileBehaviours.Values)
            {
                Destroy(tileBehaviour.gameObject);
            }
            tileBehaviours.Clear();

            for (int row = 0; row < board.Rows; row++)
            {
                for (int col = 0; col < board.Columns; col++)
                {
                    Tile tile = board[row, col];
                    TileBehaviour tileBehaviour = Instantiate(tilePrefab, transform);
                    tileBehaviour.tile = tile;
                    tileBehaviour.transform.localPosition = new Vector3(col, row);
                    tileBehaviours.Add(tile, tileBehaviour);
                }
            }

            if (sideBar != null)
            {
                sideBar.SetActive(!noSideBar);
            }

            foreach (BoardInitializer initializer in GetComponentsInChildren<BoardInitializer>())
            {
                initializer.OnBoardInit(board);
            }
        }

        /// <summary>
        /// Changes of tiles with no view, such as those heard before SetupBoard, are ignored.
        /// </summary>
        public void OnTileChanged(Tile tile, TileChanges change, IItemAttachable item, ItemType causePower)
        {
            TileBehaviour tileBehaviour;
            if (tileBehaviours.TryGetValue(tile, out tileBehaviour))
            {
                tileBehaviour.OnTileChanged(change, item, causePower);
            }
        }
    }
}
