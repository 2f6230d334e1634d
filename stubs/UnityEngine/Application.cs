// Stand-in for Unity's Application and RuntimePlatform; the host sets persistentDataPath.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
    }

    public static class Application
    {
        private static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "IxroMex");

        /// <summary>The folder for saved data. The host sets it; PlayerPrefs then reads the file kept there.</summary>
        public static string persistentDataPath
        {
            get { return s_PersistentDataPath; }
            set
            {
                s_PersistentDataPath = value;
                PlayerPrefs.Reload();
            }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string productName { get { return "IxroMex"; } }
        public static string version { get { return "1.0"; } }

        /// <summary>Sends OnApplicationQuit to the scripts, sets Host.QuitRequested and takes down every object (OnDisable,
        /// OnDestroy); the host ends its loop.</summary>
        public static void Quit()
        {
            Host.Quit();
        }
    }
}
