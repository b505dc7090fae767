// Stand-in engine (not Unity): AndroidJavaObject/AndroidJavaClass stand for the phone's Java side (billing and channel SDKs): calls are recorded, `pay` answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// It records every call; `pay` answers through the setCallBack target on the next frame, as UnitySendMessage
    /// would, with "1" (unpaid) unless a test set NextPayAnswer.
    public class AndroidJavaObject : IDisposable
    {
        /// Every Java call made, as "class.method(arg, ...)".
        public static readonly List<string> Calls = new List<string>();

        /// The answer the next `pay` gives (used once, then cleared); a test sets it. Unset: "1" (not paid).
        public static string NextPayAnswer;

        static string s_CallbackObject = "TJSDK", s_CallbackMethod = "OnPayResult";

        internal readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

        internal static void Reset()
        {
            s_CallbackObject = "TJSDK";
            s_CallbackMethod = "OnPayResult";
        }

        void Record(string method, object[] args)
        {
            string line = m_ClassName + "." + method + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString())) + ")";
            Calls.Add(line);
            Console.WriteLine("Java: " + line);
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (methodName == "setCallBack" && args.Length >= 2)
            {
                s_CallbackObject = Convert.ToString(args[0]);
                s_CallbackMethod = Convert.ToString(args[1]);
            }
            else if (methodName == "pay")
            {
                string answer = NextPayAnswer ?? "1";
                NextPayAnswer = null;
                string target = s_CallbackObject, method = s_CallbackMethod;
                Player.NextFrame(() =>
                {
                    GameObject go = GameObject.Find(target);
                    if (go != null) go.SendMessage(method, answer);
                });
            }
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
