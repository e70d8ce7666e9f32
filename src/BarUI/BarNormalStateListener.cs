/*
 * Animator state behaviour for the camera's Normal state. On entry it stops sound effects, sets
 * the bar to "Normal", which brings back the top bar and buttons, and runs the callback
 * Bar.CloseBubble registered, once.
 */
using UnityEngine;

namespace BarUI
{
    public class BarNormalStateListener : StateMachineBehaviour
    {
        public static BarNormalStateListener mInstance = null;
        private EventCallBack process = null;

        void OnEnable()
        {
            // The first enabled instance keeps the static field.
            if (mInstance == null)
            {
                mInstance = this;
            }
        }

        void OnDisable()
        {
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            UIUtil.Log("-BarNormalStateListener-OnStateEnter------" + process);
            // Stops effect audio before the Normal UI comes back.
            BgmCtrl.instance.effectCtrl.StopEffect();
            Bar.instance.SetCurState("Normal");
            if (process != null)
            {
                process("hello normal");
                // Cleared after the call, so each CloseBubble registers a fresh handler.
                process = null;
            }
        }

        public void SetEventCallBack(EventCallBack handler)
        {
            process = handler;
            UIUtil.Log("BarNormalStateListener---------SetEventCallBack---" + process);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            UIUtil.Log("-BarNormalStateListener-exit------");
        }
    }
}
