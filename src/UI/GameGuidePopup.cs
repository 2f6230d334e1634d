/*
 * Shows a guide image with a headline, both copied in by the opener before Start runs.
 */
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class GameGuidePopup : Popup
    {
        public Text headlineText;
        public Image contentImage;

        public string headline;
        public Sprite guideImage;

        // Use this for initialization
        void Start()
        {
            // A null headline keeps the text already set in the scene. The image is always
            // replaced, even by null.
            if (headline != null)
            {
                headlineText.text = headline;
            }
            contentImage.sprite = guideImage;
        }
    }
}
