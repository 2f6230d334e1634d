namespace IxroMex.Core
{
    /// <summary>
    /// An item that is counted when its tile is matched.
    /// </summary>
    public interface IItemCollectible : IItemAttachable
    {
        Collectibles Collect();
    }
}
