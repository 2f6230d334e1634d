using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    /// <summary>
    /// A message row: the item asked for or sent, and the other player. That is the sender of
    /// received items, the friend on a friend's request, and the player on the player's own request.
    /// </summary>
    public class MessageItem : ListItemBase<PlayerMessage>
    {
        public StringsSetting stringMapping;
        public ImageLoader avatarLoader;
        public FormatTextHolder headlineText;
        public FormatTextHolder infoText;

        /// <summary>
        /// The info text gets the player's name and the item description, in that order.
        /// </summary>
        protected override void ShowItem()
        {
            string itemDesc = stringMapping.GetValue(item.itemType, item.itemQuantity > 1);
            PlayerFriend friend = item.sender != null ? item.sender : item.recipient;
            PlayerProfile profile = GameManager.instance.playerManager.playerProfile;

            avatarLoader.LoadImage(friend != null ? friend.pictureUrl : profile.PictureUrl);
            headlineText.SetText(itemDesc);
            infoText.SetText(friend != null ? friend.name : profile.DisplayName, itemDesc);
        }
    }
}
