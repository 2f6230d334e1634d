// Stand-in for NatCam's DeviceCamera and its modes (FlashMode, Switch, Orientation): one camera that holds what is set.
using System.Collections.Generic;

namespace NatCamU.Core
{
    public enum FlashMode
    {
        Auto,
        On,
        Off
    }

    public enum Switch
    {
        Off,
        On
    }

    public enum Orientation
    {
        Rotation_0
    }

    public class DeviceCamera
    {
        private static readonly List<DeviceCamera> cameras = new List<DeviceCamera>() { new DeviceCamera() };

        private DeviceCamera()
        {
            FlashMode = FlashMode.Auto;
            TorchMode = Switch.Off;
        }

        public static List<DeviceCamera> Cameras
        {
            get { return cameras; }
        }

        public FlashMode FlashMode { get; set; }

        public Switch TorchMode { get; set; }
    }
}
