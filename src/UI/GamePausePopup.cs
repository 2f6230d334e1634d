/*
 * Pause dialog that summons the dog while it is open and dismisses it on release. Quitting sends
 * players who haven't finished the tutorials back to the home scene.
 */
using IxroMex.Graphics;
using Ricimi;
using UnityEngine;

namespace IxroMex.UI
{
    public class GamePausePopup : Popup
    {
        public SceneTransition quitSceneTransition;

        public AnimationTrigger quitConfirmTrigger;

        public AnimationTrigger restartConfirmTrigger;

        private DogNPCAnimation dogAnimation;
        /// <summary>
        /// Name of the animation method to run once the dog arrives. It stays "Sleep" unless
        /// DogAction names another one first.
        /// </summary>
        private string dogAction = "Sleep";

        public void OnQuit()
        {
            if (!GameManager.instance.progressManager.FinishedTutorials)
            {
                quitSceneTransition.scene = "HomeScene";
            }
        }

        public void DogAction(string action)
        {
            if (dogAnimation != null)
            {
                // Invoke calls the named method on the dog's component after 0.1 seconds. Before
                // the dog arrives, the name is only stored and is played when the summon
                // completes.
                dogAnimation.Invoke(action, 0.1f);
            }
            else 
            {
                dogAction = action;
            }
        }

        protected override void InitPopup()
        {
            GameManager.instance.companionsManager.SummonDog(dog =>
            {
                dogAnimation = dog;
                dogAnimation.Invoke(dogAction, 0f);
            });
        }

        protected override void ReleasePopup()
        {
            GameManager.instance.companionsManager.DismissDog();
        }
    }
}
