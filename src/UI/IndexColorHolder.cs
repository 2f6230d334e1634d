/*
 * Colours an assigned Text and/or Image with the colour picked by index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class IndexColorHolder : IndexBaseHolder<Color>
    {
        public Text text;
        public Image image;

        protected override void ShowValue (Color value)
        {
            if (text)
                text.color = value;
            if (image)
                image.color = value;
        }
        /// <summary>
        /// Hiding turns off only the Text, leaving the GameObject and Image active, unlike the base
        /// class, which deactivates the whole object.
        /// </summary>
        protected override void HideValue()
        {
            text.enabled = false;
        }
    }
}
