/*
 * Animator state behaviour for the camera's HeroMenu state. On entry it sets the bar to "HeroMenu"
 * and runs, once, a callback such as ClickBooks.GoToHero. The first enabled instance becomes the
 * static mInstance.
 */
using UnityEngine;

namespace BarUI
{
    public class BarHeroStateListener : StateMachineBehaviour
    {
        public static BarHeroStateListener mInstance = null;
        public EventCallBack process = null;

        void OnEnable()
        {
            if (mInstance == null)
            {
                mInstance = this;
            }
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            UIUtil.Log("===hero====OnStateEnter=========");
            Bar.instance.SetCurState("HeroMenu");
            // The callback is one-shot. Entering the state with nothing registered only logs.
            if (process != null)
            {
                UIUtil.Log("==BarHeroStateListener===process==");
                process("hello moto");
                // Cleared so a later return to this state does not open the hero UI again.
                process = null;
            }
            else
            {
                UIUtil.Log("==BarHeroStateListener=null==process==");
            }
        }

        public void SetEventCallBack(EventCallBack handler)
        {
            UIUtil.Log("==SetEventCallBack==BarHeroStateListener==");
            process = handler;
        }
    }
}
