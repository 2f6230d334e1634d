/*
 * Popup that builds the active dog's breed model under dogHolder when it wakes. On StartDialog it
 * plays a short scripted entrance: the dog runs while looking left, walks while looking right,
 * then looks straight ahead and ends with DogEmotion.
 */
using UnityEngine;
using System.Collections;
using IxroMex.BackEnd;
using IxroMex.Graphics;
using IxroMex.Config;

namespace IxroMex.UI
{
    public class DogCharacterPopup : Popup
    {
        public DogBreedSetting dogBreedSetting;
        public Transform dogHolder;
        public DogNPCAnimation dogAnimation;
        public UnityEngine.UI.Text headlineText;
        public UnityEngine.UI.Text infoText;

        void Awake()
        {
            var dog = GameManager.instance.ActiveDog;
            dogBreedSetting.CreateDog(dog.breed, dogHolder);
        }

        public void StartDialog()
        {
            StartCoroutine(StartDialogRoutine());
        }

        /// <summary>
        /// Subclasses override this to end the entrance with a different animation; by default the
        /// dog sits.
        /// </summary>
        protected virtual void DogEmotion()
        {
            dogAnimation.Sit();
        }

        IEnumerator StartDialogRoutine()
        {
            dogAnimation.HeadLeft();
            dogAnimation.Run(1.5f);
            yield return new WaitForSeconds(.6f);
            dogAnimation.HeadRight();
            dogAnimation.Walk(1f);
            yield return new WaitForSeconds(.2f);
            dogAnimation.HeadStraight();
            DogEmotion();
            yield return null;
        }
    }
}
