/*
 * Animator state behaviour for the camera's PVP state. On entry it sets the bar to "PVP" and runs
 * a registered callback once, clearing it afterwards. Exit only logs.
 */
using UnityEngine;

namespace BarUI
{
    public class BarPVPStateListener : StateMachineBehaviour
    {
        public static BarPVPStateListener mInstance = null;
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
            UIUtil.Log("-BarPVPStateListener-OnStateEnter------" + process);
            // Needs Bar.instance to exist when this state is entered.
            Bar.instance.SetCurState("PVP");
            if (process != null)
            {
                process("hello PVP");
                process = null;
            }
        }

        public void SetEventCallBack(EventCallBack handler)
        {
            process = handler;
            UIUtil.Log("BarPVPStateListener---------SetEventCallBack---" + process);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            UIUtil.Log("-BarPVPStateListener-exit------");
        }
    }
}
