// Stand-in engine (not Unity): the calls that only the start, the host and the tests make.
// Unity itself has no such class; here they take the place of the editor, the player loop and the phone.
using System;
using System.IO;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class StandIn
    {
        /// Registers the builder of a scene; SceneManager.LoadScene(name) runs it again.
        /// While it runs, new objects get no messages; when it returns, every active component
        /// gets Awake and OnEnable (in creation order), and Start before its first Update.
        public static void RegisterScene(string name, Action build) { Player.RegisterScene(name, build); }

        /// Registers the builder of a prefab that Resources.Load(path) serves. It is built once,
        /// on first load, as an asset (see BuildPrefab), and kept for the whole process.
        public static void RegisterPrefab(string resourcesPath, Func<GameObject> build) { Resources.RegisterPrefab(resourcesPath, build); }

        /// Runs build with every object it creates made an asset: not in any scene, no messages,
        /// never destroyed by a scene load. Object.Instantiate(asset) makes the live copy.
        public static GameObject BuildPrefab(Func<GameObject> build)
        {
            Player.s_AssetMode++;
            try { return build(); }
            finally { Player.s_AssetMode--; }
        }

        /// Forgets every live object, scene state, time, input and pending call (not the registrations),
        /// then loads the named scene. Tests and the host start here.
        public static void Boot(string sceneName) { Player.Boot(sceneName); }

        /// One frame of 1/60 s: input, FixedUpdate steps (every 0.02 s of scaled time) with physics,
        /// Update, coroutines, tweens (OnFrame), LateUpdate, Invoke timers, then end-of-frame destroys
        /// and a pending scene load, whose Starts run before the next input.
        public static void Frame() { Player.Frame(); }

        /// Frames until this many seconds of unscaled time have passed.
        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.FrameSeconds - 1e-4);
            for (int i = 0; i < frames; i++) Player.Frame();
        }

        /// Raised once a frame after Update (the tween stand-in ticks here).
        public static event Action OnFrame;

        /// Every exception that game code threw inside a frame, as Unity's console would show it; Boot clears it.
        public static readonly System.Collections.Generic.List<Exception> Exceptions = new System.Collections.Generic.List<Exception>();

        /// Raised by Boot before the scene loads (the tween stand-in drops its tweens here).
        public static event Action OnBoot;

        internal static void RaiseOnBoot() { Exceptions.Clear(); OnBoot?.Invoke(); }

        internal static void RaiseOnFrame()
        {
            try { OnFrame?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static string s_DataPath;

        /// Application.persistentDataPath; the PlayerPrefs file lives there. Setting it reloads PlayerPrefs.
        public static string DataPath
        {
            get
            {
                if (s_DataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("SNAKEBALLS_DATA");
                    s_DataPath = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "SnakeBalls") : env;
                }
                return s_DataPath;
            }
            set
            {
                s_DataPath = value;
                PlayerPrefs.Reload();
            }
        }

        /// Finger state the host and tests set; Input reads it (touchCount, GetTouch, mouse).
        public static void Press(Vector2 screenPosition) { Input.Press(screenPosition); }
        public static void Release() { Input.Release(); }

        /// Taps a GameObject: its Button's onClick when the button is interactable and active in hierarchy,
        /// else its IPointerDownHandler / IPointerClickHandler components. Returns false if there is nothing to tap.
        public static bool Tap(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            Button button = target.GetComponent<Button>();
            if (button != null && button.isActiveAndEnabled && button.interactable)
            {
                button.onClick.Invoke();
                return true;
            }
            bool tapped = false;
            PointerEventData data = new PointerEventData(null);
            foreach (Component c in target.GetComponents<Component>())
                if (c is IPointerDownHandler && !(c is Button)) { ((IPointerDownHandler)c).OnPointerDown(data); tapped = true; }
            foreach (Component c in target.GetComponents<Component>())
                if (c is IPointerClickHandler && !(c is Button)) { ((IPointerClickHandler)c).OnPointerClick(data); tapped = true; }
            return tapped;
        }

        /// Every root GameObject of the live scene (DontDestroyOnLoad ones included), in creation order.
        public static GameObject[] Roots() { return Player.Roots(); }
    }
}
