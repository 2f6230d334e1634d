/*
 * A row for a played mission awaiting submission. It shows the stars, earned experience and coins,
 * enables Submit only when at least one star was achieved, and offers a result card and a social
 * share. Submit goes to the progress manager, and when that manager later reports this exact score
 * removed, the row raises onSubmitted. The removal listener exists only while the row is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;
using Spine.Unity;
using System;
using IxroMex.Config;
using UnityEngine.Events;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    public class MissionSubmitItem : MissionListItem
    {
        [Serializable]
        public class MissionSubmitedEvent : UnityEvent
        {
        }

        public CounterHolder earnExpHolder;
        public CounterHolder earnCoinsHolder;
        public RatingStars starsHolder;
        public AnimatedButton submitButton;
        public AppCardOpener appCardOpener;
        public SpritesHolder shareButtonHolder;

        [SerializeField]
        private MissionSubmitedEvent onSubmitted = new MissionSubmitedEvent();

        void OnEnable()
        {
            GameManager.instance.progressManager.onMissionRemoved.AddListener(OnMissionRemoved);
        }

        void OnDisable()
        {
            GameManager.instance.progressManager.onMissionRemoved.RemoveListener(OnMissionRemoved);
        }

        void OnMissionRemoved(MissionScore missionScore)
        {
            // Scores are compared by reference, so a removal of any other row's score is ignored.
            if (missionScore != this.missionScore)
            {
                return ;
            }

            onSubmitted.Invoke();
        }

        protected override void ShowMissionScore ()
        {
            base.ShowMissionScore ();
            starsHolder.ShowStars(missionScore.AchievedStars);

            earnExpHolder.Value = missionScore.TotalScore.expPoints;
            earnCoinsHolder.Value = missionScore.TotalScore.coins;
            submitButton.SetInteractable(missionScore.AchievedStars > 0);

            PlayerProfile playerProfile = GameManager.instance.playerManager.playerProfile;
            if (playerProfile.IsSocialConnected)
            {
                // The share button's sprite set is picked by the connected network's enum name;
                // with no connection the button keeps its existing name.
                shareButtonHolder.spriteName = playerProfile.ConnectedNetwork.ToString();
            }
        }

        public void Submit ()
        {
            GameProgressManager progressManager = GameManager.instance.progressManager;
            progressManager.SubmitMission(missionScore);
        }

        public void OnShowAppCard ()
        {
            MissionResultAppCard appCard = appCardOpener.GetInstance<MissionResultAppCard>();
            appCard.ShowMissionScore(missionScore);
        }

        public void Share()
        {
            MissionScore.ScoreScheme totalScore = missionScore.TotalScore;
            // For a Crazy mission 12 with 3 stars, 150 EXP and 40 coins this gives "Crazy Mission
            // 12 - 3 Stars", then "Earned: 150 EXP, 40 Coins", then the APP_NAME and HASH_TAGS
            // placeholder lines, which ReplaceShareText processes before sharing.
            string shareText = 
                string.Format("{4} Mission {0} - {1} Stars\nEarned: {2} EXP, {3} Coins\nAPP_NAME\nHASH_TAGS", 
                missionScore.mission.id,
                missionScore.AchievedStars,
                totalScore.expPoints,
                totalScore.coins,
                missionScore.mission.difficulty.ToString()
                );
            
            GameManager.instance.socialManager.SocialShare(
                SocialManager.ReplaceShareText(shareText), 
                appCardOpener.GetTexture());
        }
    }
}
