namespace IxroMex.Core
{
    /// <summary>
    /// Anything that sits on a tile: a matching item or an accessory.
    /// </summary>
    public interface IItemAttachable
    {
        string GetItemGroup();
        int GetItemNumber();
        bool Attachable(Tile normalTile);
        void Apply(Tile tile, Game game);
        void Update(Tile tile, Game game, GameUpdate updateType);
        IItemAttachable Clone();
    }
}
