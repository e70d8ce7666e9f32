/*
 * Handles clicks on the panda object in the bar scene. A normal click opens the hero sub-UI.
 * ClickBack and VROnMouseUp instead toggle the bar's bubble: a NORMAL bar pops it and a BUBBLE bar
 * closes it. The VR path also shows camera1 at camera0's pose while the bubble is open and hides
 * camera1 when the bubble closes. OnMouseUp and VROnMouseUp return early when a sub-UI is already
 * open, and ClickBack has no such check.
 */
using UnityEngine;
using DevelopEngine;

namespace BarUI
{
    public class ClickPanda : MonoBehaviour
    {
        private Vector3 mousePosDown;
        private Vector3 mousePosUp;

        public GameObject camera0;
        public GameObject camera1;
        public GameObject camera2;

        private int touchDownID = -1;

        void Start()
        {

        }

        void Update()
        {

        }

        public void OnMouseDown()
        {
        }

        public void OnMouseUp()
        {
            if (UIUtil.IsPointerOverGameObject())
            {
                return;
            }

            if (MenuMgr.instance.IsSubUIExist())
            {
                return;
            }

            // The click sound plays before the state check, so a click in BUBBLE state, or with
            // canClick false, still sounds but opens nothing.
            BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1.0f);

            if (Bar.instance.mCurState == BarState.NORMAL && FirstGoToMap.canClick)
            {
                MenuMgr.instance.SwitchToSubUIByID(UIID.HERO, 0, UIID.EMPTY, 0);

            }

            else if (Bar.instance.mCurState == BarState.BUBBLE)
            {
            }

        }

        /// <summary>
        /// ClickBack does not check for an open sub-UI or the UI pointer, so it toggles the bubble
        /// whenever it is called.
        /// </summary>
        public void ClickBack()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1.0f);
            if (Bar.instance.mCurState == BarState.NORMAL)
            {
                Bar.instance.PopBubble();
            }

            else if (Bar.instance.mCurState == BarState.BUBBLE)
            {
                Bar.instance.CloseBubble();
            }
        }

        //VR
        public void VROnMouseUp()
        {

            if (MenuMgr.instance.IsSubUIExist())
            {
                return;
            }

            if (Bar.instance.mCurState == BarState.NORMAL)
            {
                Bar.instance.PopBubble();

                // camera1 is moved to camera0's position and rotation only at the moment it is
                // switched on, so it starts from the current view.
                if (!camera1.activeSelf)
                {
                    camera1.SetActive(true);

                    camera1.transform.position = camera0.transform.position;

                    camera1.transform.rotation = camera0.transform.rotation;
                }

            }
            else if (Bar.instance.mCurState == BarState.BUBBLE)
            {
                Bar.instance.CloseBubble();

                // Closing the bubble hides camera1 again, so the VR camera is only active while
                // the bubble is open.
                if (camera1.activeSelf)
                {
                    camera1.SetActive(false);
                }

            }
        }

    }
}
