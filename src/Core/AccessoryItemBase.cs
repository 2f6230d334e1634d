/*
 * Shared base for items that sit on a tile next to its matching item. It stores the identifier and
 * exposes its group and number. By default it attaches only to selectable tiles, ignores updates
 * and returns itself as its clone.
 */
using IxroMex.BackEnd;
using IxroMex.Config;

namespace IxroMex.Core
{
    public abstract class AccessoryItemBase : IItemAttachable
    {
        public ItemIdentifier itemId;

        public abstract void Apply(Tile tile, Game game);

        public AccessoryItemBase(ItemIdentifier itemId)
        {
            this.itemId = itemId;
        }

        public string GetItemGroup()
        {
            return itemId.group;
        }

        public int GetItemNumber()
        {
            return itemId.number;
        }

        public virtual bool Attachable(Tile normalTile)
        {
            return normalTile.IsSelectable;
        }
        public virtual void Update(Tile tile, Game game, GameUpdate updateType)
        {
        }

        /// <summary>
        /// Returning the same instance means every copy shares state, so subclasses with
        /// per-instance state override this.
        /// </summary>
        public virtual IItemAttachable Clone()
        {
            return this;
        }
    }
}
