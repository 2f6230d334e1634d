namespace IxroMex.Core
{
    /// <summary>
    /// Normal is a playable cell. Hollow is no cell at all, so routes pass through it. Block is an
    /// obstacle that routes never cross.
    /// </summary>
    public enum TileType
    {
        Normal = 0,
        Hollow,
        Block
    }
}
