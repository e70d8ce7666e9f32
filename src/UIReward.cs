/*
 * Drives a three-tab reward screen: gold mines, online-time rewards and gift-code redemption.
 * Awake loads sprites, builds the online rows and shows the online minutes; OnRestart builds the
 * mine rows once, wires their collect buttons and selects the gold tab. Each frame, Update
 * recomputes mine output from server time and counts the shown minutes up, unlocking online
 * rewards as thresholds pass. Collecting, claiming and redeeming all send requests through
 * ServerDataHandler, and ResponseReciveMsg and GetGiftSucess refresh the view afterwards. Mine
 * state is read from static dictionaries keyed by goldenCount plus the 1-based mine index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UIReward : MonoBehaviour, IUIBase
{
    private static UIReward mInstance;
    /// <summary>
    /// Returns the instance whose Awake ran last, or null before any has run.
    /// </summary>
    public static UIReward Instance
    {
        get
        {
            if (mInstance!=null)
            {
                return mInstance;
            }
            return null;
        }
    }
    public Transform[] mContent; //0:金矿 1:在线奖励 2:礼包码
    public GameObject mPrefab_Golden;
    public GameObject mPrefab_Online;
    public Image[] mTabButtons; //0:金矿 1:在线奖励 2:兑换礼包码
    public Image[] mTabText; //0:金矿 1：在线奖励 2：兑换礼包

    /// <summary>
    /// Number of online-reward thresholds reached; being static, it outlives the instance, and
    /// CheckOnlineTime stops advancing it at 4.
    /// </summary>
    private static int index_OnlineReward = 0;
    /// <summary>
    /// Only its Count is read here, as the number of online rows CheckRecive updates; row data
    /// comes from OnlineRewardMgr.
    /// </summary>
    public static Dictionary<int, ClientNetMsg.DataDef.CDOnlineBonus> dic_OnlineReward = new Dictionary<int, ClientNetMsg.DataDef.CDOnlineBonus>();
    /// <summary>
    /// Mine i (1-based) is collectable when key goldenCount + i is present; the bool values are not
    /// read here.
    /// </summary>
    public static Dictionary<int, bool> goldenTrigger = new Dictionary<int, bool>();
    /// <summary>
    /// Key offset for the mine dictionaries: with 50, mine 1 maps to key 51 and mine 3 to key 53.
    /// </summary>
    public static int goldenCount = 50;
    public static Dictionary<int, long> goldMineStartTimeDic = new Dictionary<int, long>();
    /// <summary>
    /// Start times per offset key; UpdateGoldenCount measures accrued hours against
    /// ServerDataHandler.instance.MRemoteTime.
    /// </summary>
    public static Dictionary<int, DateTime> goldMineStartDateTimeDic = new Dictionary<int, DateTime>();

    string mPath_TabBG = "Images/NewBarUI/Scene_Reward/jiangliyeqian_";
    /// <summary>
    /// Tab text, mine background and button sprites load from the En folder for every language
    /// except ZHCN.
    /// </summary>
    string mPath_TabText = StrMgr.language == ELanguage.ZHCN ? "Images/NewBarUI/Scene_Reward/wenzi_" : "Images/NewBarUI/Scene_Reward/En/wenzi_";
    string mPath_GoldenBG = StrMgr.language == ELanguage.ZHCN ? "Images/NewBarUI/Scene_Reward/jinkuang_" : "Images/NewBarUI/Scene_Reward/En/jinkuang_";
    string mPath_Icon = "Images/NewBarUI/Scene_Shop/icon_";
    List<Sprite> mSprite_TabBG = new List<Sprite>();
    List<Sprite> mSprite_TabText = new List<Sprite>();
    List<Sprite> mSprite_GoldenBG = new List<Sprite>();
    List<Sprite> mSprite_Icon = new List<Sprite>();
    /// <summary>
    /// Index 0 colors type-11 output texts; index 1 colors types 8 and 12.
    /// </summary>
    List<Color> mColor = new List<Color> { new Color(255f, 248f, 0f, 255), new Color(0f, 233f, 255, 255) };

    private int index_Submit;
    /// <summary>
    /// Starts at -1 until Awake copies the server's online minutes; CheckOnlineTime counts it up
    /// to ServerDataHandler.onlineMinutes.
    /// </summary>
    private int minutes = -1;

    public DateTime loginTime;

    public Text mOnlineTime;

    void Awake()
    {
        // InitImage must run before InitOnlineReward, whose CheckRecive reads mSprite_Button.
        mInstance = this;

        InitImage();
        InitOnlineReward();

        minutes = ServerDataHandler.onlineMinutes;
        // Zero or negative server minutes are shown as 0, while minutes keeps the raw value that
        // CheckOnlineTime counts up from.
        if (minutes <= 0)
        {
            mOnlineTime.text = StrMgr.Get(939) + " <color=#30EF92FF>" + 0 + "</color> " + StrMgr.Get(942);
        }
        else
        {
            mOnlineTime.text = StrMgr.Get(939) + " <color=#30EF92FF>" + minutes + "</color> " + StrMgr.Get(942);
        }

        mGiftTitle.text = StrMgr.Get(1366);

    }

    /// <summary>
    /// CheckOnlineTime advances minutes by at most one per frame, so the shown count reaches
    /// ServerDataHandler.onlineMinutes over several frames.
    /// </summary>
    void Update()
    {
        UpdateGoldenCount();
        CheckOnlineTime();
    }

    #region FurryFrameWork

    public GameObject GetCanvasObj()
    {
        return null;
    }


    public void OnQuit()
    {

    }

    /// <summary>
    /// All three arguments are ignored; every restart reruns Init.
    /// </summary>
    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
        Init();
    }

    #endregion

    #region //初始化

    /// <summary>
    /// Each set loads sprites by appending 0 to n-1 to its path prefix; missing or repeated sprites
    /// are skipped, so a list can end up shorter than its loop count with later entries shifted
    /// down. Example: if tab text 2 fails to load, index 2 of mSprite_TabText holds the sprite from
    /// path 3.
    /// </summary>
    void InitImage()
    {
        for (int i = 0; i < 2; i++)
        {
            string path = mPath_TabBG + i;
            Sprite s = Resources.Load<Sprite>(path);

            if (s != null && !mSprite_TabBG.Contains(s))
            {
                mSprite_TabBG.Add(s);
            }
        }

        for (int i = 0; i < 6; i++)
        {
            string path = mPath_TabText + i;
            Sprite s = Resources.Load<Sprite>(path);

            if (s != null && !mSprite_TabText.Contains(s))
            {
                mSprite_TabText.Add(s);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            string path = mPath_GoldenBG + i;
            Sprite s = Resources.Load<Sprite>(path);

            if (s != null && !mSprite_GoldenBG.Contains(s))
            {
                mSprite_GoldenBG.Add(s);
            }
        }

        for (int i = 0; i < 3; i++)
        {
            string path = mPath_Icon + i;
            Sprite s = Resources.Load<Sprite>(path);

            if (s != null && !mSprite_Icon.Contains(s))
            {
                mSprite_Icon.Add(s);
            }
        }

        for (int i = 0; i < 3; i++)
        {
            string path = mPath_Button + i;
            Sprite s = Resources.Load<Sprite>(path);

            if (s != null && !mSprite_Button.Contains(s))
            {
                mSprite_Button.Add(s);
            }
        }

    }
    /// <summary>
    /// Runs on each OnRestart; mine rows are built only the first time, and collect listeners are
    /// set anew on every call.
    /// </summary>
    void Init()
    {

        // Any leftover gift code is cleared before the view returns to the gold tab.
        mGiftCode.text = string.Empty;
        InitGoldenReward();
        SwitchRewardState(RewardState.Golden);
    }

    void InitGoldenReward()
    {
        CreateGolden();
        // Must follow CreateGolden, since it walks the rows that call creates.
        UpdateCollectButton();
    }
    #endregion

    #region//界面切换

    /// <summary>
    /// 状态切换
    /// </summary>
    void SwitchRewardState(RewardState state)
    {
        // One ScrollRect, two levels above the gold container, serves every tab; only its content
        // is swapped.
        ScrollRect scrollRect = mContent[0].parent.parent.GetComponent<ScrollRect>();

        switch (state)
        {
            #region//显示金矿
            case RewardState.Golden:
                scrollRect.content = mContent[0].GetComponent<RectTransform>();
                mContent[0].gameObject.SetActive(true);
                mContent[1].gameObject.SetActive(false);
                mContent[2].gameObject.SetActive(false);

                // In mSprite_TabBG, index 1 is the selected background and 0 the unselected one;
                // mSprite_TabText holds an unselected/selected pair per tab at 0-1, 2-3 and 4-5.
                mTabButtons[0].sprite = mSprite_TabBG[1];
                mTabText[0].sprite = mSprite_TabText[1];

                mTabButtons[1].sprite = mSprite_TabBG[0];
                mTabText[1].sprite = mSprite_TabText[2];

                mTabButtons[2].sprite = mSprite_TabBG[0];
                mTabText[2].sprite = mSprite_TabText[4];

                // The selected tab's image stops catching raycasts, so clicking it again does
                // nothing.
                mTabButtons[0].raycastTarget = false;
                mTabButtons[1].raycastTarget = true;
                mTabButtons[2].raycastTarget = true;

                mOnlineTime.gameObject.SetActive(false);

                // Later siblings draw over earlier ones, so index 2 puts the selected tab in front
                // and the next tab behind it.
                mTabButtons[0].transform.SetSiblingIndex(2);
                mTabButtons[1].transform.SetSiblingIndex(1);

                break;
            #endregion

            #region//显示在线挂机
            case RewardState.Online:
                scrollRect.content = mContent[1].GetComponent<RectTransform>();
                mContent[0].gameObject.SetActive(false);
                mContent[1].gameObject.SetActive(true);
                mContent[2].gameObject.SetActive(false);

                mTabButtons[0].sprite = mSprite_TabBG[0];
                mTabText[0].sprite = mSprite_TabText[0];

                mTabButtons[1].sprite = mSprite_TabBG[1];
                mTabText[1].sprite = mSprite_TabText[3];

                mTabButtons[2].sprite = mSprite_TabBG[0];
                mTabText[2].sprite = mSprite_TabText[4];

                mTabButtons[0].raycastTarget = true;
                mTabButtons[1].raycastTarget = false;
                mTabButtons[2].raycastTarget = true;

                mOnlineTime.gameObject.SetActive(true);

                mTabButtons[1].transform.SetSiblingIndex(2);
                mTabButtons[0].transform.SetSiblingIndex(1);

                break;
            #endregion

            #region//
            case RewardState.GiftCode:
                scrollRect.content = mContent[1].GetComponent<RectTransform>();
                mContent[0].gameObject.SetActive(false);
                mContent[1].gameObject.SetActive(false);
                mContent[2].gameObject.SetActive(true);

                mTabButtons[0].sprite = mSprite_TabBG[0];
                mTabText[0].sprite = mSprite_TabText[0];

                mTabButtons[1].sprite = mSprite_TabBG[0];
                mTabText[1].sprite = mSprite_TabText[2];

                mTabButtons[2].sprite = mSprite_TabBG[1];
                mTabText[2].sprite = mSprite_TabText[5];

                mTabButtons[0].raycastTarget = true;
                mTabButtons[1].raycastTarget = true;
                mTabButtons[2].raycastTarget = false;

                mOnlineTime.gameObject.SetActive(false);

                mTabButtons[2].transform.SetSiblingIndex(2);
                mTabButtons[0].transform.SetSiblingIndex(1);
                break;
            #endregion
        }

        // Each image is resized to the sprite just assigned, as selected and unselected sprites
        // may differ in size.
        foreach (var item in mTabButtons)
        {
            item.SetNativeSize();
        }

        foreach (var item in mTabText)
        {
            item.SetNativeSize();
        }

    }

    public void ClickGoldenButton()
    {
        SwitchRewardState(RewardState.Golden);
    }

    public void ClickOnlineButton()
    {
        SwitchRewardState(RewardState.Online);
    }

    public void ClickGiftButton()
    {
        SwitchRewardState(RewardState.GiftCode);
    }
    #endregion

    void CreateGolden()
    {
        // Rows are built only while the gold container is empty, so repeated Init calls do not
        // duplicate them.
        if (mContent[0].childCount != 0)
        {
            return;
        }

        Dictionary<int, GoldMineData> goldmine = StaticDataMgr.mInstance.goldMineDataMap;
        SetContentSize(mContent[0].GetComponent<RectTransform>(), goldmine.Count);

        // The map is read at keys 1 to Count, so it needs contiguous 1-based keys; row i takes
        // background i-1.
        for (int i = 1; i <= goldmine.Count; i++)
        {
            GoldenItems item = Instantiate(mPrefab_Golden).GetComponent<GoldenItems>();
            item.transform.SetParent(mContent[0]);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = new Vector3(1, 1, 1);

            item.bg.sprite = mSprite_GoldenBG[i - 1];

            //生产项目
            if (goldmine[i].mTypeID_1 != 0)
            {
                item.speed1.SetActive(true);
                item.outPut1.SetActive(true);

                switch (goldmine[i].mTypeID_1)
                {
                    case 11:
                        item.speedIcon1.sprite = mSprite_Icon[0];
                        item.speedNum1.color = mColor[0];
                        item.outPutNum1.color = mColor[0];
                        break;

                    case 12:
                        item.speedIcon1.sprite = mSprite_Icon[1];
                        item.speedNum1.color = mColor[1];
                        item.outPutNum1.color = mColor[1];
                        break;
                }
                // The speed text is the value from AntiSystem.GetCurAntiNum followed by localized
                // string 846.
                item.speedNum1.text = AntiSystem.GetCurAntiNum(goldmine[i].mSpeed_1) + " / " + StrMgr.Get(846);
            }
            else
            {
                item.speed1.SetActive(false);
                item.outPut1.SetActive(false);
            }

            //生成项目
            if (goldmine[i].mTypeID_2 != 0)
            {
                item.speed2.SetActive(true);
                item.outPut2.SetActive(true);

                // The second slot also accepts type 8 (icon 2, color 1) and sets its output icon
                // as well as its speed icon.
                switch (goldmine[i].mTypeID_2)
                {
                    case 8:
                        item.speedIcon2.sprite = mSprite_Icon[2];
                        item.speedNum2.color = mColor[1];
                        item.outPutIcon2.sprite = mSprite_Icon[2];
                        item.outPutNum2.color = mColor[1];
                        break;

                    case 11:
                        item.speedIcon2.sprite = mSprite_Icon[0];
                        item.speedNum2.color = mColor[0];
                        item.outPutIcon2.sprite = mSprite_Icon[0];
                        item.outPutNum2.color = mColor[0];
                        break;

                    case 12:
                        item.speedIcon2.sprite = mSprite_Icon[1];
                        item.speedNum2.color = mColor[1];
                        item.outPutIcon2.sprite = mSprite_Icon[1];
                        item.outPutNum2.color = mColor[1];
                        break;
                }
                item.speedNum2.text = AntiSystem.GetCurAntiNum(goldmine[i].mSpeed_2) + " / " + StrMgr.Get(846);
            }
            else
            {
                item.speed2.SetActive(false);
                item.outPut2.SetActive(false);
            }
        }
    }

    void SetContentSize(RectTransform content, int num)
    {
        // Width is 162 per row less 6; for example, 5 mines give 804.
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(162 * num - 6, 0);
    }

    #region//在线奖励领取
    /// <summary>
    /// Creates one row per OnlineRewardMgr entry, reading keys 1 to Count in order, so child i
    /// shows key i+1; CheckRecive then sets each button's state.
    /// </summary>
    void InitOnlineReward()
    {
        Dictionary<int, ClientNetMsg.DataDef.CDOnlineBonus> item = OnlineRewardMgr.GetInstance().GetDic();
        for (int i = 1; i <= item.Count; i++)
        {
            GameObject g = Instantiate(mPrefab_Online);
            g.transform.SetParent(mContent[1]);
            g.transform.localPosition = Vector3.zero;
            g.transform.localScale = new Vector3(1, 1, 1);
            OnlineItems rewardItem = g.GetComponent<OnlineItems>();
            rewardItem.RenderSelf(item[i]);
        }

        CheckRecive();
    }
    #endregion

    #region//金矿领取

    void UpdateCollectButton()
    {
        if (mContent[0].childCount != 0)
        {

            // Child i-1 unlocks when goldenTrigger has key goldenCount + i; for example, key 52
            // unlocks the second row.
            for (int i = 1; i <= mContent[0].childCount; i++)
            {
                if (goldenTrigger.ContainsKey(goldenCount + i))
                {
                    // The for-loop variable is one shared variable, so copying it gives each
                    // handler its own row number instead of the final loop value.
                    int table = i;
                    mContent[0].GetChild(i - 1).GetComponent<GoldenItems>().locking.SetActive(false);
                    mContent[0].GetChild(i - 1).GetComponent<GoldenItems>().get.gameObject.SetActive(true);
                    mContent[0].GetChild(i - 1).GetComponent<GoldenItems>().cantGet.gameObject.SetActive(false);
                    // Clearing before adding keeps a single collect handler per button across
                    // repeated Init calls.
                    mContent[0].GetChild(i - 1).GetComponent<GoldenItems>().get.GetComponent<Button>().onClick.RemoveAllListeners();
                    mContent[0].GetChild(i - 1).GetComponent<GoldenItems>().get.GetComponent<Button>().onClick.AddListener(() => { ClickCollect(table); });
                }
                else
                {
                    mContent[0].GetChild(i - 1).GetComponent<GoldenItems>().locking.SetActive(true);
                    mContent[0].GetChild(i - 1).GetComponent<GoldenItems>().get.gameObject.SetActive(false);
                    mContent[0].GetChild(i - 1).GetComponent<GoldenItems>().cantGet.gameObject.SetActive(true);
                }
            }
        }
    }

    public void ClickCollect(int c)
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
        ClientNetMsg.MsgCollectGoldMineRequest request = new ClientNetMsg.MsgCollectGoldMineRequest();
        // The 1-based row index is sent as the mine ID, not the goldenCount-offset key.
        request.mGoldMineID = c;
        ServerDataHandler.instance.SendMsg(request, true, true, true);
    }

    void UpdateGoldenCount()
    {
        // Recounted from zero every frame: mines that are full or have at least one whole hour
        // accrued.
        mCanGetGoldenReward = 0;
        if (mContent[0].childCount != 0)
        {
            for (int i = 1; i <= mContent[0].childCount; i++)
            {
                GoldMineData g = StaticDataMgr.mInstance.goldMineDataMap[i];
                GoldenItems item = mContent[0].GetChild(i-1).GetComponent<GoldenItems>();

                if (goldMineStartDateTimeDic.ContainsKey(goldenCount + i))
                {
                    // Accrued time is the server clock minus the mine's start time, in fractional
                    // hours.
                    double tt = (ServerDataHandler.instance.MRemoteTime - goldMineStartDateTimeDic[goldenCount + i]).TotalHours;
                    // Once accrued hours reach mMaxTime, output stays at mMaxTime times speed and
                    // the full marker shows.
                    if (tt >= g.mMaxTime)
                    {
                        item.isFull.SetActive(true);
                        item.outPutNum1.text = (g.mMaxTime * AntiSystem.GetCurAntiNum(g.mSpeed_1)).ToString();
                        // Rows whose mName_2 is empty leave the second output text unchanged.
                        if (g.mName_2 != string.Empty)
                        {
                            item.outPutNum2.text = (g.mMaxTime * AntiSystem.GetCurAntiNum(g.mSpeed_2)).ToString();
                        }
                        mCanGetGoldenReward++;
                    }
                    else
                    {
                        item.isFull.gameObject.SetActive(false);
                        // Between one hour and the cap, slot 1 shows whole hours times speed; for
                        // example, 2.5 hours at speed 10 shows 20. Under one hour it shows 0 and
                        // the mine is not counted.
                        if (tt >= 1f && tt < g.mMaxTime)
                        {
                            item.outPutNum1.text = ((int)tt * AntiSystem.GetCurAntiNum(g.mSpeed_1)).ToString();
                            if (g.mName_2 != string.Empty)
                            {
                                item.outPutNum2.text = ((int)(tt * AntiSystem.GetCurAntiNum(g.mSpeed_2))).ToString();
                            }
                            mCanGetGoldenReward++;
                        }
                        else
                        {
                            item.outPutNum1.text = "0";
                            if (g.mName_2 != string.Empty)
                            {
                                item.outPutNum2.text = "0";
                            }
                        }
                    }
                }
                else
                {
                    item.isFull.SetActive(false);
                    item.outPutNum1.text = "0";
                    if (g.mName_2 != string.Empty)
                    {
                        item.outPutNum2.text = "0";
                    }
                }
            }
        }
    }
    #endregion

    #region
    public void ClickBack()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
    }
    #endregion

    #region//在线奖励计时与领取
    void CheckOnlineTime()
    {
        // At 4 no further thresholds are checked, so keys 1 to 4 of OnlineRewardMgr's dictionary
        // are the most ever read here.
        if (index_OnlineReward == 4)
        {
            return;
        }

        // Nothing runs, not even the minute count-up, until OnlineRewardMgr has entries.
        if (OnlineRewardMgr.GetInstance().GetDic().Count == 0)
        {
            return;
        }

        // At most one threshold passes per frame; for example, with index 1 and minutes at or
        // above key 2's mOnlineTime, index becomes 2 and the buttons refresh.
        if (minutes >= OnlineRewardMgr.GetInstance().GetDic()[index_OnlineReward + 1].mOnlineTime)
        {
            index_OnlineReward++;
            CheckRecive();
        }

        // The shown minutes climb one per frame until they match the server value.
        if (minutes < ServerDataHandler.onlineMinutes)
        {
            minutes++;
            mOnlineTime.text = StrMgr.Get(939) + " <color=#30EF92FF>" + minutes + "</color> " + StrMgr.Get(942);
        }
    }

    /// <summary>
    /// Locked rows get sprite 0, claimed rows sprite 1 with mIsGet shown, and reached unclaimed
    /// rows sprite 2 with the button enabled and counted in mCanGetOnlineReward.
    /// </summary>
    void CheckRecive()
    {
        Transform tt = mContent[1];
        mCanGetOnlineReward = 0;

        // Before any row exists it returns with the count already reset to zero.
        if (tt == null || tt.childCount == 0)
        {
            return;
        }

        // GetChild throws on an out-of-range index, so dic_OnlineReward.Count must not exceed the
        // number of rows.
        for (int i = 0; i < dic_OnlineReward.Count; i++)
        {

            OnlineItems item = tt.GetChild(i).GetComponent<OnlineItems>();

            // With index_OnlineReward at 2, rows 0 and 1 are reached and rows 2 onward stay
            // locked.
            if (index_OnlineReward < i+1)
            {

                Image img = item.mButton.GetComponent<Image>();
                img.sprite = mSprite_Button[0];
                img.SetNativeSize();
                // Disabled buttons sit at y -130 and the claimable one at y -2.
                img.transform.localPosition = new Vector3(0, -130f, 0);
                item.mButton.enabled = false;
                item.mIsGet.SetActive(false);
            }
            else
            {
                if (!OnlineRewardMgr.GetInstance().GetDic()[i + 1].mIsGet)
                {
                    Image img = item.mButton.GetComponent<Image>();
                    img.sprite = mSprite_Button[2];
                    img.SetNativeSize();
                    img.transform.localPosition = new Vector3(0, -2f, 0);
                    item.mButton.enabled = true;
                    item.mIsGet.SetActive(false);
                    mCanGetOnlineReward++;
                }
                else
                {
                    Image img = item.mButton.GetComponent<Image>();
                    img.sprite = mSprite_Button[1];
                    img.SetNativeSize();
                    img.transform.localPosition = new Vector3(0, -130f, 0);
                    item.mButton.enabled = false;
                    item.mIsGet.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Claim state is read from mIsGet in OnlineRewardMgr, so a claim shows once that flag is set.
    /// </summary>
    public void ResponseReciveMsg()
    {
        CheckRecive();
    }
    #endregion

    #region//兑换码兑换
    /// <summary>
    /// Filled by InitImage; CheckRecive uses index 0 for locked rows, 1 for claimed rows and 2 for
    /// claimable rows.
    /// </summary>
    List<Sprite> mSprite_Button = new List<Sprite>();
    string mPath_Button = StrMgr.language == ELanguage.ZHCN ? "Images/NewBarUI/Scene_Reward/anniu_" : "Images/NewBarUI/Scene_Reward/En/anniu_";

    public Text mGiftTitle;
    public InputField mGiftCode;
    /// <summary>
    /// Both counts are recomputed by CheckRecive and UpdateGoldenCount; UpdateGoldenCount runs
    /// every frame.
    /// </summary>
    public int mCanGetOnlineReward = 0;
    public int mCanGetGoldenReward = 0;
    public void ClickPaste()
    {
        mGiftCode.text = GUIUtility.systemCopyBuffer;
    }

    public void ClickGetGift()
    {
         // The field keeps its text after sending; only GetGiftSucess or Init clears it.
         string tmpCode = mGiftCode.text;
         ClientNetMsg.MsgChannelGiftCodeRequest request = new ClientNetMsg.MsgChannelGiftCodeRequest();
         request.mCode = tmpCode;
         ServerDataHandler.instance.SendMsg(request, true, true, true);

    }

    public void GetGiftSucess()
    {
        // On a successful redeem, the code is cleared and localized string 1354 is shown as a tip.
        mGiftCode.text = string.Empty;
        ShowTip.mInstance.Show(StrMgr.Get(1354), 1f);
    }

    #endregion


}
