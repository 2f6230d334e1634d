// Stand-in for the Unity player loop: the host (example program, tests) runs frames, registers scene builders and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Unscaled seconds of one frame.</summary>
        public static float TimeStep = 0.05f;

        /// <summary>Every exception a script threw during the frames (each is also logged, as Unity does).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>True while Frame runs.</summary>
        public static bool InFrame { get; private set; }

        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool s_EndOfFrame;

        // ---- Host hooks ----

        /// <summary>The builder runs when SceneManager.LoadScene(name) loads that scene.</summary>
        public static void RegisterScene(string name, Action build) { SceneManager.s_Builders[name] = build; }

        /// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.pending.Add(key); }

        /// <summary>The roots kept with DontDestroyOnLoad (the active scene's roots: SceneManager.GetActiveScene().GetRootGameObjects()).</summary>
        public static GameObject[] KeptObjects { get { return Roots(SceneManager.DontDestroyOnLoadHandle); } }

        /// <summary>Sends OnApplicationPause(paused) to the active scripts, as the player does when the app goes to the background.</summary>
        public static void ApplicationPause(bool paused) { SendToAll("OnApplicationPause", paused); }

        /// <summary>Runs frames for that many unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / TimeStep - 1e-4);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        /// <summary>One frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end-of-frame coroutines,
        /// destroys that are due, then a scene load asked for during the frame.</summary>
        public static void Frame()
        {
            InFrame = true;
            try
            {
                // Each frame advances by exactly TimeStep here, scaled by timeScale; Unity
                // measures the real time the frame took.
                Time.unscaledTime += TimeStep;
                Time.deltaTime = TimeStep * Time.timeScale;
                Time.time += Time.deltaTime;
                Time.frameCount++;
                Input.down.Clear();
                Input.down.UnionWith(Input.pending);
                Input.pending.Clear();

                foreach (MonoBehaviour b in s_Behaviours.ToArray())
                {
                    if (b.m_Destroyed || b.m_Started || !b.isActiveAndEnabled)
                        continue;
                    b.m_Started = true;
                    if (Call(b, "Start") is IEnumerator routine && b.isActiveAndEnabled)
                        b.StartCoroutine(routine);
                }
                // FixedUpdate runs exactly once per frame here, even when timeScale is 0. Unity
                // runs it zero or more times per frame on its own fixed timestep, and not at all
                // while timeScale is 0.
                CallAll("FixedUpdate");
                CallAll("Update");
                RunInvokes();
                RunCoroutines(false);
                CallAll("LateUpdate");
                s_EndOfFrame = true;
                RunCoroutines(true);
                s_EndOfFrame = false;
                // Destroy calls take effect only here, after the end-of-frame coroutines have run.
                // Unity finishes them before rendering, so a WaitForEndOfFrame coroutine there no
                // longer sees them.
                RunDestroys();
                Input.down.Clear();
            }
            finally
            {
                InFrame = false;
                s_EndOfFrame = false;
            }
            if (SceneManager.s_Pending != null)
            {
                string scene = SceneManager.s_Pending;
                SceneManager.s_Pending = null;
                SceneManager.LoadNow(scene);
            }
        }

        /// <summary>A fresh start for the next test: destroys every object (kept ones too, calling OnDisable and
        /// OnDestroy), forgets the scene builders and scene events, sets Time back to 0 and timeScale to 1, reseeds
        /// Random and reloads PlayerPrefs from the current Application.persistentDataPath.</summary>
        public static void Reset()
        {
            DestroyAll();
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            SceneManager.Reset();
            Time.Reset();
            TimeStep = 0.05f;
            Random.InitState(Random.DefaultSeed);
            PlayerPrefs.Reload();
            Input.pending.Clear();
            Input.down.Clear();
            Debug.ResetLogger();
            Screen.orientation = ScreenOrientation.Portrait;
            Input.deviceOrientation = DeviceOrientation.Portrait;
            Exceptions.Clear();
            QuitRequested = false;
            InFrame = false;
        }

        // ---- Engine internals ----

        internal static void Quit()
        {
            if (QuitRequested)
                return;
            SendToAll("OnApplicationQuit", null);
            QuitRequested = true;
            DestroyAll();
        }

        /// <summary>Takes down every object, kept ones too, with their OnDisable and OnDestroy.</summary>
        private static void DestroyAll()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (go.transform.m_Parent == null)
                    DestroyNow(go);
        }

        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static void Register(MonoBehaviour b) { s_Behaviours.Add(b); }

        internal static GameObject[] Roots(int scene)
        {
            return s_Objects.FindAll(go => go.transform.m_Parent == null && go.m_Scene == scene).ToArray();
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject>();
            AddSubtree(root, list);
            return list;
        }

        private static void AddSubtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform c in go.transform.m_Children.ToArray())
                AddSubtree(c.m_GameObject, list);
        }

        /// <summary>Brings the scripts under go in line with their activity: Awake the first time an object is active in
        /// the hierarchy, OnEnable when active and enabled, OnDisable when no longer; coroutines stop on inactive objects.</summary>
        private static readonly HashSet<MonoBehaviour> s_Awaking = new HashSet<MonoBehaviour>();

        internal static void Refresh(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || b.m_Destroyed || b.m_Destroying || (object)b.m_GameObject != g)
                        continue;
                    if (g.activeInHierarchy && !b.m_Awoken)
                    {
                        b.m_Awoken = true;
                        s_Awaking.Add(b);
                        Call(b, "Awake");
                        s_Awaking.Remove(b);
                    }
                    // A script's OnEnable waits until its own Awake has returned, even when Awake adds components.
                    if (b.isActiveAndEnabled && !b.m_OnEnableCalled && !b.m_Destroyed && !b.m_Destroying && !s_Awaking.Contains(b))
                    {
                        b.m_OnEnableCalled = true;
                        Call(b, "OnEnable");
                    }
                    if (!b.isActiveAndEnabled && b.m_OnEnableCalled)
                    {
                        b.m_OnEnableCalled = false;
                        Call(b, "OnDisable");
                    }
                    if (!g.activeInHierarchy)
                        StopCoroutines(b);
                }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        private static void RunDestroys()
        {
            for (int i = 0; i < s_Destroys.Count; i++)
            {
                if (s_Destroys[i].Value > Time.time + 1e-4f)
                    continue;
                Object obj = s_Destroys[i].Key;
                s_Destroys.RemoveAt(i--);
                DestroyNow(obj);
            }
        }

        /// <summary>OnDisable then OnDestroy for the scripts that were awake, then the objects compare equal to null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed || obj.m_Destroying)
                return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            var gos = obj is GameObject root ? Subtree(root) : new List<GameObject>();
            var parts = new List<Component>();
            if (obj is Component single)
                parts.Add(single);
            foreach (GameObject g in gos)
            {
                g.m_Destroying = true;
                parts.AddRange(g.m_Components);
            }
            foreach (Component c in parts)
                c.m_Destroying = true;
            obj.m_Destroying = true;
            foreach (Component c in parts)
                if (c is MonoBehaviour b && b.m_OnEnableCalled)
                {
                    b.m_OnEnableCalled = false;
                    Call(b, "OnDisable");
                }
            foreach (Component c in parts)
                if (c is MonoBehaviour b && b.m_Awoken)
                    Call(b, "OnDestroy");
            if (obj is GameObject top)
                top.transform.Attach(null);
            else if (obj is Component comp && (object)comp.m_GameObject != null)
                comp.m_GameObject.m_Components.Remove(comp);
            foreach (Component c in parts)
            {
                c.m_Destroyed = true;
                if (c is MonoBehaviour b)
                {
                    s_Behaviours.Remove(b);
                    StopCoroutines(b);
                    s_Invokes.RemoveAll(i => i.owner == b);
                }
            }
            foreach (GameObject g in gos)
            {
                g.m_Destroyed = true;
                s_Objects.Remove(g);
            }
            obj.m_Destroyed = true;
        }

        // ---- Scripts' methods, found by name (private ones too) and cached per type ----

        internal static MethodInfo FindMethod(Type type, string name, params Type[] parameters)
        {
            var key = (type, parameters.Length == 0 ? name : name + "(" + string.Join<Type>(",", parameters) + ")");
            if (s_Methods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, parameters, null);
            s_Methods[key] = found;
            return found;
        }

        internal static object Call(object target, string method)
        {
            MethodInfo m = FindMethod(target.GetType(), method);
            return m == null ? null : Call(target, m);
        }

        /// <summary>Runs a script's method; an exception is logged and kept in Exceptions, and the frame goes on.</summary>
        internal static object Call(object target, MethodInfo method, params object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>Runs a call into the scripts from outside them (the engine's, the host's clicks and taps); an exception is
        /// logged and kept in Exceptions, and the caller goes on.</summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        private static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        private static void CallAll(string method)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Destroyed || !b.m_Started || !b.isActiveAndEnabled)
                    continue;
                MethodInfo m = FindMethod(b.GetType(), method);
                if (m != null)
                    Call(b, m);
            }
        }

        private static void SendToAll(string method, object arg)
        {
            Type[] types = arg == null ? Type.EmptyTypes : new[] { arg.GetType() };
            object[] args = arg == null ? new object[0] : new[] { arg };
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Destroyed || !b.isActiveAndEnabled)
                    continue;
                MethodInfo m = FindMethod(b.GetType(), method, types);
                if (m != null)
                    Call(b, m, args);
            }
        }

        private static void RunInvokes()
        {
            foreach (Invocation i in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(i) || i.time > Time.time + 1e-4f)
                    continue;
                if (i.repeat > 0f)
                    i.time += i.repeat;
                else
                    s_Invokes.Remove(i);
                if (!i.owner.m_Destroyed)
                    Call(i.owner, i.method);
            }
        }

        // ---- Coroutines ----

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in s_Coroutines)
                if (c.m_Owner == b)
                    c.m_Done = true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done)
                    continue;
                if (c.m_WaitEndOfFrame != endOfFrame)
                    continue;
                if (endOfFrame)
                {
                    if (Time.frameCount < c.m_WaitFrame)
                        continue;
                }
                else if (c.m_WaitFor != null)
                {
                    if (!c.m_WaitFor.m_Done)
                        continue;
                }
                else if (c.m_WaitUntil >= 0f)
                {
                    if (Time.time + 1e-4f < c.m_WaitUntil)
                        continue;
                }
                else if (Time.frameCount < c.m_WaitFrame)
                    continue;
                Step(c);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        /// <summary>Moves the routine on to its next yield and notes what it waits for.</summary>
        internal static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    c.m_Done = true;
                    return;
                }
                if (c.m_Done)
                    return;
                if (!more)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0)
                        c.m_Done = true;
                    continue;
                }
                object y = top.Current;
                c.m_WaitFor = null;
                c.m_WaitUntil = -1f;
                c.m_WaitEndOfFrame = false;
                if (y is IEnumerator nested)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                if (y is WaitForSeconds w)
                    c.m_WaitUntil = Time.time + w.m_Seconds;
                else if (y is WaitForEndOfFrame)
                {
                    c.m_WaitEndOfFrame = true;
                    c.m_WaitFrame = s_EndOfFrame || !InFrame ? Time.frameCount + 1 : Time.frameCount;
                }
                else if (y is Coroutine other)
                    c.m_WaitFor = other;
                else
                    c.m_WaitFrame = Time.frameCount + 1;
                return;
            }
        }
    }
}
