/*
 * Builds a Board; each implementation decides how the board is laid out.
 */
namespace IxroMex.Core
{
    public interface IBoardGenerator
    {
        Board GenerateBoard();
    }
}
