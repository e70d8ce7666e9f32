/*
 * Drives one chapter of the world map: which stages show as reached, the marker lights on the
 * latest stage and the golden mine, stage clicks and entering a battle. OnEnable runs Init, which
 * reads the latest stage and golden mine ids from StageMgr, draws progress, and may store the name
 * of an unlock animation. OnRestart plays music and invokes that name after half a second. A click
 * sets enterStageID and opens the tip through ChapterUIRoot a moment later. enterStageID stays
 * set, blocking further clicks, until the tip closes or a stage request is sent. Stage ids are
 * global, ten per chapter, and the tip treats ids above 50 as golden mines.
 */
using UnityEngine;
using DevelopEngine;
using System.Collections.Generic;

namespace WorldMapUI
{
    public class Chapter : MonoBehaviour,IUIBase
    {
        /// <summary>
        /// Cleared in OnDestroy.
        /// </summary>
        public static Chapter instance;
		public GameObject mUICanvas;
		public int mID;
        public GameObject practiseStage;
        /// <summary>
        /// Both set in Init from StageMgr; a goldenStageID of zero means no golden mine is
        /// available.
        /// </summary>
        private int latestStageID;
        private int goldenStageID;
        /// <summary>
        /// The id of the last click; SwitchTip uses it to choose the regular or the golden tip.
        /// </summary>
        private int curClickID;
        /// <summary>
        /// Positions per stage, indexed 0 to 9 within the chapter.
        /// </summary>
        public GameObject[] stageLights;
        public GameObject goldenLightPos;
        /// <summary>
        /// Line i-1 joins stage i-1 to stage i. As stages are reached, the bright line is shown and
        /// the matching child of dimLineRoot is hidden.
        /// </summary>
        public GameObject[] connectLines;
        public Transform dimLineRoot;
        /// <summary>
        /// Covers over unreached stages, indexed like stageLights.
        /// </summary>
        public GameObject[] stones;
        /// <summary>
        /// Current markers on the latest stage and the golden mine; they are either instances of
        /// ludianEffect or elements of stageEffects.
        /// </summary>
        private GameObject ludian;
        private GameObject ludian_Golden;
        public GameObject ludianEffect;
        public GameObject clickEffect;
        public GameObject stoneBreakEffect;
        public GameObject mFog;
        /// <summary>
        /// True while the tip is open; ClickStage ignores clicks then.
        /// </summary>
        private bool stageTipActive;
        public ChapterUIRoot uiRoot;
        public GameObject[] stageEffects;
        private float unlockdelay = 0.5f;
        /// <summary>
        /// -1 means no stage is chosen; any other value blocks new selections.
        /// </summary>
        public int enterStageID=-1;
        public GameObject goldenTip;
        /// <summary>
        /// Enabled only when a golden mine id is set or this chapter's mine is already triggered.
        /// </summary>
        public BoxCollider JinKuang;
        public Transform mLock;
        [HideInInspector]
        public string unLockFuc = string.Empty;

        private List<Sprite> mSprite_Icon = new List<Sprite>();
        private string mPath_Icon = "Images/NewBarUI/Scene_Chapter/jiesuo_";

        void Awake()
        {
            instance = this;
            InitImage();
        }
        void OnEnable()
        {
            Init();
        }

        void OnDisable()
        {
            
        }
        void Start()
        {
     
        }
        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {
            PlayBgm();
            PlayBgmEffect();
            if (unLockFuc != string.Empty)
                Invoke(unLockFuc, unlockdelay);

            if (mFog != null)
            {
                mFog.SetActive(true);
            }
            //任务--新的任务激活提示
            if (TaskTipMgr.instance.haveCompleteTask == true)
            {
                TaskTipMgr.instance.ShowTaskTip();
            }
        }

        /// <summary>
        /// Loads up to four sprites from mPath_Icon with suffixes 0 to 3, skipping missing ones and
        /// duplicates.
        /// </summary>
        private void InitImage()
        {
            for (int i = 0; i < 4; i++)
            {
                string pathIcon = mPath_Icon + i;

                Sprite spriteIcon = Resources.Load<Sprite>(pathIcon);
                if (spriteIcon != null && !mSprite_Icon.Contains(spriteIcon))
                    mSprite_Icon.Add(spriteIcon);
            }
        }

