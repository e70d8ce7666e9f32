// Stand-in for the Unity engine's Animator, its state info and StateMachineBehaviour: the
// parameters and the state last played are kept; nothing moves. A played state raises its clip's
// animation events (Events: state name -> method and seconds, the clips' data set by the start) on
// the animator's object.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();

        string mState;

        public static readonly Dictionary<string, KeyValuePair<string, float>[]> Events = new Dictionary<string, KeyValuePair<string, float>[]>();

        public void Play(string stateName)
        {
            mState = stateName;
            KeyValuePair<string, float>[] events;
            if (!Events.TryGetValue(stateName, out events)) return;
            foreach (KeyValuePair<string, float> e in events)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour && Engine.Method(c.GetType(), e.Key, 0) != null)
                        Engine.invokes.Add(new MonoBehaviour.Invocation { owner = (MonoBehaviour)c, method = e.Key, due = Time.time + e.Value, rate = -1f });
        }
        public void SetTrigger(string name) { mBools[name] = true; }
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
