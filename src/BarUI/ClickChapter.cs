/*
 * Lets the player pick a chapter on the bar map. A mouse-up counts only if the pointer is still
 * over the collider and the chapter is unlocked. The click then starts Bar.GuideChapter's camera
 * flight and records the visit. mID is 1-based while StageMgr's chapter index is 0-based, hence
 * mID - 1. Each instance that starts replaces the static mInstance.
 */
using UnityEngine;

namespace BarUI
{
    public class ClickChapter : MonoBehaviour
    {
        public static ClickChapter mInstance = null;
        private bool pressed;
        private bool entered;
        public GameObject chapter1;
        public int mID;

        // Use this for initialization
        void Start()
        {
            mInstance = this;
        }

        // Update is called once per frame
        void Update()
        {
        }

        void OnMouseEnter()
        {
            // entered and OnMouseExit track hover, so a drag that ends off the chapter is not
            // taken as a click.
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
            if (UIUtil.IsPointerOverGameObject())
            {
                return;
            }
            if (entered && !MenuMgr.instance.IsSubUIExist() &&
                StageMgr.GetInstance().ChapterIsActive(mID - 1))
            {
                // Cleared so the same hover cannot fire a second time.
                entered = false;
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1);
                Bar.instance.GuideChapter(gameObject, mID);
                // The statistics id is 30 + mID - 1, so chapter 1 records 30 and chapter 2 records
                // 31.
                GameStatistics.mInstance.VisitInterface((EGameInterface) (30 + mID - 1));
            } 
        }

        /// <summary>
        /// Guide path: flies to chapter1 with the given id. It checks UI overlap and the lock but
        /// not hover.
        /// </summary>
        public void GuideGotoFirstStage(int ID)
        {
            if (UIUtil.IsPointerOverGameObject())
            {
                return;
            }
            if (!MenuMgr.instance.IsSubUIExist() &&
                StageMgr.GetInstance().ChapterIsActive(ID - 1))
            {
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1);
                Bar.instance.GuideChapter(this.chapter1, ID);
            }
        }

        /// <summary>
        /// Same as a mouse-up but without the pointer-over-UI and hover checks, the click sound or
        /// the statistics.
        /// </summary>
        public void VROnMouseUp()
        {
            if (!MenuMgr.instance.IsSubUIExist() && StageMgr.GetInstance().ChapterIsActive(mID - 1))
            {
                entered = false;
                Bar.instance.GuideChapter(gameObject, mID);
            }
        }
    }
}
