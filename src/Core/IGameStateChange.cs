/*
 * Takes a new GameState; each implementer decides how to react.
 */
namespace IxroMex.Core
{
    public interface IGameStateChange
    {
        void ChangeState(GameState newState);
    }
}
