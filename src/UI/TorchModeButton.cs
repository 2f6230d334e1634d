/*
 * Toggles the NatCam torch and shows an off indicator while the torch is off. The indicator also
 * refreshes whenever NatCam starts.
 */
namespace IxroMex.UI
{
    using IxroMex.Config;
    using IxroMex.Core;
    using NatCamU.Core;
    using UnityEngine;
    using UnityEngine.UI;

    public class TorchModeButton : MonoBehaviour
    {
        public GameObject offIndicator;

        private void OnEnable()
        {
            // Subscribed only while enabled, so a disabled button receives no start callbacks.
            NatCam.OnStart += UpdateIndicator;
        }

        private void OnDisable()
        {
            NatCam.OnStart -= UpdateIndicator;
        }

        public void UpdateIndicator()
        {
            offIndicator.SetActive(NatCam.Camera.TorchMode == Switch.Off);
        }

        public void SwitchMode()
        {
            // Only On and Off are swapped; any other mode is left as it is before the indicator
            // refresh.
            switch (NatCam.Camera.TorchMode)
            {
                case Switch.On:
                    NatCam.Camera.TorchMode = Switch.Off;
                    break;
                case Switch.Off:
                    NatCam.Camera.TorchMode = Switch.On;
                    break;
            }
            UpdateIndicator();
        }
    }
}
