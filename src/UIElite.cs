/*
 * Builds and runs the elite card screen. It has a paged strip of the current hero's 16 equip slots
 * and a paged, filterable strip of every elite card in the pool, where owned cards are in colour
 * and the rest are grayed. Init runs on restart and on the EquipFresh event; it resets paging and
 * the filter, shows the hero's level and name, then builds the pool strip, the equip strip and the
 * page labels in that order. Each strip holds five cards per page; page origins are stored in
 * ownContentPos and equipContentPos, which the arrow buttons pass to the Move coroutine. Filter
 * buttons rebuild only the pool strip, using allEliteInfo, which is filled only while the All
 * filter is on. IDs of cards whose new badge was cleared gather in changeNew and are sent to the
 * server by ClickBack.
 */
using DevelopEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClientNetMsg.DataDef;
using FollowersUI;
using UnityEngine;
using UnityEngine.UI;
using Game;
using ClientNetMsg;

public class UIElite : MonoSingleton<UIElite>, IUIBase
{
    public Text title;
    //光环展示
    public Text heroLvl;
    /// <summary>
    /// One name object per hero; InitHeroInfo shows only the one picked by the hero's proto ID.
    /// </summary>
    public GameObject[] heroName;

    public Transform content_Equip;

    //展示的拥有列表
    public Transform content_Own;
    //搜索文本
    public InputField serchText;
    //精英列表页签
    public Text pageTag_Own;
    //可装备列表页签
    public Text pageTag_Equip;
    //拥有列表最大页签数
    private int maxPageTag_Own = 0;
    //可装备列表最大页签数
    private int maxPageTag_Equip;

    public GameObject prefab_EliteCard_Equip;
    public GameObject prefab_EliteCard_Own;
    public GameObject prefab_EliteCard;

    public Transform serchButtons;

    /// <summary>
    /// The running scroll coroutines are kept so a new page move can stop the old one first.
    /// </summary>
    IEnumerator handler_Equip;
    IEnumerator handler_Own;

    //拥有的卡片
    List<CDItemCard> eliteCards_Own = new List<CDItemCard>();
    //可装备的卡片
    List<CDItemCard> eliteCards_Equip = new List<CDItemCard>();
    //全部存在的卡片
    List<CardConfigData> eliteCards_All = new List<CardConfigData>();
    //展示的精英卡对象
    [HideInInspector]
    public List<GameObject> showEliteCardsObj_Own = new List<GameObject>();
    //展示的可装备的精英卡对象
    [HideInInspector]
    public List<GameObject> showEliteCardsObj_Equip = new List<GameObject>();
    //每张精英卡对应的层级名
    string layerName_EliteCards = "UIScrollViewCardCamera";
    //改变过new状态的精英牌列表
    List<long> changeNew = new List<long>();

    //全部精英的信息
    Dictionary<GameCardBase, CDItemCard> allEliteInfo = new Dictionary<GameCardBase, CDItemCard>();

    /// <summary>
    /// 当前展示的精英牌类型
    /// </summary>
    SerchType curSerchType = SerchType.All;

    //装备牌右拉动位置信息
    List<Vector3> equipContentPos = new List<Vector3>();
    //所有牌右拉动位置信息
    List<Vector3> ownContentPos = new List<Vector3>();

    //装备牌页签数
    int equipPageTag = 1;
    //所有牌页签数
    int ownPageTag = 1;

    private void Awake()
    {
        MonoSingleton<UIElite>.CreateInstance();

        title.text = StrMgr.Get(212);
    }

    void OnEnable()
    {
        // Listen for EquipFresh only while the screen is active.
        EventMgr.AddEventHandler("EquipFresh", EquipFresh);
    }

    void OnDisable()
    {
        EventMgr.RemoveEventHandler("EquipFresh", EquipFresh);
    }

    void EquipFresh(object args)
    {
        // Drop references to the old card objects and the cost map so the rebuild starts with
        // empty tracking lists.
        showEliteCardsObj_Own.Clear();
        showEliteCardsObj_Equip.Clear();
        allEliteInfo.Clear();
        Init();
    }

    public GameObject GetCanvasObj()
    {
        return null;
    }

