/*
 * Builds and pages the potion loadout screen: a row of nine equip slots for the current hero and a
 * grid of owned potions grouped by proto ID. Init runs on restart, and on the "EquipFresh" event
 * while the screen is enabled. It clears every cached list, moves both scroll contents back to
 * their first-page positions, then builds the equip row before the owned grid, because the
 * equipped potions collected there are taken out of the owned counts. The paging buttons slide
 * each content between stored per-page positions, with one coroutine per row. Leaving sends the
 * proto IDs marked as seen to the server and clears everything.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using ClientNetMsg.DataDef;
using ClientNetMsg;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GlobalDefine;
using Game;
using DrugUI;

public class UIDrug : DevelopEngine.MonoSingleton<UIDrug>, IUIBase
{
    private List<CDItemPotion> drugCards_Own = new List<CDItemPotion>();

    [HideInInspector]
    public Dictionary<int, List<int>> drugCards_Dic = new Dictionary<int, List<int>>();

    /// <summary>
    /// Filled by CreateEquipCard and read by InitDrugOwnCards and CreateOwnCard, so the equip row
    /// must be built first.
    /// </summary>
    private List<CDItemPotion> drugCards_Equip = new List<CDItemPotion>();//玩家当前所佩戴的药水

    [HideInInspector]
    public List<GameObject> showDrugCardsObj_Own = new List<GameObject>();

    private string layerName_DrugCards = "UIScrollViewCardCamera";

    /// <summary>
    /// Proto IDs queued by AddChangeNew, each at most once, and sent by ClickBack.
    /// </summary>
    private List<long> changeNew = new List<long>();

    public Text title;

    public Text heroLVL;//英雄等级
    public GameObject[] heroName;//英雄名字（开发阶段使用）

    public Transform content_Equip;//已装备卡背景
    public Transform content_Own;//所有自己拥有的卡背景

    public Text pageTag_Own;
    public Text pageTag_Equip;

    [HideInInspector]
    public Dictionary<int, EliteItems> allDrugInfo = new Dictionary<int, EliteItems>();//命令通过操作栏范围所有的3D卡的卡牌信息
    /// <summary>
    /// Local positions of each page of the two scroll contents, with index 0 as the first page.
    /// Page tags are 1-based, so page p sits at index p - 1.
    /// </summary>
    private List<Vector3> equipContentPos = new List<Vector3>();
    private List<Vector3> ownContentPos = new List<Vector3>();
    private int maxPageTag_Own = 0;
    private int maxPageTag_Equip = 0;
    private int equipPageTag = 1;
    private int ownPageTag = 1;

    public GameObject prefab_Own;
    public GameObject prefab_Equip;
    public GameObject prefab_DrugCard;

    /// <summary>
    /// The running page-slide coroutine for each row, kept so that a new click can stop it before
    /// starting the next one.
    /// </summary>
    IEnumerator handler_Equip;
    IEnumerator handler_Own;

    void Awake()
    {
        CreateInstance();
        title.text = StrMgr.Get(214);
    }

    void OnEnable()
    {
        EventMgr.AddEventHandler("EquipFresh", EquipFresh);
    }

    void OnDisable()
    {
        EventMgr.RemoveEventHandler("EquipFresh", EquipFresh);
    }

    void EquipFresh(object args)
    {
        Init();
    }

    public GameObject GetCanvasObj()
    {
        return null;
    }

    public void OnQuit()
    {
    }

    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
        Init();
    }

    void Init()
    {
        drugCards_Own.Clear();
        drugCards_Equip.Clear();

        showDrugCardsObj_Own.Clear();
        allDrugInfo.Clear();
        drugCards_Dic.Clear();

        equipPageTag = 1;
        ownPageTag = 1;

        //获取当前英雄及角色信息
        InitHeroInfo();

        // The position lists are measured from the contents' current positions, so moving the
        // contents back to page one first stops a rebuild from offsetting every page by the old
        // scroll. On the first Init the lists are empty and the contents stay where they are.
        if (equipContentPos.Count != 0 && ownContentPos.Count != 0)
        {
            content_Equip.localPosition = equipContentPos[0];
            content_Own.localPosition = ownContentPos[0];
        }

        CreateDrugCards();
    }

    void InitHeroInfo()
    {
        // All name objects are hidden first so that only the current hero's stays on. With no
        // current hero they all stay hidden and the level text keeps its old value.
        for (int i = 0; i < heroName.Length; i++)
        {
            heroName[i].SetActive(false);
        }

        CDHero mainHero = UIHero.Instance.curHero;

        if (mainHero == null)
            return;

        heroLVL.text = mainHero.mLevel.ToString();
        // The last decimal digit of the proto ID picks the object, e.g. proto ID 1003 shows
        // heroName[3].
        heroName[mainHero.mProtoID % 10].SetActive(true);
    }

    void CreateDrugCards()
    {
        // Order matters: CreateEquipCard fills drugCards_Equip, which InitDrugOwnCards uses to
        // drop equipped copies from the owned counts.
        CreateEquipCard();
        InitDrugOwnCards();
        CreateOwnCard();
        FreshPageTag();
    }

    void InitDrugOwnCards()
    {
        //获取玩家背包中的药水
        drugCards_Own = ItemMgr.GetInstance().GetPotions();
        int firstTime_ProtoID = 0;//判断是否第一次进入装备界面的初始ProtoID
        // Copies are grouped by proto ID as they arrive. A new proto ID starts a list holding its
        // item ID, and a following copy with the same proto ID is appended to that list.
        foreach (CDItemPotion drugCards in drugCards_Own)
        {
            if (drugCards.mProtoID != firstTime_ProtoID)
            {
                if (!drugCards_Dic.ContainsKey(drugCards.mProtoID))
                {
                    drugCards_Dic.Add(drugCards.mProtoID, new List<int>());
                    drugCards_Dic[drugCards.mProtoID].Add((int)drugCards.mID);
                }
                else
                {
                    print("Already have this key :" + drugCards.mID);
                }
                firstTime_ProtoID = drugCards.mProtoID;
            }
            else
            {
                drugCards_Dic[firstTime_ProtoID].Add((int)drugCards.mID);
            }
        }

        // Equipped copies are removed from their proto ID's list, so what remains is what can
        // still be equipped. The key itself stays even when its list becomes empty.
        foreach (CDItemPotion drugCards in drugCards_Equip)
        {
            if (drugCards_Dic.ContainsKey(drugCards.mProtoID))
            {
                drugCards_Dic[drugCards.mProtoID].Remove((int)drugCards.mID);
            }
        }
    }

    void CreateEquipCard()
    {
        //清空上次装备卡
        if (content_Equip.childCount != 0)
        {
            UIUtil.ClearAllChildren(content_Equip);
        }
        // Nine slot tiles are always created; only the first heroLevel of them are unlocked.
        int maxDrugCard = 9;

        //获取当前英雄的品阶
        int heroLevel = (int)(HeroMgr.GetInstance().GetCurHero().mQuality) + 2;

        //获取英雄已装备药水列表
        long[] heroPotionID = HeroMgr.GetInstance().GetCurHero().mPotionList;
        List<int> allDrugCards_Equip = new List<int>();
        // Entries of -1 in the hero's potion list mark empty slots and are skipped.
        foreach (long ID in heroPotionID)
        {
            if (ID == -1)
                continue;
            allDrugCards_Equip.Add((int)ID);
        }
        // With more equipped potions than unlocked slots nothing is rebuilt, which leaves
        // drugCards_Equip empty and keeps the page data from the previous build.
        if (allDrugCards_Equip.Count > heroLevel) //英雄最多装备英雄等级+2数量的药水
        {
            return;
        }

        //生成展示卡牌的载体（先根据等级计算出这一行能容纳几张卡）
        int Num = (heroLevel / 5) + 1;

        int widthContent = 775 * Num;//内容，显示出来的大小
        content_Equip.GetComponent<RectTransform>().sizeDelta = new Vector2(widthContent, 0);

        // The page count is heroLevel / 5 rounded up: 5 slots give 1 page and 7 give 2.
        if (heroLevel % 5 == 0)
        {
            maxPageTag_Equip = heroLevel / 5;//页码的上限
        }
        else
        {
            maxPageTag_Equip = (heroLevel / 5) + 1;
        }

        equipContentPos.Clear();
        for (int i = 0; i < maxPageTag_Equip; i++)
        {
            equipContentPos.Add(new Vector3(content_Equip.localPosition.x - (780 * i), content_Equip.localPosition.y, content_Equip.localPosition.z));
        }

        for (int i = 1; i <= maxDrugCard; i++)
        {
            GameObject instObj = Instantiate(prefab_Equip) as GameObject;
            EliteItems eliteItem = instObj.GetComponent<EliteItems>();

            instObj.transform.SetParent(content_Equip);
            instObj.transform.localPosition = Vector3.zero;
            instObj.transform.localScale = new Vector3(1, 1, 1);
            // Slot i shows the i-th equipped potion. With 4 unlocked slots and 2 potions, slots
            // 1–2 get cards, slots 3–4 are open but empty, and slots 5–9 show the lock art.
            if (i <= heroLevel) //解锁的药水位
            {
                if (i <= allDrugCards_Equip.Count)//有药水
                {
                    //创建3D卡
                    GameObject drugCard = Instantiate(prefab_DrugCard) as GameObject;

                    drugCard.name = "EquipDrugCard_" + i;
                    drugCard.transform.SetParent(eliteItem.cardPos);
                    drugCard.transform.localPosition = Vector3.zero;
                    drugCard.transform.localScale = new Vector3(1, 1, 1);

                    //防止滚动条跳动而移动
                    if (drugCard.GetComponent<GameCardTouch>()) Destroy(drugCard.GetComponent<GameCardTouch>());

                    //卡的信息
                    GameCardBase gameCardBase = drugCard.GetComponent<GameCardBase>();
                    GameCardObj info = new GameCardObj();
                    // allDrugCards_Equip holds item IDs, which index cdItemPotions to get the
                    // item; the item's proto ID then keys the usage count in drugConfigDataMap.
                    info.mProtoID = ItemMgr.GetInstance().cdItemPotions[allDrugCards_Equip[i - 1]].mProtoID;
                    info.mType = EGameObjType.Potion;
                    info.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[info.mProtoID].mUsageCount;


                    //设置3D卡的信息
                    gameCardBase.SetCardInfo(info);
                    gameCardBase.ReceiveSkill();

                    Drug3dItem d3d_Item = drugCard.AddComponent<Drug3dItem>();
                    d3d_Item.CDItem = (ItemMgr.GetInstance().cdItemPotions[allDrugCards_Equip[i - 1]]);//数据参数赋值
                    drugCards_Equip.Add(d3d_Item.CDItem);

                    UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(drugCard, layerName_DrugCards);

                    eliteItem.canEquip.SetActive(true);
                    foreach (GameObject gameObj in eliteItem.locking)
                        gameObj.SetActive(false);
                }
                else//新解锁的药水位
                {
                    eliteItem.canEquip.SetActive(true);
                    foreach (GameObject gameObj in eliteItem.locking)
                        gameObj.SetActive(false);
                }
            }
            else   //未解锁的药水位
            {
                eliteItem.canEquip.SetActive(false);
                foreach (GameObject gameObj in eliteItem.locking)
                    gameObj.SetActive(true);
            }
        }
    }

    void CreateOwnCard()
    {
        // With no potions at all the grid is only emptied, and maxPageTag_Own and ownContentPos
        // keep their previous values.
        if (drugCards_Dic.Count == 0)
        {
            UIUtil.ClearAllChildren(content_Own);
            return;
        }

        if (content_Own.childCount != 0)
        {
            UIUtil.ClearAllChildren(content_Own);
        }

        //生成有多少列
        int Num = (drugCards_Dic.Count / 5) + 1;
        int widthContent = 780 * Num;

        content_Own.GetComponent<RectTransform>().sizeDelta = new Vector2(widthContent, 0);

        // Pages are the proto ID count divided by five and rounded up: 10 give 2 pages and 12 give
        // 3.
        if (drugCards_Dic.Count % 5 == 0)
        {
            maxPageTag_Own = (drugCards_Dic.Count / 5);
        }
        else
        {
            maxPageTag_Own = (drugCards_Dic.Count / 5) + 1;
        }

        ownContentPos.Clear();
        for (int i = 0; i < maxPageTag_Own; i++)
        {
            ownContentPos.Add(new Vector3(content_Own.localPosition.x - (780 * i), content_Own.localPosition.y, content_Own.localPosition.z));
        }

        int num = 0;
        foreach (int drugCardID in drugCards_Dic.Keys)
        {
            GameObject instObj = Instantiate(prefab_Own) as GameObject;
            EliteItems eliteItem = instObj.GetComponent<EliteItems>();

            instObj.transform.SetParent(content_Own);
            instObj.transform.localPosition = Vector3.zero;
            instObj.transform.localScale = new Vector3(1, 1, 1);

            GameObject drugCard = Instantiate(prefab_DrugCard) as GameObject;

            drugCard.name = "OwnDrugCard_" + num;
            drugCard.transform.SetParent(eliteItem.cardPos);
            drugCard.transform.localPosition = Vector3.zero;
            drugCard.transform.localScale = new Vector3(1, 1, 1);

            //防止滚动条跳动而移动
            if (drugCard.GetComponent<GameCardTouch>()) Destroy(drugCard.GetComponent<GameCardTouch>());

            CDItemPotion drugConfigData = null;
            // When every copy is equipped the list is empty, so the card data comes from the
            // equipped potion with this proto ID. Otherwise the first unequipped copy is used.
            if (drugCards_Dic[drugCardID].Count == 0)
            {
                foreach (CDItemPotion potion in drugCards_Equip)
                {
                    if (potion.mProtoID == drugCardID)
                    {
                        drugConfigData = potion;
                        break;
                    }
                }
            }
            else
            {
                drugConfigData = ItemMgr.GetInstance().cdItemPotions[drugCards_Dic[drugCardID][0]];
            }

            //卡的信息
            GameCardBase gameCardBase = drugCard.GetComponent<GameCardBase>();
            GameCardObj info = new GameCardObj();
            info.mProtoID = drugConfigData.mProtoID;
            info.mType = EGameObjType.Potion;
            info.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[drugConfigData.mProtoID].mUsageCount;

            //设置3D卡的信息
            gameCardBase.SetCardInfo(info);
            gameCardBase.ReceiveSkill();

            Drug3dItem d3d_Item = drugCard.AddComponent<Drug3dItem>();//挂载药水卡所需要的数据
            d3d_Item.CDItem = drugConfigData; //赋值
            showDrugCardsObj_Own.Add(drugCard);
            // Keyed by proto ID, which is unique here because each key of drugCards_Dic is visited
            // once.
            allDrugInfo.Add(drugConfigData.mProtoID, eliteItem);
            eliteItem.newCard.SetActive(drugConfigData.mIsNew);
            // Counts unequipped copies only, e.g. 3 owned with 1 equipped reads x2.
            eliteItem.cardNum.text = "x" + (drugCards_Dic[drugCardID].Count);
            eliteItem.upgrade.SetActive(false);

            // The equipped marker ends up on if any equipped potion shares this proto ID. The card
            // can then be dragged only if an unequipped copy is left.
            foreach (CDItemPotion potion in drugCards_Equip)
            {
                if (potion.mProtoID == drugConfigData.mProtoID)
                {
                    eliteItem.equip.SetActive(true);
                    d3d_Item.canDrag = (drugCards_Dic[drugConfigData.mProtoID].Count == 0) ? false : true;
                    break;
                }
                else
                {
                    eliteItem.equip.SetActive(false);
                }
            }

            // The loop above never runs on an empty equip list, so the marker is switched off
            // here.
            if (drugCards_Equip.Count == 0)
            {
                eliteItem.equip.SetActive(false);
            }

            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(drugCard, layerName_DrugCards);

            num++;
        }
    }

    void FreshPageTag()
    {
        pageTag_Equip.text = equipPageTag + "/" + maxPageTag_Equip;
        pageTag_Own.text = ownPageTag + "/" + maxPageTag_Own;
    }

    public void ClickBack()
    {
        //返回按钮音效
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1);

        //新药卡转为旧药卡
        MsgNewChangeOldRequest msg = new MsgNewChangeOldRequest();
        msg.mCardList = changeNew;
        msg.type = EItemType.Potion;
        NetMgr.mInstance.SendMsg(msg);

        //由于是DuelScene的子UI，使用MenuMgr的方法进行退出
        if (content_Own.childCount != 0)
        {
            UIUtil.ClearAllChildren(content_Own);
        }
        if (content_Equip.childCount != 0)
        {
            UIUtil.ClearAllChildren(content_Equip);
        }

        // The cached lists are cleared after the sub UI is disabled; the next Init rebuilds them.
        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
        drugCards_Own.Clear();
        drugCards_Equip.Clear();

        showDrugCardsObj_Own.Clear();
        allDrugInfo.Clear();
        drugCards_Dic.Clear();
    }

    public void AddChangeNew(CDItemPotion cdItem, EliteItems eliteItem)
    {
        // Each proto ID is queued once, and a repeat call returns before touching the tile.
        if (changeNew.Contains(cdItem.mProtoID))
        {
            return;
        }
        //防止重复请求类
        if (cdItem.mIsNew && eliteItem.newCard != null)
        {
            eliteItem.newCard.SetActive(false);
        }
        changeNew.Add(cdItem.mProtoID);
    }

    public void ClickEquipLeft()
    {
        // Page tags are 1-based, so the previous page p - 1 is at index p - 2.
        if (equipPageTag == 1) return;

        if (handler_Equip != null)
        {
            // Stopping the running slide keeps two coroutines from pulling the content toward
            // different pages.
            StopCoroutine(handler_Equip);
        }

        handler_Equip = Move(content_Equip, equipContentPos[equipPageTag - 2]);
        StartCoroutine(handler_Equip);

        equipPageTag--;

        FreshPageTag();
    }

    public void ClickEquipRight()
    {
        // The list length is the page count, and the page after page p sits at index p.
        if (equipPageTag >= equipContentPos.Count) return;

        if (handler_Equip != null)
        {
            StopCoroutine(handler_Equip);
        }

        handler_Equip = Move(content_Equip, equipContentPos[equipPageTag]);
        StartCoroutine(handler_Equip);

        equipPageTag++;
        FreshPageTag();
    }

    public void ClickOwnLeft()
    {
        if (ownPageTag == 1) return;

        if (handler_Own != null)
        {
            StopCoroutine(handler_Own);
        }

        handler_Own = Move(content_Own, ownContentPos[ownPageTag - 2]);
        StartCoroutine(handler_Own);

        ownPageTag--;

        FreshPageTag();
    }

    public void ClickOwnRight()
    {
        if (ownPageTag >= ownContentPos.Count) return;

        if (handler_Own != null)
        {
            StopCoroutine(handler_Own);
        }

        handler_Own = Move(content_Own, ownContentPos[ownPageTag]);
        StartCoroutine(handler_Own);

        ownPageTag++;

        FreshPageTag();
    }

    /// <summary>
    /// Moves the content by up to 25 units per physics step until its x is within 0.1 of the
    /// target, so a 780-unit page step takes about 32 steps. The y and z also move toward the
    /// target.
    /// </summary>
    IEnumerator Move(Transform tf, Vector3 targetPos)
    {
        while (Mathf.Abs(tf.localPosition.x - targetPos.x) > 0.1f)
        {
            yield return new WaitForFixedUpdate();

            tf.localPosition = Vector3.MoveTowards(tf.localPosition, targetPos, 25f);
        }
    }

    public void ClickCompose()
    {
        MenuMgr.instance.SwitchToSubUIByID(UIID.Compose);
    }
}
