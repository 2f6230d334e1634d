namespace IxroMex.Core
{
    /// <summary>
    /// Two tiles taken together: a move, a pair to fill, or a pair request whose second tile may
    /// still be missing.
    /// </summary>
    public class TilePair
    {
        public Tile first;
        public Tile second;

        /// <summary>
        /// True when other holds the same two tiles, in either order; false for null.
        /// </summary>
        public bool SamePair(TilePair other)
        {
            if (other == null)
                return false;
            return (first == other.first && second == other.second) || (first == other.second && second == other.first);
        }
    }
}
