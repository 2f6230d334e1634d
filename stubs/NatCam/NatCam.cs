// Stand-in for NatCam (NatCamU.Core.NatCam): one camera; a captured photo is a blank texture, handed to the callback at once.
using System;
using UnityEngine;

namespace NatCamU.Core
{
    public delegate void PhotoCallback(Texture2D photo, Orientation orientation);

    public static class NatCam
    {
        public static Action OnStart = delegate { };

        /// <summary>The camera last played; null until Play is first given one.</summary>
        public static DeviceCamera Camera { get; private set; }

        /// <summary>True from Play until Pause.</summary>
        public static bool IsPlaying { get; private set; }

        /// <summary>Starts the preview on camera; null keeps the current camera.</summary>
        public static void Play(DeviceCamera camera)
        {
            if (camera != null)
            {
                Camera = camera;
            }
            IsPlaying = true;
            OnStart();
        }

        public static void Pause()
        {
            IsPlaying = false;
        }

        public static void CapturePhoto(PhotoCallback callback)
        {
            callback(new Texture2D(640, 480), Orientation.Rotation_0);
        }
    }
}
