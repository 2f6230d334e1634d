/*
 * Fills a newly opened info popup with a title, an optional subtitle, a message and an optional
 * image sprite name.
 */
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class InfoOpener : PopupOpener
    {
        public string title;

        public string subtitle;

        [Multiline]
        public string infoMessage;

        public string infoImage;

        protected override void InitPopup(GameObject popup)
        {
            var infoPopup = popup.GetComponent<InfoPopup>();
            infoPopup.titleText.text = title;
            // A null or empty subtitle hides the subtitle text instead of showing it blank.
            if (subtitle == null || subtitle.Length == 0)
            {
                infoPopup.subtitleText.enabled = false;
            }
            else
            {
                infoPopup.subtitleText.text = subtitle;
            }
            infoPopup.infoText.text = infoMessage;
            // Only null hides the image. An empty name is still passed to the sprites holder.
            if (infoImage == null)
            {
                infoPopup.imageHolder.enabled = false;
            }
            else
            {
                infoPopup.imageHolder.spriteName = infoImage;
            }
        }
    }
}
