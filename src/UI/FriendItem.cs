/*
 * List row for one PlayerFriend. It shows the name and loads the avatar from its URL. When a
 * summary exists, it also fills the level and completed-mission text and picks one of the friend's
 * companions at random for the dog image; without a summary, the text and dog image are hidden.
 * AddFriend and RemoveFriend queue the change in the social manager's friend list and show a
 * toast.
 */
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Graphics;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class FriendItem : ListItemBase<PlayerFriend>
    {
        /* LIST ITEM INTERFACE */
        public Text nameText;
        public ImageLoader avatarLoader;
        public FormatTextHolder summaryText;
        public Image currentDogImage;
        public DogShoppingConfig dogBreedConfig;

        protected override void ShowItem()
        {
            nameText.text = item.name;
            avatarLoader.LoadImage(item.pictureUrl);

            if (item.summary != null)
            {
                summaryText.SetText(item.summary.expLevel, item.summary.completeMissions);

                // If the config returns no image for the randomly chosen breed, the dog image
                // keeps the sprite it already had.
                if (item.summary.companions != null && item.summary.companions.Length > 0)
                {
                    string dogBreed = item.summary.companions.RandomItem();
                    var sprite = dogBreedConfig.GetDefaultDogImage(dogBreed);
                    if (sprite)
                    {
                        currentDogImage.sprite = sprite;
                    }
                }
            }
            else
            {
                summaryText.text.enabled = false;
                currentDogImage.enabled = false;
            }
        }

        public void AddFriend()
        {
            // The friend is only queued as pending here, and the toast confirms that the request
            // was sent, not accepted.
            GameManager.instance.socialManager.playerFriends.AddPendingFriend(item);
            PopupManager.ToastMessage("Friend Request Sent", "Mail");
        }

        public void RemoveFriend()
        {
            GameManager.instance.socialManager.playerFriends.PendingRemoveFriend(item.id);
            PopupManager.ToastMessage("Unfriend Request Sent", "Mail");
        }
    }
}
