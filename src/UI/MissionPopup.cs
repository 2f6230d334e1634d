/*
 * Mission briefing popup. ShowMission stores the score, passes it to the PlayNowWithAd component
 * and shows the mission number, stars and a countdown to ready. SetCollectibleTargets adds one
 * target entry per collectible mission. SetPowerStock fills the snack-time and play-time counters
 * from level overrides, destroying a counter without an entry and the whole stock area when both
 * lack one. StartPlaying calls onPlay, then runs the SceneTransition from this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Ricimi;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    /// <summary>
    /// UI script for showing mission information popup.
    /// </summary>
    public class MissionPopup : Popup
    {
        public RatingStars achievedStars;
        public CounterHolder missionNumber;
        public CountDownTimer readyTimer;
        public Transform collectibleTargetsHolder;
        public GameObject collectibleTargetPrefab;
        public Transform powerStockHolder;
        public CounterHolder snackTimeCounter;
        public CounterHolder playTimeCounter;

        public UnityAction onPlay;

        /// <summary>
        /// Both components are taken from this GameObject in Awake, and ShowMission and
        /// StartPlaying use them without checks.
        /// </summary>
        SceneTransition sceneTransition;
        PlayNowWithAd playNowWithAd;
        MissionScore missionScore;
		
		void Awake()
		{
            sceneTransition = GetComponent<SceneTransition>();
			playNowWithAd = GetComponent<PlayNowWithAd>();
			// ShowMission assigns the score to PlayNowWithAd again once it is known.
			playNowWithAd.missionScore = missionScore;
		}

        public void ShowMission( MissionScore missionScore )
        {
            this.missionScore = missionScore;

			playNowWithAd.missionScore = missionScore;

            missionNumber.Value = missionScore.mission.id;
            achievedStars.ShowStars(missionScore.AchievedStars);

            // The seconds left until the mission is ready start the countdown timer.
            int totalSeconds = missionScore.SecondsToReady;

            readyTimer.SetValue(totalSeconds, true);
        }

        public void SetCollectibleTargets( CollectiblesMission[] missions )
        {
            foreach( var missionItem in missions )
            {
                var go = Instantiate( collectibleTargetPrefab );

                // Passing false keeps the prefab's local layout under the holder instead of its
                // world position.
                go.transform.SetParent( collectibleTargetsHolder, false);

                var counterHolder = go.GetComponent<CounterHolder>();

                counterHolder.Value = missionItem.targetQuantity;

                var iconHolder = go.GetComponent<IconHolder>();

                iconHolder.SetIcon( missionItem.collectibles.iconSprite, null );
            }
        }

        public void SetPowerStock( LevelConfig.PowerStockQuanityOverride[] itemStock )
        {
            bool gotSnackTime = SetPowerStock(snackTimeCounter, ItemType.SnackTime, itemStock);

            bool gotPlayTime = SetPowerStock(playTimeCounter, ItemType.PlayTime, itemStock);

            // For example, overrides with only SnackTime leave the snack counter, destroy the
            // play-time counter, and keep the stock area.
            if ( !gotSnackTime && !gotPlayTime )
            {
                RemovePowerStock();
            }
        }

        /// <summary>
        /// Removes the whole stock area. Called by the opener for levels without a power generator,
        /// and here when neither item has an override.
        /// </summary>
        public void RemovePowerStock()
        {
            Destroy(powerStockHolder.gameObject);
        }

        public void StartPlaying()
        {
            if ( onPlay != null )
            {
                onPlay();
            }

            // onPlay runs first, so the caller's progress and map setup happen before the scene
            // changes.
            sceneTransition.PerformTransition();
        }

        bool SetPowerStock( CounterHolder counterHolder, ItemType powerType, LevelConfig.PowerStockQuanityOverride[] itemStock )
        {
            // The first entry matching the power type is used and later duplicates are ignored.
            foreach( var item in itemStock )
            {
                if ( item.powerType == powerType )
                {
                    counterHolder.Value = item.quantity;

                    return true;
                }
            }

            // A power type with no override has its counter removed instead of showing zero.
            Destroy( counterHolder.gameObject );

            return false;
        }
    }
}
