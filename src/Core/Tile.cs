using System.Collections.Generic;

namespace IxroMex.Core
{
    /// <summary>
    /// A cell of a Board: its type, its position and its items in the order they came. A tile holds
    /// at most one matching item plus accessories. Tiles compare by reference. Adding and removing an
    /// item is reported through the board; Clear is silent.
    /// </summary>
    public class Tile
    {
        public readonly TileType type;

        private readonly Board board;
        private readonly List<IItemAttachable> items;

        public Tile(Board board, TileType type, int row, int col)
        {
            this.board = board;
            this.type = type;
            position = new BoardPosition(row, col);
            items = new List<IItemAttachable>();
        }

        /// <summary>
        /// Only SwapPosition changes it.
        /// </summary>
        public BoardPosition position { get; private set; }

        public int ItemCount
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Routes may cross empty tiles: Hollow always, Block never, Normal without items.
        /// </summary>
        public bool IsEmpty
        {
            get { return type == TileType.Hollow || (type == TileType.Normal && items.Count == 0); }
        }

        /// <summary>
        /// Only Normal tiles take items.
        /// </summary>
        public bool IsAttachable
        {
            get { return type == TileType.Normal; }
        }

        /// <summary>
        /// A Normal tile without a matching item can take a new one.
        /// </summary>
        public bool IsRenewable
        {
            get { return type == TileType.Normal && FindItem<MatchingItemBase>() == null; }
        }

        /// <summary>
        /// A Normal tile with a matching item and no lock that holds.
        /// </summary>
        public bool IsSelectable
        {
            get { return type == TileType.Normal && FindItem<MatchingItemBase>() != null && !IsLocked; }
        }

        private bool IsLocked
        {
            get
            {
                foreach (IItemAttachable item in items)
                    if (item is IItemLock itemLock && itemLock.Lockable(this) && itemLock.IsLocked())
                        return true;
                return false;
            }
        }

        /// <summary>
        /// True when some matching item here matches some matching item on the other tile, and,
        /// unless ignoreLock is set, neither tile is locked. False for null and for this tile itself.
        /// </summary>
        public bool MatchableWith(Tile other, bool ignoreLock)
        {
            if (other == null || other == this)
                return false;
            if (!ignoreLock && (IsLocked || other.IsLocked))
                return false;
            foreach (IItemMatching mine in GetItems<IItemMatching>())
                foreach (IItemMatching theirs in other.GetItems<IItemMatching>())
                    if (mine.Matchable(theirs))
                        return true;
            return false;
        }

        /// <summary>
        /// Swaps the two tiles' positions, items staying with their tiles. Only distinct Normal tiles
        /// swap, so the board keeps its shape. Listeners are not told here.
        /// </summary>
        public bool SwapPosition(Tile other)
        {
            if (other == this || type != TileType.Normal || other.type != TileType.Normal)
                return false;
            BoardPosition mine = position;
            position = other.position;
            other.position = mine;
            return true;
        }

        /// <summary>
        /// False, and nothing added, unless the tile is attachable and the item accepts it.
        /// </summary>
        public bool AddItem(IItemAttachable item)
        {
            if (!IsAttachable || !item.Attachable(this))
                return false;
            items.Add(item);
            board.OnTileChanged(this, TileChanges.ItemAdded, item, ItemType.None);
            return true;
        }

        /// <summary>
        /// True only when the item was here and is removed; causePower tells listeners why.
        /// </summary>
        public bool RemoveItem(IItemAttachable item, ItemType causePower)
        {
            if (!items.Remove(item))
                return false;
            board.OnTileChanged(this, TileChanges.ItemRemoved, item, causePower);
            return true;
        }

        /// <summary>
        /// Removes every item without telling listeners; the caller reports the change.
        /// </summary>
        public void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// A new list of the items that are a T, in order, so callers may remove items while they go
        /// through it.
        /// </summary>
        public List<T> GetItems<T>() where T : class
        {
            List<T> result = new List<T>();
            foreach (IItemAttachable item in items)
                if (item is T)
                    result.Add(item as T);
            return result;
        }

        /// <summary>
        /// The first item that is a T, or null.
        /// </summary>
        public T FindItem<T>() where T : class
        {
            foreach (IItemAttachable item in items)
                if (item is T)
                    return item as T;
            return null;
        }

        public bool ContainItem<T>() where T : class
        {
            return FindItem<T>() != null;
        }

        public bool ContainItem(string itemGroup)
        {
            return items.Exists(x => x.GetItemGroup() == itemGroup);
        }

        public override string ToString()
        {
            return type + " tile " + position;
        }
    }
}
