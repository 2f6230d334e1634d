/*
 * Popup whose button asks the social manager to invite friends.
 */
using IxroMex.Graphics;
using UnityEngine;

namespace IxroMex.UI
{
    public class FriendInvitePopup : Popup
    {
        public void SendInvite()
        {
            GameManager.instance.socialManager.InviteFriends();
        }
    }
}
