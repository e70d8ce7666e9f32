using UnityEngine;

namespace WorldMapUI
{
    /// <summary>
    /// Older world map: each building is the entrance of one chapter (DIYU is chapter 1); an
    /// active chapter loads its scene, a locked one shows the chapter-order tip.
    /// </summary>
    public class WorldMap : MonoBehaviour
    {
        public static WorldMap instance;
        [HideInInspector]
        public bool displayTipMode = false;
        [HideInInspector]
        public bool inBuilding = false;

        void Awake()
        {
            instance = this;
        }

        public void ClickBuilding(Buildings building)
        {
            if (!StageMgr.GetInstance().ChapterIsActive((int)building))
            {
                ShowTip.mInstance.Show(StrMgr.Get((int)GlobalDefine.ETipCode.OpenBeforeChapter), 1f);
                return;
            }
            BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1);
            inBuilding = true;
            GSceneMgr.instance.GoToNextScene("Chapter" + ((int)building + 1), UIID.EMPTY, UIID.EMPTY, true);
        }
    }
}
