/*
 * A button that opens the spin wheel popup after a rewarded video. Each frame it matches its
 * interactable state, and the ad notice animator, to whether a rewarded video is available. The
 * video's callback only sets a flag, and LateUpdate then opens the popup. The popup's SpinWheel
 * bonus event is routed to OnBonus, which plays a sound and grants the reward.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.Graphics;
using IxroMex.Config;
using IxroMex.Core;
using UnityEngine.Events;
using Gamelogic;
using Gamelogic.Extensions;

namespace IxroMex.UI
{
    public class SpinButtonUI : PopupOpener
    {
        public AudioClip bonusSound;
        public Animator adNoticeAnimator;

        AudioSource audioSource;
        AnimatedButton spinButton;

        bool spinReady;

        void Awake()
        {
            audioSource = GetComponent<AudioSource>();
            spinButton = GetComponent<AnimatedButton>();
            // Starts disabled; Update enables it in the first frame an ad is available.
            spinButton.SetInteractable(false);
        }

        void Update ()
        {
            bool available = GameManager.instance.adsManager.RewardedVideoAvailable;
            // The state is written only when it differs, so SetInteractable is not called every
            // frame.
            if (available != spinButton.interactable)
            {
                spinButton.SetInteractable(available);
                adNoticeAnimator.enabled = available;
            }
        }

        void LateUpdate ()
        {
            if (spinReady)
            {
                spinReady = false;
                OpenPopup();
            }
        }

        protected override void InitPopup(GameObject popup)
        {
            SpinWheel wheelUI = popup.GetComponentInChildren<SpinWheel>();
            wheelUI.onBonus.AddListener(OnBonus);
        }

        private void OnBonus (BonusGenerator.BonusSetting bonusItem, int fromGiftBox)
        {
            ItemType type = bonusItem.itemType;
            int num = bonusItem.numItems;

            Debug.Log("Bonus " + type + "x" + num);
            audioSource.PlayOneShot(bonusSound);

            // The gift box value from the wheel is passed through unchanged.
            RewardManager.AddReward(type, num, true, fromGiftBox);
        }

        public void VideoRewardSpin()
        {
            AdsManager adsManager = GameManager.instance.adsManager;
            if (adsManager.RewardedVideoAvailable)
            {
                adsManager.ShowRewardedVideo(
                    delegate
                    {
                        Debug.Log("SpinButtonUI OpenPopup");
                        spinReady = true;
                    });
            }
            else 
            {
                PopupManager.ServiceErrorPoup("Ads Service");
            }
        }
    }
}
