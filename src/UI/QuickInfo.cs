/*
 * When Alert is called, shows a message popup with the configured title and message and a Dismiss
 * button.
 */
using UnityEngine;

namespace IxroMex.UI
{
    public class QuickInfo : MonoBehaviour
    {
        public string title;
        public string message;

        public void Alert()
        {
            Graphics.PopupManager.MessagePoup(title, message, "Dismiss");
        }
    }
}
