/*
 * Starts the bar's move to the world map when this object is clicked. A click runs OnMoveEnd on
 * the bar, registers ToMap on BarMapStateListener and triggers the "ToMap" camera animation. ToMap
 * then disables this object's collider and the camera animator and shows the back button.
 * OnMouseUp needs the pointer still over the object, a NORMAL bar, no sub-UI and
 * FirstGoToMap.canClick, while the two guide entry points skip the hover and canClick checks.
 * mInstance is assigned in Start, so it stays null until this object's Start has run.
 */
using UnityEngine;
using DevelopEngine;

namespace BarUI
{
    public class GoToWorldMap : MonoBehaviour
    {
        private bool pressed;
        /// <summary>
        /// Tracks whether the mouse is over this object's collider; OnMouseUp acts only while it is
        /// true, so pressing here and releasing elsewhere does nothing.
        /// </summary>
        private bool entered;
        public static GoToWorldMap mInstance = null;
        void Start()
        {
            mInstance = this;
        }

        void Update()
        {

        }

        void OnEnable()
        {
        }

        void OnMouseEnter()
        {
            entered = true;

        }


        void OnMouseExit()
        {

            entered = false;
        }

        void OnMouseDown()
        {
        }

        void OnMouseUp()
        {
            if(UIUtil.IsPointerOverGameObject())
            {
            	return;
            }

            //如果沒有正常默認自己的狀態不處理mouseUp事件
            //setMenu的照片已經失去點擊事件會出問題
            if (Bar.instance.mCurState != BarState.NORMAL)
            {
                return;
            }

            //bar will make mouse enter false when bar move
            if (entered
                && Bar.instance.mCurState == BarState.NORMAL
                && !MenuMgr.instance.IsSubUIExist()
                && FirstGoToMap.canClick)
            {
                //第一次新手开地图
                FirstGoToMap.canMoveView = false;
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1.0f);
                Bar.instance.OnMoveEnd();

                // Cleared so a later release does not count as over the object until OnMouseEnter
                // sets it again.
                entered = false;

                // The callback is registered before the animation is started, so the listener
                // already holds ToMap when "ToMap" is triggered.
                BarMapStateListener.mInstance.SetEventCallBack(new EventCallBack(ToMap));

                Bar.instance.TriggerSelfCarema("ToMap");

                // The all-settings panel is closed through UIMenuList here, while the PVP click
                // closes it through Bar.
                if (UIMenuList.Instance.allSetIsOpen)
                {
                    UIMenuList.Instance.ClickAllSettings();
                }
            }

            pressed = false;
        }

        /// <summary>
        /// GuideBigMapOnMouseUp and GuideOnMouseUp run the same steps; they keep the UI-pointer
        /// check but need neither hover nor canClick.
        /// </summary>
        public void GuideBigMapOnMouseUp() {
            if (UIUtil.IsPointerOverGameObject()) {
                return;
            }

            //如果沒有正常默認自己的狀態不處理mouseUp事件
            //setMenu的照片已經失去點擊事件會出問題
            if (Bar.instance.mCurState != BarState.NORMAL) {
                return;
            }

            //bar will make mouse enter false when bar move
            if (Bar.instance.mCurState == BarState.NORMAL
                && !MenuMgr.instance.IsSubUIExist()) {

                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1.0f);
                Bar.instance.OnMoveEnd();


                BarMapStateListener.mInstance.SetEventCallBack(new EventCallBack(ToMap));

                Bar.instance.TriggerSelfCarema("ToMap");

            }
        }

        public void GuideOnMouseUp()
        {
            if (UIUtil.IsPointerOverGameObject()) {
                return;
            }

            //如果沒有正常默認自己的狀態不處理mouseUp事件
            //setMenu的照片已經失去點擊事件會出問題
            if (Bar.instance.mCurState != BarState.NORMAL) {
                return;
            }

            //bar will make mouse enter false when bar move
            if (Bar.instance.mCurState == BarState.NORMAL
                && !MenuMgr.instance.IsSubUIExist())
            {

                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1.0f);

                Bar.instance.OnMoveEnd();


                BarMapStateListener.mInstance.SetEventCallBack(new EventCallBack(ToMap));

                Bar.instance.TriggerSelfCarema("ToMap");

            }
        }

        public void ToMap(object mArg)
        {
            // GetComponent expects a BoxCollider on this object. Disabling it stops further mouse
            // events here once the map is reached.
            BoxCollider l_boxCollider = GetComponent<BoxCollider>();
            l_boxCollider.enabled = false;

            Bar.instance.DisableCameraAnimator();

            Bar.instance.mBackBtn.SetActive(true);

        }
    }
}
