// Stand-in for NatCam's NatCamBehaviour: the component that starts a device camera on its preview image.
using UnityEngine;
using UnityEngine.UI;

namespace NatCamU.Core
{
    public class NatCamBehaviour : MonoBehaviour
    {
        public RawImage preview;

        public void SwitchCamera(int cameraIndex)
        {
            NatCam.Play(DeviceCamera.Cameras[cameraIndex]);
        }
    }
}
