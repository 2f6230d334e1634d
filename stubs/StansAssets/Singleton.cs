// Stand-in for Stan's Assets SA.Common.Pattern.Singleton<T>: one component of T, created on first use and kept across scene loads.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        GameObject holder = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(holder);
                        instance = holder.AddComponent<T>();
                    }
                }
                return instance;
            }
        }
    }
}
