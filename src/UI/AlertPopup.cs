/*
 * Holds the inspector references that AlertOpener fills; the icon holder, image loader, buttons
 * and dismiss panel may be left unassigned, because the opener skips them when they are null.
 */
namespace IxroMex.UI
{
    using IxroMex.Graphics;
    using UnityEngine;
    using UnityEngine.UI;

    public class AlertPopup : Popup
    {
        public Text titleText;
        public Text messageText;
        public SpritesHolder iconHolder;
        public ImageLoader imageLoader;
        public AnimatedButton positiveButton;
        public AnimatedButton neutralButton;
        public AnimatedButton negativeButton;
        public GameObject dismissPanel;
    }
}
