/*
 * Builds and runs a five-tab shop screen: diamond top-ups, coin goods, card packs, a timed random
 * shop and a contribution shop. Each tab is a horizontally scrolling panel of instantiated item
 * prefabs. Awake loads sprites and fills the diamond, coin, card and contribution panels once.
 * OnRestart runs each time the screen opens: it selects the diamond tab and rebuilds the random
 * shop and the contribution bar. Update counts down to the random shop's next half-hour refresh,
 * asking the server once when the time runs out, and checks for a press-and-hold that opens a card
 * detail view. The public Fresh* and state-change methods read the buyID and buyObj fields and the
 * local player's account, so those fields must already hold the item being bought when such a
 * method is called.
 */
using ClientNetMsg;
using CN.studio.caldario.Network.SocketData;
using DevelopEngine;
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = System.Random;
using GlobalDefine;
using System.Collections.Generic;

/// <summary>
/// Single shop instance provided through MonoSingleton, with panels, prefabs and labels set through
/// serialized fields. mTabButtons and mContent are indexed by the integer value of ShopType, so
/// their order in the Inspector must follow that enum.
/// </summary>
public class UIShop : MonoSingleton<UIShop>, IUIBase
{
    #region 数据

    //标题
    public Text mTitle;
    //TabButton
    public Image[] mTabButtons;
    //Content界面集合
    public Transform[] mContent;
    //ShopItem预设
    public GameObject mPrefab_ShopItem;
    //GameCard预设
    public GameObject mPrefab_FollowersCard;
    /// <summary>
    /// Card prefabs for each item kind: followers for Card, elite for Elite, drug for Drug and
    /// material for Material. The card-building code reads GameCardBase and BoxCollider from each
    /// prefab, so each must carry both.
    /// </summary>
    public GameObject mPrefab_EliteCard;
    public GameObject mPrefab_DrugCard;
    public GameObject mPrefab_MaterialCard;
    //货币Sprite获取路径
    public List<Sprite> mSprite_Diamond = new List<Sprite>();
    /// <summary>
    /// InitImages appends 0, 1, 2 … to each prefix and loads the result from Resources. Later code
    /// uses fixed indexes into these lists: up to [3] for coins, [1] for icons, [1] for tab buttons
    /// and [4] for packages and contribution backgrounds.
    /// </summary>
    string mPath_Diamond = "Images/NewBarUI/Scene_Shop/zuanshi_";
    public List<Sprite> mSprite_Coin = new List<Sprite>();
    string mPath_Coin = "Images/NewBarUI/Scene_Shop/jinbi_";
    public List<Sprite> mSprite_Icon = new List<Sprite>();
    string mPath_Icon = "Images/NewBarUI/Scene_Shop/costIcon_";
    public List<Sprite> mSprite_TabButton = new List<Sprite>();
    public string mPath_TabButton = "Images/NewBarUI/Scene_Shop/yeqian_";
    public List<Sprite> mSprite_Package = new List<Sprite>();
    string mPath_Package = "Images/NewBarUI/Scene_Bag/kabao_";
    public List<Sprite> mSprite_ContriBG = new List<Sprite>();
    public string mPath_ContriBG = "Images/NewBarUI/Scene_Shop/wupinkuang_";
    //当前界面类型
    public ShopType curType;
    //购买类型
    [HideInInspector]
    public int buyID;
    /// <summary>
    /// buyID and buyObj describe the item of the current purchase. FreshDiamondState looks up buyID
    /// in mDiamondIsBuy and GetDic. Both it and ChangeRandomShopItemState update the ShopItems
    /// found on buyObj itself.
    /// </summary>
    [HideInInspector]
    public GameObject buyObj;
    [HideInInspector]
    public BuyType buyType;

    //刷新随机商店按钮
    public GameObject mButton_Fresh;
    //距离下次刷新时间
    public Text mRandomShopTime;
    /// <summary>
    /// Moment of the next random shop refresh. CheckRandomStoreFreshTime computes it, and
    /// FreshRandomShopTime compares it each frame with the server clock.
    /// </summary>
    private System.DateTime randNextFreshTime;
    /// <summary>
    /// Limits FreshRandomShopTime to one automatic refresh request per countdown.
    /// CheckRandomStoreFreshTime clears it again.
    /// </summary>
    private bool mFreshRequested;

    //贡献度相关
    public GameObject mContribute;
    /// <summary>
    /// Contribution fill bar and number. FreshConValue sets the fill to value / 10000, capped at 1.
    /// </summary>
    public Image mConValue;
    public Text mConValueTxt;

    //卡牌详情界面
    public ShopCardDetail mDetail;

    //选中物件
    float mButtonDownTime = 0;
    //Camera
    public Camera mCamera;
    /// <summary>
    /// Layer mask built in Awake from the "UI" layer. It is passed to Physics.Raycast so that only
    /// colliders on that layer are hit.
    /// </summary>
    int mLayer;

    /// <summary>
    /// Tip and daily-purchase labels. SwitchShopType shows them only on some tabs.
    /// </summary>
    public Text mRandomContriCardShopTip;
    public Text mCardShopBuyTime;
    public Text mCardTip;

    /// <summary>
    /// Colour applied to the cost number of every item in the coin, card and contribution panels.
    /// </summary>
    public Color mColor_Diamond = new Color(0f, 223f, 255f, 255f);

    //记录当前是否钻石商店道具已被购买
    private static Dictionary<int, bool> mDiamondIsBuy = new Dictionary<int, bool>();

    /// <summary>
    /// Pointer position when a press began. CheckIfShowCardDetail compares it with the current
    /// position so that a horizontal drag does not open the card detail.
    /// </summary>
    private Vector3 startPos;
    #endregion

    #region 系统

    /// <summary>
    /// Recomputes the refresh deadline each time the shop object becomes active. This also clears
    /// the one-request guard, so a new automatic refresh can be sent after the shop is reopened.
    /// </summary>
    private void OnEnable()
    {
        CheckRandomStoreFreshTime();
    }

