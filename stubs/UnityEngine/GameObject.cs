// Stand-in for Unity's GameObject: components, activity, search by name and tag, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true;
        /// <summary>Handle of the scene this object belongs to, when it is a root.</summary>
        [NonSerialized] internal int m_Scene;


        public GameObject(string name)
        {
            m_Name = name ?? "";
            m_Scene = SceneManagement.SceneManager.CurrentHandle;
            Add(new Transform());
            Host.Register(this);
        }

        /// <summary>A bare object for Object.Instantiate: no transform yet, not registered.</summary>
        internal GameObject(string name, bool bare)
        {
            m_Name = name;
        }

        /// <summary>
        /// This stub accepts any string as a tag, unlike Unity, which throws a UnityException when
        /// code sets a tag that is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// This stub keeps any int as the layer, unlike Unity, which accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)m_Components[0]; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf)
                        return false;
                return !m_Destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            m_ActiveSelf = value;
            Host.Refresh(this);
        }

        // ---- Components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform))
                return transform is RectTransform ? null : RectTransform.Replace(transform);
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && !t.IsAbstract && GetComponent(t) == null)
                        AddComponent(t);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Add(c);
            if (c is MonoBehaviour b)
                Host.Register(b);
            if (activeInHierarchy)
                Host.Refresh(this);
            return c;
        }

        internal void Add(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list, false, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive, false);
            return list.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            Collect(this, list, includeInactive, false);
            return list.FindAll(type.IsInstanceOfType).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            bool onlyActive = activeInHierarchy;
            for (Transform t = transform; t != null; t = t.m_Parent)
            {
                if (onlyActive && !t.m_GameObject.activeInHierarchy)
                    continue;
                T found = t.m_GameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>Depth first from go; unless includeInactive, an object counts only when it and its parents up to the
        /// searched object are active (so a search in an active object sees what is active in the hierarchy, and a
        /// search in a prefab sees the prefab's own active parts).</summary>
        private static bool Collect<T>(GameObject go, List<T> list, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !go.m_ActiveSelf)
                return false;
            foreach (Component c in go.m_Components)
                if (c is T t)
                {
                    list.Add(t);
                    if (firstOnly)
                        return true;
                }
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (Collect(child.m_GameObject, list, includeInactive, firstOnly))
                    return true;
            return false;
        }

        /// <summary>Calls the method with that name and no parameters on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour))
                    continue;
                MethodInfo m = Host.FindMethod(c.GetType(), methodName);
                if (m == null)
                    continue;
                received = true;
                Host.Call(c, m);
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- Search ----

        /// <summary>The first active object with that name, or at that path ("Root/Child") from a root.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                foreach (GameObject go in Host.s_Objects.ToArray())
                    if (go.transform.m_Parent == null && go.activeInHierarchy && go.m_Name == path.Substring(0, slash))
                    {
                        Transform t = go.transform.Find(path.Substring(slash + 1));
                        if (t != null && t.m_GameObject.activeInHierarchy)
                            return t.m_GameObject;
                    }
                return null;
            }
            foreach (GameObject go in Host.s_Objects)
                if (go.m_Name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        /// <summary>The first active object with that tag, or null.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws a
            // UnityException. FindWithTag goes through here and does the same.
            foreach (GameObject go in Host.s_Objects)
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
    }
}
