namespace IxroMex.Core
{
    /// <summary>
    /// When its tile is matched, asks for spawnCount new matching items of applyGroup.
    /// </summary>
    public class SpawningAccessoryItem : AccessoryItemBase
    {
        private readonly MatchingSetting applyGroup;
        private readonly int spawnCount;

        public SpawningAccessoryItem(ItemIdentifier itemId, MatchingSetting applyGroup, int spawnCount) : base(itemId)
        {
            this.applyGroup = applyGroup;
            this.spawnCount = spawnCount;
        }

        /// <summary>
        /// One per tile, and only where the tile's matching item's group is in applyGroup.
        /// </summary>
        public override bool Attachable(Tile normalTile)
        {
            if (!base.Attachable(normalTile) || normalTile.ContainItem<SpawningAccessoryItem>())
                return false;
            MatchingItemBase matchable = normalTile.FindItem<MatchingItemBase>();
            return matchable != null && applyGroup.Match(matchable.GetItemGroup());
        }

        public override void Apply(Tile tile, Game game)
        {
            game.AddItemRequest(new GameItemRequest(applyGroup, spawnCount));
        }
    }
}
