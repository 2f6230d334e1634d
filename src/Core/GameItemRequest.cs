namespace IxroMex.Core
{
    /// <summary>
    /// Asks for new matching items whose group passes itemGroup, on any renewable tiles.
    /// </summary>
    public class GameItemRequest : GameItemRequestBase
    {
        public readonly MatchingSetting itemGroup;

        public GameItemRequest(MatchingSetting itemGroup, int itemCount) : base(itemCount)
        {
            this.itemGroup = itemGroup;
        }
    }
}
