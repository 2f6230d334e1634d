/*
 * When its popup opens, copies the configured title and message into that popup's title and info
 * texts.
 */
namespace IxroMex.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class ConfirmationOpener : PopupOpener
    {
        public string title;

        public string message;

        protected override void InitPopup(GameObject popup)
        {
            var script = popup.GetComponent<ConfirmationPopup>();
            script.titleText.text = this.title;
            script.infoText.text = this.message;
        }
    }
}
