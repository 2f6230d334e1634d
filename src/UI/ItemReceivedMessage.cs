using IxroMex.Graphics;
using UnityEngine;

namespace IxroMex.UI
{
    /// <summary>
    /// Player receive items, open alert popup from a SocialNotification, show item and update player inventory
    /// </summary>
    public class ItemReceivedMessage : MessageItem
    {
        public AnimatedButton receiveButton;
        public PopupOpener receiveItemPopupOpener;

        protected override void ShowItem()
        {
            base.ShowItem();

            // The second argument selects plural wording when the quantity is above 1.
            string itemDesc = stringMapping.GetValue(item.itemType, item.itemQuantity > 1);

            avatarLoader.LoadImage(item.sender.pictureUrl);
            headlineText.SetText(itemDesc);
            infoText.SetText(item.sender.name, itemDesc);
        }

        /// <summary>
        /// Accept and remove item notification, show receive item popup
        /// </summary>
        public void AcceptItems()
        {
            // The button stays off until the server answers, so a second tap cannot claim twice.
            // It is re-enabled only on error.
            receiveButton.SetInteractable(false);

            GameManager.instance.socialManager.DeleteItemRequest(item.entityId, (error) =>
            {
                if (error != null)
                {
                    PopupManager.ErrorPoup("Oops!", error, "Dismiss", null);
                    receiveButton.SetInteractable(true);
                }
                else
                {
                    // success, update inventory
                    Core.ItemType itemType = (Core.ItemType)System.Enum.Parse(typeof(Core.ItemType), item.itemType);
                    Debug.Log("ItemReceived: " + itemType + " x" + item.itemQuantity);
                    // The inventory is granted only after the server has deleted the request. The
                    // item type string must be an ItemType member name, or Enum.Parse throws. The
                    // save follows at once.
                    GameManager.instance.playerManager.UpdateInventory(itemType, item.itemQuantity);
                    GameManager.instance.playerManager.playerData.Save();

                    // show receive item popup
                    ReceiveItemPopup popup = receiveItemPopupOpener.OpenPopup<ReceiveItemPopup>();
                    // The row destroys itself after the popup opens, so the message cannot be
                    // accepted again.
                    popup.ShowReceiveItem(item);

                    // consume this message right away
                    Destroy(gameObject);
                }
            });
        }
    }
}
