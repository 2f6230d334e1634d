/*
 * Lets the player page through dog choices with arrow buttons and records the picked dog as the
 * active companion. NextPage and PrevPage keep a page index from 1 to numPages, pass it to the
 * animator's "Page" integer and refresh the arrows. SetChosenDog builds the dog record, adds it as
 * active through the companions manager, saves it and closes the popup.
 */
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Graphics;
using Gamelogic.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class DogChooserPopup : Popup
    {
        public int numPages = 2;

        public GameObject leftArrow;

        public GameObject rightArrow;

        public Animator pagesAnimator;

        private int page;

        [HideInInspector]
        public DogData chosenDog;

        // Use this for initialization
        void Start()
        {
            // Pages count from 1, so page 1 is the first page and numPages the last. The arrows
            // are not refreshed here, so the scene sets how they look at first.
            page = 1;
        }

        public void NextPage() 
        {
            if (page < numPages)
            {
                page++;
                pagesAnimator.SetInteger("Page", page);
                UpdateArrows();
            }
        }

        public void PrevPage() 
        {
            if (page > 1)
            {
                page--;
                pagesAnimator.SetInteger("Page", page);
                UpdateArrows();
            }
        }

        private void UpdateArrows()
        {
            leftArrow.SetActive(page > 1);
            // With numPages 2, page 1 shows only the right arrow and page 2 shows only the left.
            rightArrow.SetActive(page < numPages);
        }

        public void SetChosenDog(string name, string breed, bool male)
        {
            chosenDog = new DogData ();
            // Every dog chosen here gets the same fixed id.
            chosenDog.id = "first-dog";
            chosenDog.name = name;
            chosenDog.breed = DogData.BreedFromString (breed);
            chosenDog.male = male;

            var playerCompanions = GameManager.instance.companionsManager.companions;
            playerCompanions.AddDogAsActive (chosenDog);
            playerCompanions.Save ();

            Close ();
        }
    }
}
