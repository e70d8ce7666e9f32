/*
 * Opens the PVP sub-UI from the bar in two steps. A click triggers the bar's "ToPVP" camera
 * animation and registers AnimationEnd on BarPVPStateListener, and the sub-UI switch happens only
 * when that callback runs. OnMouseUp needs a NORMAL bar, no open sub-UI, no pointer over UI and
 * FirstGoToMap.canClick. It also locks map scrolling and closes the all-settings panel when that
 * panel is open. GuideOnMouseUp and VROnMouseUp drop some of these checks.
 */
using UnityEngine;
using DevelopEngine;

namespace BarUI
{
    public class ClickPVP : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {

        }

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

            // In BUBBLE or any other state the click does nothing.
            if (Bar.instance.mCurState == BarState.NORMAL && FirstGoToMap.canClick)
            {
                //返回不能滚动地图
                FirstGoToMap.canMoveView = false;

                //改变工真的位置
                if (Bar.instance.allSetIsOpen)
                {
                    Bar.instance.ClickAllSettings();
                }

                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1.0f);

                Bar.instance.TriggerSelfCarema("ToPVP");

                // AnimationEnd is the only place here that opens the PVP screen, so without this
                // registration the camera moves but no sub-UI appears.
                BarPVPStateListener.mInstance.SetEventCallBack(new EventCallBack(AnimationEnd));

            }
        }

        public void GuideOnMouseUp()
        {
            if (Bar.instance.mCurState == BarState.NORMAL)
            {

                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1.0f);

                Bar.instance.TriggerSelfCarema("ToPVP");

                BarPVPStateListener.mInstance.SetEventCallBack(new EventCallBack(AnimationEnd));

                if (Bar.instance.allSetIsOpen)
                {
                    Bar.instance.ClickAllSettings();
                }

            }
        }

        /// <summary>
        /// The listener's argument is ignored.
        /// </summary>
        public void AnimationEnd(object args)
        {
            MenuMgr.instance.SwitchToSubUIByID(UIID.PVP, 0, UIID.EMPTY, 0);
        }

        public void VROnMouseUp()
        {

            if (MenuMgr.instance.IsSubUIExist())
            {
                return;
            }

            if (Bar.instance.mCurState == BarState.NORMAL)
            {
                Bar.instance.TriggerSelfCarema("ToPVP");

                BarPVPStateListener.mInstance.SetEventCallBack(new EventCallBack(AnimationEnd));

            }
            else if (Bar.instance.mCurState == BarState.BUBBLE)
            {
            }
        }
    }
}
