// Stand-in engine (not Unity): Time, advanced by the player in fixed frames of 1/60 s.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameSeconds = 1f / 60f;
        internal static double s_Time, s_UnscaledTime, s_FixedTime;
        internal static float s_DeltaTime;
        internal static bool s_InFixed;
        static float s_TimeScale = 1f;

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_FixedTime = 0;
            s_DeltaTime = 0f;
            s_InFixed = false;
            s_TimeScale = 1f;
            frameCount = 0;
        }

        public static float time { get { return (float)(s_InFixed ? s_FixedTime : s_Time); } }

        public static float unscaledTime { get { return (float)s_UnscaledTime; } }

        /// <summary>
        /// Unlike Unity, where this reads the wall clock, it is the simulated unscaled time here,
        /// so it moves only when frames run.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }

        public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_DeltaTime; } }

        public static float unscaledDeltaTime { get { return FrameSeconds; } }

        public static float fixedDeltaTime { get { return 0.02f; } }

        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }
    }
}
