// Stand-in for Unity's WebCamTexture: one device camera whose frames are blank.
namespace UnityEngine
{
    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        private static readonly WebCamDevice[] s_Devices = { new WebCamDevice { name = "Camera" } };

        public WebCamTexture(string deviceName)
        {
            width = 16;
            height = 16;
        }

        public static WebCamDevice[] devices { get { return (WebCamDevice[])s_Devices.Clone(); } }

        public int videoRotationAngle { get { return 0; } }
        public bool videoVerticallyMirrored { get { return false; } }

        /// <summary>Frames start: the size turns from the 16x16 placeholder to 640x480.</summary>
        public void Play()
        {
            width = 640;
            height = 480;
        }

        public void Pause() { }

        public void Stop() { }
    }
}
