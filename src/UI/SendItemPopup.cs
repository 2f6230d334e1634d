/*
 * Answers a friend's item request. ShowRequest shows the player's balance of the requested type,
 * the friend's name and the requested quantity, and hides the buttons when the balance is too low.
 * SendItems hands the request message to the social manager, shows the result text and closes
 * after dismissDelay seconds.
 */
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class SendItemPopup : Popup
    {
        public SpritesHolder[] itemIconHolders;
        public CounterHolder playerItemCounter;
        public CounterHolder friendItemCounter;
        public FormatTextHolder friendText;
        public Text infoText;
        public GameObject buttonGroup;
        public PlayerMessage requestMessage;
        public float dismissDelay = 1f;

        public void ShowRequest(PlayerMessage message)
        {
            requestMessage = message;

            // The message stores the item type as a string, which must match an ItemType name
            // exactly; otherwise Enum.Parse throws.
            ItemType itemType = (ItemType)System.Enum.Parse(typeof(ItemType), requestMessage.itemType);
            int balance = GameManager.instance.playerManager.playerData.GetInventory(itemType).balance;

            playerItemCounter.Value = balance;
            friendText.SetText(requestMessage.recipient.name);
            friendItemCounter.Value = requestMessage.itemQuantity;

            foreach (SpritesHolder holder in itemIconHolders)
            {
                holder.SetSprites(requestMessage.itemType);
            }

            // An equal balance is enough: holding 3 against a request for 3 keeps the buttons,
            // while holding 2 hides them.
            if (requestMessage.itemQuantity > balance)
            {
                infoText.text = "You don't have enough items.";
                buttonGroup.SetActive(false);
            }
            else
            {
                infoText.text = string.Empty;
            }
        }

        public void SendItems()
        {
            // comsume item only at server side because this request was created by the caller
            buttonGroup.SetActive(false);
            infoText.text = "Sending Items...";

            // The local inventory is not changed here. On error, the text goes both to a popup and
            // to the info text before the delayed close.
            GameManager.instance.socialManager.SendItem(requestMessage, (error) =>
            {
                if (error != null)
                {
                    PopupManager.ErrorPoup("Oops!", error, "Dismiss", null);
                    infoText.text = error;
                }
                else
                {
                    infoText.text = "Item Sent. Thank you!";
                }
                Invoke("Close", dismissDelay);
            });
        }
    }
}
