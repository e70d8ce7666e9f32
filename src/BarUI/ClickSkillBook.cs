/*
 * Opens the skill sub-UI with a click sound when the book is released on while the bar is NORMAL,
 * FirstGoToMap.canClick is set, no sub-UI is open and the pointer is not over UI.
 */
using UnityEngine;
using DevelopEngine;

namespace BarUI
{
    public class ClickSkillBook : MonoBehaviour
    {
        void OnMouseUp()
        {
            if(UIUtil.IsPointerOverGameObject())
            {
            	return;
            }


            if (MenuMgr.instance.IsSubUIExist())
            {
                return;
            }

            if (Bar.instance.mCurState == BarState.NORMAL && FirstGoToMap.canClick)
            {
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1.0f);

                MenuMgr.instance.SwitchToSubUIByID(UIID.SKILL, 0, UIID.EMPTY, 0);

            }
        }
    }
}
