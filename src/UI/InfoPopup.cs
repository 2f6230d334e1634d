/*
 * Holds the text fields and the image holder that InfoOpener fills when the popup opens.
 */
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class InfoPopup : Popup
    {
        public Text titleText;

        public Text subtitleText;

        public Text infoText;

        public SpritesHolder imageHolder;
    }
}
