// Stand-in for the Unity engine's Animator, its state info and StateMachineBehaviour: the
// parameters and the state last played are kept; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();

        string mState;

        public void Play(string stateName) { mState = stateName; }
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
