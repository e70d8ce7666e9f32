// Stand-in for the Unity engine's UnityEngine.Events: actions and events with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }

        // Listeners on objects inside a copied hierarchy (a prefab's inspector wiring) follow the copy;
        // the rest stay as they are, as a scene's inspector calls to other objects do.
        internal void CopyTo(UnityEvent copy, Dictionary<Object, Object> map)
        {
            foreach (UnityAction a in calls)
                copy.calls.Add(a.Target is Object && map.TryGetValue((Object)a.Target, out Object target)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, a.Method) : a);
        }

        public void Invoke()
        {
            foreach (UnityAction a in calls.ToArray())
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in calls.ToArray())
                try
                {
                    a(arg0);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
        }
    }
}
