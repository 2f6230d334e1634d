namespace IxroMex.Core
{
    /// <summary>
    /// What a tile change listener hears. ItemAdded and ItemRemoved come from Tile.AddItem and
    /// Tile.RemoveItem, with the item and, for a removal, the power that caused it.
    /// </summary>
    public enum TileChanges
    {
        Selected,
        Deselected,
        Clear,
        Moved,
        ItemAdded,
        ItemRemoved
    }
}
