/*
 * Fills one companion row from its DogData when the row starts: the name, a gender state, the
 * breed's dog visuals built under dogHolder, and the active toggle. Turning the toggle on asks the
 * companions manager to switch to this dog.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.Config;
using IxroMex.BackEnd;
using Gamelogic.Extensions;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    public class CompanionActiveItem : CompanionListItem
    {
        public DogBreedSetting dogBreedSetting;
        public Transform dogHolder;
        public Text nameText;
        public StateSwapper genderIndicator;
        public Toggle activeToggle;

        protected override void ShowDogData ()
        {
            if (dogData == null)
            {
                return ;
            }

            nameText.text = dogData.name;
            genderIndicator.Swap(dogData.male);

            dogBreedSetting.CreateDogUI (dogData.breed, dogHolder);
            activeToggle.isOn = dogData.isActive;
        }

        /// <summary>
        /// A false value is ignored, so only the dog being selected calls SwitchDog.
        /// </summary>
        public void UpdateActiveDog (bool active)
        {
            if (active)
            {
                GameManager.instance.companionsManager.SwitchDog(dogData);
            }
        }
    }
}
