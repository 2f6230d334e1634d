/*
 * Popup that asks friends for an item through the social manager, defaulting to one Hint. Sending
 * hides the buttons and shows progress, then shows either a success message or the error text, and
 * closes after dismissDelay seconds.
 */
using IxroMex.Core;
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class RequestItemPopup : Popup
    {
        public Text infoText;
        public GameObject buttonGroup;
        public float dismissDelay = 1f;

        public string itemType { get; set; }
        public int itemQuantity { get; set; }

        void Start()
        {
            infoText.text = string.Empty;

            itemType = ItemType.Hint.ToString();
            itemQuantity = 1;
        }

        public void SendRequest()
        {
            buttonGroup.SetActive(false);
            infoText.text = "Sending Request...";

            GameManager.instance.socialManager.RequestItem(itemType, itemQuantity, (error) =>
            {
                infoText.text = (error == null) ? "Request Sent. Good luck!" : error;
                // Close is invoked by name after the delay, so the result text stays readable
                // before the popup goes away.
                Invoke("Close", dismissDelay);
            });
        }
    }
}
