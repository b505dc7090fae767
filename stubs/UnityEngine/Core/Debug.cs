// Stand-in engine (not Unity): Debug, one line to standard output per message.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            // Newlines become a literal \n here, keeping one line per message; Unity keeps them.
            Console.WriteLine(prefix + text.Replace("\r", "").Replace("\n", "\\n"));
        }

        public static void Log(object message) { Write("", message); }

        public static void LogWarning(object message) { Write("Warning: ", message); }

        public static void LogError(object message) { Write("Error: ", message); }

        public static void LogException(Exception exception)
        {
            string at = exception.StackTrace == null ? "" : " " + exception.StackTrace.Split('\n')[0].Trim();
            StandIn.Exceptions.Add(exception);
            Write("Exception: ", exception.GetType().FullName + ": " + exception.Message + at);
        }
    }
}
