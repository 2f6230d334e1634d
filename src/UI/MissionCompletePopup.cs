/*
 * Shows the result of a finished mission and forwards the replay, next and share buttons to
 * callbacks set by the caller. ShowScore fills the mission number, experience, coins, stars and
 * new-record sticker from a MissionScore. Crazy-difficulty missions show their own holder, while
 * other difficulties get collectible counters built from the level's mission list. A button does
 * nothing when its callback is unset.
 */
using UnityEngine;
using UnityEngine.Events;
using IxroMex.BackEnd;

namespace IxroMex.UI
{
    /// <summary>
    /// UI script for complete mission popup.
    /// </summary>
    public class MissionCompletePopup : Popup
    {
        public CounterHolder missionNumberHolder;
        public Graphics.RatingStars archieveStars;
        public CollectiblesUI collectibleCounters;
        public CounterHolder expCounter;
        public CounterHolder coinsCounter;
        public GameObject crazyGameHolder;
        public GameObject newRecordSticker;
        public Ricimi.SceneTransition nextSceneTransition;

        /// <summary>
        /// Assigned by whoever opens the popup, and each one is optional.
        /// </summary>
        public UnityAction onReplay;
        public UnityAction onNext;
        public UnityAction onShare;

        public void OnReplay()
        {
            if ( onReplay != null )
            {
                onReplay();
            }
        }

        public void OnNext()
        {
            if ( onNext != null )
            {
                onNext();
            }
        }

        public void OnShare()
        {
            if ( onShare != null )
            {
                onShare();
            }
        }

        public void ShowScore( MissionScore score, bool newRecord )
        {
            missionNumberHolder.Value = score.mission.id;

            // Crazy missions skip the collectible counters entirely and only switch on the crazy
            // holder.
            if ( score.mission.difficulty == Config.MissionDifficulty.Crazy)
            {
                crazyGameHolder.SetActive(true);
            }
            else
            {
                crazyGameHolder.SetActive(false);
                // The collectible list is read through the level config attached to the score's
                // mission.
                collectibleCounters.CreateCounters(score.mission.levelConfig.missions);
            }
                

            expCounter.Value = score.TotalScore.expPoints;
            coinsCounter.Value = score.TotalScore.coins;
            
            archieveStars.ShowStars( score.AchievedStars, 1);
            
            // The sticker is shown only when the caller reports a new record.
            newRecordSticker.SetActive( newRecord );
        }
    }
}