        /// <summary>
        /// Picks map music by the current hero's proto id; unknown heroes get the same track as
        /// 300000.
        /// </summary>
        private void PlayBgm()
        {
            switch (HeroMgr.GetInstance().GetCurHero().mProtoID)
            {
                case 300000:
                    BgmCtrl.instance.PlayBgmAtOnce(EBgmIndex.MAP_LXL, 1f);
                    break;

                case 300001:
                    BgmCtrl.instance.PlayBgmAtOnce(EBgmIndex.MAP_SL, 1f);
                    break;

                case 300002:
                    BgmCtrl.instance.PlayBgmAtOnce(EBgmIndex.MAP_ST, 1f);
                    break;

                default:
                    BgmCtrl.instance.PlayBgmAtOnce(EBgmIndex.MAP_LXL, 1f);
                    break;
            }
        }

        /// <summary>
        /// Starts a looping ambient effect for chapters 1 and 2; other chapters play none.
        /// </summary>
        private void PlayBgmEffect()
        {
            switch (mID)
            {
                case 1:
                    BgmCtrl.instance.effectCtrl2.PlayEffect("shenmiao", true, 0.5f);
                    break;
                case 2:
                    BgmCtrl.instance.effectCtrl2.PlayEffect("xueyu", true, 0.5f);
                    break;
                case 3:
                    break;
            }
        }

        void CheckTips()
        {
            TaskMgr.GetInstance().DoTaskCompleteAndActiveTip();
        }
        void Update()
        {
        }

        void Init()
        {
            unLockFuc = string.Empty;
            latestStageID = StageMgr.GetInstance().mCurStageID;
            goldenStageID = StageMgr.GetInstance().mCurBoxID;
            if (latestStageID > 0 && null != practiseStage)
            {
                practiseStage.GetComponent<ClickStage>().mID = 1;
            }
            int unlockID = StageMgr.GetInstance().GetUnlockStageInChapter(mID);
            // An unlock such as 11 or 21 is the first stage of a chapter, so there is no earlier
            // line to draw and only the first-stage animation runs. Any other unlock above 1, e.g.
            // 14, draws progress up to 13 now and animates 14 later. The cached unlock is cleared
            // so it plays once.
            if (unlockID > 1 && unlockID % 10 == 1)
            {
                unLockFuc = "UnlockFirstStage";
                StageMgr.GetInstance().ClearCacheUnlockStage();
            }
            else if (unlockID > 1)
            {
                InitWithoutUnlockAction(latestStageID - 1);
                unLockFuc = "UnlockNewStage";
                StageMgr.GetInstance().ClearCacheUnlockStage();
            }
            else
            {
                InitWithoutUnlockAction(latestStageID);
            }
            //金矿碰撞盒关闭
            if (goldenStageID == 0 && !OnlineReward.goldenTrigger.ContainsKey(OnlineReward.goldenCount + mID))
            {
                JinKuang.enabled = false;
            }
            else
            {
                JinKuang.enabled = true;
            }
        }

        /// <summary>
        /// Shows stages of this chapter up to latestID as reached. An id of 0 counts as stage 1,
        /// and a chapter not yet reached returns early.
        /// </summary>
        private void InitWithoutUnlockAction(int latestID)
        {
            int curLatestStageID;
            if (latestID == 0)
            {
                curLatestStageID = 1;
            }
            else
            {
                curLatestStageID = latestID;
            }
            // 该章没有通关，则返回
            if (curLatestStageID < (mID - 1) * 10 + 1)
            {
                return;
            }
            // Progress past this chapter, e.g. latestID 25 in chapter 2, shows every stage here as
            // reached.
            if (mID * 10 < latestID)
            {
                curLatestStageID = 10;
            }
            curLatestStageID = (curLatestStageID - 1) % 10;
            for (int i = 0; i <= curLatestStageID; i++)
            {
                if (i < stones.Length)
                {
                    stones[i].SetActive(false);
                }
                // The first stage has no incoming line.
                if (i != 0)
                {
                    connectLines[i - 1].SetActive(true);
                    dimLineRoot.GetChild(i - 1).gameObject.SetActive(false);
                }
            }

            // 显示当前关卡的进度光
            if (goldenStageID == 0)
            {
                LightLatestStage(curLatestStageID);
            }
            else
            {
                LightLatestStage(curLatestStageID, goldenStageID);
            }
        }

