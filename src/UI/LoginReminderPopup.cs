/*
 * Reminds the player to log in, showing the social-connect coin reward taken from the backend
 * manager. Its Facebook and Twitter buttons call SocialConnect with the chosen network.
 */
using UnityEngine;
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    /// <summary>
    /// UI script for login reminder popup.
    /// </summary>
    public class LoginReminderPopup : Popup
    {
        public CounterHolder rewardCounter;

        void Start()
        {
            // Read once at Start, so a later change to the reward is not shown.
            int reward = GameManager.instance.baasManager.SocialConnectRewardCoins;

            rewardCounter.Value = reward;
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
