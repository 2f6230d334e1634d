/*
 * Spawns the player's active dog model, plays a scripted run-in and sit sequence once its
 * animation is ready, and plays a stand-up and run-out sequence when dismissed. Awake builds the
 * model from the breed held by GameManager and waits for the animation's ready callback before
 * starting the summon coroutine. Each sequence reports its end through a one-shot callback, which
 * is cleared after it fires. Dismiss stops any summon still running, so calling it early means
 * onDogSummoned never fires.
 */
using UnityEngine;

namespace IxroMex.UI {

    [RequireComponent(typeof (Animator))]
    public class ActiveDog : MonoBehaviour {

        public Config.DogBreedSetting dogBreedSetting;
        public Transform dogHolder;
        public Graphics.DogNPCAnimation dogAnimation;
        public Graphics.AnimationTrigger dismissTrigger;
        /// <summary>
        /// One-shot: cleared after it is invoked, so a listener must be assigned again for a later
        /// summon.
        /// </summary>
        public UnityEngine.Events.UnityAction<Graphics.DogNPCAnimation> onDogSummoned;
        public float runAnimationSpeed = 1.5f;
        public float runAnimationTime = 2;
        /// <summary>
        /// One-shot like onDogSummoned; invoked once the dismiss run finishes.
        /// </summary>
        public UnityEngine.Events.UnityAction onDogDismissed;

        private void Awake() {
            BackEnd.DogData activeDog = Graphics.GameManager.instance.ActiveDog;
            dogBreedSetting.CreateDog(activeDog.breed, dogHolder);
            // The summon must wait for this callback, because the model created on the line above
            // may not be able to animate yet.
            dogAnimation.onAnimationReady = () => StartCoroutine(DogSummonRoutine());
        }

        private System.Collections.IEnumerator DogSummonRoutine() {
            dogAnimation.HeadRight();           // look to play area
            dogAnimation.Run(runAnimationSpeed);// run animation
            // With the defaults (2 s of running, then a 0.3 s pause), onDogSummoned fires about
            // 2.3 s after the sequence starts.
            yield return new WaitForSeconds(runAnimationTime);
            dogAnimation.HeadStraight();        // dog sits, look forward
            dogAnimation.Sit();
            yield return new WaitForSeconds(0.3f); // sit a while
            if (onDogSummoned != null) {
                onDogSummoned(dogAnimation);
                onDogSummoned = null;
            }
        }

        private System.Collections.IEnumerator DogDismissRoutine() {
            dogAnimation.HeadLeft();            // head to left
            dogAnimation.Stand();               // stand up
            yield return new WaitForSeconds(0.3f); // wait a while
            dogAnimation.Run(runAnimationSpeed);// run animation
            yield return new WaitForSeconds(runAnimationTime);
            if (onDogDismissed != null) {
                onDogDismissed();
                onDogDismissed = null;
            }
        }

        public void Dismiss() {
            // Stops a summon in progress so two sequences never drive the same animation, and
            // cancels its pending onDogSummoned call.
            StopAllCoroutines();
            dismissTrigger.Trigger();
            StartCoroutine(DogDismissRoutine());
        }
    }
}
