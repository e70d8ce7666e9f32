/*
 * Runs a chapter map screen made of stage icons and one gold mine box. Init runs on every enable:
 * it loads the icon sprites, copies the current stage and box IDs from StageMgr, builds a
 * position-to-state dictionary, slices out this chapter's states and wires the chapter buttons.
 * OnRestart plays the music and calls FreshLockState, which labels and skins each icon from that
 * slice. In chapter 1 FreshLockState removes one entry from the slice, so it relies on Init having
 * rebuilt it. Clicks go through ClickStage to the normal or the golden tip, and Start fires
 * tutorial events for the first two stages.
 */
#define UI3DPICTURESETTING
#define AMBUSH

using Game;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;
using ClientNetMsg;
using DevelopEngine;

public class UIChapter : MonoSingleton<UIChapter>, IUIBase
{
    //当前正展现的章节
    public int mCurChapterID = 0;
    //当前解锁关卡ID
    private int mCurStageID = 0;
    //当前解锁宝箱(金矿)ID
    private int mCurGoldenID = 0;
    //锁的灰色图标
    public Transform mLock;
    //未解锁的关卡连线
    public Transform mLine_UnLock;
    //解锁的关卡连线
    public Transform mLine_Lock;
    //当前选中的关卡ID
    private int mCurClickID = 0;

    public StageTipItems mStageTip;
    public GoldenStageTipItems mGoldenStageTip;

    //正在打开的图标,用于改变状态
    private Image mCurChooseImage;
    //各个关卡状态信息
    private Dictionary<int, GlobalDefine.EStageState> mAllStageInfo = new Dictionary<int, GlobalDefine.EStageState>();
    //当前章节关卡信息
    private List<GlobalDefine.EStageState> mCurChapterStageInfo = new List<GlobalDefine.EStageState>();
    /// <summary>
    /// Filled from jiesuo_0 to jiesuo_7 and indexed by EStageImgIndex or by fixed slots, so a
    /// missing sprite shifts every later index.
    /// </summary>
    private List<Sprite> mSprite_Icon = new List<Sprite>();
    private string mPath_Icon = "Images/NewBarUI/Scene_Chapter/jiesuo_";

    public GameObject mTipGameObject;
    /// <summary>
    /// Turned on and off only by CheckGoldenEffect.
    /// </summary>
    public GameObject mGoldenEffect;

    /// <summary>
    /// Set in Init and read by ShowStageTip.
    /// </summary>
    public static UIChapter mInstance = null;
    [Tooltip("切换章节按钮 0-上一章 1-下一章")]
    public GameObject[] mButton_ChangeChapter;
    #region MonoBehaviour

    void OnEnable()
    {
        Init();
    }

    void OnDisable()
    {
    }

    public void OnTipGameObjectShow()
    {
        mTipGameObject.SetActive(true);
    }

    public void OnTipGameObjectHide()
    {
        mTipGameObject.SetActive(false);
    }

    void Start()
    {
        // The tutorial events below only apply to stages up to rank1.
        if (StageMgr.GetInstance().mCurStageID > (int)GlobalDefine.AmbushData.rank1)
        {
            return;
        }

        #region Trian_Guide
        //关卡0的时候点击切换场景会触发教学打开关卡,只执行一次
        if (StageMgr.GetInstance().mCurStageID == (int) GlobalDefine.AmbushData.rank0)
        {
            if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == (ushort)EGuideGroupID.Train ||
            PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == (ushort)EGuideGroupID.None)
            {
                EventMgr.FireEvent("Event_ChoseTrainChapter", "Event_ChoseTrainChapter");
            }
        }

        //关卡1未通关的时候点击切换场景会触发教学打开关卡第二个，只执行一次
        if (StageMgr.GetInstance().mCurStageID == (int) GlobalDefine.AmbushData.rank1 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == (ushort) EGuideGroupID.GameIndex1 && StageMgr.GetInstance().mSkipTutorialGroupID != (int) EGuideGroupID.GameIndex1 && !StageMgr.GetInstance().mLost)
        {
            EventMgr.FireEvent("Event_ChoseTrainChapter1", "Event_ChoseTrainChapter1");
        }

