// Stand-in for the Unity engine's legacy Animation component and its AnimationState: states are
// made on first use by name and keep their time and speed; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!mStates.TryGetValue(name, out s)) mStates[name] = s = new AnimationState();
                return s;
            }
        }

        public bool Play() { return true; }
    }

    public class AnimationState
    {
        public float time;
        public float speed = 1f;
        public float length;
    }
}
