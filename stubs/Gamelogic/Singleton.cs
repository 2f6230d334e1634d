// Stand-in for Gamelogic Extensions' Singleton<T>: a component type with one instance found in the scene.
using UnityEngine;

namespace Gamelogic.Extensions
{
    public class Singleton<T> : GLMonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        /// <summary>The instance in the scene, looked up again once the kept one is destroyed.</summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = FindObjectOfType<T>();
                return instance;
            }
        }
    }
}