        //关卡1的时候点击切换场景会触发教学(如果是跳过的情况下)
        if (StageMgr.GetInstance().mCurStageID == (int)GlobalDefine.AmbushData.rank1 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == (ushort)EGuideGroupID.MainPage && StageMgr.GetInstance().mSkipTutorialGroupID == (int)EGuideGroupID.GameIndex1)
        {
            EventMgr.FireEvent("Event_ChapterBack", "Event_ChapterBack");
        }
        #endregion
    }

    void Awake()
    {
        CreateInstance();
        // Both tips start hidden, and ShowStageTip opens one of them per click.
        mStageTip.gameObject.SetActive(false);
        mGoldenStageTip.gameObject.SetActive(false);
    }

    #endregion

    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
        // Runs on each reopen. FreshLockState needs the lists that Init filled.
        PlayBgm();
        PlayBgmEffect();
        FreshLockState();
        if (TaskTipMgr.instance.haveCompleteTask)
        {
            TaskTipMgr.instance.ShowTaskTip();
        }
    }

    /// <summary>
    /// 根据不同英雄设置背景音乐
    /// </summary>
    private void PlayBgm()
    {
        // Each hero prototype ID picks a map track, and an unknown hero gets the same track as
        // 300000.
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
    /// 根据章节设置背景音效
    /// </summary>
    private void PlayBgmEffect()
    {
        // Chapter 3, and any chapter not listed, plays no ambient effect.
        switch (mCurChapterID)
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

    #region Init

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // The order matters: GetCurChapterStageInfo reads the dictionary built by GetAllStageInfo,
        // and both the slicing and the button setup read mCurChapterID.
        InitImage();
        InitChapterInfo();
        GetAllStageInfo();
        GetCurChapterStageInfo();
        InitChangeChapterBtn();
        // mInstance is assigned last, after all lists are ready.
        mInstance = this;
    }

    /// <summary>
    /// 初始化切换按钮
    /// </summary>
    private void InitChangeChapterBtn()
    {
        if (mButton_ChangeChapter.Length == 0)
        {
            return;
        }
        // With fewer than two entries, no button is wired.
        if (mButton_ChangeChapter.Length >= 2)
        {
            //section 1
            mButton_ChangeChapter[0].SetActive((mCurChapterID != 1));
            mButton_ChangeChapter[0].GetComponent<Button>().onClick.AddListener(delegate ()
            {
                GotoLastChapter();
            });


            //section 2+
            mButton_ChangeChapter[1].SetActive((mCurChapterID != StageMgr.GetInstance().GetChaptersIsActive().Length));
            mButton_ChangeChapter[1].GetComponent<Button>().onClick.AddListener(delegate ()
            {
                GotoNextChapter();
            });
        }
    }

    /// <summary>
    /// 初始化关卡背景图片
    /// </summary>
    private void InitImage()
    {
        for (int i = 0; i < 8; i++)
        {
            string path = mPath_Icon + i;
            Sprite sp = Resources.Load<Sprite>(path);
            if (sp != null && !mSprite_Icon.Contains(sp))
            {
                mSprite_Icon.Add(sp);
            }
        }
    }

    /// <summary>
    /// 初始章节信息
    /// </summary>
    private void InitChapterInfo()
    {
        StageMgr stageMgr = StageMgr.GetInstance();
        // FreshLockState compares icons against these copies, although its tutorial checks read
        // StageMgr directly.
        mCurStageID = stageMgr.mCurStageID;
        mCurGoldenID = stageMgr.mCurBoxID;
    }

    /// <summary>
    /// 获取所有关卡状态信息
    /// </summary>
    private void GetAllStageInfo()
    {
        // Keys are positions in allStageInfo, from 0 to Count-1.
        mAllStageInfo.Clear();
        List<GlobalDefine.EStageState> stageInfoList = StageMgr.GetInstance().allStageInfo;
        int index = 0;
        foreach (GlobalDefine.EStageState i in stageInfoList)
        {
            mAllStageInfo.Add(index++, i);
        }
    }

    /// <summary>
    /// 获取当前章节状态信息
    /// </summary>
    private void GetCurChapterStageInfo()
    {
        mCurChapterStageInfo.Clear();
        if (mAllStageInfo.Count == 0)
        {
            return;
        }
        // Both bounds come from string concatenation. Chapter 2 gives int.Parse("10") = 10 and
        // int.Parse("21") = 21, so indices 11 to 20 are taken.
        int sectionID_1 = int.Parse((mCurChapterID - 1) + "" + 0);
        int sectionID_2 = int.Parse(mCurChapterID + "" + 1);

        for (int i = 0; i < mAllStageInfo.Count; i++)
        {
            // Chapter 1 takes index 0 here and then 1 to 10 from the range, so its slice has
            // eleven entries, one more than other chapters.
            if (i == 0 && mCurChapterID == 1)
            {
                mCurChapterStageInfo.Add(mAllStageInfo[i]);
            }
            if (i > sectionID_1 && i < sectionID_2)
            {
                mCurChapterStageInfo.Add(mAllStageInfo[i]);
            }
        }
    }

    #endregion

    #region Show

    /// <summary>
    /// 刷新锁状态
    /// </summary>
    private void FreshLockState()
    {
        //第一章特殊处理
        if (mCurChapterID == 1)
        {
            // Chapter 1 trims its slice to ten. If stage 0 has passed, it drops index 0 and
            // relabels the first icon as stage 1 with ID 1; otherwise it drops index 1, so stage 0
            // keeps the first icon.
            if (mCurChapterStageInfo[0] == GlobalDefine.EStageState.Pass)
            {
                mCurChapterStageInfo.RemoveAt(0);
                GameObject go = mLock.GetChild(0).gameObject;
                go.GetComponent<WorldMapUI.ClickStage>().mID = 1;
                go.transform.GetChild(0).gameObject.SetActive(true);
                // The label child is turned on and set to "1" to match the new ID.
                go.transform.GetChild(0).GetComponent<Text>().text = "1";
            }
            else
            {
                mCurChapterStageInfo.RemoveAt(1);
            }
        }

        for (int j = 0; j < mCurChapterStageInfo.Count; j++)
        {
            // Icon j in mLock matches slice entry j. The last child of mLock is the box, which is
            // handled after the loop.
            Image img = mLock.GetChild(j).GetComponent<Image>();
            // The label is computed from chapter and position, e.g. chapter 2, j 3 gives "14"; the last
            // icon instead shows chapter*10, e.g. "20".
            int index = (mCurChapterID - 1) * 10 + (j + 1);

            // Chapter 1's first icon keeps the label set above, or none.
            if ((mCurChapterID == 1 && j != 0) || mCurChapterID != 1)
            {
                img.transform.GetChild(0).gameObject.SetActive(true);
                img.transform.GetChild(0).GetComponent<Text>().text = index.ToString();
                if (j == mCurChapterStageInfo.Count - 1)
                {
                    img.transform.GetChild(0).GetComponent<Text>().text = mCurChapterID + "" + 0;
                }
            }

            // Only the last digit of the icon's ClickStage ID is compared with EStagePos, to
            // choose the larger three or def artwork.
            int mystageID = img.GetComponent<WorldMapUI.ClickStage>().mID % 10;
            switch (mCurChapterStageInfo[j])
            {
                case GlobalDefine.EStageState.Lock:
                    // A locked icon cannot be clicked and shows no label.
                    img.GetComponent<BoxCollider2D>().enabled = false;
                    img.transform.GetChild(0).gameObject.SetActive(false);
                    if (mystageID == (int)GlobalDefine.EStagePos.three || mystageID == (int)GlobalDefine.EStagePos.def)
                    {
                        img.sprite = mSprite_Icon[(int)GlobalDefine.EStageImgIndex.Lock_Three];
                    }
                    else
                    {
                        img.sprite = mSprite_Icon[(int)GlobalDefine.EStageImgIndex.Lock_Normal];
                    }

                    break;
                // Unlocked and passed stages share this path. The tutorial checks below disable
                // the collider in certain guide states, so the icon cannot be clicked while they
                // hold.
                case GlobalDefine.EStageState.UnLock:
                case GlobalDefine.EStageState.Pass:
                    #region
                    //关卡0的时候引导可以打开关卡了
                    if (StageMgr.GetInstance().mCurStageID == (int)GlobalDefine.AmbushData.rank0)
                    {
                        if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == (ushort)EGuideGroupID.Train ||
                        PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == (ushort)EGuideGroupID.None)
                        {
                            if (StageMgr.GetInstance().mSkipTutorialGroupID == (int)EGuideGroupID.None)
                            {
                                // This applies only when no tutorial group was skipped.
                                img.GetComponent<BoxCollider2D>().enabled = false;
                            }
                        }
                    }

                    //关卡1跳过教学回到主界面的时候
                    if (StageMgr.GetInstance().mCurStageID == (int)GlobalDefine.AmbushData.rank1 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == (ushort)EGuideGroupID.MainPage && StageMgr.GetInstance().mSkipTutorialGroupID == (int)EGuideGroupID.GameIndex1)
                    {
                        img.GetComponent<BoxCollider2D>().enabled = false;
                    }

                    //关卡1未通关的时候奸商可以打开关卡第二个
                    if (StageMgr.GetInstance().mCurStageID == (int)GlobalDefine.AmbushData.rank1 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == (ushort)EGuideGroupID.GameIndex1 && !StageMgr.GetInstance().mLost)
                    {
                        img.GetComponent<BoxCollider2D>().enabled = false;
                    }

                    //教学完成(域外奇境)回到天机营的时候
                    if (StageMgr.GetInstance().mCurStageID == 2 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == (ushort)EGuideGroupID.GameIndex1 && StageMgr.GetInstance().mSkipTutorialGroupID == (int)EGuideGroupID.AddExplore)
                    {
                        img.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    #endregion
                    // This also shows the label of chapter 1's first icon, which the labelling
                    // step above skips.
                    img.transform.GetChild(0).gameObject.SetActive(true);
                    // There are four skins: the current stage (index equal to mCurStageID) or any
                    // other unlocked or passed stage, each in three/def or normal artwork. For
                    // example, index 14 equal to mCurStageID in a normal slot gets Unlock_Normal.
                    if (index == mCurStageID && (mystageID % 10 == (ushort)GlobalDefine.EStagePos.three || mystageID == (int)GlobalDefine.EStagePos.def))
                    {
                        img.sprite = mSprite_Icon[(int)GlobalDefine.EStageImgIndex.Unlock_Three];
                    }
                    else if (index != mCurStageID && (mystageID % 10 == (ushort)GlobalDefine.EStagePos.three || mystageID == (int)GlobalDefine.EStagePos.def))
                    {
                        img.sprite = mSprite_Icon[(int)GlobalDefine.EStageImgIndex.Pass_Three];
                    }
                    else if (index == mCurStageID && mystageID % 10 != (ushort)GlobalDefine.EStagePos.three && mystageID % 10 != (ushort)GlobalDefine.EStagePos.def)
                    {
                        img.sprite = mSprite_Icon[(int)GlobalDefine.EStageImgIndex.Unlock_Normal];
                    }
                    else
                    {
                        img.sprite = mSprite_Icon[(int)GlobalDefine.EStageImgIndex.Pass_Normal];
                    }

                    // Line j switches from the locked to the unlocked version, guarded in case
                    // there are more icons than lines.
                    if (j < mLine_Lock.childCount && j < mLine_UnLock.childCount)
                    {
                        mLine_Lock.GetChild(j).gameObject.SetActive(false);
                        mLine_UnLock.GetChild(j).gameObject.SetActive(true);
                    }


                    break;
                default:
                    break;
            }
            // Every icon is resized, locked or not.
            img.SetNativeSize();
        }

        //宝箱在图标列表的末尾
        int boxID = UIReward.goldenCount + mCurChapterID;
        Image img1 = mLock.GetChild(mLock.childCount - 1).GetComponent<Image>();
        img1.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        // The box lights up and accepts clicks when it has been triggered or its ID is within
        // mCurGoldenID. Its label is emptied in either case.
        if (UIReward.goldenTrigger.ContainsKey(boxID) || boxID <= mCurGoldenID)
        {
            img1.GetComponent<BoxCollider2D>().enabled = true;
            img1.transform.GetChild(0).gameObject.SetActive(true);
            img1.sprite = mSprite_Icon[(int)GlobalDefine.EStageImgIndex.BoxLight];
        }
        else
        {
            img1.GetComponent<BoxCollider2D>().enabled = false;
            img1.transform.GetChild(0).gameObject.SetActive(false);
            img1.sprite = mSprite_Icon[(int)GlobalDefine.EStageImgIndex.BoxGray];
        }
        img1.SetNativeSize();

        // The box effect is refreshed at the end of every lock refresh.
        CheckGoldenEffect();
    }

    /// <summary>
    /// 检查宝箱状态
    /// </summary>
    private void CheckGoldenEffect()
    {
        int boxID = UIReward.goldenCount + mCurChapterID;
        // The Count check keeps the lookup in range, and the effect shows only while that entry is
        // UnLock.
        if (StageMgr.GetInstance().allStageInfo.Count > boxID && StageMgr.GetInstance().allStageInfo[boxID] == GlobalDefine.EStageState.UnLock)
        {
            mGoldenEffect.SetActive(true);
        }
        else
        {
            mGoldenEffect.SetActive(false);
        }
    }

    /// <summary>
    /// 点击关卡
    /// </summary>
    public void ClickStage(int id, Image img)
    {
        // Only IDs below OnlineReward.goldenCount are checked against the stage's unlockLevel. A
        // hero level that is too low shows a 1-second tip listing both levels and ignores the
        // click.
        int heroLevel = HeroMgr.GetInstance().GetCurHero().mLevel;
        //通过限制等级
        if (id < OnlineReward.goldenCount)
        {
            int unlockLevel = StaticDataMgr.mInstance.stageConfigDataMap[id].unlockLevel;
            if (heroLevel < unlockLevel)
            {
                ShowTip.mInstance.Show(StrMgr.Get((int)GlobalDefine.ETipCode.CurHeroLevel) + "：" + heroLevel + "，" + StrMgr.Get((int)GlobalDefine.ETipCode.UnlockLevel) + ": " + unlockLevel + "" , 1f);
                return;
            }
        }
        //没点击关卡
        if (mCurChooseImage == null)
        {
            // The first chosen image is kept until CloseStageChoosenEffect clears it, so later
            // clicks do not replace it.
            mCurChooseImage = img;
        }

        // mCurClickID always takes the latest click, even when the stored image stays the same.
        mCurClickID = id;
        ShowStageTip();
    }

    public void OpenStageChoosenEffect()
    {
        if (mCurChooseImage == null)
            return;
        //关卡被选择态
        mCurChooseImage.sprite = mSprite_Icon[3];
        mCurChooseImage.SetNativeSize();
    }

    public void CloseStageChoosenEffect()
    {
        if (mCurChooseImage == null)
            return;
        // Restores slot 2 and clears the choice, so the next ClickStage can store a new image.
        mCurChooseImage.sprite = mSprite_Icon[2];
        mCurChooseImage.SetNativeSize();
        mCurChooseImage = null;
    }

    /// <summary>
    /// 显示关卡气泡
    /// </summary>
    private void ShowStageTip()
    {
        // IDs up to 50 open the normal tip, with mCurStageID as the unlock ID. Higher IDs open the
        // golden tip only when mAllStageInfo holds a state other than Lock for them.
        if (mCurClickID <= 50)
        {
            mStageTip.RenderSelf(mCurClickID, mCurStageID);
        }
        else if (mCurClickID > 50 && mInstance.mAllStageInfo[mCurClickID] != GlobalDefine.EStageState.Lock)
        {
            mGoldenStageTip.RenderSelf(mCurClickID);
        }
    }
    #endregion

    #region Event

    #region EventTrigger

    public void ClickBack()
    {
        // Leaves for the Menu scene with the BAR UI.
        GSceneMgr.instance.GoToNextScene("Menu", UIID.BAR, UIID.NOTEMPTY, true);
    }

    public void GotoNextChapter()
    {
        // Nothing happens on the last chapter.
        if (mCurChapterID == StageMgr.GetInstance().GetChaptersIsActive().Length)
        {
            return;
        }
        int nextChapter = mCurChapterID + 1;
        // The active check takes the chapter number minus ChapterAdd, while the scene name uses
        // the plain number, such as "Chapter3".
        if (StageMgr.GetInstance().ChapterIsActive(nextChapter - (int)GlobalDefine.EChapterSpecialID.ChapterAdd))
        {
            GSceneMgr.instance.GoToNextScene("Chapter" + nextChapter, UIID.EMPTY, UIID.EMPTY, true);
        }
        else
        {
            ShowTip.mInstance.Show(StrMgr.Get((int)GlobalDefine.ETipCode.OpenBeforeChapter), 1f);
        }

    }

    public void GotoLastChapter()
    {
        if (mCurChapterID == (int)GlobalDefine.ECHapterID.Tutorial)
        {
            return;
        }
        int lastChapter = mCurChapterID - 1;
        // Unlike GotoNextChapter, an inactive chapter shows no tip.
        if (StageMgr.GetInstance().ChapterIsActive(lastChapter - (int)GlobalDefine.EChapterSpecialID.ChapterAdd))
        {
            GSceneMgr.instance.GoToNextScene("Chapter" + lastChapter, UIID.EMPTY, UIID.EMPTY, true);
        }
    }

    #endregion

    #endregion


    public GameObject GetCanvasObj()
    {
        // No canvas object is returned.
        return null;
    }

    public void OnQuit()
    {
        
    }
}
