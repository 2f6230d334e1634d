using UnityEngine;

namespace IxroMex.Graphics
{
    /// <summary>
    /// The match-wide event hub on the GameManager object. Scene objects add their listeners in Start
    /// and remove them in OnDisable, since this object outlives the scenes. Each raiser takes the one
    /// argument class that the listeners of its event cast to.
    /// </summary>
    public class GameEventManager : MonoBehaviour
    {
        public GameEvent onGameReady = new GameEvent();
        public GameEvent onGameStart = new GameEvent();
        public GameEvent onGamePause = new GameEvent();
        public GameEvent onGameResume = new GameEvent();
        public GameEvent onGameOver = new GameEvent();
        public GameEvent onGameBoardUpdate = new GameEvent();
        public GameEvent onMatchingStart = new GameEvent();
        /// <summary>
        /// Raised once per matched pair, when its matching animation has played. GamePlayManager
        /// applies one queued match per event.
        /// </summary>
        public GameEvent onMatchingFinish = new GameEvent();

        public void OnGameReady(object sender, GameReadyEvent e)
        {
            onGameReady.Invoke(sender, e);
        }

        public void OnGameStart(object sender, GameStartEvent e)
        {
            onGameStart.Invoke(sender, e);
        }

        public void OnGamePause(object sender, GamePauseEvent e)
        {
            onGamePause.Invoke(sender, e);
        }

        public void OnGameResume(object sender, GameResumeEvent e)
        {
            onGameResume.Invoke(sender, e);
        }

        public void OnGameOver(object sender, GameOverEvent e)
        {
            onGameOver.Invoke(sender, e);
        }

        public void OnGameBoardUpdate(object sender, GameBoardUpdateEvent e)
        {
            onGameBoardUpdate.Invoke(sender, e);
        }

        public void OnMatchingStart(object sender, MatchingAnimationEvent e)
        {
            onMatchingStart.Invoke(sender, e);
        }

        public void OnMatchingFinish(object sender, MatchingAnimationEvent.FinishEvent e)
        {
            onMatchingFinish.Invoke(sender, e);
        }
    }
}
