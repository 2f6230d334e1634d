namespace IxroMex.Core
{
    /// <summary>
    /// The plain tile face: it matches its twin and does nothing when applied.
    /// </summary>
    public class PairMatchingItem : MatchingItemBase
    {
        public PairMatchingItem(ItemIdentifier itemId) : base(itemId)
        {
        }

        public override void Apply(Tile tile, Game game)
        {
        }
    }
}
