// Stand-in engine (not Unity): UnityEngine.Events, listener lists that the UI invokes.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// Each event keeps its listeners in a private field "listeners" (Object.Instantiate re-targets the
    /// delegates whose target is inside the cloned tree).
    [Serializable]
    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private List<Delegate> listeners = new List<Delegate>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveListener(UnityAction call) { listeners.RemoveAll(d => d.Equals(call)); }

        public override void RemoveAllListeners() { listeners.Clear(); }

        /// Calls the listeners in the order they were added; one added or removed meanwhile counts from the next Invoke.
        public void Invoke()
        {
            foreach (Delegate d in listeners.ToArray()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private List<Delegate> listeners = new List<Delegate>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void RemoveListener(UnityAction<T0> call) { listeners.RemoveAll(d => d.Equals(call)); }

        public override void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
