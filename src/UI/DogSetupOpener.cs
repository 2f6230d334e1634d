/*
 * Opens the dog setup popup with the chosen breed as its headline. When the popup closes after a
 * confirmation, it raises onConfirmed with the trimmed name, the breed text and the sex.
 */
using IxroMex.Config;
using IxroMex.Graphics;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class DogSetupOpener : PopupOpener
    {
        [Serializable]
        public class ConfirmationEvent : UnityEvent<string, string, bool> { }

        public ConfirmationEvent onConfirmed = new ConfirmationEvent();

        public DogBreed chosenDogBreed;

        public bool chosenDogMale {
            get;
            set;
        }

        private DogSetupPopup popupScript;

        void Awake()
        {
            // popupScript is set in InitPopup, so this listener relies on the popup having been
            // opened through this opener before it closes.
            onPopupClosed.AddListener(() =>
            {
                if (popupScript.confirmed)
                {
                    onConfirmed.Invoke(popupScript.dogNameField.text.Trim(), chosenDogBreed.ToString(), chosenDogMale);
                }
            });
        }

        protected override void InitPopup(GameObject popup)
        {
            popupScript = popup.GetComponent<DogSetupPopup>();
            popupScript.headline.text = chosenDogBreed.ToString();
        }
    }
}
