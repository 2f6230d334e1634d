/*
 * Lets the player skip a mission's waiting time by watching an ad. Awake reads two windows of
 * remaining wait from the global config: one for interstitials and one for rewarded videos that
 * begins just above it. Each frame, Update shows the ad button, in its video or non-video look,
 * when the remaining seconds fall in a window and that ad type is available; otherwise it shows
 * the play button. PlayNow makes the same choice and passes ResetMissionReadyTime to the ads
 * manager.
 */
using System;
using UnityEngine;
using Gamelogic.Extensions;

namespace IxroMex.UI
{
    public class PlayNowWithAd : MonoBehaviour
    {
        public BackEnd.MissionScore missionScore { get; set; }
        public AnimatedButton playButton;
        public GameObject adButton;
        public StateSwapper videoAdSwapper;
        public CountDownTimer readyTimer;
        public MinMaxFloat adWaitingTime = new MinMaxFloat();
        MinMaxFloat adWaiting = new MinMaxFloat();
        MinMaxFloat videoAdWaiting = new MinMaxFloat();

        public void PlayNow()
        {
            //check conditions
            var ads = Graphics.GameManager.instance.adsManager;

            var timeNoAd = missionScore.SecondsToReady;

            // The video window is checked first, so it wins if both conditions hold.
            if (videoAdWaiting.Between(timeNoAd) && ads.RewardedVideoAvailable)
            {
                ads.ShowRewardedVideo(ResetMissionReadyTime);
            }
            else if (adWaiting.Between(timeNoAd) && 
                        ads.InterstitialAvailable)
            {
                ads.ShowInterstitial(ResetMissionReadyTime);
            }
            else
            {
                // Reached when the remaining time lies in neither window or the matching ad type
                // is unavailable.
                Graphics.PopupManager.ErrorPoup("Oops...", "No advertising is available. Please check back later", "Dismiss");
            }
        }

        void Awake()
        {
            var gc = Graphics.GameManager.instance.baasManager.globalConfig;
            adWaiting.min = gc.Get(BackEnd.GlobalConfig.VarName.ad_to_play_min_waiting, adWaitingTime.min);
            adWaiting.max = gc.Get(BackEnd.GlobalConfig.VarName.ad_to_play_max_waiting, adWaitingTime.max);
            // E.g. an interstitial window of 60 to 300 seconds, with no video maximum configured,
            // gives videos 301 to 600 seconds.
            videoAdWaiting.min = adWaiting.max + 1;
            videoAdWaiting.max = gc.Get(BackEnd.GlobalConfig.VarName.ad_to_play_max_waiting_video, adWaiting.max * 2);
        }

        void Update()
        {
            var timeNoAd = missionScore.SecondsToReady;

            if(videoAdWaiting.Between(timeNoAd) && Graphics.GameManager.instance.adsManager.RewardedVideoAvailable)
            {
                ShowAdButton(true);
            }
            else if (adWaiting.Between(timeNoAd) && Graphics.GameManager.instance.adsManager.InterstitialAvailable)
            {
                ShowAdButton(false);
            }
            else
            {
                ShowPlayButton();
            }
        }

        void ShowPlayButton()
        {
            adButton.SetActive(false);
            playButton.gameObject.SetActive(true);
            // The plain play button is clickable only once the mission is ready.
            playButton.SetInteractable(missionScore.SecondsToReady <= 0);
        }

        void ShowAdButton(bool videoAd)
        {
            adButton.SetActive(true);
            playButton.gameObject.SetActive(false);
            videoAdSwapper.Swap(videoAd);
        }

        

        void ResetMissionReadyTime()
        {
            missionScore.SetReadyDelay(TimeSpan.Zero);
            Graphics.GameManager.instance.progressManager.playerProgress.ResetMissionReadyDelay(missionScore.mission.id);
            Graphics.GameManager.instance.progressManager.playerProgress.Save();
            // SetValue(0) starts the timer by default, so it fires its timeout at once and
            // readyTimer's listeners react as if the wait had run out.
            readyTimer.SetValue(0);
        }
    }
}
