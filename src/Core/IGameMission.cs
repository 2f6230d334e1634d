/*
 * Judges, from a game, whether its mission is completed or over.
 */
namespace IxroMex.Core
{
    public interface IGameMission
    {
        bool MissionCompleted(Game game);
        bool IsGameOver(Game game);
    }
}
