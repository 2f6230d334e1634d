// Stand-in for Unity's Input and Screen: keys are pressed by the host (Host.PressKey) for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
    }

    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
    }

    public enum ScreenOrientation
    {
        Portrait,
        LandscapeRight,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>How the device is held; the host or a test turns it.</summary>
        public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.Portrait;

        /// <summary>True during the one frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }
}
