/*
 * Dialog for naming the new dog. confirmed starts false, and the opener reads it when the popup
 * closes.
 */
using IxroMex.Core;
using IxroMex.Graphics;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class DogSetupPopup : Popup
    {
        public Text headline;
        
        public InputField dogNameField;

        public StateSwapper okButton;

        public bool confirmed {
            get; set;
        }

        void Start()
        {
            confirmed = false;
        }

        public void Validate() 
        {
            var inputText = dogNameField.text.Trim();
            // A name made only of spaces counts as empty, so the OK button stays disabled.
            if (inputText.Length == 0)
            {
                okButton.SwapDisable();
            }
            else
            {
                okButton.SwapEnable();
            }
        }
    }
}
