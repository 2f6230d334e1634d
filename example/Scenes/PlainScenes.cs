using Ricimi;
using UnityEngine;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// A scene that holds only what every scene has (a Canvas for popups, the camera, the music) and a way home;
        /// its own content is still to come.
        /// </summary>
        public static void Plain()
        {
            GameObject canvas = Build.Canvas();
            Common();
            var home = Build.Add<SceneTransition>(canvas, "Home");
            home.scene = "HomeScene";
            home.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(home.PerformTransition);
            Build.Wake();
        }
    }
}
