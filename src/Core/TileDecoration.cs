namespace IxroMex.Core
{
    /// <summary>
    /// An overlay a tile view shows or hides. No decoration is named yet.
    /// </summary>
    public enum TileDecoration
    {
        None
    }
}
