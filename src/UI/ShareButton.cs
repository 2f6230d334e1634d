/*
 * Picks the share button's sprite set by the player's connected social network, if there is one.
 */
using UnityEngine;
using IxroMex.BackEnd;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    public class ShareButton : MonoBehaviour
    {
        public SpritesHolder spritesHolder;

        void Awake ()
        {
            // Without a game manager or player manager it returns, keeping the sprite name set in
            // the editor.
            if (!GameManager.instance || !GameManager.instance.playerManager)
            {
                return;
            }

            PlayerProfile playerProfile = GameManager.instance.playerManager.playerProfile;
            if (playerProfile.IsSocialConnected)
            {
                spritesHolder.spriteName = playerProfile.ConnectedNetwork.ToString();
            }
        }
    }
}
