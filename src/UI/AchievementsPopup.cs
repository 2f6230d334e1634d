/*
 * On open, hides the info text and lists the achievements. When the player profile has no social
 * login, it also asks through a confirm popup whose "Login" choice opens the login popup.
 */
namespace IxroMex.UI
{
    using IxroMex.Graphics;
    using UnityEngine;
    using UnityEngine.UI;

    public class AchievementsPopup : Popup
    {
        public AchievementsUI achievementsUI;
        public Text infoText;

        protected override void InitPopup()
        {
            this.infoText.enabled = false;
            this.achievementsUI.ShowItems();

            if (!GameManager.instance.playerManager.playerProfile.IsSocialConnected)
            {
                PopupManager.ConfirmPopup("Achievements", "Please login to unlock all achievements and rewards", PopupManager.LoginPopup, null, "Login", "Later");
            }
        }
    }
}