    /// <summary>
    /// Takes the account's last manual refresh time, stored in DateTime binary form, and rounds it
    /// up to the next :30 or :00. For example, 10:12 plus 18 minutes gives 10:30, and 10:45 plus 15
    /// minutes gives 11:00. Seconds are kept, so 10:12:40 gives 10:30:40. A minute of exactly 0 or
    /// 30 moves a full half hour ahead.
    /// </summary>
    private void CheckRandomStoreFreshTime()
    {
        // The guard is cleared before the null check, so it resets even without an account. With
        // no local player or account, the previous deadline stays unchanged.
        mFreshRequested = false;
        if (PlayerMgr.GetInstance().mLocalPlayer == null || PlayerMgr.GetInstance().mLocalPlayer.GetAccount() == null)
        {
            return;
        }

        long lastRefreshTime = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mLastManuallyRefreshStoreTime;
        System.DateTime lastRefreshTimeDate = System.DateTime.FromBinary(lastRefreshTime);
        int minute = lastRefreshTimeDate.Minute;

        if (minute < 30)
        {
            randNextFreshTime = lastRefreshTimeDate.AddMinutes(30 - minute);
        }
        else
        {
            randNextFreshTime = lastRefreshTimeDate.AddMinutes(60 - minute);
        }
    }

    /// <summary>
    /// InitImages must run before Init, because the item builders index the sprite lists that
    /// InitImages fills. The diamond, coin, card and contribution panels are built only here, so
    /// later changes to those goods appear only if Init runs again.
    /// </summary>
    private void Awake()
    {
        InitImages();
        Init();
        // Shifting 1 left by the layer index turns the layer number into the bit mask that
        // Physics.Raycast expects.
        mLayer = 1 << LayerMask.NameToLayer("UI");

        mTitle.text = StrMgr.Get(806);

        // For English only, the contribution number label is moved to a fixed local position.
        // Other languages keep the prefab position.
        if (StrMgr.language == ELanType.ELT_EN)
        {
            //钻石：
            mConValueTxt.transform.localPosition = new Vector3(18.33f,0,0);
        }

        //卡片数量//价格综合最优推荐（每次至多卡片上限+1），可在贡献度界面可见
        mCardTip.text = StrMgr.Get(1364);
    }

    /// <summary>
    /// Each frame first refreshes the countdown text, which may send the automatic refresh request,
    /// and then handles the press-and-hold card detail.
    /// </summary>
    private void Update()
    {
        FreshRandomShopTime();
        CheckIfShowCardDetail();
    }
    #endregion

    #region IUIBase接口实现

    /// <summary>
    /// Returns null, so the shop exposes no canvas object through IUIBase.
    /// </summary>
    public GameObject GetCanvasObj()
    {
        return null;
    }

    public void OnQuit()
    {
    }

    /// <summary>
    /// Runs when the shop screen opens. It narrows the viewport of the camera tagged "Scroll" to x
    /// 0.251 and width 0.61 (ClickBack restores 0.15 and 0.7), then shows the diamond tab. It also
    /// rebuilds the random shop from StoreMgr, redraws the contribution bar and resets the panel
    /// positions.
    /// </summary>
    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
        Camera tCamera = GameObject.FindGameObjectWithTag("Scroll").GetComponent<Camera>();
        tCamera.rect = new Rect(0.251f, 0, 0.61f, 1);


