using Ads;
using UnityEngine;
using UnityEngine.Events;

namespace IxroMex.Graphics
{
    /// <summary>
    /// Shows the ad network's rewarded videos and interstitials. Availability is asked of the network
    /// each time, so it is cheap enough to poll every frame.
    /// </summary>
    public class AdsManager : MonoBehaviour
    {
        private const string RewardedVideoPlacement = "rewardedVideo";
        private const string InterstitialPlacement = "video";

        public bool RewardedVideoAvailable => AdNetwork.IsReady(RewardedVideoPlacement);

        public bool InterstitialAvailable => AdNetwork.IsReady(InterstitialPlacement);

        public void Load()
        {
            AdNetwork.Initialize();
        }

        /// <summary>
        /// onRewarded runs only when the video was watched to the end, because callers grant items or a
        /// revive from it.
        /// </summary>
        public void ShowRewardedVideo(UnityAction onRewarded)
        {
            AdNetwork.Show(RewardedVideoPlacement, watched =>
            {
                if (watched)
                {
                    onRewarded();
                }
            });
        }

        /// <summary>
        /// onFinished runs once the interstitial closes, watched or skipped.
        /// </summary>
        public void ShowInterstitial(UnityAction onFinished)
        {
            AdNetwork.Show(InterstitialPlacement, watched => onFinished());
        }
    }
}
