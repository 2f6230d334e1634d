/*
 * Sets the alert's message text and selects its icon by sprite name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI {
    public class MessageAlert : MonoBehaviour {
        public Text messageText;
        public SpritesHolder iconHolder;

        public void Show(string message, string iconName) {
            messageText.text = message;
            iconHolder.spriteName = iconName;
        }
    }
}
