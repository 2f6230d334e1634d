// Stand-in for Unity's Object and ScriptableObject: names, destroyed-equals-null, Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType(s).
using System;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] internal bool m_Destroying;
        internal string m_Name = "";

        /// <summary>A component shares the name of its GameObject.</summary>
        public string name
        {
            get { return this is Component c && (object)c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
            set
            {
                Object target = this is Component c && (object)c.m_GameObject != null ? c.m_GameObject : this;
                target.m_Name = value ?? "";
            }
        }

        // ---- Equality: a destroyed object equals null, as in Unity. ----

        public static implicit operator bool(Object exists) { return (object)exists != null && !exists.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.m_Destroyed;
            bool yNull = (object)y == null || y.m_Destroyed;
            if ((object)x == null || (object)y == null)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            if (other == null)
                return m_Destroyed;
            return other is Object o && this == o;
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // ---- Instantiate: see Cloner. ----

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, true, position, rotation);
        }

        // ---- Destroy: at the end of the frame (after t seconds of scaled time). ----

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj != null)
                Host.QueueDestroy(obj, t);
        }

        /// <summary>Keeps the root of the target's hierarchy when a scene is unloaded.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.m_Scene = SceneManagement.SceneManager.DontDestroyOnLoadHandle;
        }

        /// <summary>The first component of that type on an active GameObject, in creation order.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new System.Collections.Generic.List<T>();
            foreach (GameObject go in Host.s_Objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components)
                        if (c is T t)
                            found.Add(t);
            return found.ToArray();
        }

        /// <summary>
        /// Only components on active GameObjects are searched here, so asking for GameObject or a
        /// ScriptableObject type gives null, unlike Unity, which also returns loaded GameObjects
        /// and ScriptableObjects of that type.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.s_Objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c))
                        return c;
            }
            return null;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            // Only the constructor runs here, unlike Unity, whose CreateInstance also calls Awake
            // and OnEnable on the new instance.
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }
    }
}
