/*
 * Login popup whose Facebook and Twitter buttons each call the backend manager's SocialConnect
 * with that network. If authentication is already in progress when the popup starts, Start hides
 * the buttons and shows the login status instead.
 */
using UnityEngine;
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Config;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    /// <summary>
    /// UI script for player login popup.
    /// </summary>
    public class LoginPopup : Popup
    {
        public GameObject buttonGroup;
        public GameObject loginStatus;

        void Start()
        {
            // Checked only once, at Start; the view does not switch back if authentication ends
            // while the popup is open.
            if ( GameManager.instance.baasManager.IsAuthenticating )
            {
                buttonGroup.SetActive(false);
                loginStatus.SetActive(true);
            }
        }

        public void ConnectFacebook()
        {
            GameManager.instance.baasManager.SocialConnect( PlayerProfile.SocialNetwork.Facebook );
        }

        public void ConnectTwitter()
        {
            GameManager.instance.baasManager.SocialConnect( PlayerProfile.SocialNetwork.Twitter );
        }
    }
}
