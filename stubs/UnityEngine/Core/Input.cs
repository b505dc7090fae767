// Stand-in engine (not Unity): Input, one finger (and the mouse button) that the host and tests drive through StandIn.Press/Release.
namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static bool s_Down, s_Touching, s_DownThisFrame, s_UpThisFrame;
        static Vector2 s_Position, s_Delta;
        static TouchPhase s_Phase;

        internal static void Reset()
        {
            s_Down = s_Touching = s_DownThisFrame = s_UpThisFrame = false;
            s_Position = s_Delta = Vector2.zero;
        }

        internal static void Press(Vector2 p)
        {
            if (!s_Down)
            {
                s_Down = s_Touching = s_DownThisFrame = true;
                s_Phase = TouchPhase.Began;
                s_Delta = Vector2.zero;
            }
            else if (p.x != s_Position.x || p.y != s_Position.y)
            {
                s_Delta = s_Delta + (p - s_Position);
                if (s_Phase != TouchPhase.Began) s_Phase = TouchPhase.Moved;
            }
            s_Position = p;
        }

        internal static void Release()
        {
            if (!s_Down) return;
            s_Down = false;
            s_UpThisFrame = true;
            s_Phase = TouchPhase.Ended;
        }

        /// After each frame: Began/Moved become Stationary, an ended touch goes away.
        internal static void EndFrame()
        {
            s_DownThisFrame = s_UpThisFrame = false;
            s_Delta = Vector2.zero;
            if (!s_Down) s_Touching = false;
            else s_Phase = TouchPhase.Stationary;
        }

        public static bool multiTouchEnabled { get; set; } = true;

        public static int touchCount { get { return s_Touching ? 1 : 0; } }

        /// <summary>
        /// The index is ignored, and the one finger comes back even when touchCount is 0; Unity
        /// rejects an index outside the current touches.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            return new Touch { fingerId = 0, position = s_Position, deltaPosition = s_Delta, phase = s_Phase };
        }

        public static Touch[] touches { get { return s_Touching ? new[] { GetTouch(0) } : new Touch[0]; } }

        public static Vector3 mousePosition { get { return new Vector3(s_Position.x, s_Position.y, 0f); } }

        public static bool GetMouseButton(int button) { return button == 0 && s_Down; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_DownThisFrame; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && s_UpThisFrame; }

        /// <summary>
        /// Always false, whatever the key; Unity reports a key pressed down this frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return false; }
    }
}
