namespace IxroMex.Core
{
    /// <summary>
    /// Hears every change of a board's tiles; item is null and causePower None when they don't apply.
    /// </summary>
    public interface ITileChangeListener
    {
        void OnTileChanged(Tile tile, TileChanges change, IItemAttachable item, ItemType causePower);
    }
}
