/*
 * Animator state behaviour for the camera's Map state. Entering it sets the bar to "Map", which is
 * the state Bar.ClickBack requires, and runs a registered callback once. Exiting only logs.
 */
using UnityEngine;

namespace BarUI
{
    public class BarMapStateListener : StateMachineBehaviour
    {
        public static BarMapStateListener mInstance = null;
        public EventCallBack process = null;

        void OnEnable()
        {
            // The first enabled instance keeps the static field.
            if (mInstance == null)
            {
                mInstance = this;
            }
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Debug.Log("-------------MapStateEnter");
            Bar.instance.SetCurState("Map");
            if (process != null)
            {
                process("hello moto");
                // One-shot: the handler is cleared after its single call.
                process = null;
            }
        }

        public void SetEventCallBack(EventCallBack handler)
        {
            process = handler;
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Debug.Log("-------------MapStateExit");
        }
    }
}
