// Stand-in for Gamelogic Extensions' IGenerator<T>: an endless source of values.
namespace Gamelogic.Extensions.Algorithms
{
    public interface IGenerator<T>
    {
        T Next();
    }
}
