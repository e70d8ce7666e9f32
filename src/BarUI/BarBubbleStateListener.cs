/*
 * Animator state behaviour for the camera's Bubble state. On entry it sets the bar to "Bubble" and
 * runs the callback Bar.PopBubble registered, once.
 */
using UnityEngine;

namespace BarUI
{
    public class BarBubbleStateListener : StateMachineBehaviour
    {
        public static BarBubbleStateListener mInstance = null;
        public EventCallBack process = null;

        private void OnEnable()
        {
            // The first enabled instance stays in the static field; later instances never replace
            // it.
            if (mInstance == null)
            {
                mInstance = this;
            }
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            UIUtil.Log("===bubble====OnStateEnter=========");
            // Needs Bar.instance to be set when the camera reaches this state.
            Bar.instance.SetCurState("Bubble");
            if (process != null)
            {
                UIUtil.Log("==BarBubbleStateListener===process==");
                process("hello bubble");
                // Cleared after one call, so the callback must be registered again before the next
                // trigger.
                process = null;
            }
            else
            {
                UIUtil.Log("==BarBubbleStateListener=null==process==");
            }
        }

        public void SetEventCallBack(EventCallBack handler)
        {
            UIUtil.Log("==SetEventCallBack==BarBubbleStateListener==");
            process = handler;
        }
    }
}
