// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built by the builders the host registers (Host.RegisterScene).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
    }

    public struct Scene
    {
        internal readonly int m_Handle;
        private readonly string m_Name;

        internal Scene(int handle, string name)
        {
            m_Handle = handle;
            m_Name = name;
        }

        public string name { get { return m_Name; } }

        /// <summary>The live objects at the root of this scene, in creation order.</summary>
        public GameObject[] GetRootGameObjects() { return Host.Roots(m_Handle); }
    }

    public static class SceneManager
    {
        /// <summary>Scene handle of the roots kept with DontDestroyOnLoad.</summary>
        internal const int DontDestroyOnLoadHandle = -1;
        internal static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        internal static string s_Pending;
        private static Scene s_Active = new Scene(1, "");
        private static int s_NextHandle = 2;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        internal static int CurrentHandle { get { return s_Active.m_Handle; } }

        public static Scene GetActiveScene() { return s_Active; }

        /// <summary>During a frame the load takes place at the end of that frame, else at once.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Host.InFrame)
                s_Pending = sceneName;
            else
                LoadNow(sceneName);
        }

        /// <summary>Destroys the active scene's objects (not the kept ones), raises sceneUnloaded, runs the builder of the
        /// new scene and raises sceneLoaded.</summary>
        internal static void LoadNow(string sceneName)
        {
            Scene old = s_Active;
            foreach (GameObject root in Host.Roots(old.m_Handle))
                Host.DestroyNow(root);
            if (sceneUnloaded != null)
                foreach (UnityAction<Scene> call in sceneUnloaded.GetInvocationList())
                    Host.Guard(() => call(old));
            s_Active = new Scene(s_NextHandle++, sceneName);
            if (s_Builders.TryGetValue(sceneName, out Action build))
                build();
            else
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: no builder is registered for it.");
            Scene loaded = s_Active;
            if (sceneLoaded != null)
                foreach (UnityAction<Scene, LoadSceneMode> call in sceneLoaded.GetInvocationList())
                    Host.Guard(() => call(loaded, LoadSceneMode.Single));
        }

        internal static void Reset()
        {
            s_Builders.Clear();
            s_Pending = null;
            s_Active = new Scene(1, "");
            s_NextHandle = 2;
            sceneLoaded = null;
            sceneUnloaded = null;
        }
    }
}
