using UnityEngine;
using PaperPlaneTools;

namespace IxroMex.UI {
    // Use this handler to show rate box componenet
    public class RateButton : MonoBehaviour {

        /// <summary>
        /// With force true the box is shown regardless of the rate-box own show rules.
        /// </summary>
        public void ShowRateBox(bool force) {
            if (force) {
                RateBox.Instance.ForceShow();
            } else {
                RateBox.Instance.Show();
            }
        }
    }
}
