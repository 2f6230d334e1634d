/*
 * Revive dialog that shows the shuffle item balance and disables the use-shuffle button when the
 * balance is zero or below. It also lets a rewarded video revive the game for free. Quitting sends
 * players who haven't finished the tutorials to the home scene.
 */
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Graphics;
using Gamelogic.Extensions;
using Ricimi;
using UnityEngine;
using UnityEngine.Events;

namespace IxroMex.UI
{
    public class GameRevivePopup : Popup
    {
        public AnimatedButton useShuffleButton;

        public CounterHolder shuffleItemCounter;

        public AnimatedButton freeShuffleButton;

        public SceneTransition quitSceneTransition;

        void Start()
        {
            var playerManager = GameManager.instance.playerManager;
            var shuffleItem = playerManager.playerData.GetInventory(ItemType.Shuffle);
            var shuffleCount = shuffleItem.balance;

            shuffleItemCounter.Value = shuffleCount;

            if (shuffleCount <= 0) 
            {
                useShuffleButton.SetInteractable(false);
            }
        }

        void Update()
        {
            // Checked every frame, because ad availability can change while the popup is open.
            freeShuffleButton.SetInteractable(GameManager.instance.adsManager.RewardedVideoAvailable);
        }

        public void OnQuit()
        {
            if (!GameManager.instance.progressManager.FinishedTutorials)
            {
                quitSceneTransition.scene = "HomeScene";
            }
        }

        public void FreeShuffle() {
            // The revive and the close run only inside the callback given to ShowRewardedVideo.
            GameManager.instance.adsManager.ShowRewardedVideo(() => {
                var gamePlayManager = Singleton<GamePlayManager>.Instance;
                gamePlayManager.game.Revive ();
                Close();
            });
        }
    }
}
