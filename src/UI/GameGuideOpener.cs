/*
 * Copies this opener's headline and image into a newly opened guide popup, which applies them in
 * its own Start.
 */
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class GameGuideOpener : PopupOpener
    {
        public string headline;

        public Sprite guideImage;

        protected override void InitPopup(GameObject popup)
        {
            var guidePopup = popup.GetComponent<GameGuidePopup>();
            guidePopup.headline = headline;
            guidePopup.guideImage = guideImage;
        }
    }
}