    public void OnQuit()
    {
        gameObject.SetActive(false);
    }

    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        // Return to page one and the All filter, with the first filter button highlighted.
        equipPageTag = 1;
        ownPageTag = 1;
        curSerchType = SerchType.All;
        serchButtons.GetChild(0).GetChild(0).gameObject.SetActive(true);

        InitHeroInfo();

        //获取拥有的精英卡列表
        eliteCards_Own = ItemMgr.GetInstance().GetOwnUniCards();
        // After an earlier build, snap both strips back to their page-one origins; on the first
        // call both lists are empty and the strips stay where they are.
        if (equipContentPos.Count != 0 && ownContentPos.Count != 0)
        {
            content_Equip.localPosition = equipContentPos[0];
            content_Own.localPosition = ownContentPos[0];
        }
        CreateEliteCards();

        // Each filter button gets a filter index one less than its child index, so child 0 gives
        // -1, which GetNumberElite treats as the unfiltered owned list. j is a fresh variable on
        // each pass, so each lambda keeps its own value.
        for (int i = 0; i < serchButtons.childCount; i++)
        {
            int j = i - 1;
            serchButtons.GetChild(i).GetComponent<Button>().onClick.AddListener(() =>
            {
                ClickHandler(j);
            });
        }
    }

    void InitHeroInfo()
    {
        foreach (GameObject item in heroName)
        {
            item.SetActive(false);
        }
        //当前
        MonoSingleton<UIHero>.Instance.curHero = HeroMgr.GetInstance().GetCurHero();
        // Store the current hero on the UIHero singleton and read it back; with no hero, the level
        // and name are left unset.
        CDHero temp = MonoSingleton<UIHero>.Instance.curHero;
        if (temp == null)
        {
            return;
        }
        heroLvl.text = temp.mLevel.ToString();
        // The last decimal digit of the proto ID picks the name object; for example, 1003 shows
        // heroName[3].
        heroName[temp.mProtoID % 10].SetActive(true);
    }

    /// <summary>
    /// 创建卡牌
    /// </summary>
    void CreateEliteCards()
    {
        // Build the pool strip, then the equip strip, then the page labels, because the labels
        // need both page counts.
        CreateAllEliteCard();
        CreateEquipCard();
        FreshPageTag();
    }

    /// <summary>
    /// 创建可装备精英牌
    /// </summary>
    void CreateEquipCard()
    {
        if (content_Equip.childCount != 0)
        {
            UIUtil.ClearAllChildren(content_Equip);
        }

        // The strip always has 16 slots, and openCount of them are usable, two per quality step;
        // for example, quality 2 opens 6.
        int count = 16;
        int openCount = (int)(HeroMgr.GetInstance().GetCurHero().mQuality + 1) * 2;
        long[] equips = HeroMgr.GetInstance().GetCurHero().mEliteCardList;
        List<int> cardInfo = new List<int>();

        int index = 0;
        // Collect the equipped card IDs, skipping -1 entries, which the loop treats as empty;
        // index counts the collected IDs.
        foreach (long item in equips)
        {
            if (item == -1)
            {
                continue;
            }
            else
            {
                index++;
                cardInfo.Add((int)item);
            }
        }

        // If more cards are equipped than there are open slots, the method stops here, after the
        // old slots were already cleared.
        if (index > openCount)
        {
            return;
        }

        // Width grows by 775 for every five open slots plus one extra page; 6 open slots give 775
        // * 2 = 1550, and the page count rounds 6 / 5 up to 2.
        int contentWidth = 775 * (openCount / 5 + 1);

        content_Equip.GetComponent<RectTransform>().sizeDelta = new Vector2(contentWidth, 0);
        maxPageTag_Equip = openCount % 5 == 0 ? (openCount / 5) : ((openCount / 5) + 1);

        //根据总页签数记录每次右移的位置信息
        equipContentPos.Clear();
        // Page origins step 780 to the left of the current position, such as x and x - 780 for two
        // pages; the equip arrow buttons move between them.
        for (int i = 0; i < maxPageTag_Equip; i++)
        {
            equipContentPos.Add(new Vector3(content_Equip.localPosition.x - 780f * i, content_Equip.localPosition.y, content_Equip.localPosition.z));
        }

        //小于等于16时候
        for (int i = 1; i <= count; i++)
        {
            //创建精英位置
            GameObject go = Instantiate(prefab_EliteCard_Equip);
            EliteItems items = go.GetComponent<EliteItems>();
            go.transform.SetParent(content_Equip);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(1, 1, 1);

            // Slots past openCount are locked, open slots past the equipped count are empty but
            // equippable, and the rest show the equipped cards in order.
            if (i > openCount)
            {
                items.canEquip.SetActive(false);
                foreach (GameObject item in items.locking)
                {
                    item.SetActive(true);
                }
            }
            else
            {
                if (i > index)
                {
                    items.canEquip.SetActive(true);
                    foreach (GameObject item in items.locking)
                    {
                        item.SetActive(false);
                    }
                }
                else
                {
                    GameObject cardobj = Instantiate(prefab_EliteCard);
                    cardobj.transform.SetParent(items.cardPos);
                    cardobj.transform.localPosition = Vector3.zero;
                    cardobj.transform.localScale = new Vector3(1, 1, 1);
                    if (cardobj.GetComponent<GameCardTouch>())
                    {
                        Destroy(cardobj.GetComponent<GameCardTouch>());
                    }
                    CardItem card = cardobj.AddComponent<CardItem>();

                    //精英牌属性初始化
                    CDItemCard cdItemCard = new CDItemCard();
                    // cardInfo[i - 1] is the i-th equipped ID; a new record copies its proto ID,
                    // instance ID and material count from the item manager.
                    cdItemCard.mProtoID = ItemMgr.GetInstance().cdItemEliteCards[cardInfo[i - 1]].mProtoID;
                    cdItemCard.mID = ItemMgr.GetInstance().cdItemEliteCards[cardInfo[i - 1]].mID;
                    cdItemCard.mMaterialCardCount = ItemMgr.GetInstance().cdItemEliteCards[cardInfo[i - 1]].mMaterialCardCount;
                    card.SetCDItemCard(cdItemCard);

                    //添加卡牌属性
                    GameCardBase tempCard = cardobj.GetComponent<GameCardBase>();
                    GameCardObj go1 = new GameCardObj();
                    go1.mProtoID = ItemMgr.GetInstance().cdItemEliteCards[cardInfo[i - 1]].mProtoID;
                    go1.mType = EGameObjType.Neutra;
                    tempCard.SetCardInfo(go1);
                    //加载卡牌特效
                    tempCard.ReceiveSkill();

                    // Track the card so that FreshElite can find it by instance ID.
                    if (!showEliteCardsObj_Equip.Contains(cardobj))
                    {
                        showEliteCardsObj_Equip.Add(cardobj);
                    }
                    UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(cardobj, layerName_EliteCards);

                    items.canEquip.SetActive(true);
                    foreach (GameObject item in items.locking)
                    {
                        item.SetActive(false);
                    }
                }
            }
        }
    }


    /// <summary>
    /// 创建旁边个人拥有精英牌
    /// </summary>
    void CreateAllEliteCard()
    {
        if (content_Own.childCount != 0)
        {
            UIUtil.ClearAllChildren(content_Own);
        }

        // Owned cards are keyed by proto ID; when there are duplicates, the first one wins.
        Dictionary<int, CDItemCard> temp = new Dictionary<int, CDItemCard>();
        foreach (CDItemCard item in eliteCards_Own)
        {
            if (!temp.ContainsKey(item.mProtoID))
            {
                temp.Add(item.mProtoID, item);
            }
        }

        //与卡池有关的改动
        eliteCards_All = ItemMgr.GetInstance().GetAllEliteCards(curSerchType);
        // Width is 780 for every five cards plus one page; 12 cards give 780 * 3 = 2340 and 3
        // pages, while 10 cards also give 2340 but only 2 pages.
        int contentWidth = 780 * (eliteCards_All.Count / 5 + 1);

        content_Own.GetComponent<RectTransform>().sizeDelta = new Vector2(contentWidth, 0);
        maxPageTag_Own = eliteCards_All.Count % 5 == 0 ? (eliteCards_All.Count / 5) : ((eliteCards_All.Count / 5) + 1);

        //根据总页签数记录每次右移的位置信息
        ownContentPos.Clear();
        for (int i = 0; i < maxPageTag_Own; i++)
        {
            ownContentPos.Add(new Vector3(content_Own.localPosition.x - 780f * i, content_Own.localPosition.y, content_Own.localPosition.z));
        }

        for (int i = 0; i < eliteCards_All.Count; i++)
        {
            //创建精英位置
            GameObject go = Instantiate(prefab_EliteCard_Own);
            EliteItems items = go.GetComponent<EliteItems>();
            go.transform.SetParent(content_Own);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(1, 1, 1);

            GameObject cardobj = Instantiate(prefab_EliteCard);
            cardobj.transform.SetParent(items.cardPos);
            cardobj.transform.localPosition = Vector3.zero;
            cardobj.transform.localScale = new Vector3(1, 1, 1);
            //移除点击脚本  改为鼠标感应
            if (cardobj.GetComponent<GameCardTouch>())
            {
                Destroy(cardobj.GetComponent<GameCardTouch>());
            }

            CDItemCard cdItemCard = new CDItemCard();
            // An owned card reuses the owned record with its instance ID and counts; an unowned
            // card gets a blank record with only the proto ID, and is later grayed and marked
            // isOwn false.
            if (temp.ContainsKey(eliteCards_All[i].mID))
            {
                cdItemCard = temp[eliteCards_All[i].mID];
            }
            else
            {
                cdItemCard.mProtoID = eliteCards_All[i].mID;
            }

            CardItem card = cardobj.AddComponent<CardItem>();
            card.SetCDItemCard(cdItemCard);
            card.mProtoID = cdItemCard.mProtoID;

            if (!showEliteCardsObj_Own.Contains(cardobj))
            {
                showEliteCardsObj_Own.Add(cardobj);
            }

            //添加卡牌属性
            GameCardBase tempCard = cardobj.GetComponent<GameCardBase>();
            GameCardObj go1 = new GameCardObj();
            go1.mProtoID = cdItemCard.mProtoID;
            go1.mType = EGameObjType.Neutra;
            tempCard.SetCardInfo(go1);
            //加载卡牌特效
            tempCard.ReceiveSkill();

            //非拥有的卡片置灰
            if (!temp.ContainsKey(eliteCards_All[i].mID))
            {
                tempCard.frontMesh.GetComponent<CardPic>().ChangeShaderToGray();
                card.isOwn = false;
            }

            // Only an All build fills allEliteInfo, the card-to-record map that GetNumberElite
            // filters by cost.
            if (curSerchType == SerchType.All)
            {
                allEliteInfo.Add(tempCard, cdItemCard);
            }

            // Pool slots hide the card count.
            items.cardNum.gameObject.SetActive(false);

            // Set this slot's equipped, new and upgrade badges.
            CheckCardShowState(card, items, card.GetCDItemCard().mID);

            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(cardobj, layerName_EliteCards);
        }
    }

    /// <summary>
    /// 检查卡片显示状态
    /// </summary>
    void CheckCardShowState(CardItem item, EliteItems items, long id)
    {
        bool temp1 = false;
        bool temp2 = false;
        bool temp3 = false;
        // Upgrade costs are looked up by the card's current proto ID.
        CardConfigData data = StaticDataMgr.mInstance.cardConfigDataMa[item.mProtoID];
        temp1 = HeroMgr.GetInstance().JudgeCurHeroEquipElite(id);
        temp2 = item.GetCDItemCard().mIsNew;
        // The upgrade badge needs money of at least UpgradeCoinCnt, at least UpgradeBaseCnt
        // material cards, and a quality below mHighestQuality.
        temp3 = ((PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney >= data.UpgradeCoinCnt)
            && (item.GetCDItemCard().mMaterialCardCount >= data.UpgradeBaseCnt)
            && (data.mQuality < data.mHighestQuality));
        // An equipped card never shows the new badge; the upgrade badge uses the same test in both
        // branches.
        if (temp1)
        {
            items.equip.SetActive(true);
            items.newCard.SetActive(false);
            items.upgrade.SetActive(temp3);
        }
        else
        {
            items.equip.SetActive(false);
            items.newCard.SetActive(temp2);
            items.upgrade.SetActive(temp3);
        }
    }

    void CaculateContentSize()
    {

    }

    /// <summary>
    /// 返回回调
    /// </summary>
    public void ClickBack()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");

        // Report every card whose new badge was cleared while the screen was open.
        MsgNewChangeOldRequest msg = new MsgNewChangeOldRequest();
        msg.mCardList = changeNew;
        msg.type = GlobalDefine.EItemType.Card;
        NetMgr.mInstance.SendMsg(msg);

        if (content_Own.childCount != 0)
        {
            UIUtil.ClearAllChildren(content_Own);
        }
        if (content_Equip.childCount != 0)
        {
            UIUtil.ClearAllChildren(content_Equip);
        }

        // Close the screen, then reset the filter, lists and filter highlights so the next open
        // starts from empty state.
        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);

        curSerchType = SerchType.All;

        eliteCards_Own.Clear();
        eliteCards_Equip.Clear();
        showEliteCardsObj_Own.Clear();
        showEliteCardsObj_Equip.Clear();
        allEliteInfo.Clear();

        for (int i = 0; i < serchButtons.childCount; i++)
        {
            serchButtons.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 点击类型处理
    /// </summary>
    /// <param name="index">精英牌类型</param>
    void ClickHandler(int index)
    {
        // Clicking the filter that is already active does nothing.
        if ((int)curSerchType == index)
        {
            return;
        }
        curSerchType = (SerchType)index;
        //点击后定位
        if (ownContentPos.Count != 0)
        {
            // Return the pool strip to page one before it is rebuilt.
            content_Own.localPosition = ownContentPos[0];
        }
        ownPageTag = 1;
        for (int i = 0; i < serchButtons.childCount; i++)
        {
            serchButtons.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }
        // A filter index maps to child index + 1, matching the wiring in Init.
        serchButtons.GetChild(index + 1).GetChild(0).gameObject.SetActive(true);
        showEliteCardsObj_Own.Clear();

        // Rebuild the owned list for this filter, then the pool strip using it; the equip strip is
        // left as it is.
        GetNumberElite(index);
        CreateAllEliteCard();
        FreshPageTag();
    }

    #region 按钮点击种类

    /// <summary>
    /// 页签刷新
    /// </summary>
    void FreshPageTag()
    {
        pageTag_Equip.text = equipPageTag + "/" + maxPageTag_Equip;
        pageTag_Own.text = ownPageTag + "/" + maxPageTag_Own;
    }
    /// <summary>
    /// 点击不同分类的按钮得到不同精英牌列表
    /// </summary>
    /// <param name="number">cost</param>
    void GetNumberElite(int number)
    {
        // Fill eliteCards_Own with the owned cards that match the filter; -1 keeps all owned
        // cards.
        eliteCards_Own.Clear();
        List<CDItemCard> temp = ItemMgr.GetInstance().GetOwnUniCards();

        if (number == -1)
        {
            eliteCards_Own = temp;
            return;
        }

        // Below 5 the cost must equal number; at 5 or more the cost must be at least number, so
        // filter 5 keeps costs 5, 6 and higher.
        if (number < 5)
        {
            foreach (GameCardBase item in allEliteInfo.Keys)
            {
                // Only cards recorded during an All build are checked; a record is added once, and
                // only if it is in the owned list.
                if (item.mExpendmagic == number && !eliteCards_Own.Contains(allEliteInfo[item]) && temp.Contains(allEliteInfo[item]))
                {
                    eliteCards_Own.Add(allEliteInfo[item]);
                }
            }
        }
        else
        {
            foreach (GameCardBase item in allEliteInfo.Keys)
            {
                if (item.mExpendmagic >= number && !eliteCards_Own.Contains(allEliteInfo[item]) && temp.Contains(allEliteInfo[item]))
                {
                    eliteCards_Own.Add(allEliteInfo[item]);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// 添加曾经改变过new状态的精英牌
    /// </summary>
    /// <param name="cdItem">精英牌结构体信息</param>
    /// <param name="eliteItem">精英牌对象</param>
    public void AddChangeNew(CDItemCard cdItem, EliteItems eliteItem)
    {
        // Each card ID is recorded only once; repeat calls return here.
        if (changeNew.Contains(cdItem.mID))
        {
            return;
        }

        // Hide the slot's new badge if the card is flagged new; the ID is recorded either way.
        if (cdItem.mIsNew)
        {
            eliteItem.newCard.SetActive(false);
        }

        changeNew.Add(cdItem.mID);
    }

    #region 右拉

    public void ClickEquipLeft()
    {
        // Page counters start at 1, so page p starts at list index p - 1 and the previous page is
        // at p - 2.
        if (equipPageTag == 1)
        {
            return;
        }
        // Stop any move still running so that two coroutines never pull the strip at the same
        // time.
        if (handler_Equip != null)
        {
            StopCoroutine(handler_Equip);
        }
        handler_Equip = Move(content_Equip, equipContentPos[equipPageTag - 2]);
        StartCoroutine(handler_Equip);
        equipPageTag--;
        FreshPageTag();
    }

    public void ClickEquipRight()
    {
        if (equipPageTag >= equipContentPos.Count)
        {
            return;
        }
        if (handler_Equip != null)
        {
            StopCoroutine(handler_Equip);
        }
        // Since pages start at 1, equipContentPos[equipPageTag] is the origin of the next page.
        handler_Equip = Move(content_Equip, equipContentPos[equipPageTag]);
        StartCoroutine(handler_Equip);
        equipPageTag++;
        FreshPageTag();
    }

    public void ClickOwnLeft()
    {
        if (ownPageTag == 1)
        {
            return;
        }
        if (handler_Own != null)
        {
            StopCoroutine(handler_Own);
        }
        handler_Own = Move(content_Own, ownContentPos[ownPageTag - 2]);
        StartCoroutine(handler_Own);
        ownPageTag--;
        FreshPageTag();
    }

    /// <summary>
    /// Each fixed update moves the strip up to 25 units toward the target until x is within 0.1;
    /// one 780-unit page takes 32 steps.
    /// </summary>
    IEnumerator Move(Transform tf, Vector3 targetPos)
    {
        while (Mathf.Abs(tf.localPosition.x - targetPos.x) > 0.1f)
        {
            yield return new WaitForFixedUpdate();
            tf.localPosition = Vector3.MoveTowards(tf.localPosition, targetPos, 25f);
        }
    }

    public void ClickOwnRight()
    {
        if (ownPageTag >= ownContentPos.Count)
        {
            return;
        }

        if (handler_Own != null)
        {
            StopCoroutine(handler_Own);
        }
        handler_Own = Move(content_Own, ownContentPos[ownPageTag]);
        StartCoroutine(handler_Own);
        ownPageTag++;
        FreshPageTag();
    }

    #endregion

    /// <summary>
    /// 刷新精英牌的等级
    /// </summary>
    /// <param name="dongtaiID"></param>
    public void FreshElite(long dongtaiID)
    {
        // Find the pool card with this instance ID, reload its proto ID from the item manager,
        // redraw it and rerun the badge checks; the card sits under the slot's cardPos, so the
        // slot's EliteItems is two parents up.
        foreach (var item in showEliteCardsObj_Own)
        {
            if (dongtaiID == item.GetComponent<CardItem>().GetCDItemCard().mID)
            {
                GameCardBase tempCard = item.GetComponent<GameCardBase>();
                GameCardObj go1 = new GameCardObj();
                go1.mProtoID = ItemMgr.GetInstance().cdItemEliteCards[dongtaiID].mProtoID;
                go1.mType = EGameObjType.Neutra;
                tempCard.SetCardInfo(go1);
                //加载卡牌特效
                tempCard.ReceiveSkill();
                item.GetComponent<CardItem>().GetCDItemCard().mProtoID = go1.mProtoID;
                item.GetComponent<CardItem>().mProtoID = go1.mProtoID;
                CheckCardShowState(item.GetComponent<CardItem>(), item.transform.parent.parent.GetComponent<EliteItems>(), dongtaiID);
                break;
            }
        }

        // The same redraw for the equip strip, but without badge checks and without updating
        // CardItem.mProtoID.
        foreach (var item in showEliteCardsObj_Equip)
        {
            if (dongtaiID == item.GetComponent<CardItem>().GetCDItemCard().mID)
            {
                GameCardBase tempCard = item.GetComponent<GameCardBase>();
                GameCardObj go1 = new GameCardObj();
                go1.mProtoID = ItemMgr.GetInstance().cdItemEliteCards[dongtaiID].mProtoID;
                go1.mType = EGameObjType.Neutra;
                tempCard.SetCardInfo(go1);
                //加载卡牌特效
                tempCard.ReceiveSkill();
                item.GetComponent<CardItem>().GetCDItemCard().mProtoID = go1.mProtoID;
                break;
            }
        }
    }
}
