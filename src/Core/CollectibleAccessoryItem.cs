/*
 * Accessory that marks a matching item as collectible. When a pair is matched, one unit named by
 * this accessory's id is added to the game's pair inventory.
 */
using System;
using IxroMex.BackEnd;
using IxroMex.Config;
using Gamelogic.Extensions.Algorithms;


namespace IxroMex.Core
{
    public class CollectibleAccessoryItem : AccessoryItemBase, IItemMatching, IItemCollectible
    {
        public MatchingSetting itemIdMatching;

        public CollectibleAccessoryItem(ItemIdentifier itemId, MatchingSetting targetItems) : base(itemId)
        {
            itemIdMatching = targetItems;
        }

        public override bool Attachable(Tile normalTile)
        {
            if (!base.Attachable(normalTile))
                return false;

            if (normalTile.ContainItem<CollectibleAccessoryItem>())
                return false;

            MatchingItemBase matchable = normalTile.FindItem<MatchingItemBase>();
            if (matchable == null)
                return false;

            // Unlike the group-based lock and NoFace accessories, this one picks targets by the
            // matching item's full id string, and a tile holds at most one of them.
            return itemIdMatching.Match(matchable.itemId.ToString());
        }

        /// <summary>
        /// Two collectible accessories match only when their own identifiers are equal; any other
        /// IItemMatching is rejected.
        /// </summary>
        public bool Matchable(IItemMatching other)
        {
            if (other is CollectibleAccessoryItem)
            {
                CollectibleAccessoryItem item = (CollectibleAccessoryItem)other;
                return this.itemId.Equals(item.itemId);
            }

            return false;
        }

        public override void Apply(Tile tile, Game game)
        {
            game.pairCollections.AddToStock(Collect());
        }

        public Collectibles Collect()
        {
            // Each application adds one unit, and Inventory merges units with the same id name
            // into one stack.
            return new Collectibles(itemId.ToString(), 1);
        }

        public override string ToString()
        {
            return "CollectibleAccessoryItem("+itemId.ToString()+", "+itemIdMatching+")";
        }
    }
}
