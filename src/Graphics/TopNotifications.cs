/*
 * Spawns a message alert from the prefab under this object and passes it the text and icon name,
 * with "Mail" as the default icon.
 */
using IxroMex.UI;
using UnityEngine;

namespace IxroMex.Graphics {
    // Shows message alerts at the top of the screen
    public class TopNotifications : MonoBehaviour {
        public GameObject messageAlertPrefab;

        public void ShowMessageAlert(string message, string iconName = "Mail") {
            GameObject alertObject = Instantiate(messageAlertPrefab);
            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position, so the alert sits inside this UI container as designed.
            alertObject.transform.SetParent(transform, false);
            MessageAlert alert = alertObject.GetComponent<MessageAlert>();
            alert.Show(message, iconName);
        }
    }
}