        /// <summary>
        /// Marks stage index id (0-based in the chapter). ludianEffect takes precedence; with none,
        /// stageEffects[id] is reused if it exists. Otherwise only the golden marker is hidden,
        /// once its mine is triggered.
        /// </summary>
        public void LightLatestStage(int id)
        {
            // The previous marker is removed before a new one is placed; an instantiated marker is
            // destroyed and a reused stage effect is hidden.
            if (null != ludian)
            {
                if (ludianEffect != null)
                    Destroy(ludian);
                else
                    ludian.SetActive(false);
            }
            if (ludianEffect != null)
            {
                ludian = Instantiate(ludianEffect) as GameObject;
                ludian.transform.SetParent(transform);
                ludian.transform.position = stageLights[id].transform.position;
            }
            else if (stageEffects.Length > id)
            {
                ludian = stageEffects[id];
                ludian.SetActive(true);
            }
            else if (ludian_Golden != null && OnlineReward.goldenTrigger.ContainsKey(goldenStageID))
            {
                ludian_Golden.SetActive(false);
            }
        }

        /// <summary>
        /// Places both markers. The stage marker is destroyed first if allStageInfo reports Pass
        /// under stageID + (mID - 1) * 10, e.g. 13 for index 3 in chapter 2. Otherwise the golden
        /// marker is destroyed once its mine is triggered.
        /// </summary>
        public void LightLatestStage(int stageID, int goldenID)
        {
            if (ludian != null && StageMgr.GetInstance().allStageInfo[stageID + (mID - 1) * 10] == GlobalDefine.EStageState.Pass)
            {
                Destroy(ludian);
            }
            else if (ludian_Golden != null && OnlineReward.goldenTrigger.ContainsKey(goldenID))
            {
                Destroy(ludian_Golden);
            }


            if (ludianEffect != null)
            {
                if (ludian != null)
                    Destroy(ludian);
                ludian = Instantiate(ludianEffect) as GameObject;
                ludian.transform.SetParent(transform);
                ludian.transform.position = stageLights[stageID].transform.position;

                // A golden marker is added only for a non-zero mine that is not yet triggered.
                if (goldenID != 0 && !OnlineReward.goldenTrigger.ContainsKey(goldenID))
                {
                    if (ludian_Golden != null)
                        Destroy(ludian_Golden);
                    ludian_Golden = Instantiate(ludianEffect) as GameObject;
                    ludian_Golden.transform.SetParent(transform);
                    ludian_Golden.transform.position = goldenLightPos.transform.position;
                }
            }
            else if (stageEffects.Length > stageID)
            {
                ludian = stageEffects[stageID];
                ludian.SetActive(true);
                if (goldenID != 0 && !OnlineReward.goldenTrigger.ContainsKey(goldenID))
                {
                    // The golden marker uses the last element of stageEffects.
                    ludian_Golden = stageEffects[stageEffects.Length - 1];
                    ludian_Golden.SetActive(true);
                }
            }
        }
        public void ClickStage(int id)
        {
            if (stageTipActive)
            {
                return;
            }

            // Ids past the latest stage are ignored unless a golden mine exists.
            if (id > latestStageID && goldenStageID == 0)
            {
                return;
            }

            int playerHeroLevel = HeroMgr.GetInstance().GetCurHero().mLevel;
            // 解锁判断
            if (id < OnlineReward.goldenCount)
            {
                int unlockLevel = StaticDataMgr.mInstance.stageConfigDataMap[id].unlockLevel;
                if (playerHeroLevel < unlockLevel)
                {
                    ShowTip.mInstance.Show(StrMgr.Get(843) + "：[" + playerHeroLevel + "]" + StrMgr.Get(844) + ":[" + unlockLevel + "]", 1f);
                    return;
                }
            }

            int tempID = id;
            curClickID = id;
            // Id 0 counts as 1 for the light index. A golden id such as 53 lights stageLights[(53
            // - 1) % 10] = stageLights[2].
            if (tempID == 0)
            {
                tempID = 1;
            }

            //判定是否为解锁关卡
            if (id <= latestStageID && enterStageID == -1)
            {
                if (clickEffect != null)
                {
                    GameObject clickEff = Instantiate(clickEffect) as GameObject;
                    clickEff.transform.position = stageLights[(tempID-1) % 10].transform.position;
                    clickEff.transform.SetParent(transform);
                }
                enterStageID = id;
                // The tip opens 0.2 s later through Invoke by name.
                Invoke("ShowStageTip", 0.2f);
            }
            //判定是否为金库
            else if (id == goldenStageID && enterStageID == -1)
            {
                if (clickEffect != null)
                {
                    GameObject clickEff = Instantiate(clickEffect) as GameObject;
                    clickEff.transform.position = stageLights[(tempID-1) % 10].transform.position;
                    clickEff.transform.SetParent(transform);
                }
                enterStageID = id;
                Invoke("ShowStageTip", 0.2f);
            }
            if (StageMgr.GetInstance().mCurStageID == 0)
            {
            }

        }

