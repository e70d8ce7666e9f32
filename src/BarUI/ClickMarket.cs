/*
 * Opens the market sub-UI when this bar object is clicked, through three entry points with
 * different guards. OnMouseUp ignores clicks that land on UI, and it needs the settings menu
 * hidden, no sub-UI open and FirstGoToMap.canClick set. GuideOnMouseUp drops the UI-pointer and
 * canClick checks, and VROnMouseUp skips the bar-state check. Each path plays the shared click
 * sound before switching to the market.
 */
using UnityEngine;
using DevelopEngine;

namespace BarUI
{
    public class ClickMarket : MonoBehaviour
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

            if(!MenuMgr.instance.GetSetMenuUIEnable() && !MenuMgr.instance.IsSubUIExist() && FirstGoToMap.canClick)
            {
                // Only the NORMAL and BUBBLE states open the market; in any other bar state the
                // click has no effect.
                if (Bar.instance.mCurState == BarState.BUBBLE || Bar.instance.mCurState == BarState.NORMAL)
                {

                    // An open bubble is closed before the switch, so the market always opens with
                    // the bubble shut.
                    if (Bar.instance.mCurState == BarState.BUBBLE)
                    {
                        Bar.instance.CloseBubble();
                    }

                    BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1.0f);
                    MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET, 0, UIID.EMPTY, 0);
                }
            }

            
        }

        public void GuideOnMouseUp()
        {
            if (!MenuMgr.instance.GetSetMenuUIEnable() && !MenuMgr.instance.IsSubUIExist())
            {
                if (Bar.instance.mCurState == BarState.BUBBLE || Bar.instance.mCurState == BarState.NORMAL)
                {

                    if (Bar.instance.mCurState == BarState.BUBBLE)
                    {
                        Bar.instance.CloseBubble();
                    }

                    BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1.0f);

                    MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET, 0, UIID.EMPTY, 0);
                }
            }
        }

        void VROnMouseUp()
        {
            if (UIUtil.IsPointerOverGameObject())
            {
                return;
            }

            // Unlike the other two entry points, the VR path opens the market in any bar state and
            // never closes a bubble.
            if (!MenuMgr.instance.GetSetMenuUIEnable() && !MenuMgr.instance.IsSubUIExist())
            {
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1.0f);
                MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET, 0, UIID.EMPTY, 0);
            }
        }

    }
}
