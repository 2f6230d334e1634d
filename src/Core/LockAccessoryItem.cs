using IxroMex.BackEnd;
using IxroMex.Config;

namespace IxroMex.Core
{
    /// <summary>
    /// Locks a tile whose matching item's group is in applyGroup; plain locks stay locked for good.
    /// </summary>
    public class LockAccessoryItem: AccessoryItemBase, IItemLock
    {
        protected MatchingSetting applyGroup;

        public LockAccessoryItem(ItemIdentifier itemId, MatchingSetting applyGroup) : base(itemId)
        {
            this.applyGroup = applyGroup;
        }

        public override void Apply(Tile tile, Game game)
        {
            // Nothing to apply for Lock Accessory Item
        }

        /// <summary>
        /// Tiles without a matching item can never be locked.
        /// </summary>
        public virtual bool Lockable(Tile tile)
        {
            MatchingItemBase matchable = tile.FindItem<MatchingItemBase>();
            if (matchable == null)
                return false;

            return applyGroup.Match(matchable.GetItemGroup());
        }

        public virtual bool IsLocked()
        {
            // By default, always lock. This method will be override by more complex
            // lock object.
            return true;
        }
    }
}
