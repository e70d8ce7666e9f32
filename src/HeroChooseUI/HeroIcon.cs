/*
 * Handles clicks on a 3D hero card. A mouse-up counts as a selection only when the pointer is
 * still over the card and has moved at most 0.33 pixels on each axis since mouse-down. It then
 * plays the click sound, selects heroIndex through HeroChoose.instance and refreshes the top
 * menu's red tips. In VR the click selects directly, with no drag check.
 */
using HomePageUI;
using UnityEngine;
using UnityEngine.UI;

namespace HeroChooseUI
{
    public class HeroIcon : MonoBehaviour
    {
        public long heroIndex;

        bool touchin;
        Vector3 startPos;

        void Start()
        {

        }

        void Update()
        {

        }

        public void OnMouseEnter()
        {
            touchin = true;
        }

        public void OnMouseExit()
        {
            touchin = false;
        }

        public void OnMouseDown()
        {
            startPos = startPos = Input.mousePosition;
        }

        public void OnMouseUp()
        {
            // For heroIndex 300002 the chooser and the top menu are closed and FirstBuy's button
            // handler runs instead of a selection, before any drag check.
            if (heroIndex == 300002)
            {
                HeroChoose.instance.ClickBackBtn();
                TopMenuUI.TopMenu.instance.ClickBack();
                FirstBuy.instance.ClickButtonFB();
                return;
            }
            if (Mathf.Abs(Input.mousePosition.x - startPos.x) > 0.33f || Mathf.Abs(Input.mousePosition.y - startPos.y) > 0.33f) return;

            if (touchin)
            {
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
                HeroChoose.instance.SwitchHero(heroIndex);

                TopMenuUI.TopMenu.instance.FreshRedTip();
            }
        }

        public void VROnPointerClick()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
            HeroChoose.instance.SwitchHero(heroIndex);
        }
    }
}
