/*
 * Shows an item a friend sent in a message, with the sender's name, the item icon, the quantity
 * and both avatars. Share builds a thank-you line from the stored message and opens the screenshot
 * share popup. ShowReceiveItem must run before Share, because Share reads the message it stores.
 */
using UnityEngine;
using IxroMex.BackEnd;
using IxroMex.Graphics;
using IxroMex.Core;

namespace IxroMex.UI
{
    /// <summary>
    /// UI script that show receiving item popup.
    /// </summary>
    public class ReceiveItemPopup : Popup
    {
        public ImageLoader friendAvatar;
        public ImageLoader playerAvatar;
        public SpritesHolder itemIcon;
        public CounterHolder itemCounter;
        public FormatTextHolder friendText;

        public PlayerMessage receivedMessage;
        public ScreenshotShareOpener shareOpener;

        public void ShowReceiveItem( PlayerMessage message )
        {
            receivedMessage = message;

            friendText.SetText(receivedMessage.sender.name);

            // The message's item type string is used directly as the sprite name.
            itemIcon.spriteName = receivedMessage.itemType;

            itemCounter.Value = receivedMessage.itemQuantity;

            // The player's own avatar comes from the profile, and the friend's from the message
            // sender.
            playerAvatar.LoadImage( GameManager.instance.playerManager.playerProfile.PictureUrl );

            friendAvatar.LoadImage( receivedMessage.sender.pictureUrl );
        }

        public void Share()
        {
            // The sender's name and item type fill the two placeholders, and the newline puts the
            // game line on its own line.
            shareOpener.shareDesc = string.Format("Thank {0} for sending me {1}.\nPlaying APP_NAME", receivedMessage.sender.name, receivedMessage.itemType);
            shareOpener.OpenPopup();
        }
    }
}
