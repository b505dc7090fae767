// Stand-in engine (not Unity): the player loop: live objects, messages by reflection, frames, destroys, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Player
    {
        static readonly List<GameObject> s_Live = new List<GameObject>();
        static readonly List<Component> s_Components = new List<Component>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> s_DelayedDestroy = new List<KeyValuePair<Object, double>>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static List<Action> s_NextFrame = new List<Action>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static string s_ActiveScene = "";
        static string s_PendingScene;
        internal static int s_AssetMode;
        internal static int s_Suspend;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            if (s_AssetMode > 0) go.m_IsAsset = true;
            else s_Live.Add(go);
        }

        internal static List<GameObject> LiveObjects() { return s_Live; }

        internal static int RootIndex(GameObject go)
        {
            int i = 0;
            foreach (GameObject g in s_Live)
            {
                if (g == (object)go) return i;
                if (g.m_Transform.m_Parent == null) i++;
            }
            return 0;
        }

        internal static GameObject[] Roots()
        {
            return s_Live.FindAll(g => g.m_Transform.m_Parent == null).ToArray();
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.m_GameObject.m_IsAsset) return;
            s_Components.Add(c);
            if (s_Suspend == 0 && c.m_GameObject.activeInHierarchy) Activate(c);
        }

        static bool IsEnabled(Component c) { return !(c is Behaviour) || ((Behaviour)c).m_EnabledSelf; }

        static void Activate(Component c)
        {
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Send(c, "Awake");
            }
            if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
            if (IsEnabled(c) && !c.m_Enabled)
            {
                c.m_Enabled = true;
                Send(c, "OnEnable");
            }
        }

        static void Deactivate(Component c, bool stopCoroutines)
        {
            if (c.m_Enabled)
            {
                c.m_Enabled = false;
                Send(c, "OnDisable");
            }
            if (stopCoroutines && c is MonoBehaviour) Coroutines.Stop((MonoBehaviour)c, x => true);
        }

        /// Awake and OnEnable for components created while messages were held back.
        internal static void AwakePass(List<Component> list)
        {
            foreach (Component c in list)
                if (!c.m_Destroyed && !c.m_GameObject.m_IsAsset && c.m_GameObject.activeInHierarchy) Activate(c);
        }

        internal static int ComponentCount { get { return s_Components.Count; } }

        internal static List<Component> ComponentsFrom(int start) { return s_Components.GetRange(start, s_Components.Count - start); }

        internal static void RefreshEnabled(Behaviour b)
        {
            GameObject go = b.m_GameObject;
            if (go == null || go.m_IsAsset || s_Suspend > 0 || !b.m_Awoken || !go.activeInHierarchy) return;
            if (b.m_EnabledSelf) Activate(b);
            else Deactivate(b, false);
        }

        internal static void HierarchyActiveChanged(GameObject go)
        {
            if (go.m_IsAsset || s_Suspend > 0) return;
            Walk(go.m_Transform, true);
        }

        static void Walk(Transform t, bool top)
        {
            GameObject go = t.m_GameObject;
            if (!top && !go.m_ActiveSelf) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                if (go.activeInHierarchy) Activate(c);
                else Deactivate(c, true);
            }
            foreach (Transform child in t.m_Children.ToArray()) Walk(child, false);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).m_GameObject;
            if (go == null) return;
            if (go.m_Transform.m_Parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            // Only a flag is set, so the object stays in s_Live and LoadNow skips it; Unity moves
            // such an object into a separate DontDestroyOnLoad scene.
            go.m_DontDestroy = true;
        }

        // ---- destroying ----

        static bool IsAsset(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null && obj is Component) go = ((Component)obj).m_GameObject;
            return go != null && go.m_IsAsset && s_AssetMode == 0;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (Object.IsNull(obj)) return;
            if (IsAsset(obj))
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (t > 0f) s_DelayedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
            else if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (IsAsset(obj))
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (obj is GameObject)
            {
                GameObject go = (GameObject)obj;
                Retire(go.m_Transform);
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component)
            {
                Component c = (Component)obj;
                RetireComponent(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void Retire(Transform t)
        {
            GameObject go = t.m_GameObject;
            if (go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray()) RetireComponent(c);
            foreach (Transform child in t.m_Children.ToArray()) Retire(child);
            go.m_Destroyed = true;
            s_Live.Remove(go);
        }

        static void RetireComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (!c.m_GameObject.m_IsAsset)
            {
                Deactivate(c, true);
                if (c.m_Awoken) Send(c, "OnDestroy");
            }
            s_Invokes.RemoveAll(i => i.target == (object)c);
            c.m_Destroyed = true;
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == argc && !m.ContainsGenericParameters) { found = m; break; }
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        /// Sends an engine message (Awake, Update, OnCollisionEnter, ...) if the component defines it.
        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), message, args.Length);
            if (m == null && args.Length > 0) { m = FindMethod(c.GetType(), message, 0); args = new object[0]; }
            if (m == null) return;
            object result = Invoke(c, m, args);
            // Any message that returns IEnumerator starts a coroutine here, Awake and Update
            // included, while Unity runs only certain messages, such as Start and the collision
            // ones, as coroutines.
            if (result is IEnumerator && c is MonoBehaviour && !c.m_Destroyed && c.m_GameObject.activeInHierarchy)
                Coroutines.Start((MonoBehaviour)c, (IEnumerator)result, null);
        }

        /// Calls a method by name (SendMessage, StartCoroutine(string), Invoke); returns its result.
        internal static object Call(Component c, string name, object[] args, bool quiet)
        {
            MethodInfo m = args == null ? null : FindMethod(c.GetType(), name, args.Length);
            if (m == null) { m = FindMethod(c.GetType(), name, 0); args = new object[0]; }
            if (m == null)
            {
                if (!quiet) Debug.LogError("Trying to Invoke method: " + c.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            return Invoke(c, m, args);
        }

        static object Invoke(Component c, MethodInfo m, object[] args)
        {
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        // ---- Invoke timers ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            s_Invokes.Add(new Invocation { target = target, method = method, due = Time.s_Time + time });
        }

        static void RunInvokes()
        {
            foreach (Invocation i in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(i) || i.due > Time.s_Time) continue;
                s_Invokes.Remove(i);
                if (!i.target.m_Destroyed) Call(i.target, i.method, null, false);
            }
        }

        internal static void NextFrame(Action action) { s_NextFrame.Add(action); }

        // ---- scenes ----

        internal static void RegisterScene(string name, Action build)
        {
            s_Scenes[name] = build;
        }

        internal static void RequestLoad(string name)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            s_PendingScene = name;
        }

        static void LoadNow(string name)
        {
            foreach (GameObject go in s_Live.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
            s_ActiveScene = name;
            int start = s_Components.Count;
            s_Suspend++;
            try { s_Scenes[name](); }
            finally { s_Suspend--; }
            AwakePass(ComponentsFrom(start));
        }

        internal static void Boot(string name)
        {
            if (!s_Scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered.");
            // The old world goes as at a quit: every object gets OnDisable and OnDestroy, so that no
            // handler of it stays on a static event.
            foreach (GameObject go in s_Live.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
                {
                    try { DestroyNow(go); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            foreach (GameObject go in s_Live)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            s_Live.Clear();
            s_Components.Clear();
            s_DestroyQueue.Clear();
            s_DelayedDestroy.Clear();
            s_Invokes.Clear();
            s_NextFrame.Clear();
            s_PendingScene = null;
            s_Suspend = 0;
            s_AssetMode = 0;
            Coroutines.Clear();
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            AndroidJavaObject.Reset();
            StandIn.RaiseOnBoot();
            LoadNow(name);
        }

        // ---- the frame ----

        internal static void Frame()
        {
            Time.frameCount++;
            Time.s_UnscaledTime += Time.FrameSeconds;
            Time.s_DeltaTime = Time.FrameSeconds * Time.timeScale;
            Time.s_Time += Time.s_DeltaTime;

            List<Action> actions = s_NextFrame;
            s_NextFrame = new List<Action>();
            foreach (Action a in actions) a();

            StartPass();
            // The number of fixed steps in one frame has no upper bound here, while Unity caps the
            // fixed time caught up in one frame by Time.maximumDeltaTime.
            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-7)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixed = true;
                try
                {
                    UpdatePass("FixedUpdate");
                    Physics.Step();
                }
                finally { Time.s_InFixed = false; }
            }
            StartPass();
            UpdatePass("Update");
            Coroutines.Resume();
            StandIn.RaiseOnFrame();
            UpdatePass("LateUpdate");
            RunInvokes();
            EndOfFrame();
            Input.EndFrame();
        }

        static void StartPass()
        {
            foreach (Component c in s_Components.ToArray())
            {
                if (c.m_Destroyed || c.m_Started || !c.m_Enabled) continue;
                c.m_Started = true;
                Send(c, "Start");
            }
        }

        static void UpdatePass(string message)
        {
            foreach (Component c in s_Components.ToArray())
                if (!c.m_Destroyed && c.m_Started && c.m_Enabled) Send(c, message);
        }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, double> d in s_DelayedDestroy.ToArray())
                if (d.Value <= Time.s_Time) { s_DelayedDestroy.Remove(d); Destroy(d.Key, 0f); }
            while (s_DestroyQueue.Count > 0)
            {
                Object obj = s_DestroyQueue[0];
                s_DestroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            if (s_PendingScene != null)
            {
                string name = s_PendingScene;
                s_PendingScene = null;
                LoadNow(name);
                // The new scene's Starts run before any input of the next frame, as in the engine.
                StartPass();
            }
            s_Components.RemoveAll(c => c.m_Destroyed);
        }
    }
}
