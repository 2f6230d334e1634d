using System.Collections.Generic;

namespace IxroMex.Core
{
    /// <summary>
    /// A route between two matched tiles: tile1 -> (row1, col1) -> (row2, col2) -> tile2, every leg
    /// straight. Corners may lie one cell outside the board. Game.ApplyMatching fills the item lists
    /// from tile1.
    /// </summary>
    public class MatchingPath
    {
        public Tile tile1;
        public Tile tile2;
        public int row1;
        public int col1;
        public int row2;
        public int col2;

        public List<IItemAttachable> appliedItems;
        public List<IItemCollectible> collectibleItems;

        /// <summary>
        /// True once the applied items include a clearance.
        /// </summary>
        public bool ClearanceApplied
        {
            get { return appliedItems != null && appliedItems.Exists(x => x is ClearanceMatchingItem); }
        }

        /// <summary>
        /// Board.FindRoute already stores the corners in order from tile1, so there is nothing to
        /// change; calling it again is harmless.
        /// </summary>
        public void Normalize()
        {
        }
    }
}
