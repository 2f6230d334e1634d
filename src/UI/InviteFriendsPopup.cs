/*
 * Popup whose button hands the friend invite request to the social manager.
 */
using IxroMex.Graphics;
using UnityEngine;

namespace IxroMex.UI
{
    public class InviteFriendsPopup : Popup
    {
        public void InviteFriends()
        {
            GameManager.instance.socialManager.InviteFriends();
        }
    }
}
