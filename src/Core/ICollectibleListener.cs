namespace IxroMex.Core
{
    /// <summary>
    /// Hears each stack an Inventory takes in.
    /// </summary>
    public interface ICollectibleListener
    {
        void OnCollectibleCollect(Collectibles collectibles);
    }
}
