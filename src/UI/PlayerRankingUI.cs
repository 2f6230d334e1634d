/*
 * Shows the player's level, the next level, and a progress bar over the current level's experience
 * range. Earned experience is added to the bar and fires every cached child AnimationTrigger. A
 * level-up plays a sound and opens a dialog, and the dialog's callback redraws the ranking for the
 * new level and shows the next pending reward.
 */
using UnityEngine;
using UnityEngine.UI;
using Gamelogic;
using Gamelogic.Extensions;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    public class PlayerRankingUI : MonoBehaviour
    {
        public ProgressBar levelProgress;
        public CounterHolder currentLevelHolder;
        public CounterHolder nextLevelHolder;
        public DogDialog levelUpDialog;
        public AudioSource levelUpSound;

        AnimationTrigger[] animationTriggers;

        void Awake ()
        {
            // Triggers are collected once, so triggers added under this object later are not
            // fired.
            animationTriggers = GetComponentsInChildren<AnimationTrigger>();
        }

        void Start()
        {
            ShowCurrentRanking();
        }

        void OnEnable()
        {
            GameManager.instance.playerManager.onRankingUpdated.AddListener(OnRankingUpdated);
            GameManager.instance.playerManager.onPlayerLevelUp.AddListener(OnPlayerLevelUp);
        }

        void OnDisable()
        {
            GameManager.instance.playerManager.onRankingUpdated.RemoveListener(OnRankingUpdated);
            GameManager.instance.playerManager.onPlayerLevelUp.RemoveListener(OnPlayerLevelUp);
        }

        void OnPlayerLevelUp (int level)
        {
            levelUpSound.Play();

            GameManager.instance.companionsManager.OpenDialog(
                levelUpDialog, 
                delegate
                {
                    ShowCurrentRanking ();
                    GameManager.instance.rewardManager.ShowNextPendingReward();
                });
        }

        void OnRankingUpdated(int earnExpPoints)
        {
            // Adds to the bar's current value rather than rereading the player's total; only
            // ShowCurrentRanking resets the range.
            levelProgress.Value += earnExpPoints;

            foreach (AnimationTrigger at in animationTriggers)
            {
                at.Trigger();
            }
        }

        public void ShowCurrentRanking()
        {
            PlayerManager playerManager = GameManager.instance.playerManager;
            PlayerState player = playerManager.playerData;
            
            currentLevelHolder.Value = player.ExpLevel;
            // For a player at level 4 with a range of 1000 to 2000 and 1500 points, the labels
            // read 4 and 5 and the bar gets min 1000, max 2000 and value 1500.
            nextLevelHolder.Value = player.ExpLevel + 1;

            MinMaxInt expRange = playerManager.CurrentLevelExpRange;
            levelProgress.minValue = expRange.min;
            levelProgress.maxValue = expRange.max;
            levelProgress.Value = player.ExpPoints;
        }
    }
}
