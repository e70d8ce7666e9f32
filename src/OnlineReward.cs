/*
 * Runs a reward popup with two tabs: timed online-play rewards and a row of gold mines. Reward
 * tiers come from OnlineRewardMgr's dictionary, keyed from 1, and are compared against
 * ServerDataHandler.onlineMinutes. Mine output is computed from StaticDataMgr.goldMineDataMap and
 * from start times shared statically with UIReward. Rows are built once by ShowOnlineReward and
 * ShowGolden, either through the two events subscribed in OnEnable or directly on later enables.
 * After that, Update refreshes unlock progress, button states, mine counts and the red tip every
 * frame. Claim and collect clicks only send server requests, and ResponseReciveMsg re-reads claim
 * flags afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using Game;
using GlobalDefine;

public class OnlineReward : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so GetInstance returns the most recently awakened panel.
    /// </summary>
    static OnlineReward instance = null;
    /// <summary>
    /// Number of tiers unlocked by online time; the tier with key k can be claimed once this is at
    /// least k. It is static, so it survives panel re-creation, and CheckOnlineTime stops raising
    /// it at 4.
    /// </summary>
    static int index_OnlineReward = 0;
    /// <summary>
    /// Stays true until ShowOnlineReward first runs. Until then OnEnable builds nothing itself and
    /// waits for the events.
    /// </summary>
    static bool isFirstIN = true;
    /// <summary>
    /// Holds the dictionary UIReward.goldenTrigger refers to when this class is initialized. A key
    /// goldenCount + mine id being present marks that mine as unlocked for collecting.
    /// </summary>
    public static Dictionary<int, bool> goldenTrigger = UIReward.goldenTrigger;
    public static Dictionary<int, long> goldMineStartTimeDic = new Dictionary<int, long>();
    /// <summary>
    /// Also taken from UIReward. It maps goldenCount + mine id to that mine's local start time,
    /// written by ToLocalTime and read to compute accumulated output.
    /// </summary>
    public static Dictionary<int, DateTime> goldMineStartDateTimeDic = UIReward.goldMineStartDateTimeDic;
    /// <summary>
    /// Cached by InitResources. Until then its Count is 0, so the loops in CheckRecive and
    /// RefreshRedTip do nothing.
    /// </summary>
    static Dictionary<int, CDOnlineBonus> dic_OnlineReward = new Dictionary<int, CDOnlineBonus>();
    /// <summary>
    /// Offset added to mine ids 1..5, giving dictionary keys 51..55.
    /// </summary>
    public static int goldenCount = 50;

    public GameObject shade;

    public Button mButton_Back;
    public Transform mTitleRoot;
    public Transform mScrollRoot;

    public Transform content_Online;
    public Transform content_Golden;

    public GameObject onlineReward;
    public GameObject goldenReward;

    public Font goldFont;
    public Font diamondFont;

    public GameObject cardPrefb;
    public GameObject elitePrefb;

    /// <summary>
    /// Displayed online minutes, seeded from the server value in ShowUp and InitResources and
    /// compared against tier thresholds.
    /// </summary>
    int minutes;
    public Text text_OnlineTimer;
    /// <summary>
    /// Set only in Start; it chooses the Chinese or English button sprites in CheckRecive.
    /// </summary>
    bool isCn;

    /// <summary>
    /// Key of the last tier a claim request was sent for.
    /// </summary>
    int index_Submit;
    public DateTime loginTime;

    private Sprite icon_SGold;
    private Sprite icon_LGold;
    private Sprite icon_SDiamond;
    private Sprite icon_LDiamond;

    /// <summary>
    /// Shown while any unlocked tier is unclaimed or any started mine shows output.
    /// </summary>
    public GameObject redTip;

    /// <summary>
    /// Handlers are added before the direct calls below, so the events can also rebuild the panel
    /// later. On the very first enable nothing is built here.
    /// </summary>
    void OnEnable()
    {
        EventMgr.AddEventHandler("InitOnlineRewardResources", InitResources);
        EventMgr.AddEventHandler("CreateOnlineRewardItems", CreateItems);

        if (!isFirstIN)
        {
            Init();

            InitResources(null);
            CreateItems(null);
        }
    }
    /// <summary>
    /// Removing the handlers keeps a disabled panel from reacting to the events.
    /// </summary>
    void OnDisable()
    {
        EventMgr.RemoveEventHandler("InitOnlineRewardResources", InitResources);
        EventMgr.RemoveEventHandler("CreateOnlineRewardItems", CreateItems);
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (StrMgr.language == Language.Chinese)
        {
            isCn = true;
        }
        Init();
    }

    /// <summary>
    /// Runs each frame. The unlock index can advance before button states are recomputed in the
    /// same frame, and a new RefreshRedTip coroutine is started every frame.
    /// </summary>
    void Update()
    {
        CheckOnlineTime();
        UpdateCollectButton();
        UpdateGoldenCount();
        CheckRecive();

        StartCoroutine(RefreshRedTip());
    }

    /// <summary>
    /// Hides every child so the popup starts closed; WindowInit turns the needed parts back on.
    /// </summary>
    void Init()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        icon_LGold = Resources.Load<Sprite>("Images/UI/Email/jinbidui01");
        icon_SGold = Resources.Load<Sprite>("Images/UI/Detail/jinbi01");
        icon_LDiamond = Resources.Load<Sprite>("Images/UI/Email/zuanshi01");
        icon_SDiamond = Resources.Load<Sprite>("Images/UI/Global/baoshi04");

        StartCoroutine(RefreshRedTip());
    }

    public static OnlineReward GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// The object parameter only matches the event handler signature and is ignored.
    /// </summary>
    void InitResources(System.Object obj = null)
    {
        minutes = ServerDataHandler.onlineMinutes;
        dic_OnlineReward = OnlineRewardMgr.GetInstance().GetDic();
    }

    void CreateItems(System.Object obj = null)
    {
        StartCoroutine(ShowOnlineReward());
        ShowGolden();

        StartCoroutine(RefreshRedTip());
    }

    /// <summary>
    /// Advances at most one tier per call by checking the threshold of key index_OnlineReward + 1.
    /// Example: with minutes = 30 and thresholds 10 and 30, the index goes 0→1 on one frame and 1→2
    /// on the next.
    /// </summary>
    void CheckOnlineTime()
    {
        if (index_OnlineReward == 4)
        {
            return;
        }
        if (OnlineRewardMgr.GetInstance().GetDic().Count == 0)
        {
            return;
        }

        if (minutes >= OnlineRewardMgr.GetInstance().GetDic()[index_OnlineReward + 1].mOnlineTime)
        {
            index_OnlineReward++;
            CheckRecive();
        }

        // The minutes == 0 guard avoids dividing by zero. Integer division makes this true while
        // the server value is at least twice minutes: with 50 server minutes and minutes = 20, it
        // steps one per frame, and at 26 the result 50/26 = 1 stops it. The label is only
        // rewritten here while stepping.
        if (minutes != 0 && ServerDataHandler.onlineMinutes / minutes > 1)
        {
            minutes++;
            text_OnlineTimer.text = StrMgr.Get(939) + " " + minutes + " " + StrMgr.Get(942);
        }
    }

    /// <summary>
    /// Closes the popup by hiding all children, gives map dragging back, and then shows a pending
    /// task tip if there is one.
    /// </summary>
    public void ClickBack()
    {
        FirstGoToMap.canMoveView = true;
        for (int i = 0; i < transform.childCount; ++i)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        if (TaskTipMgr.instance.haveCompleteTask)
        {
            TaskTipMgr.instance.ShowTaskTip();
        }
    }

    /// <summary>
    /// Opens the popup and blocks map dragging while it is up. A non-positive server value is
    /// displayed as 0, but minutes itself keeps the raw value.
    /// </summary>
    public void ShowUp()
    {
        FirstGoToMap.canMoveView = false;

        minutes = ServerDataHandler.onlineMinutes;
        if (minutes <= 0)
        {
            text_OnlineTimer.text = StrMgr.Get(939) + " " + 0 + " " + StrMgr.Get(942);
        }
        else
        {
            text_OnlineTimer.text = StrMgr.Get(939) + " " + minutes + " " + StrMgr.Get(942);
        }

        // CheckRecive runs after WindowInit because it returns early unless the online rows are
        // active in the hierarchy.
        WindowInit();
        CheckRecive();

        // An open all-settings panel is closed so it does not stay on top of the popup.
        if (BarUI.Bar.instance.allSetIsOpen)
        {
            BarUI.Bar.instance.ClickAllSettings();
        }
    }

    /// <summary>
    /// Always opens on the online tab: scroll child 0 is shown and the mine list, child 1, is
    /// hidden.
    /// </summary>
    void WindowInit()
    {
        shade.SetActive(true);

        mButton_Back.gameObject.SetActive(true);
        mTitleRoot.gameObject.SetActive(true);
        for (int i = 0; i < mTitleRoot.childCount; i++)
        {
            mTitleRoot.GetChild(i).gameObject.SetActive(true);
        }
        StartCoroutine(InitTitleImage());

        mScrollRoot.gameObject.SetActive(true);
        mScrollRoot.GetChild(0).gameObject.SetActive(true);
        mScrollRoot.GetChild(1).gameObject.SetActive(false);
    }


    /// <summary>
    /// Waits one frame before setting the default title sprites. Title child 0 is the online tab
    /// and child 1 the mine tab.
    /// </summary>
    IEnumerator InitTitleImage()
    {
        yield return null;
        if (StrMgr.language == Language.Chinese)
        {
            mTitleRoot.GetChild(0).GetComponent<Image>().sprite = mTitleRoot.GetChild(0).GetComponent<AutoLanguageTexture>().spriteCN;
            mTitleRoot.GetChild(1).GetComponent<Image>().sprite = mTitleRoot.GetChild(1).GetComponent<AutoLanguageTexture>().spriteCN;
        }
        else
        {
            mTitleRoot.GetChild(0).GetComponent<Image>().sprite = mTitleRoot.GetChild(0).GetComponent<AutoLanguageTexture>().spriteEN;
            mTitleRoot.GetChild(1).GetComponent<Image>().sprite = mTitleRoot.GetChild(1).GetComponent<AutoLanguageTexture>().spriteEN;
        }
    }

    /// <summary>
    /// Marks the online tab as highlighted and the mine tab as disabled, then shows only the online
    /// list.
    /// </summary>
    public void ChangeTitleToOnline()
    {
        Transform trans_Online = mTitleRoot.GetChild(0);
        Transform trans_Golden = mTitleRoot.GetChild(1);
        if (StrMgr.language == Language.Chinese)
        {
            trans_Online.GetComponent<Image>().sprite = trans_Online.GetComponent<AutoLanguageTexture>().spriteHilightedCN;
            trans_Golden.GetComponent<Image>().sprite = trans_Golden.GetComponent<AutoLanguageTexture>().spriteDisabledCN;
        }
        else
        {
            trans_Online.GetComponent<Image>().sprite = trans_Online.GetComponent<AutoLanguageTexture>().spriteHilightedEN;
            trans_Golden.GetComponent<Image>().sprite = trans_Golden.GetComponent<AutoLanguageTexture>().spriteDisabledEN;
        }

        mScrollRoot.GetChild(0).gameObject.SetActive(true);
        mScrollRoot.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Mirror of ChangeTitleToOnline: highlights the mine tab and shows only the mine list.
    /// </summary>
    public void ChangeTitleToGolden()
    {
        Transform trans_Online = mTitleRoot.GetChild(0);
        Transform trans_Golden = mTitleRoot.GetChild(1);

        if (StrMgr.language == Language.Chinese)
        {
            trans_Online.GetComponent<Image>().sprite = trans_Online.GetComponent<AutoLanguageTexture>().spriteDisabledCN;
            trans_Golden.GetComponent<Image>().sprite = trans_Golden.GetComponent<AutoLanguageTexture>().spriteHilightedCN;
        }
        else
        {
            trans_Online.GetComponent<Image>().sprite = trans_Online.GetComponent<AutoLanguageTexture>().spriteDisabledEN;
            trans_Golden.GetComponent<Image>().sprite = trans_Golden.GetComponent<AutoLanguageTexture>().spriteHilightedEN;
        }

        mScrollRoot.GetChild(0).gameObject.SetActive(false);
        mScrollRoot.GetChild(1).gameObject.SetActive(true);
    }

    /// <summary>
    /// isFirstIN is cleared before the early exit, so later OnEnable calls rebuild directly. The
    /// early exit when slot 0 already holds a row keeps the rows from being created twice.
    /// </summary>
    IEnumerator ShowOnlineReward()
    {
        isFirstIN = false;
        if (content_Online.GetChild(0).childCount != 0)
        {
            yield break;
        }
        Dictionary<int, CDOnlineBonus> dic = OnlineRewardMgr.GetInstance().GetDic();
        // Keys run from 1 to Count, and row i is parented to slot i - 1, so content_Online needs
        // at least Count slot children.
        for (int i = 1; i <= dic.Count; i++)
        {
            Transform trans_Item = (Instantiate(onlineReward) as GameObject).transform;
            trans_Item.SetParent(content_Online.GetChild(i - 1));
            print(trans_Item.name);
            print(content_Online.GetChild(i - 1).gameObject.name);
            trans_Item.localPosition = Vector3.zero;
            trans_Item.localScale = new Vector3(1f, 1f, 1f);

            OnlineRewardItems item = trans_Item.GetComponent<OnlineRewardItems>();

            item.text_NeedTime.text = StrMgr.Get(943) + " " + dic[i].mOnlineTime + " " + StrMgr.Get(942);

            switch (dic[i].mItemType)
            {
                // Card and Elite rewards show a full card model in place of the icons. The large
                // 300 scale and the 50-unit offset place it inside the row.
                case EShopItemType.Card:
                    GameObject card = Instantiate(cardPrefb) as GameObject;
                    // The card is parented first, so these values are applied relative to the row.
                    card.transform.SetParent(trans_Item);
                    card.transform.localPosition = new Vector3(0f, 50f, 0f);
                    card.transform.localScale = new Vector3(300f, 300f, 300f);

                    item.icon_Big.gameObject.SetActive(false);

                    // The card data only carries the prototype id of the reward item.
                    GameCardObj objCardData = new GameCardObj();
                    objCardData.mProtoID = dic[i].mItemID;
                    card.GetComponent<GameCardSoldier>().SetCardInfo(objCardData);
                    card.GetComponent<GameCardSoldier>().ShowSkill();

                    // The card model is layered to UI here, after it is configured, so it renders
                    // with the interface camera layers.
                    UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(card, "UI");

                    item.icon_Little.gameObject.SetActive(false);
                    item.text_Count.gameObject.SetActive(false);
                    break;
                case EShopItemType.Material:
                    break;
                case EShopItemType.Elite:
                    GameObject elite = Instantiate(elitePrefb) as GameObject;
                    elite.transform.SetParent(trans_Item);
                    elite.transform.localPosition = new Vector3(0f, 50f, 0f);
                    elite.transform.localScale = new Vector3(300f, 300f, 300f);

                    item.icon_Big.gameObject.SetActive(false);

                    GameCardObj objEliteData = new GameCardObj();
                    objEliteData.mProtoID = dic[i].mItemID;
                    elite.GetComponent<GameCardNeutra>().SetCardInfo(objEliteData);
                    elite.GetComponent<GameCardNeutra>().ShowSkill();

                    UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(elite, "UI");

                    item.icon_Little.gameObject.SetActive(false);
                    item.text_Count.gameObject.SetActive(false);
                    break;
                case EShopItemType.Drug:
                    break;
                case EShopItemType.ShopFollower:
                    break;
                case EShopItemType.DrugConfig:
                    break;
                case EShopItemType.MaterialConfig:
                    break;
                case EShopItemType.ItemPackage:
                    break;
                case EShopItemType.Money:
                    break;
                case EShopItemType.Dollar:
                    break;
                // MailMoney and MailDollar only swap sprites. The other types keep the prefab's
                // default icons.
                case EShopItemType.MailMoney:
                    item.icon_Big.sprite = icon_LGold;
                    item.icon_Little.sprite = icon_SGold;
                    item.text_Count.font = goldFont;
                    break;
                case EShopItemType.MailDollar:
                    item.icon_Big.sprite = icon_LDiamond;
                    item.icon_Little.sprite = icon_SDiamond;
                    item.icon_Little.SetNativeSize();
                    break;
                case EShopItemType.ShopElite:
                    break;
                default:
                    break;
            }

            // Sizing runs after the switch so the swapped sprites keep their native pixel size.
            item.icon_Big.SetNativeSize();
            item.icon_Little.SetNativeSize();

            item.text_Count.text = dic[i].mItemCount.ToString();
            // Copying i gives each listener its own key. The for-loop variable is shared across
            // iterations, so capturing it directly would make every button send Count + 1.
            int index = i;
            item.button_Recieve.onClick.AddListener(() => { ClickRecive(index); });
        }
        // Waits a frame so the new rows are in place before CheckRecive lays out their buttons.
        yield return null;

        CheckRecive();
    }

    /// <summary>
    /// Sets each tier button to one of three states. Locked (index &lt; key) gets the disabled
    /// sprite with button and collider off. Unlocked and unclaimed gets the pressed sprite and is
    /// clickable. Claimed gets the highlighted sprite and is not clickable. Example: index 2, tier
    /// 1 claimed, tier 2 not: tier 1 shows claimed, tier 2 is clickable, tier 3 is locked.
    /// </summary>
    void CheckRecive()
    {
        Transform ot_Online = mScrollRoot.GetChild(0).GetChild(0).GetChild(0);

        // Returns when the rows are not built yet or the online list is hidden.
        if (ot_Online.GetChild(0).childCount == 0 || !ot_Online.GetChild(0).gameObject.activeInHierarchy)
        {
            return;
        }

        if (isCn)
        {
            for (int i = 0; i < dic_OnlineReward.Count; ++i)
            {
                OnlineRewardItems item = ot_Online.GetChild(i).GetChild(0).GetComponent<OnlineRewardItems>();
                AutoLanguageTexture alt = item.button_Recieve.GetComponent<AutoLanguageTexture>();
                if (index_OnlineReward < i + 1)
                {
                    item.button_Recieve.GetComponent<Image>().sprite = alt.spriteDisabledCN;
                    item.button_Recieve.enabled = false;
                    item.button_Recieve.GetComponent<BoxCollider2D>().enabled = false;
                }
                else if (!OnlineRewardMgr.GetInstance().GetDic()[i + 1].mIsGet )
                {
                    item.button_Recieve.GetComponent<Image>().sprite = alt.spritePressedCN;
                    item.button_Recieve.enabled = true;
                    item.button_Recieve.GetComponent<BoxCollider2D>().enabled = true;
                }
                else
                {
                    item.button_Recieve.GetComponent<Image>().sprite = alt.spriteHilightedCN;
                    item.button_Recieve.enabled = false;
                    item.button_Recieve.GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < dic_OnlineReward.Count; ++i)
            {
                OnlineRewardItems item = ot_Online.GetChild(i).GetChild(0).GetComponent<OnlineRewardItems>();
                AutoLanguageTexture alt = item.button_Recieve.GetComponent<AutoLanguageTexture>();
                if (index_OnlineReward < i + 1)
                {
                    item.button_Recieve.GetComponent<Image>().sprite = alt.spriteDisabledEN;
                    item.button_Recieve.enabled = false;
                    item.button_Recieve.GetComponent<BoxCollider2D>().enabled = false;
                }
                else if (!OnlineRewardMgr.GetInstance().GetDic()[i + 1].mIsGet)
                {
                    item.button_Recieve.GetComponent<Image>().sprite = alt.spritePressedEN;
                    item.button_Recieve.enabled = true;
                    item.button_Recieve.GetComponent<BoxCollider2D>().enabled = true;
                }
                else
                {
                    item.button_Recieve.GetComponent<Image>().sprite = alt.spriteHilightedEN;
                    item.button_Recieve.enabled = false;
                    item.button_Recieve.GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// index is the tier's dictionary key, starting at 1.
    /// </summary>
    public void ClickRecive(int index)
    {
        SendReciveMsg(index);
    }

    /// <summary>
    /// Only sends the request. Button states change when ResponseReciveMsg runs CheckRecive.
    /// </summary>
    void SendReciveMsg(int ID)
    {
        index_Submit = ID;
        MsgOnlineBonusRequest request = new MsgOnlineBonusRequest();
        request.mID = ID;
        ServerDataHandler.instance.SendMsg(request, true, true, true, 0);
    }

    /// <summary>
    /// Called from outside after the claim reply; it re-reads claim flags and recounts the red tip.
    /// </summary>
    public void ResponseReciveMsg()
    {
        CheckRecive();

        StartCoroutine(RefreshRedTip());
    }

    /// <summary>
    /// Builds one row per child of content_Golden, once; the slot-0 check stops rebuilds. Slot i
    /// shows the mine with data key i + 1. The collect button and the full badge start hidden, and
    /// UpdateCollectButton and UpdateGoldenCount show them later.
    /// </summary>
    void ShowGolden()
    {
        Dictionary<int, GoldMineData> dic_GoldMine = StaticDataMgr.mInstance.goldMineDataMap;
        if (content_Golden.GetChild(0).childCount != 0)
        {
            return;
        }

        for (int i = 0; i < content_Golden.childCount; ++i)
        {
            Transform trans_Item = (Instantiate(goldenReward) as GameObject).transform;
            GoldenRewardItems item = trans_Item.GetComponent<GoldenRewardItems>();
            trans_Item.SetParent(content_Golden.GetChild(i));
            trans_Item.localPosition = Vector3.zero;
            trans_Item.localScale = new Vector3(1f, 1f, 1f);

            // The rate and current-amount captions are found by sibling index next to speed_Gold
            // and count, so they depend on the prefab's child order.
            Text speed = item.speed_Gold.transform.parent.GetChild(1).GetComponent<Text>();
            speed.text = StrMgr.Get(936);

            Text current = item.count.transform.parent.GetChild(0).GetComponent<Text>();
            current.text = StrMgr.Get(937);

            switch (i)
            {
                // The first two mines produce gold only, so the second output row and both
                // resource images are hidden.
                case 0:
                    item.speed_Other.gameObject.SetActive(false);
                    item.icon_litter_2.gameObject.SetActive(false);
                    item.count_2.gameObject.SetActive(false);
                    item.full.gameObject.SetActive(false);
                    item.button_mine.gameObject.SetActive(false);

                    item.image_Diamond.SetActive(false);
                    item.image_Matiral.SetActive(false);

                    item.goldenName.text = StrMgr.Get(931);
                    item.speed_Gold.text = dic_GoldMine[1].mSpeed_1.ToString() + " / " + StrMgr.Get(846);
                    item.icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/UI/OnlineReward/Golden/dituslt01");
                    item.icon.GetComponent<Image>().SetNativeSize();
                    item.icon_little.sprite = item.sprite_little_gold;
                    break;
                case 1:
                    item.speed_Other.gameObject.SetActive(false);
                    item.icon_litter_2.gameObject.SetActive(false);
                    item.count_2.gameObject.SetActive(false);
                    item.full.gameObject.SetActive(false);
                    item.button_mine.gameObject.SetActive(false);

                    item.image_Diamond.SetActive(false);
                    item.image_Matiral.SetActive(false);

                    item.goldenName.text = StrMgr.Get(935);
                    item.speed_Gold.text = dic_GoldMine[2].mSpeed_1.ToString() + " / " + StrMgr.Get(846);
                    item.icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/UI/OnlineReward/Golden/dituslt02");
                    item.icon.GetComponent<Image>().SetNativeSize();
                    item.icon_little.sprite = item.sprite_little_gold;
                    break;
                // This mine also produces a second output with the diamond sprite, so the diamond
                // image stays visible.
                case 2:
                    item.full.gameObject.SetActive(false);
                    item.button_mine.gameObject.SetActive(false);

                    item.image_Matiral.SetActive(false);

                    item.goldenName.text = StrMgr.Get(933);
                    item.speed_Gold.text = dic_GoldMine[3].mSpeed_1.ToString() + " / " + StrMgr.Get(846);
                    item.speed_Other.text = dic_GoldMine[3].mSpeed_2.ToString() + " / " + StrMgr.Get(846);
                    item.icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/UI/OnlineReward/Golden/dituslt03");
                    item.icon.GetComponent<Image>().SetNativeSize();
                    item.icon_little.sprite = item.sprite_little_gold;
                    item.icon_litter_2.sprite = item.sprite_little_diamond;
                    break;
                // The second output uses a language-specific sprite here, and the material image
                // stays visible in place of the diamond one.
                case 3:
                    item.full.gameObject.SetActive(false);
                    item.button_mine.gameObject.SetActive(false);

                    item.image_Diamond.SetActive(false);

                    item.goldenName.text = StrMgr.Get(932);
                    item.speed_Gold.text = dic_GoldMine[4].mSpeed_1.ToString() + " / " + StrMgr.Get(846);
                    item.speed_Other.text = dic_GoldMine[4].mSpeed_2.ToString() + " / " + StrMgr.Get(846);
                    item.icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/UI/OnlineReward/Golden/dituslt04");
                    item.icon.GetComponent<Image>().SetNativeSize();
                    item.icon_little.sprite = item.sprite_little_gold;
                    if (StrMgr.language == Language.Chinese)
                    {
                        item.icon_litter_2.sprite = item.sprite_little_lianjin_cn;
                    }
                    else
                    {
                        item.icon_litter_2.sprite = item.sprite_little_lianjin_en;
                    }
                    break;
                case 4:
                    item.full.gameObject.SetActive(false);
                    item.button_mine.gameObject.SetActive(false);

                    item.image_Matiral.SetActive(false);

                    item.goldenName.text = StrMgr.Get(934);
                    item.speed_Gold.text = dic_GoldMine[5].mSpeed_1.ToString() + " / " + StrMgr.Get(846);
                    item.speed_Other.text = dic_GoldMine[5].mSpeed_2.ToString() + " / " + StrMgr.Get(846);
                    item.icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/UI/OnlineReward/Golden/dituslt05");
                    item.icon.GetComponent<Image>().SetNativeSize();
                    item.icon_little.sprite = item.sprite_little_gold;
                    item.icon_litter_2.sprite = item.sprite_little_diamond;
                    break;
            }
        }
    }

    /// <summary>
    /// Elapsed time is measured in hours, despite the variable's name. At or past mMaxTime the
    /// counts are capped at mMaxTime × speed. From 1 hour, gold uses whole hours while the second
    /// output truncates the product. Example: 2.5 h with speeds 10 and 4 gives 20 and 10. Under 1
    /// hour, or with no start time, both show 0.
    /// </summary>
    void UpdateGoldenCount()
    {
        if (content_Golden.GetChild(0).childCount != 0)
        {
            for (int i = 1; i <= content_Golden.childCount; i++)
            {
                GoldMineData gold = StaticDataMgr.mInstance.goldMineDataMap[i];
                GoldenRewardItems goldItem = content_Golden.GetChild(i - 1).GetChild(0).GetComponent<GoldenRewardItems>();
                if (goldMineStartDateTimeDic.ContainsKey(goldenCount + i))
                {
                    double minute = (ServerDataHandler.instance.MRemoteTime - goldMineStartDateTimeDic[goldenCount + i]).TotalHours;
                    if (minute >= gold.mMaxTime)
                    {
                        goldItem.full.gameObject.SetActive(true);
                        goldItem.count.text = (gold.mMaxTime * gold.mSpeed_1).ToString();
                        // The second count is written only for mines whose second output name is
                        // not empty.
                        if (gold.mName_2 != string.Empty)
                        {
                            goldItem.count_2.text = (gold.mMaxTime * gold.mSpeed_2).ToString();
                        }
                    }
                    else
                    {
                        goldItem.full.gameObject.SetActive(false);
                        if (minute >= 1 && minute < gold.mMaxTime)
                        {
                            goldItem.count.text = ((int)minute * gold.mSpeed_1).ToString();
                            if (gold.mName_2 != string.Empty)
                            {
                                goldItem.count_2.text = ((int)(minute * gold.mSpeed_2)).ToString();
                            }
                        }
                        else
                        {
                            goldItem.count.text = "0";
                            if (gold.mName_2 != string.Empty)
                            {
                                goldItem.count_2.text = "0";
                            }
                        }
                    }
                }
                else
                {
                    goldItem.count.text = "0";
                    if (gold.mName_2 != string.Empty)
                    {
                        goldItem.count_2.text = "0";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends the plain mine id (1..5), not the offset dictionary key.
    /// </summary>
    public void ClickCollect(int GoldMineID)
    {
        MsgCollectGoldMineRequest request = new MsgCollectGoldMineRequest();
        request.mGoldMineID = GoldMineID;
        ServerDataHandler.instance.SendMsg(request, true, true, true, 0);
    }

    /// <summary>
    /// Runs every frame. RemoveAllListeners before AddListener keeps exactly one collect listener
    /// on each button despite the repeats.
    /// </summary>
    void UpdateCollectButton()
    {
        if (content_Golden.GetChild(0).childCount != 0)
        {
            for (int i = 1; i <= content_Golden.childCount; i++)
            {
                if (goldenTrigger.ContainsKey(goldenCount + i))
                {
                    int index = i;
                    content_Golden.GetChild(i - 1).GetChild(0).GetComponent<GoldenRewardItems>().unlock.gameObject.SetActive(false);
                    content_Golden.GetChild(i - 1).GetChild(0).GetComponent<GoldenRewardItems>().button_mine.gameObject.SetActive(true);
                    content_Golden.GetChild(i - 1).GetChild(0).GetComponent<GoldenRewardItems>().button_mine.GetComponent<Button>().onClick.RemoveAllListeners();
                    content_Golden.GetChild(i - 1).GetChild(0).GetComponent<GoldenRewardItems>().button_mine.GetComponent<Button>().onClick.AddListener(() => { ClickCollect(index); });
                }
                else
                {
                    content_Golden.GetChild(i - 1).GetChild(0).GetComponent<GoldenRewardItems>().button_mine.gameObject.SetActive(false);
                    content_Golden.GetChild(i - 1).GetChild(0).GetComponent<GoldenRewardItems>().unlock.gameObject.SetActive(true);
                    content_Golden.GetChild(i - 1).GetChild(0).GetComponent<GoldenRewardItems>().unlock.GetComponent<Text>().text = StrMgr.Get(938);
                }
            }
        }
    }

    /// <summary>
    /// DateTime.FromBinary decodes the server's 64-bit value. The current zone's UTC offset, taken
    /// at DateTime.Now, is then added to get a local time. Existing keys are overwritten and new
    /// ones added.
    /// </summary>
    public void ToLocalTime(Dictionary<int, long> dic)
    {
        foreach (int id in dic.Keys)
        {
            if (goldMineStartDateTimeDic.ContainsKey(id))
            {
                goldMineStartDateTimeDic[id] = DateTime.FromBinary(dic[id]) + System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now);
            }
            else
            {
                goldMineStartDateTimeDic.Add(id, DateTime.FromBinary(dic[id]) + System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now));
            }
        }
    }

    /// <summary>
    /// Waits a frame so rows created in the same frame exist. The local content_Golden is taken
    /// from scroll child 1's path and hides the field with the same name. When either list is
    /// unbuilt, the red tip is left as it was.
    /// </summary>
    IEnumerator RefreshRedTip()
    {
        yield return null;

        Transform content_OnlineReward = mScrollRoot.GetChild(0).GetChild(0).GetChild(0);
        Transform content_Golden = mScrollRoot.GetChild(1).GetChild(0).GetChild(0);

        if (content_OnlineReward.GetChild(0).childCount != 0 && content_Golden.GetChild(0).childCount != 0)
        {
            int onlineRedCount = 0;
            for (int i = 0; i < dic_OnlineReward.Count; i++)
            {
                OnlineRewardItems item = content_OnlineReward.GetChild(i).GetChild(0).GetComponent<OnlineRewardItems>();

                // For each unlocked tier, the inner loop recounts every unclaimed tier up to the
                // index, so the total is a multiple of the unclaimed count. Only whether it is
                // above zero is used.
                if (index_OnlineReward >= i + 1)
                {
                    for (int j = 0; j < index_OnlineReward; j++)
                    {
                        if (!dic_OnlineReward[j + 1].mIsGet)
                        {
                            onlineRedCount++;
                        }
                    }
                }
            }

            int goldlenRedCount = 0;
            for (int i = 1; i <= content_Golden.childCount; i++)
            {
                GoldMineData gold = StaticDataMgr.mInstance.goldMineDataMap[i];
                GoldenRewardItems goldItem = content_Golden.GetChild(i - 1).GetChild(0).GetComponent<GoldenRewardItems>();
                if (goldMineStartDateTimeDic.ContainsKey(goldenCount + i))
                {
                    // Relies on the count texts that UpdateGoldenCount writes, so a started mine
                    // with any nonzero displayed output counts.
                    if (goldItem.count.text != "0" || goldItem.count_2.text != "0")
                    {
                        goldlenRedCount++;
                    }
                }
            }

            if (goldlenRedCount > 0 || onlineRedCount > 0)
            {
                redTip.SetActive(true);
            }
            else
            {
                redTip.SetActive(false);
            }
        }
    }
}

/// <summary>
/// Widget references for one online reward row, assigned on the prefab and read by ShowOnlineReward
/// and CheckRecive.
/// </summary>
public class OnlineRewardItems : MonoBehaviour
{
    public Text text_NeedTime;
    public Image icon_Big;
    public Image icon_Little;
    public Text text_Count;
    public Button button_Recieve;
}
