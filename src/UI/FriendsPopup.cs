/*
 * On start, lists the player's friends, or shows an info text when there are none. It also sends
 * the add-friends action to one of two popups, chosen by the player's connected social network.
 */
using IxroMex.BackEnd;
using IxroMex.Graphics;
using Gamelogic.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class FriendsPopup : Popup
    {
        public PlayerFriendsUI friendsUI;

        public Text infoText;

        public PopupOpener inviteFriendsOpener;

        public PopupOpener searchFriendsOpener;

        // Use this for initialization
        void Start()
        {
            var socialManager = GameManager.instance.socialManager;
            var playerFriends = socialManager.playerFriends.Friends;
            // The info text is shown only for an empty friends list and is hidden otherwise.
            if (playerFriends.Count > 0)
            {
                friendsUI.ShowItems(playerFriends, false);
                infoText.enabled = false;
            }
            else
            {
                infoText.enabled = true;
            }
        }

        public void AddFriends()
        {
            var playerProfile = GameManager.instance.playerManager.playerProfile;
            // Players connected through Facebook get the invite popup, and every other network
            // value gets the search popup.
            if (playerProfile.ConnectedNetwork == PlayerProfile.SocialNetwork.Facebook)
            {
                inviteFriendsOpener.OpenPopup();
            }
            else
            {
                searchFriendsOpener.OpenPopup();
            }
        }
    }
}
