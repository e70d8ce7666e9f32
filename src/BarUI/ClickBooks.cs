/*
 * Handles clicks on the books object in the bar. A direct click opens the Elite UI. The guide path
 * first flies the camera to the hero menu and opens the hero UI once the HeroMenu state listener
 * reports arrival. mInstance is set in Start, so each instance that starts replaces the previous
 * one.
 */
using UnityEngine;

namespace BarUI
{
    public class ClickBooks : MonoBehaviour
    {
        public static ClickBooks mInstance = null;

        // Use this for initialization
        void Start()
        {
            mInstance = this;
        }

        // Update is called once per frame
        void Update()
        {
        }

        void OnMouseDown()
        {
        }

        /// <summary>
        /// Does nothing over UI or while a sub UI is open. It acts only in the Normal bar state and
        /// when FirstGoToMap.canClick allows it.
        /// </summary>
        void OnMouseUp()
        {
            if (UIUtil.IsPointerOverGameObject())
            {
                return;
            }
            if (MenuMgr.instance.IsSubUIExist())
            {
                return;
            }
            if (Bar.instance.mCurState == BarState.NORMAL&&FirstGoToMap.canClick)
            {
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1);
                MenuMgr.instance.SwitchToSubUIByID(UIID.Elite, 0, UIID.EMPTY, 0);
            }
        }

        /// <summary>
        /// Registers GoToHero with the HeroMenu state listener before firing the camera trigger.
        /// The listener then calls it once when the camera enters that state.
        /// </summary>
        public void GuideGoToBooks()
        {
            if (Bar.instance.mCurState != BarState.NORMAL)
            {
                return;
            }
            if (UIUtil.IsPointerOverGameObject())
            {
                return;
            }
            if (!MenuMgr.instance.IsSubUIExist() && Bar.instance.mCurState == BarState.NORMAL)
            {
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1);
                BarHeroStateListener.mInstance.SetEventCallBack(this.GoToHero);
                Bar.instance.TriggerSelfCarema("ToHeroMenu");
            }
        }

        /// <summary>
        /// Runs as the one-shot callback from the HeroMenu state listener; the argument is not
        /// used.
        /// </summary>
        public void GoToHero(object mArgs)
        {
            UIUtil.Log("===GoToHero==");
            MenuMgr.instance.SwitchToSubUIByID(UIID.HERO, 0, UIID.EMPTY, 0);
        }
    }
}
