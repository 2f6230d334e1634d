/*
 * Shows a finished challenge's result and offers replay and next buttons. OnReplay and OnNext only
 * run the actions a caller assigned, and do nothing while those are null.
 */
namespace IxroMex.UI
{
    using IxroMex.BackEnd;
    using IxroMex.Core;
    using IxroMex.Graphics;
    using Ricimi;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class ChallengeCompletePopup : Popup
    {
        public RatingStars archieveStars;
        public CounterHolder coinsCounter;
        public GameObject completeHolder;

        public GameObject completeSticker;
        public GameObject incompleteHolder;
        public SceneTransition nextSceneTransition;

        public UnityAction onReplay;
        public UnityAction onNext;

        public void OnReplay()
        {
            if (this.onReplay != null)
            {
                this.onReplay();
            }
        }

        public void OnNext()
        {
            if (this.onNext != null)
            {
                this.onNext();
            }
        }

        public void ShowScore(MissionScore score)
        {
            // Only exactly three stars counts as complete and shows the complete holder and
            // sticker; any other count, such as 2, shows the incomplete holder instead.
            this.completeHolder.SetActive(score.AchievedStars == 3);
            this.completeSticker.SetActive(score.AchievedStars == 3);
            this.incompleteHolder.SetActive(score.AchievedStars != 3);

            this.coinsCounter.Value = score.TotalScore.coins;

            this.archieveStars.ShowStars(score.AchievedStars, 1f);
        }
    }
}
