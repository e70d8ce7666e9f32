// Stand-in for the Unity engine's Animator, its state info and StateMachineBehaviour: the
// parameters and the state last played are kept; nothing moves. The controller a scene held is given
// by AddBehaviour: a trigger (or Play) enters its state on the next frame, the last one asked winning,
// and raises the behaviours on it; AddEvent names a clip event sent to the animator's object when
// one state leads to another. An entered state also raises its clip's animation events (Events: state
// name -> method and seconds, the clips' data set by the start) on the animator's object.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();

        readonly Dictionary<string, string> mTransitions = new Dictionary<string, string>();
        readonly Dictionary<string, List<StateMachineBehaviour>> mBehaviours = new Dictionary<string, List<StateMachineBehaviour>>();

        readonly Dictionary<string, string> mEvents = new Dictionary<string, string>();
        static readonly List<Animator> pending = new List<Animator>();

        string mState, mNext;

        public static readonly Dictionary<string, KeyValuePair<string, float>[]> Events = new Dictionary<string, KeyValuePair<string, float>[]>();

        // A behaviour on a state that the trigger leads to; made as the engine makes it (OnEnable).
        public T AddBehaviour<T>(string state, string trigger) where T : StateMachineBehaviour, new()
        {
            mTransitions[trigger] = state;
            T b = new T();
            System.Reflection.MethodInfo m = Engine.Method(typeof(T), "OnEnable", 0);
            if (m != null) Engine.Call(b, m, null);
            if (!mBehaviours.ContainsKey(state)) mBehaviours[state] = new List<StateMachineBehaviour>();
            mBehaviours[state].Add(b);
            return b;
        }

        public void AddEvent(string from, string to, string method) { mEvents[from + ">" + to] = method; }

        internal void Gone()
        {
            foreach (List<StateMachineBehaviour> list in mBehaviours.Values) foreach (StateMachineBehaviour b in list) b.destroyed = true;
        }

        public void Play(string stateName) { Next(stateName); }

        public void SetTrigger(string name)
        {
            string state;
            if (enabled && mTransitions.TryGetValue(name, out state)) Next(state);
            else mBools[name] = true;
        }

        void Next(string state)
        {
            mNext = state;
            if (!pending.Contains(this)) pending.Add(this);
        }

        internal static void EnterPending()
        {
            foreach (Animator a in pending.ToArray())
            {
                pending.Remove(a);
                if (!a.destroyed) a.Enter(a.mNext);
            }
        }

        void Enter(string state)
        {
            List<StateMachineBehaviour> list;
            if (mState != null && mBehaviours.TryGetValue(mState, out list)) foreach (StateMachineBehaviour b in list.ToArray()) b.OnStateExit(this, new AnimatorStateInfo(), 0);
            string method;
            if (mEvents.TryGetValue(mState + ">" + state, out method)) gameObject.SendMessage(method, null);
            mState = state;
            if (mBehaviours.TryGetValue(state, out list)) foreach (StateMachineBehaviour b in list.ToArray()) b.OnStateEnter(this, new AnimatorStateInfo(), 0);
            KeyValuePair<string, float>[] events;
            if (!Events.TryGetValue(state, out events)) return;
            foreach (KeyValuePair<string, float> e in events)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour && Engine.Method(c.GetType(), e.Key, 0) != null)
                        Engine.invokes.Add(new MonoBehaviour.Invocation { owner = (MonoBehaviour)c, method = e.Key, due = Time.time + e.Value, rate = -1f });
        }
        public void ResetTrigger(string name) { mBools[name] = false; }

        public bool GetBool(string name)
        {
            bool v;
            return mBools.TryGetValue(name, out v) && v;
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