        private void ShowStageTip()
        {
            SwitchTip(true);
        }
        /// <summary>
        /// Sends the stage request with the chosen difficulty, then clears enterStageID so another
        /// stage can be picked.
        /// </summary>
        public void SendEnterStageRequest(GlobalDefine.EDifficultyLevel funny)
        {
            ClientNetMsg.MsgToStageRequest msg = new ClientNetMsg.MsgToStageRequest();
            msg.mStageID = enterStageID;
			msg.mDifficultyLevel = funny;
            ServerDataHandler.instance.SendMsg(msg, true, true, true, 0);


            enterStageID = -1;
        }
        /// <summary>
        /// Works on index (latestStageID - 1) % 10, e.g. 11 gives 0. It hides that stone, plays the
        /// break effect, and lights the marker, using the golden overload when an untriggered mine
        /// exists.
        /// </summary>
        public void UnlockFirstStage()
        {
            if (stones.Length > 0)
            {
                stones[(latestStageID-1) % 10].SetActive(false);
            }
            if (stoneBreakEffect != null)
            {
                GameObject stoneBreakEff = Instantiate(stoneBreakEffect) as GameObject;
                stoneBreakEff.transform.position = stones[(latestStageID-1) % 10].transform.position;
                stoneBreakEff.transform.SetParent(transform);
            }
            if (goldenStageID != 0 && !OnlineReward.goldenTrigger.ContainsKey(goldenStageID))
            {
                LightLatestStage((latestStageID-1) % 10, goldenStageID);
            }
            else
            {
                LightLatestStage((latestStageID-1) % 10);
            }
            unLockFuc = string.Empty;
        }

        public void UnlockNewStage()
        {
            UnlockFirstStage();
            connectLines[(latestStageID-1) % 10-1].SetActive(true);
            dimLineRoot.GetChild((latestStageID - 1) % 10 - 1).gameObject.SetActive(false);
            unLockFuc = string.Empty;
        }

        public void ClickBack()
        {
            GSceneMgr.instance.GoToNextScene("Menu", UIID.BAR, UIID.EMPTY, true);
        }

        /// <summary>
        /// Closing clears the chosen stage so clicks work again.
        /// </summary>
        public void ClickCloseTip()
        {
            enterStageID=-1;
            SwitchTip(false);
        }
        public void ClickCloseGoldenTip()
        {
            enterStageID = -1;
            SwitchTip(false);
            goldenTip.SetActive(false);
        }
        /// <summary>
        /// When opening, ids up to 50 get the regular tip with latestStageID; ids above 50 get the
        /// golden tip only if goldenStageID is non-zero. Closing just hides.
        /// </summary>
        private void SwitchTip(bool mActive)
        {
            stageTipActive = mActive;
            uiRoot.SwitchTip(mActive);
            if (mActive && curClickID <= 50)
            {
                uiRoot.FreshStageTip(enterStageID, latestStageID);
            }
            else if (mActive && curClickID > 50 && goldenStageID != 0)
            {
                uiRoot.FreshStageTip(enterStageID);
            }
        }
        public void ClickSimpleAdventrue()
        {
            SendEnterStageRequest(GlobalDefine.EDifficultyLevel.One);
        }

        public void ClickCrazyAdventrue()
        {
            SendEnterStageRequest(GlobalDefine.EDifficultyLevel.Two);
        }



		public GameObject GetCanvasObj()
		{
			return mUICanvas;
		}
		
		public void OnQuit()
		{
		}
		
		/// <summary>
		/// Clears the static reference so nothing reaches a destroyed chapter.
		/// </summary>
		void OnDestroy()
		{
			instance = null;
		}
    }
}
