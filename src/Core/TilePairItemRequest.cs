namespace IxroMex.Core
{
    /// <summary>
    /// Asks to give a tile back the item taken from it. A second request of the same group merges in
    /// as the pair's second tile, and then both tiles get fresh items.
    /// </summary>
    public class TilePairItemRequest : GameItemRequest
    {
        public readonly TilePair pair;
        public readonly IItemAttachable item;

        public TilePairItemRequest(MatchingSetting itemGroup, Tile tile, IItemAttachable item) : base(itemGroup, 1)
        {
            pair = new TilePair();
            pair.first = tile;
            this.item = item;
        }

        public void Merge(TilePairItemRequest other)
        {
            pair.second = other.pair.first;
            itemCount += other.itemCount;
        }
    }
}
