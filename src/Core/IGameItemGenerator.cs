using System.Collections.Generic;

namespace IxroMex.Core
{
    /// <summary>
    /// Places items on a game's board. The Generate methods return whether anything was placed.
    /// </summary>
    public interface IGameItemGenerator
    {
        void Initialize(Game game);
        bool GenerateNewItems();
        bool GenerateRequestedItems(IEnumerable<GameItemRequestBase> requests);
    }
}
