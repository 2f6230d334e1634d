/*
 * Forwards invite and tweet actions to the social manager; the tweet attaches the app card
 * texture, which is null until that card has been captured.
 */
namespace IxroMex.UI
{
    using IxroMex.Graphics;
    using UnityEngine;

    public class AppInvitePopup : Popup
    {
        public AppCardOpener appCardOpener;

        public void SendAppInvite()
        {
            GameManager.instance.socialManager.SendAppInvite();
        }

        public void SendAppTweet()
        {
            GameManager.instance.socialManager.SendAppTweet(this.appCardOpener.GetTexture());
        }
    }
}
