// Stand-in engine (not Unity): coroutines and the yield instructions the game uses, resumed once a frame by the player.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        internal object m_Wait;
        internal int m_WaitFrame;
        internal double m_ResumeAt;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static void Clear() { s_Running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            s_Running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Running.ToArray())
                if (c.m_Owner == (object)owner && match(c)) { c.m_Done = true; s_Running.Remove(c); }
        }

        /// Resumes every coroutine whose wait is over (once a frame, after Update).
        internal static void Resume()
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_WaitFrame >= Time.frameCount) continue;
                object w = c.m_Wait;
                if (w is WaitForSeconds && Time.s_Time < c.m_ResumeAt) continue;
                if (w is Coroutine && !((Coroutine)w).m_Done) continue;
                Step(c);
            }
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (c.m_Done) return;
            if (!more) { Finish(c); return; }
            object y = c.m_Routine.Current;
            // Any other yielded object, and null, resumes one frame later here; Unity waits for
            // yield instructions such as WaitForEndOfFrame or AsyncOperation on their own terms.
            c.m_Wait = y;
            c.m_WaitFrame = Time.frameCount;
            if (y is WaitForSeconds) c.m_ResumeAt = Time.s_Time + ((WaitForSeconds)y).m_Seconds;
            else if (y is IEnumerator)
            {
                c.m_Wait = Start(c.m_Owner, (IEnumerator)y, null);
                if (c.m_Wait == null) Finish(c);
            }
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Running.Remove(c);
        }
    }
}
