using Gamelogic.Extensions.Algorithms;
using IxroMex.Core;

namespace IxroMex.Utils
{
    /// <summary>
    /// Builds endless item generators: all items, or only those of the collections a request's item
    /// group names.
    /// </summary>
    public interface IItemGenerator<T>
    {
        IGenerator<T> BuildGenerator();
        IGenerator<T> BuildGenerator(GameItemRequest request);
    }
}
