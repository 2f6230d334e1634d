// Stand-in for the Ricimi GUI pack's SceneTransition (the project's copy, with initAction and PerformTransition(string)).
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Ricimi
{
    /// <summary>
    /// Loads a scene. A non-empty initAction is written to PlayerPrefs key ".Scene.InitAction" first,
    /// for the loaded scene to read.
    /// </summary>
    public class SceneTransition : MonoBehaviour
    {
        public string scene;
        public string initAction;

        public void PerformTransition()
        {
            if (!string.IsNullOrEmpty(initAction))
            {
                PlayerPrefs.SetString(".Scene.InitAction", initAction);
            }
            SceneManager.LoadScene(scene);
        }

        public void PerformTransition(string scene)
        {
            this.scene = scene;
            PerformTransition();
        }
    }
}
