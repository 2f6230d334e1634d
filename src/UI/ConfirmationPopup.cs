/*
 * A titled message popup carrying a confirmed flag that Start resets to false.
 */
namespace IxroMex.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class ConfirmationPopup : Popup
    {
        public Text titleText;
        public Text infoText;

        public bool confirmed { get; set; }

        private void Start()
        {
            this.confirmed = false;
        }
    }
}
