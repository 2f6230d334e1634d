namespace IxroMex.Core
{
    /// <summary>
    /// An item that can keep its tile from being selected or matched.
    /// </summary>
    public interface IItemLock : IItemAttachable
    {
        bool Lockable(Tile tile);
        bool IsLocked();
    }
}
