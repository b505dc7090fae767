// Stand-in engine (not Unity): Application as an Android phone with Chinese (simplified) system language.
using System;

namespace UnityEngine
{
    public static class Application
    {
        /// A test may set this to make the internet unreachable.
        public static bool StandInOffline;

        public static string persistentDataPath { get { return StandIn.DataPath; } }

        public static string dataPath { get { return AppContext.BaseDirectory; } }

        public static bool isPlaying { get { return true; } }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }

        public static NetworkReachability internetReachability
        {
            get { return StandInOffline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static string version { get { return "1.0"; } }

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit() { Console.WriteLine("Application.Quit"); }
    }
}