        curType = ShopType.Diamond;
        SwitchShopType(curType);
        InitRandomShop();
        // FreshConValue draws only when the menu's current sub-system is MARKET, so the bar
        // updates here only if that is already set.
        FreshConValue();
        InitContentPos();
    }
    #endregion

    #region 功能函数

    //修改购物界面Content初始位置
    private void InitContentPos()
    {
        // Sets every panel's local x to 1000 and keeps its y and z, so each opening starts from
        // the same horizontal offset.
        foreach (var item in mContent)
        {
            item.GetComponent<RectTransform>().localPosition = new Vector3(1000, item.GetComponent<RectTransform>().localPosition.y,
                                                            item.GetComponent<RectTransform>().localPosition.z);
        }
    }

    //加载纹理
    private void InitImages()
    {
        // Each loop loads prefix plus index from Resources. Missing sprites are skipped, and
        // entries already in a list are not added again. A missing asset therefore shifts later
        // entries down, and the fixed indexes used elsewhere then point at another sprite or past
        // the end of the list.
        for (int i = 0; i <= 3; i++)
        {
            string path = mPath_Diamond + i;
            Sprite sprite = Resources.Load<Sprite>(path);

            if (sprite != null && !mSprite_Diamond.Contains(sprite))
            {
                mSprite_Diamond.Add(sprite);
            }
        }

        for (int i = 0; i <= 3; i++)
        {
            string path = mPath_Coin + i;
            Sprite sprite = Resources.Load<Sprite>(path);

            if (sprite != null && !mSprite_Coin.Contains(sprite))
            {
                mSprite_Coin.Add(sprite);
            }
        }

        for (int i = 0; i <= 2; i++)
        {
            string path = mPath_Icon + i;
            Sprite sprite = Resources.Load<Sprite>(path);

            if (sprite != null && !mSprite_Icon.Contains(sprite))
            {
                mSprite_Icon.Add(sprite);
            }
        }

        for (int i = 0; i <= 1; i++)
        {
            string path = mPath_TabButton + i;
            Sprite sprite = Resources.Load<Sprite>(path);

            if (sprite != null && !mSprite_TabButton.Contains(sprite))
            {
                mSprite_TabButton.Add(sprite);
            }
        }

        for (int i = 0; i <= 4; i++)
        {
            string path = mPath_Package + i;
            Sprite sprite = Resources.Load<Sprite>(path);

            if (sprite != null && !mSprite_Package.Contains(sprite))
            {
                mSprite_Package.Add(sprite);
            }
        }

        for (int i = 0; i <= 4; i++)
        {
            string path = mPath_ContriBG + i;
            Sprite sprite = Resources.Load<Sprite>(path);

            if (sprite != null && !mSprite_ContriBG.Contains(sprite))
            {
                mSprite_ContriBG.Add(sprite);
            }
        }
    }

    //初始化
    public void Init()
    {
        // Builds the four fixed panels in order. The random panel is built separately by
        // InitRandomShop, from OnRestart and from the refresh reply.
        InitButton();

        InitDiamondShop();
        InitMoneyShop();
        InitCardShop();
        //随机商店初始化时生成
        InitContributeShop();
        //贡献度商店初始化时生成
    }

    //初始化按钮监听
    private void InitButton()
    {
        if (mTabButtons == null)
        {
            return;
        }

        for (int i = 0; i < mTabButtons.Length; i++)
        {
            // Copies the loop index so each listener keeps its own tab. Capturing i directly would
            // leave every button using the final value of i. The button order must match the
            // ShopType values.
            int temp = i;
            mTabButtons[i].GetComponent<Button>().onClick.AddListener(delegate
            {
                SwitchShopType((ShopType)temp);
            });
        }
    }

    //记录钻石界面宝石物品的购买状态
    public static void InitDiamondBuyState(Dictionary<int, bool> state)
    {
        mDiamondIsBuy = state;
    }

    //初始化钻石界面
    private void InitDiamondShop()
    {
        // Clears the panel first so a rebuild does not stack new items on old ones.
        UIUtil.ClearAllChildren(mContent[(int)ShopType.Diamond]);

        List<PayConfigData> items = PayManager.mInstance.payItems;

        // An empty PayManager list only logs a message and leaves the diamond panel empty, with no
        // size set.
        if (items.Count == 0)
        {
            UIUtil.Log("DiamondShop have no item");
            return;
        }
        SetContentSize(mContent[(int)ShopType.Diamond].GetComponent<RectTransform>(), items.Count);

        //Unity基础版
        if (StaticDataMgr.mInstance.eversionType != mEversionType.InTouch)
        {
            foreach (var item in items)
            {
                ChargeConfig mConfig;
                mConfig = new ChargeConfig();
                mConfig.mID = item.mID;
                mConfig.basicDiamond = item.mItemNums;
                mConfig.presentDiamond = item.mSendNum;
                // The shown total adds the bonus to the base count; for example, 60 base and 6
                // bonus gives 66.
                mConfig.diamondNum = mConfig.basicDiamond + mConfig.presentDiamond;
                mConfig.moneyNum = item.mRMBCost;
                mConfig.dollarNum = item.mDollerCost;
                mConfig.name = item.mName;

                // The ShopItems component lives on child 2 of the prefab root. The root, reached
                // through transform.parent, is what gets parented to the panel and given zero
                // position and unit scale.
                ShopItems mItem = Object.Instantiate(mPrefab_ShopItem).transform.GetChild(2).GetComponent<ShopItems>();
                mItem.transform.parent.SetParent(mContent[(int)ShopType.Diamond]);
                mItem.transform.parent.localPosition = Vector3.zero;
                mItem.transform.parent.localScale = new Vector3(1, 1, 1);

                mItem.config = mConfig;
                mItem.mItemType = EShopItemType.Dollar;
                mItem.RenderSelf();
                // The name line after RenderSelf depends on mDiamondIsBuy. true keeps just the
                // name, and false adds a second line with a localized label and the bonus count.
                // An ID missing from the map keeps whatever text RenderSelf produced.
                if (mDiamondIsBuy.ContainsKey(item.mID) && mDiamondIsBuy[item.mID])
                {
                    mItem.itemName.text = item.mName;
                }
                else if (mDiamondIsBuy.ContainsKey(item.mID) && !mDiamondIsBuy[item.mID])
                {
                    mItem.itemName.text = item.mName + "\r\n" + StrMgr.Get(1365) + mConfig.presentDiamond;
                }
            }
        }
        //InTouch版
        else
        {
            foreach (var item in PayManager.mInstance.payItems)
            {
                ChargeConfig mConfig;
                {
                    mConfig = new ChargeConfig();
                    mConfig.mID = item.mID;
                    mConfig.basicDiamond = item.mItemNums;
                    mConfig.presentDiamond = item.mSendNum;
                    mConfig.diamondNum = mConfig.basicDiamond + mConfig.presentDiamond;
                    // Each field here comes from a separate GetDic call, and each call scans the
                    // product list. The matching entry must contain "price", "price_amount" and
                    // "title", and "description" for the unbought case below.
                    mConfig.moneyNumStr = GetDic(item.mID)["price"];
                    mConfig.price = GetDic(item.mID)["price_amount"];
                    mConfig.name = GetDic(item.mID)["title"];
                }

                ShopItems mItem = Object.Instantiate(mPrefab_ShopItem).transform.GetChild(2).GetComponent<ShopItems>();
                mItem.transform.parent.SetParent(mContent[(int)ShopType.Diamond]);
                mItem.transform.parent.localPosition = Vector3.zero;
                mItem.transform.parent.localScale = new Vector3(1, 1, 1);

                mItem.config = mConfig;
                mItem.mItemType = EShopItemType.Dollar;
                mItem.RenderSelf();
                if (mDiamondIsBuy.ContainsKey(item.mID) && mDiamondIsBuy[item.mID])
                {
                    mItem.itemName.text = GetDic(item.mID)["title"] ;
                }
                else if (mDiamondIsBuy.ContainsKey(item.mID) && !mDiamondIsBuy[item.mID])
                {
                    mItem.itemName.text = GetDic(item.mID)["title"] +"\r\n"+ GetDic(item.mID)["description"];
                }
            }
        }
    }

    /// <summary>
    /// Finds the store product info entry for a pay item. IDs 2, 3, 5, 7, 10 and 15 are first
    /// mapped to 101 through 106 in that order, and any other ID is used as it is. It then returns
    /// the first entry whose "productId" parses to that number, or null if none does. For example,
    /// 5 becomes 103, which returns the entry with productId "103". int.Parse throws on an entry
    /// whose productId is not an integer.
    /// </summary>
    public Dictionary<string, string> GetDic(int productId)
    {

        switch (productId)
        {
            case 2:
                productId = 101;
                break;
            case 3:
                productId = 102;
                break;
            case 5:
                productId = 103;
                break;
            case 7:
                productId = 104;
                break;
            case 10:
                productId = 105;
                break;
            case 15:
                productId = 106;
                break;
        }
        foreach (var item in MoudleInTouch.mInstance.shopInfoList)
        {
            if (int.Parse(item["productId"]) == productId)
            {
                return item;
            }
        }
        return null;
    }
    //初始化金币界面
    private void InitMoneyShop()
    {
        UIUtil.ClearAllChildren(mContent[(int)ShopType.Money]);
        // Coin goods always show a diamond cost, using icon [1] and discount_diamond.
        List<ShopConfigData> items = MarketUI.ShopDataInterface.GetInstance().GetMoneyMarketGoods();
        SetContentSize(mContent[(int)ShopType.Money].GetComponent<RectTransform>(), items.Count);

        for (int i = 0; i < items.Count; i++)
        {
            ShopItems mItem;
            mItem = Object.Instantiate(mPrefab_ShopItem).transform.GetChild(2).GetComponent<ShopItems>();
            mItem.transform.parent.SetParent(mContent[(int)ShopType.Money]);
            mItem.transform.parent.localPosition = Vector3.zero;
            mItem.transform.parent.localScale = new Vector3(1, 1, 1);
            mItem.mItemType = (EShopItemType)items[i].mItemType;

            mItem.itemName.text = items[i].Name;

            //买东西花的货币类型;标签显示的
            mItem.costNumber.color = mColor_Diamond;
            mItem.costIcon.sprite = mSprite_Icon[1];
            mItem.costIcon.SetNativeSize();
            mItem.costNumber.text = items[i].discount_diamond.ToString();

            //标签背景
            if (items[i].discount_diamond <= 100)
            {
                // The background picks a coin sprite by diamond price: up to 100 uses [0],
                // 101–1000 uses [1], 1001–5000 uses [2] and 5001–10000 uses [3]. For example, 1500
                // gives [2]. Prices above 10000 keep the prefab's sprite.
                mItem.image.sprite = mSprite_Coin[0];
            }
            else if (items[i].discount_diamond > 100 && items[i].discount_diamond <= 1000)
            {
                mItem.image.sprite = mSprite_Coin[1];
            }
            else if (items[i].discount_diamond > 1000 && items[i].discount_diamond <= 5000)
            {
                mItem.image.sprite = mSprite_Coin[2];
            }
            else if (items[i].discount_diamond > 5000 && items[i].discount_diamond <= 10000)
            {
                mItem.image.sprite = mSprite_Coin[3];
            }

            // Scale is reset to 1 here; package items in the card panel use 0.6 instead.
            mItem.image.transform.localScale = new Vector3(1, 1, 1);
            mItem.image.SetNativeSize();

            //标签上的数量
            mItem.number.text = "x" + items[i].packageCnt.ToString();

            //存储数据
            ChargeConfig mConfig;
            // The item keeps only its ID and diamond price in its ChargeConfig.
            mConfig = new ChargeConfig();
            mConfig.mID = items[i].mID;
            mConfig.diamondNum = items[i].discount_diamond;

            mItem.config = mConfig;
        }
    }

    //初始化卡牌界面
    private void InitCardShop()
    {
        UIUtil.ClearAllChildren(mContent[(int)ShopType.Card]);

        List<ShopConfigData> items = MarketUI.ShopDataInterface.GetInstance().GetCardMarketGoods();
        SetContentSize(mContent[(int)ShopType.Card].GetComponent<RectTransform>(), items.Count);

        for (int i = 0; i < items.Count; i++)
        {
            ShopItems mItem;
            mItem = Object.Instantiate(mPrefab_ShopItem).transform.GetChild(2).GetComponent<ShopItems>();
            mItem.transform.parent.SetParent(mContent[(int)ShopType.Card]);
            mItem.transform.parent.localPosition = Vector3.zero;
            mItem.transform.parent.localScale = new Vector3(1, 1, 1);
            mItem.mItemType = (EShopItemType)items[i].mItemType;

            // The name gets a second line naming the bundled package and its count only when
            // packageID is non-zero and found in ShopPackageDataMap. Otherwise the plain name is
            // shown.
            if (items[i].packageID != 0 && StaticDataMgr.mInstance.ShopPackageDataMap.ContainsKey(items[i].packageID))
            {
                mItem.itemName.text = items[i].Name + "\r\n" + StrMgr.Get(1362) + StaticDataMgr.mInstance.ShopPackageDataMap[items[i].packageID].mName + " x" + items[i].packageCnt;
            }
            else
            {
                mItem.itemName.text = items[i].Name;
            }

            //买东西花的货币类型
            mItem.costNumber.color = mColor_Diamond;

            // A coin price of zero or less means the item is priced in diamonds, shown with icon
            // [1] and discount_diamond. Otherwise the item shows icon [0] and discount_coin.
            if (items[i].discount_coin <= 0)
            {
                mItem.costIcon.sprite = mSprite_Icon[1];
                mItem.costIcon.SetNativeSize();
                mItem.costNumber.text = items[i].discount_diamond.ToString();
            }
            else
            {
                mItem.costIcon.sprite = mSprite_Icon[0];
                mItem.costIcon.SetNativeSize();
                mItem.costNumber.text = items[i].discount_coin.ToString();
            }



            #region GameCard
            GameObject card = null;
            Game.GameCardObj mCardObj = new Game.GameCardObj();
            mCardObj.mProtoID = items[i].mItemID;

            // ShopConfigData stores mItemType as an int, so the cases cast the enum. The four card
            // kinds hide the label image and count and get a 3D card. The package kinds keep the
            // label and show a package sprite at 0.6 scale with the package count. LiZiPackage and
            // unlisted types change nothing and get no card.
            switch (items[i].mItemType)
            {
                //士兵
                case (int)EShopItemType.Card:
                    {
                        mItem.image.gameObject.SetActive(false);
                        mItem.number.gameObject.SetActive(false);
                        card = Object.Instantiate(mPrefab_FollowersCard);
                        mCardObj.mType = Game.EGameObjType.Soldier;
                    }
                    break;
                //素材
                case (int)EShopItemType.Material:
                    {
                        mItem.image.gameObject.SetActive(false);
                        mItem.number.gameObject.SetActive(false);
                        card = Object.Instantiate(mPrefab_MaterialCard);
                        mCardObj.mType = Game.EGameObjType.Material;
                    }
                    break;
                //英雄
                case (int)EShopItemType.Elite:
                    {
                        mItem.image.gameObject.SetActive(false);
                        mItem.number.gameObject.SetActive(false);
                        card = Object.Instantiate(mPrefab_EliteCard);
                        mCardObj.mType = Game.EGameObjType.Neutra;
                    }
                    break;
                //药水
                case (int)EShopItemType.Drug:
                    {
                        mItem.image.gameObject.SetActive(false);
                        mItem.number.gameObject.SetActive(false);
                        card = Object.Instantiate(mPrefab_DrugCard);
                        mCardObj.mType = Game.EGameObjType.Potion;
                    }
                    break;
                // 赠送私有卡池的卡包
                case (int)EShopItemType.ZhouxinglongPackage:
                    {
                        mItem.image.sprite = mSprite_Package[0];
                        mItem.image.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                        mItem.number.text = "x" + items[i].packageCnt.ToString();
                    }
                    break;
                case (int)EShopItemType.ShalinPackage:
                    {
                        mItem.image.sprite = mSprite_Package[1];
                        mItem.image.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                        mItem.number.text = "x" + items[i].packageCnt.ToString();
                    }
                    break;
                case (int)EShopItemType.SiTanPackage:
                    {
                        mItem.image.sprite = mSprite_Package[2];
                        mItem.image.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                        mItem.number.text = "x" + items[i].packageCnt.ToString();
                    }
                    break;
                case (int)EShopItemType.LiZiPackage:
                    {

                    }
                    break;
                case (int)EShopItemType.LianjinPackage:
                    {
                        mItem.image.sprite = mSprite_Package[3];
                        mItem.image.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                        mItem.number.text = "x" + items[i].packageCnt.ToString();
                    }
                    break;
                // 混合卡包
                case (int)EShopItemType.MixturePackage:
                    {
                        mItem.image.sprite = mSprite_Package[4];
                        mItem.image.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                        mItem.number.text = "x" + items[i].packageCnt.ToString();
                    }
                    break;
            }

            //标签图片
            if (mItem.image.gameObject.activeSelf)
            {
                // Only a visible label is resized to its sprite's native size.
                mItem.image.SetNativeSize();
            }

            // The card is parented under the item's pos anchor, shifted 64 units left and scaled
            // by 300. Its children are moved to the card camera's layer and its BoxCollider is
            // disabled, so raycasts cannot hit it. CheckIfShowCardDetail finds the card through
            // mItem.mCard instead.
            if (card != null)
            {
                Game.GameCardBase obj = card.GetComponent<Game.GameCardBase>();
                obj.SetCardInfo(mCardObj);
                obj.ReceiveSkill();
                card.transform.SetParent(mItem.pos);
                card.transform.localPosition = new Vector3(-64, 0, 0);
                card.transform.localScale = new Vector3(300, 300, 300);

                UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(card, "UIScrollViewCardCamera");
                card.GetComponent<BoxCollider>().enabled = false;
                mItem.mCard = card;
            }
            #endregion


            //存储数据
            ChargeConfig mConfig;
            mConfig = new ChargeConfig();
            mConfig.mID = items[i].mID;
            mConfig.diamondNum = items[i].discount_diamond;

            mItem.config = mConfig;
        }
    }

    /// <summary>
    /// Only sends the purchase request with the given package ID; nothing on screen changes here.
    /// </summary>
    public void ClickBuyCardItem(int id)
    {
        MsgStoreRequest request = new MsgStoreRequest();
        request.mItemPackageID = id;
        ServerDataHandler.instance.SendMsg(request);
    }

    //初始化随机商店
    private void InitRandomShop()
    {
        // Updates the refresh button's price first, then clears and rebuilds the random panel from
        // StoreMgr's current list.
        FreshDiamondNumber();

        UIUtil.ClearAllChildren(mContent[(int)ShopType.Random]);

        //获取随机项目
        CreateRandomShopGoods();
    }

    //生成随机商店商品
    private void CreateRandomShopGoods()
    {
        // Each random entry's proto ID is looked up in shopConfigDataMap, whose indexer throws if
        // the ID is missing. The entry supplies the item type and sold state. The config supplies
        // the name, prices, count and card prototype.
        List<ShopItem> items = StoreMgr.GetInstance().GetRandomItems();

        SetContentSize(mContent[(int)ShopType.Random].GetComponent<RectTransform>(), items.Count);

        for (int i = 0; i < items.Count; i++)
        {
            ShopItems mItem;
            mItem = Object.Instantiate(mPrefab_ShopItem).transform.GetChild(2).GetComponent<ShopItems>();
            mItem.transform.parent.SetParent(mContent[(int)ShopType.Random]);
            mItem.transform.parent.localPosition = Vector3.zero;
            mItem.transform.parent.localScale = new Vector3(1, 1, 1);

            ShopConfigData shopData = StaticDataMgr.mInstance.shopConfigDataMap[items[i].mItemProtoID];

            mItem.mItemType = items[i].mItemType;

            ChargeConfig mConfig;
            mConfig = new ChargeConfig();
            mConfig.mID = shopData.mID;
            mConfig.moneyNum = shopData.discount_coin;
            mConfig.diamondNum = shopData.discount_diamond;

            mItem.config = mConfig;

            //售出
            mItem.mLockObj.SetActive(items[i].mAlreadyBuy);

            //贡献度背景
            if (shopData.mPos == 3)
            {
                // Config entries with mPos 3 use background [2] on the ShopItems object's own
                // first child. The contribution panel instead sets the prefab root's first child.
                mItem.transform.GetChild(0).GetComponent<Image>().sprite = mSprite_ContriBG[2];
            }

            // A quantity suffix is added only for more than one; for example, mItemNum 3 gives
            // "Name x3".
            if (shopData.mItemNum > 1)
            {
                mItem.itemName.text = shopData.Name + " x" + shopData.mItemNum;
            }
            else
            {
                mItem.itemName.text = shopData.Name;
            }

            mItem.number.GetComponent<Text>().gameObject.SetActive(false);

            if (shopData.discount_coin <= 0)
            {
                mItem.costIcon.sprite = mSprite_Icon[1];
                mItem.costIcon.SetNativeSize();
                mItem.costNumber.text = shopData.discount_diamond.ToString();
            }
            else
            {
                mItem.costIcon.sprite = mSprite_Icon[0];
                mItem.costIcon.SetNativeSize();
                mItem.costNumber.text = shopData.discount_coin.ToString();
            }
            // Hides the first prefab child under pos. The card added below becomes a later child
            // and stays visible.
            mItem.pos.GetChild(0).gameObject.SetActive(false);

            #region GameCard 
            GameObject card = null;
            Game.GameCardObj mCardObj = new Game.GameCardObj();
            mCardObj.mProtoID = shopData.mItemID;

            // This switch uses the ShopItem enum directly, and only the four card kinds produce a
            // card; other types show none. Drug cards also get mExpendmagic from the drug's
            // mUsageCount, so drugConfigDataMap must contain the proto ID.
            switch (items[i].mItemType)
            {
                //士兵
                case EShopItemType.Card:
                    {
                        card = Object.Instantiate(mPrefab_FollowersCard);
                        mCardObj.mType = Game.EGameObjType.Soldier;
                    }
                    break;
                //素材
                case EShopItemType.Material:
                    {
                        card = Object.Instantiate(mPrefab_MaterialCard);
                        mCardObj.mType = Game.EGameObjType.Material;
                    }
                    break;
                //英雄
                case EShopItemType.Elite:
                    {
                        card = Object.Instantiate(mPrefab_EliteCard);
                        mCardObj.mType = Game.EGameObjType.Neutra;
                    }
                    break;
                //药水
                case EShopItemType.Drug:
                    {
                        card = Object.Instantiate(mPrefab_DrugCard);
                        mCardObj.mType = Game.EGameObjType.Potion;
                        mCardObj.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[mCardObj.mProtoID].mUsageCount;
                    }
                    break;
            }
            if (card != null)
            {
                Game.GameCardBase obj = card.GetComponent<Game.GameCardBase>();
                obj.SetCardInfo(mCardObj);
                obj.ReceiveSkill();
                card.transform.SetParent(mItem.pos);
                card.transform.localPosition = new Vector3(-64, 0, 0);
                card.transform.localScale = new Vector3(300, 300, 300);

                UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(card, "UIScrollViewCardCamera");
                card.GetComponent<BoxCollider>().enabled = false;
                mItem.mCard = card;
            }
            #endregion

        }
    }

    //生成贡献度商店
    private void InitContributeShop()
    {
        UIUtil.ClearAllChildren(mContent[(int)ShopType.Contribute]);

        // StoreMgr supplies the config entries directly. Unlike the random shop, there is no
        // per-entry sold state.
        List<ShopConfigData> items = StoreMgr.GetInstance().GetContributeItems();

        SetContentSize(mContent[(int)ShopType.Contribute].GetComponent<RectTransform>(), items.Count);



        for (int i = 0; i < items.Count; i++)
        {
            ShopItems mItem;
            mItem = Object.Instantiate(mPrefab_ShopItem).transform.GetChild(2).GetComponent<ShopItems>();
            mItem.transform.parent.SetParent(mContent[(int)ShopType.Contribute]);
            mItem.transform.parent.localPosition = Vector3.zero;
            mItem.transform.parent.localScale = new Vector3(1, 1, 1);
            mItem.mItemType = (EShopItemType)items[i].mItemType;

            //包赠送东西的类型
            if (items[i].packageID != 0)
            {
                // A non-zero packageID is looked up in cardConfigDataMa, so here it names a card,
                // and that ID must be present there.
                mItem.itemName.text = items[i].Name + "\r\n" + StrMgr.Get(1362) + StaticDataMgr.mInstance.cardConfigDataMa[items[i].packageID].Name;
            }
            else
            {
                mItem.itemName.text = items[i].Name;
            }

            //买东西花的货币类型
            mItem.costNumber.color = mColor_Diamond;

            if (items[i].discount_coin <= 0)
            {
                mItem.costIcon.sprite = mSprite_Icon[1];
                mItem.costIcon.SetNativeSize();
                mItem.costNumber.text = items[i].discount_diamond.ToString();
            }
            else
            {
                mItem.costIcon.sprite = mSprite_Icon[0];
                mItem.costIcon.SetNativeSize();
                mItem.costNumber.text = items[i].discount_coin.ToString();
            }


            #region GameCard
            // Every contribution entry is shown as a card, so the label image and count are always
            // hidden. The steps after the switch use card, which only the four card kinds set.
            mItem.image.gameObject.SetActive(false);
            mItem.number.gameObject.SetActive(false);
            GameObject card = null;
            Game.GameCardObj mCardObj = new Game.GameCardObj();
            mCardObj.mProtoID = items[i].mItemID;

            switch (items[i].mItemType)
            {
                //士兵
                case (int)EShopItemType.Card:
                    {
                        card = Object.Instantiate(mPrefab_FollowersCard);
                        mCardObj.mType = Game.EGameObjType.Soldier;
                    }
                    break;
                //素材
                case (int)EShopItemType.Material:
                    {
                        card = Object.Instantiate(mPrefab_MaterialCard);
                        mCardObj.mType = Game.EGameObjType.Material;
                    }
                    break;
                //英雄
                case (int)EShopItemType.Elite:
                    {
                        card = Object.Instantiate(mPrefab_EliteCard);
                        mCardObj.mType = Game.EGameObjType.Neutra;
                    }
                    break;
                //药水
                case (int)EShopItemType.Drug:
                    {
                        card = Object.Instantiate(mPrefab_DrugCard);
                        mCardObj.mType = Game.EGameObjType.Potion;
                        mCardObj.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[mCardObj.mProtoID].mUsageCount;
                    }
                    break;
            }
            Game.GameCardBase obj = card.GetComponent<Game.GameCardBase>();
            obj.SetCardInfo(mCardObj);
            obj.ReceiveSkill();
            card.transform.SetParent(mItem.pos);
            card.transform.localPosition = new Vector3(-64, 0, 0);
            card.transform.localScale = new Vector3(300, 300, 300);

            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(card, "UIScrollViewCardCamera");
            card.GetComponent<BoxCollider>().enabled = false;
            mItem.mCard = card;
            //标签图片
            mItem.image.SetNativeSize();
            //标签背景
            if (items[i].contributeValue >= 0 && items[i].contributeValue < 500)
            {
                // The background is chosen by required contribution: 0–499 uses [0], 500–1999 uses
                // [1], 2000–4999 uses [2], 5000–9999 uses [3], and 10000 and up uses [4]. For
                // example, 2500 gives [2]. Negative values keep the prefab sprite.
                mItem.transform.parent.GetChild(0).GetComponent<Image>().sprite = mSprite_ContriBG[0];
            }
            else if (items[i].contributeValue >= 500 && items[i].contributeValue < 2000)
            {
                mItem.transform.parent.GetChild(0).GetComponent<Image>().sprite = mSprite_ContriBG[1];
            }
            else if (items[i].contributeValue >= 2000 && items[i].contributeValue < 5000)
            {
                mItem.transform.parent.GetChild(0).GetComponent<Image>().sprite = mSprite_ContriBG[2];
            }
            else if (items[i].contributeValue >= 5000 && items[i].contributeValue < 10000)
            {
                mItem.transform.parent.GetChild(0).GetComponent<Image>().sprite = mSprite_ContriBG[3];
            }
            else if (items[i].contributeValue >= 10000)
            {
                mItem.transform.parent.GetChild(0).GetComponent<Image>().sprite = mSprite_ContriBG[4];
            }

            #endregion

            //存储数据
            ChargeConfig mConfig;
            mConfig = new ChargeConfig();
            mConfig.mID = items[i].mID;
            mConfig.diamondNum = items[i].discount_diamond;
            // needConNum carries the contribution requirement alongside the diamond price.
            mConfig.needConNum = items[i].contributeValue;

            mItem.config = mConfig;
        }
    }

    //设置数量
    private void SetContentSize(RectTransform conten, int num)
    {
        // The width is 206 per item minus 10; for example, 5 items give 1020 and zero items give
        // -10. The height delta is 0, so the vertical size follows the anchors.
        conten.GetComponent<RectTransform>().sizeDelta = new Vector2(206 * num - 10, 0);
    }

    //打开子界面
    public void SwitchShopType(ShopType type)
    {
        // All tabs get sprite [0], then the chosen tab gets [1]. All panels are hidden, then the
        // chosen panel is shown. The refresh button and countdown appear only on Random, the
        // contribution bar only on Contribute, and the tip and buy-count labels on Card, Random
        // and Contribute.
        foreach (var item in mTabButtons)
        {
            item.sprite = mSprite_TabButton[0];
        }
        mTabButtons[(int)type].sprite = mSprite_TabButton[1];
        foreach (var item in mContent)
        {
            item.gameObject.SetActive(false);
        }
        mContent[(int)type].gameObject.SetActive(true);
        mButton_Fresh.SetActive(type == ShopType.Random);
        mRandomShopTime.gameObject.SetActive(type == ShopType.Random);
        mRandomContriCardShopTip.gameObject.SetActive(type == ShopType.Contribute || type == ShopType.Card || type == ShopType.Random);
        mCardShopBuyTime.gameObject.SetActive(type == ShopType.Card || type == ShopType.Random || type == ShopType.Contribute);
        mContribute.SetActive(type == ShopType.Contribute);

        // Points the scroll view, two levels above the first panel, at the active panel so
        // scrolling moves the visible content.
        mContent[0].parent.parent.GetComponent<ScrollRect>().content = mContent[(int)type].GetComponent<RectTransform>();
        curType = type;

        // Buy-count text is refreshed only for the tabs that show it.
        if (type == ShopType.Card || type == ShopType.Random || type == ShopType.Contribute)
        {
            FreshCardShopBuyTime();
        }
        // Reports the visit by the tab's integer value from 0 to 4; any other value reports
        // nothing.
        switch ((int)curType)
        {
            case 0:
                GameStatistics.mInstance.VisitInterface(EGameInterface.DiamondShop);
                break;
            case 1:
                GameStatistics.mInstance.VisitInterface(EGameInterface.CoinShop);
                break;
            case 2:
                GameStatistics.mInstance.VisitInterface(EGameInterface.PackageShop);
                break;
            case 3:
                GameStatistics.mInstance.VisitInterface(EGameInterface.RandomShop);
                break;
            case 4:
                GameStatistics.mInstance.VisitInterface(EGameInterface.ContributionShop);
                break;
        }

    }

    //刷新随机商店剩余时间
    private void FreshRandomShopTime()
    {
        // Counts down to randNextFreshTime against the server clock MRemoteTime. A day or more
        // shows the days plus a localized unit, and an hour or more shows the hours plus a unit.
        // Anything shorter shows mm:ss padded to two digits; for example, 4 min 7 s gives "04:07"
        // and 12 min 30 s gives "12:30".
        System.TimeSpan mSpitTime = randNextFreshTime - ServerDataHandler.instance.MRemoteTime;
        string time = string.Empty;
        if (mSpitTime.Days > 0)
        {
            time = mSpitTime.Days + StrMgr.Get(845);
        }
        else if (mSpitTime.Hours > 0)
        {
            time = mSpitTime.Hours + StrMgr.Get(846);
        }
        else if (mSpitTime.Minutes > 0)
        {
            if (mSpitTime.Minutes < 10)
            {
                if (mSpitTime.Seconds < 10)
                {
                    time = "0" + mSpitTime.Minutes + ":0" + mSpitTime.Seconds;
                }
                else
                {
                    time = "0" + mSpitTime.Minutes + ":" + mSpitTime.Seconds;
                }
            }
            else
            {
                if (mSpitTime.Seconds < 10)
                {
                    time = mSpitTime.Minutes + ":0" + mSpitTime.Seconds;
                }
                else
                {
                    time = mSpitTime.Minutes + ":" + mSpitTime.Seconds;
                }
            }
        }
        else
        {
            // Once the remaining seconds go negative, one automatic refresh request is sent; the
            // next waits for FreshRandomStoreResponse or the shop's reopening.
            if (mSpitTime.Seconds >= 0)
            {
                if (mSpitTime.Seconds < 10)
                {
                    time = "00" + ":0" + mSpitTime.Seconds;
                }
                else
                {
                    time = "00" + ":" + mSpitTime.Seconds;
                }
            }
            else if (!mFreshRequested)
            {
                mFreshRequested = true;
                SendRandomStoreInitRequest();
            }
        }

        // The time is wrapped in a rich-text colour tag and followed by a localized suffix. When
        // the request branch runs, the time part is empty.
        mRandomShopTime.text = "<color=#FFED00FF>" + time + "</color> " + StrMgr.Get(841);
    }

    /// <summary>
    /// Automatic refresh sends the same message as the manual button, with mManuallyRefreshStore
    /// set to false.
    /// </summary>
    private void SendRandomStoreInitRequest()
    {
        ClientNetMsg.MsgRefreshRandomStoreRequest request = new ClientNetMsg.MsgRefreshRandomStoreRequest();
        request.mManuallyRefreshStore = false;
        ServerDataHandler.instance.SendMsg(request);
    }

    /// <summary>
    /// Recomputing the deadline first also clears the request guard. The panel and the button price
    /// are then rebuilt from the account.
    /// </summary>
    public void FreshRandomStoreResponse()
    {
        CheckRandomStoreFreshTime();
        InitRandomShop();
        FreshDiamondNumber();
    }

    //刷新消耗钻石的数量
    private void FreshDiamondNumber()
    {
        // The refresh price doubles for each refresh counted on the account: 50 × 2^n, so 0 gives
        // 50 and 3 gives 400. Math.Pow returns a double, and the cast truncates it to an int.
        int number = (int)(50 * Math.Pow(2, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mRandomStoreRefreshNum));
        mButton_Fresh.transform.GetChild(0).GetComponent<Text>().text = number.ToString();
    }

    //返回
    public void ClickBack()
    {
        // Plays the click sound, closes the current sub UI and restores the scroll camera viewport
        // that OnRestart narrowed.
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1);
        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
        Camera tCamera = GameObject.FindGameObjectWithTag("Scroll").GetComponent<Camera>();
        tCamera.rect = new Rect(0.15f, 0f, 0.7f, 1);

    }

    //点击刷新
    public void ClickFreshRandomShop()
    {
        // Only sends the request with the manual flag set; the panel changes when
        // FreshRandomStoreResponse runs.
        ClientNetMsg.MsgRefreshRandomStoreRequest request = new ClientNetMsg.MsgRefreshRandomStoreRequest();
        request.mManuallyRefreshStore = true;
        ServerDataHandler.instance.SendMsg(request);
    }

    //赠送卡牌成功，返回ID
    public void ShopGiftCard(ShopItem item)
    {
        // Looks up the gifted item's name by type: Card and Elite in cardConfigDataMa, Material in
        // materialDataMap and Drug in drugConfigDataMap. Other types show the tip with an empty
        // name. A missing proto ID throws from the dictionary indexer.
        string name = string.Empty;
        switch (item.mItemType)
        {
            case EShopItemType.Card:
                name = StaticDataMgr.mInstance.cardConfigDataMa[item.mItemProtoID].Name;
                break;
            case EShopItemType.Material:
                name = StaticDataMgr.mInstance.materialDataMap[item.mItemProtoID].Name;
                break;
            case EShopItemType.Elite:
                name = StaticDataMgr.mInstance.cardConfigDataMa[item.mItemProtoID].Name;
                break;
            case EShopItemType.Drug:
                name = StaticDataMgr.mInstance.drugConfigDataMap[item.mItemProtoID].Name;
                break;
            default:
                break;
        }

        ShowTip.mInstance.Show(StrMgr.Get(1357) + name);
    }

    public void UpdateAccountCardPackage(Dictionary<EShopItemType, int> dic)
    {
        // Stores the given dictionary reference on the account, replacing the old map; nothing is
        // redrawn.
        PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mShopCardPackage = dic;
    }

    public void ChangeRandomShopItemState()
    {
        // Does nothing when buyObj is unset or has no ShopItems on itself. Otherwise it shows the
        // lock object, marking the bought random item as sold.
        if (buyObj == null || buyObj.GetComponent<ShopItems>() == null)
        {
            return;
        }
        buyObj.GetComponent<ShopItems>().mLockObj.SetActive(true);
    }

    //钻石界面//重新渲染
    public void FreshDiamondState()
    {
        // Redraws the bought diamond item's name using the same true, false and missing rules as
        // InitDiamondShop, keyed by buyID instead of the config's ID.
        if (buyObj == null)
        {
            return;
        }

        var mItem = buyObj.GetComponent<ShopItems>();

        if (StaticDataMgr.mInstance.eversionType != mEversionType.InTouch)
        {
            if (mDiamondIsBuy.ContainsKey(buyID) && mDiamondIsBuy[buyID])
            {
                mItem.itemName.text = mItem.config.name;
            }
            else if (mDiamondIsBuy.ContainsKey(buyID) && !mDiamondIsBuy[buyID])
            {
                mItem.itemName.text = mItem.config.name + "\r\n首购赠送：" + mItem.config.presentDiamond;
            }
        }
        else
        {
            if (mDiamondIsBuy.ContainsKey(buyID) && mDiamondIsBuy[buyID])
            {
                mItem.itemName.text = GetDic(buyID)["title"];
            }
            else if (mDiamondIsBuy.ContainsKey(buyID) && !mDiamondIsBuy[buyID])
            {
                mItem.itemName.text = GetDic(buyID)["title"] + "\r\n" + GetDic(buyID)["description"];
            }
        }
    }
    //钻石与贡献度界面//重新渲染
    public void FreshConValue()
    {
        // The account's contribution value is floored to an int. The bar fills to value / 10000,
        // capped at 1; for example, 7350 gives 0.735 and 12000 gives a full bar. The text shows
        // the floored number.
        int temp = (int)Math.Floor(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mContributionValue);
        
        //不在该UI时不刷新，避免log刷屏
        if (MenuMgr.instance && MenuMgr.instance.GetCurSubSysID() == UIID.MARKET)
        {
            float value = temp / 10000f;
            mConValue.fillAmount = value >= 1 ? 1 : value;

            mConValueTxt.text = temp.ToString();
        }

    }

    //显示卡牌详情
    public void ShowCardDetail(GameObject mCard)
    {
        mDetail.ShowCardDetail(mCard);
    }

    //隐藏详情
    public void CloseCardDetail()
    {
        mDetail.CloseDetail();
    }

    //检查是否显示卡牌详情
    private void CheckIfShowCardDetail()
    {
        // While the detail is closed, a press records the start position. Each frame the pointer
        // stays down over a ShopItems collider on the UI layer within 1000 units adds deltaTime.
        // Once 0.2 s have built up over a card-kind item that has a card, the detail opens if the
        // pointer has moved less than 0.33 pixels horizontally from the start.
        if (!mDetail.mIsOpen) 
        {
            if (Input.GetMouseButtonDown(0) ||                                      //如果是pc点击
                (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Began))) //如果移动端点击开始
            {
                startPos = Input.mousePosition;
            }
            Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Input.GetMouseButtonDown(0) ||                                      //如果是pc点击
                (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Began)) ||  //如果移动端点击开始
                (Input.GetMouseButton(0)) ||                                                //如果pc长按
                (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Stationary))//如果移动端长按
            )
            {
                if (Physics.Raycast(ray, out hit, 1000, mLayer))
                {
                    ShopItems mItem = hit.transform.GetComponent<ShopItems>();
                    // A hit without ShopItems returns at once, which also skips the release
                    // handling below for this frame.
                    if (mItem == null)
                    {
                        return;
                    }

                    // Time builds up only while the ray hits an item. Moving off an item pauses
                    // the count without clearing it.
                    mButtonDownTime += Time.deltaTime;
                    if (mItem.mItemType == EShopItemType.Card || mItem.mItemType == EShopItemType.Elite || mItem.mItemType == EShopItemType.Drug || mItem.mItemType == EShopItemType.Elite || mItem.mItemType == EShopItemType.Material)
                    {
                        if (mItem.mCard != null && (mButtonDownTime >= 0.2f))
                        {
                            if (Mathf.Abs(Input.mousePosition.x - startPos.x) < 0.33f)
                            {
                                ShowCardDetail(mItem.mCard);
                            }
                        }
                    }
                }
            }
        }
       
        // Any release resets the hold time and closes an open detail, so the detail stays up only
        // while the press is held.
        if (Input.GetMouseButtonUp(0) || 
           (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended)) 
        )
        {
            mButtonDownTime = 0;
            if (mDetail.mIsOpen)
            {
                CloseCardDetail();
            }
        }
    }

    //购买界面显示剩余购买次数
    public void FreshCardShopBuyTime()
    {
        // Shows the account's daily purchase count for the current tab in a colour tag after a
        // localized prefix. The Diamond and Money tabs leave the text unchanged.
        switch (curType)
        {
            case ShopType.Card:
                string num = string.Format("<color=#FFF800FF>{0}</color>", PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCardStoreDailyBuyNum);
                mCardShopBuyTime.text = StrMgr.Get(1363) + num;
                break;
            case ShopType.Random:
                string num2 = string.Format("<color=#FFF800FF>{0}</color>", PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mRandomStoreDailyBuyNum);
                mCardShopBuyTime.text = StrMgr.Get(1363) + num2;
                break;
            case ShopType.Contribute:
                string num3 = string.Format("<color=#FFF800FF>{0}</color>", PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mConStoreDailyBuyNum);
                mCardShopBuyTime.text = StrMgr.Get(1363) + num3;
                break;
        }
    }
    #endregion

}
