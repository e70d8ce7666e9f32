/*
 * Mouse handlers on world map objects. ClickBuilding passes a release to WorldMap only if the
 * pointer is still over the object and no tip or building view is open; it parses the object's
 * upper-cased name as a Buildings value. ClickStage sends its mID to UIChapter, or in VR to
 * Chapter after a level check.
 */
using UnityEngine;
using DevelopEngine;
using System;
namespace WorldMapUI
{
    public class ClickBuilding : MonoBehaviour
    {
        private bool enterFlag = false;
        void Start()
        {

        }

        void Update()
        {

        }

        public void OnMouseDown()
        {

        }

        public void OnMouseEnter()
        {
            enterFlag = true;
        }

        public void OnMouseExit()
        {
            enterFlag = false;
        }

        public void OnMouseUp()
        {
            if (enterFlag)
            {
                if (WorldMap.instance.displayTipMode || WorldMap.instance.inBuilding)
                {
                    return;
                }
                // Enum.Parse throws if the upper-cased name matches no Buildings member.
                WorldMap.instance.ClickBuilding((Buildings)(Enum.Parse(typeof(Buildings), name.ToUpper())));

            }
        }
    }

    public class ClickStage : MonoBehaviour
    {
        public int mID;
        void Start()
        {

        }

        void Update()
        {
        }

        public void OnMouseUp()
        {
            // Clicks are ignored while the stage tip is open.
            if (DevelopEngine.MonoSingleton<UIChapter>.Instance.mStageTip.gameObject.activeSelf)
            {
                return;
            }
            BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1f);
            UIChapter.Instance.ClickStage(mID, GetComponent<UnityEngine.UI.Image>());
            if (StageMgr.GetInstance().mCurStageID == 0)
            {
            }
        }

        public void VROnMouseUp()
        {
            //VR解锁判断
            int playerHeroLevel = HeroMgr.GetInstance().GetCurHero().mLevel;
            int unlockLevel = StaticDataMgr.mInstance.stageConfigDataMap[mID].unlockLevel;
            if (playerHeroLevel >= unlockLevel)
            {
                Chapter.instance.ClickStage(mID);
            }
            else
            {
                ShowTip.mInstance.Show(StrMgr.Get(843) + "：[" + playerHeroLevel + "]" + StrMgr.Get(844) + ":[" + unlockLevel + "]", 1f); ;
            }
        }
    }
}
