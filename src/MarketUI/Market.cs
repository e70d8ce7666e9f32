/*
 * Drives a four-tab shop screen: tab 0 lists charge packs built from the pay manager's items, tab
 * 1 lists general goods, tab 2 shows a server-refreshed random store with a countdown, and tab 3
 * shows a contribution store with quantity purchase. Each tab fills a content RectTransform with
 * rows, waits a frame, then places 3D boxes or cards on anchor children of those rows. Outside VR
 * mode they are projected from the canvas camera into camerafor3DBox; in VR mode they sit directly
 * on the anchor. Server replies arrive through EventMgr handlers registered in OnEnable, which
 * repaint slots and pass rewards to the card detail UI. OnRestart must run before the screen is
 * shown, because Init reads the tab index it stores.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using ClientNetMsg;
using GlobalDefine;

namespace MarketUI
{
    public class Market : MonoBehaviour, IUIBase
    {

        /// <summary>
        /// Set in Awake to the Market that woke last. InitContributeMarket and ClickBuyCancel reach
        /// the contribution scroll view through it rather than through this.
        /// </summary>
        public static Market instance;

        /// <summary>
        /// MarkerUnShow passes its argument straight to SetActive on each entry, so passing true
        /// makes them visible.
        /// </summary>
        public GameObject[] markerObj;
        public List<GameObject> goodsList;

        /// <summary>
        /// Row containers, one per tab in tab order 0 to 3. Row children are read by index: child 0
        /// of a charge row is its box anchor, and child 2 of a goods, random or contribute row is
        /// its 3D anchor.
        /// </summary>
        public RectTransform chargeContentor;
        public RectTransform goodsContentor;
        public RectTransform randomContentor;
        public RectTransform contributeContentor;

        /// <summary>
        /// Both arrays are indexed by curTab, and Init and SwitchTabBtn assume at least four
        /// entries in each. The selected tab's button is made non-interactable, and its scroll view
        /// is the only one left active.
        /// </summary>
        public Button[] tabBtns;
        public GameObject[] storeSVs;
        /// <summary>
        /// Current tab index, 0 to 3. SwitchTabBtn reads the old value to deselect it before
        /// overwriting it.
        /// </summary>
        public int curTab;

        /// <summary>
        /// Page indicator. Child 0 of each page child is the highlight that GoodsScrollViewChanged
        /// turns on for exactly one page.
        /// </summary>
        public Transform pageTags;
        /// <summary>
        /// Outside VR mode these two markers are passed with both cameras to
        /// UIUtil.SetCameraViewport after a charge or goods list is built.
        /// </summary>
        public GameObject svMinP;
        public GameObject svMaxP;

        public GameObject chargeItemPrefab;

        /// <summary>
        /// chargeDiamondBox is picked by row position in CreateDiamondBoxes. chargeCoinBox is
        /// picked in CreateCoinBox, where "c1" to "c6" map to entries 0 to 5, so that array needs
        /// six prefabs.
        /// </summary>
        public GameObject[] chargeDiamondBox;
        public GameObject[] chargeCoinBox;

        /// <summary>
        /// Outside VR mode, 3D boxes and cards are positioned in this camera's world space. Each
        /// anchor's world position is turned into a screen point through selfCamera and then back
        /// into a world point through this camera.
        /// </summary>
        public Camera camerafor3DBox;
        [HideInInspector]
        public Camera selfCamera;

        /// <summary>
        /// CreateRandom3DBox chooses among these three prefabs by ShopConfigData.mPic. Any pic
        /// value other than the two it matches falls back to brozeBox.
        /// </summary>
        public GameObject brozeBox;
        public GameObject silverBox;
        public GameObject goldBox;

        public GameObject SoldierCardPrefab;
        public GameObject SkillCardPrefab;
        public GameObject DrugCardPrefab;
        public GameObject PetCardPrefab;
        public GameObject NeutralCard;
        public GameObject MaterialCard;

        public Text coinText;
        public Text diamondText;
        public Text randFreshCountDown;
        /// <summary>
        /// Gates the per-frame countdown in Update. It is set only after InitRandomMarket computes
        /// randNextFreshTime, and it is cleared by Init, by every tab switch, and when the
        /// countdown runs negative.
        /// </summary>
        bool mCountDownFlag;
        DateTime randNextFreshTime;

        /// <summary>
        /// Rebuilt from scratch by InitChargePanel each time the charge tab is drawn. An entry's
        /// list position plus one is stored in its indx field.
        /// </summary>
        List<ChargeConfig> configs = new List<ChargeConfig>();

        public Slider conSlider;
        public GameObject conGoods;
        /// <summary>
        /// Whole part of the account's contribution value, set by FreshContributeLabel.
        /// DisplayContributeItemInfo compares item prices against it, so the label must be
        /// refreshed before rows are built, which InitContributeMarket does.
        /// </summary>
        int mCurConValue;

        public Text mContributeLabel;
        public Text mContributeValue;
        public Text mContributeTip;

        /// <summary>
        /// The first of three fields stored by OnRestart: the tab Init opens, followed by the UI
        /// and tab that ClickBack returns to.
        /// </summary>
        int mInitIndex;
        UIID mFromID;
        int mFromTabIndex;

        /// <summary>
        /// Takes the canvas's world camera, which later projects UI anchors to screen space, so a
        /// Canvas must sit on the same object. It also initialises StoreMgr before the random or
        /// contribution items are requested.
        /// </summary>
        void Awake()
        {
            instance = this;
            selfCamera = GetComponent<Canvas>().worldCamera;

            StoreMgr.GetInstance().Init();
        }

        /// <summary>
        /// Handlers stay registered only while the screen is enabled. "FreshItemList" rebuilds the
        /// charge tab and ignores the event argument.
        /// </summary>
        void OnEnable()
        {
            EventMgr.AddEventHandler("FreshCoinText", new EventCallBack(FreshCoinText));
            EventMgr.AddEventHandler("FreshDiamondText", new EventCallBack(FreshDiamondText));
            EventMgr.AddEventHandler("DisplayShopResult", new EventCallBack(DisplayShopResult));
            EventMgr.AddEventHandler("FreshRandomStoreResponse", new EventCallBack(FreshRandomStoreResponse));
            EventMgr.AddEventHandler("ShowRandomShopResult", new EventCallBack(ShowRandomShopResult));

            EventMgr.AddEventHandler("FreshItemList", new EventCallBack(InitChargePanel));
        }

        void OnDisable()
        {
            EventMgr.RemoveEventHandler("FreshCoinText", new EventCallBack(FreshCoinText));
            EventMgr.RemoveEventHandler("FreshDiamondText", new EventCallBack(FreshDiamondText));
            EventMgr.RemoveEventHandler("DisplayShopResult", new EventCallBack(DisplayShopResult));
            EventMgr.RemoveEventHandler("FreshRandomStoreResponse", new EventCallBack(FreshRandomStoreResponse));
            EventMgr.RemoveEventHandler("ShowRandomShopResult", new EventCallBack(ShowRandomShopResult));
            EventMgr.RemoveEventHandler("ShowBuyContributeResult", new EventCallBack(ShowBuyContributeResult));
            
             EventMgr.RemoveEventHandler("FreshItemList", new EventCallBack(InitChargePanel));
        }

        void Start()
        {
            mContributeLabel.text = StrMgr.Get(901) + "：";
            mContributeTip.text = StrMgr.Get(840);
        }

        /// <summary>
        /// Entry point for showing the market: stores the tab to open and the return target, then
        /// rebuilds through Init. The default UIID.EMPTY matches none of the return cases in
        /// ClickBack.
        /// </summary>
        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {
            mInitIndex = tabIndex;
            mFromID = fromUI;
            mFromTabIndex = fromTabIndex;
            Init();
        }

        public void MarkerUnShow(bool show)
        {
            for(int i=0;i<markerObj.Length;i++)
            {
                markerObj[i].SetActive(show);
            }
        }

        /// <summary>
        /// Hides the top item bar, writes the current coin and diamond balances from the local
        /// account, then activates only tab mInitIndex. Only tabs 0 and 1 build their rows here.
        /// For tabs 2 and 3 the scroll view is activated, but nothing is built or requested from
        /// the server, unlike in SwitchTabBtn.
        /// </summary>
        void Init()
        {
            TopItemNumber.instance.ItemNumberShow(false);

            FreshCoinText(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney.ToString());
            FreshDiamondText(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mDollar.ToString());

            curTab = mInitIndex;
            // The four tabs are fixed, so tabBtns and storeSVs must both hold at least four
            // entries.
            for (int j = 0; j < 4; ++j)
            {
                if (j == curTab)
                {
                    tabBtns[j].interactable = false;
                    storeSVs[j].SetActive(true);
                    if (j == 0)
                    {
                        InitChargePanel(null);
                    }
                    else if (j == 1)
                    {
                        InitSuperMarket();
                    }
                }
                else
                {
                    tabBtns[j].interactable = true;
                    storeSVs[j].SetActive(false);
                }
            }
            // The random-store countdown stays off until InitRandomMarket runs again.
            mCountDownFlag = false;
        }

        /// <summary>
        /// Event payloads arrive as object and are shown through ToString, so any numeric or string
        /// payload works. Init passes an already formatted string.
        /// </summary>
        public void FreshCoinText(object coinNum)
        {
            coinText.text = coinNum.ToString();
        }

        public void FreshDiamondText(object diamondNum)
        {
            diamondText.text = diamondNum.ToString();
        }

        /// <summary>
        /// Destroys any live purchase effect and hides the quantity panel before the old tab is
        /// deselected and the new one selected. The index must be 0 to 3, because it indexes
        /// tabBtns and storeSVs directly. Page tags are shown here for every tab, and
        /// InitRandomMarket hides them again for tab 2.
        /// </summary>
        public void SwitchTabBtn(int i)
        {
            if (effect != null)
            {
                Destroy(effect);
            }
            if (buyNumberItems.gameObject.activeSelf)
            {
                buyNumberItems.gameObject.SetActive(false);
            }
            BgmCtrl.instance.effectCtrl.PlayEffect("switchTab", false);
            tabBtns[curTab].interactable = true;
            storeSVs[curTab].SetActive(false);
            curTab = i;
            tabBtns[curTab].interactable = false;
            storeSVs[curTab].SetActive(true);
            mCountDownFlag = false;

            pageTags.gameObject.SetActive(true);

            switch (curTab)
            {
                case 0:
                    // 钻石充值
                    InitChargePanel(null);
                    GameStatistics.mInstance.VisitInterface(EGameInterface.MARKET);
                    break;
                case 1:
                    // 综合商城
                    InitSuperMarket();
                    GameStatistics.mInstance.VisitInterface(EGameInterface.ComprehensiveShop);
                    break;
                case 2:
                    // 随机商店
                    InitRandomMarket();
                    // Cached items are drawn first. The automatic refresh request then asks the
                    // server for the current store, and FreshRandomStoreResponse redraws it when
                    // that event arrives.
                    SendRandomStoreInitRequest();
                    GameStatistics.mInstance.VisitInterface(EGameInterface.RandomShop);
                    break;
                case 3:
                    // 贡献度商店
                    InitContributeMarket();
                    GameStatistics.mInstance.VisitInterface(EGameInterface.ContributionShop);
                    break;
            }
        }

        bool isInit;

        public void DiamondCanBuy()
        {
            isInit = true;

        }

        /// <summary>
        /// 初始化钻石充值界面
        /// </summary>
        /// <param name="args"></param>
        void InitChargePanel(object args)
        {
            // Starts at 1, so indx is 1-based. CreateDiamondBoxes subtracts 1 when it uses indx to
            // choose a prefab.
            int indx = 1;
            UIUtil.ClearAllChildren(chargeContentor);
            configs = new List<ChargeConfig>();
            foreach (PayConfigData pay in PayManager.mInstance.payItems)
            {
                ChargeConfig config = new ChargeConfig();
                config.mID = pay.mID;
                config.indx = indx;
                indx++;
                config.basicDiamond = pay.mItemNums;
                config.presentDiamond = pay.mSendNum;
                // The shown total is base plus bonus, for example 60 base and 6 bonus give 66.
                config.diamondNum = config.basicDiamond + config.presentDiamond;
                config.moneyNum = pay.mRMBCost;
                config.dollarNum = pay.mDollerCost;

                configs.Add(config);
            }

            StartCoroutine(DisplayAllCharges(configs));
        }

        /// <summary>
        /// Instantiates one charge row per config in list order, which CreateDiamondBoxes depends
        /// on, since it pairs child j with configs[j]. The ScrollRect two levels above the content
        /// stays disabled from the first row until the boxes exist.
        /// </summary>
        IEnumerator DisplayAllCharges(List<ChargeConfig> configs)
        {
            UIUtil.ClearAllChildren(chargeContentor);
            chargeContentor.parent.parent.GetComponent<ScrollRect>().enabled = false;
            for (int j = 0; j < configs.Count; ++j)
            {
                GameObject charge = GameObject.Instantiate(chargeItemPrefab);
                charge.transform.SetParent(chargeContentor);
                ChargeItem item = charge.GetComponent<ChargeItem>();
                item.mConfig = configs[j];
                item.RenderSelf();

                charge.transform.localScale = new Vector3(1f, 1f, 1f);
                charge.transform.localPosition = new Vector3(0f, 0f, 0f);
                if (MenuMgr.instance.isVRFlagf)
                {
                    MenuMgr.instance.OnInitTransfrom(charge);
                }
            }
            // Waits one frame so the layout pass has positioned the new rows before their anchors
            // are projected for the 3D boxes.
            yield return null;
            SetSV3DObjViewport();
            chargeContentor.parent.parent.GetComponent<ScrollRect>().enabled = true;
            CreateDiamondBoxes(configs);
            // Content width grows by 145 per row, for example 6 rows give 20 + 870 - 5 = 885.
            chargeContentor.sizeDelta = new Vector2(20 + 145 * configs.Count - 5, 0);
            chargeContentor.localPosition = new Vector3(0f, -11.5f, 0f);
            // Passing zero highlights the first page tag and re-aligns every 3D object with its
            // anchor.
            GoodsScrollViewChanged(new Vector2(0, 0));

        }

        /// <summary>
        /// Child j of chargeContentor must be the row for configs[j], which holds because
        /// DisplayAllCharges cleared the container and added rows in list order.
        /// </summary>
        void CreateDiamondBoxes(List<ChargeConfig> configs)
        {
            for (int j = 0; j < configs.Count; ++j)
            {
                Transform boxPos = chargeContentor.GetChild(j).GetChild(0);
                ChargeConfig config = configs[j];
                boxPos.localPosition = new Vector3(0f, 125f, 0f);
                // Rows whose mID is below 4 get their anchor at height 100 instead of 125.
                if (config.mID < 4)
                {
                    boxPos.localPosition = new Vector3(0f, 100f, 0f);
                }
                if (!MenuMgr.instance.isVRFlagf)
                {
                    boxPos.localRotation = Quaternion.Euler(new Vector3(28.539f, 221.574f, 19.302f));
                }
                else
                {
                    boxPos.localRotation = Quaternion.Euler(Vector3.zero);
                }
                GameObject go = null;
                // With six prefabs, indx 3 uses prefab 2, while indx 6 or more uses the last
                // prefab.
                if (config.indx < chargeDiamondBox.Length)
                {
                    go = Instantiate(chargeDiamondBox[config.indx - 1]);
                }
                else
                {
                    go = Instantiate(chargeDiamondBox[chargeDiamondBox.Length - 1]);
                }
                
                go.transform.SetParent(boxPos);
                if (!MenuMgr.instance.isVRFlagf)
                {
                    go.transform.localRotation = Quaternion.Euler(new Vector3(-97.352f, -40.703f, 54.355f));
                    // The box is placed where camerafor3DBox shows it over the anchor's screen
                    // point, and the UI3dCard layer is applied to all its children.
                    go.transform.position = camerafor3DBox.ScreenToWorldPoint(selfCamera.WorldToScreenPoint(boxPos.position));
                    UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(go, "UI3dCard");
                }
                else
                {
                    go.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    go.transform.position = boxPos.position ;
                    UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(go, "UI");
                }
                
                // GetCardScaleFactor returns a factor to fit the mesh into a target pixel size:
                // 130 for mID 1, 150 for mID 2 and 180 otherwise. The factor multiplies a unit
                // scale.
                float scaleIndex = 0f;
                if (config.mID == 1)
                {
                    scaleIndex = UIUtil.GetInstance().GetCardScaleFactor(go, go.GetComponent<MeshRenderer>(), camerafor3DBox, GetComponent<Canvas>(), 130, 130);
                }
                else if (config.mID == 2)
                {
                    scaleIndex = UIUtil.GetInstance().GetCardScaleFactor(go, go.GetComponent<MeshRenderer>(), camerafor3DBox, GetComponent<Canvas>(), 150, 150);
                }
                else
                {
                    scaleIndex = UIUtil.GetInstance().GetCardScaleFactor(go, go.GetComponent<MeshRenderer>(), camerafor3DBox, GetComponent<Canvas>(), 180, 180);
                }
                go.transform.localScale = new Vector3(1f, 1f, 1f) * scaleIndex;
                // In VR mode the rotation and scale set above are replaced by fixed values.
                if (MenuMgr.instance.isVRFlagf)
                {
                    go.transform.localRotation = Quaternion.Euler(new Vector3(270f, 180f, 0f));
                    go.transform.localScale = new Vector3(31f, 31f, 31f);
                }
            }
        }


        void InitSuperMarket()
        {
            StartCoroutine(DisplayAllGoods());
        }

        /// <summary>
        /// Asks the server for the random store without a manual refresh. It is also sent when the
        /// countdown passes zero.
        /// </summary>
        void SendRandomStoreInitRequest()
        {
            MsgRefreshRandomStoreRequest request = new MsgRefreshRandomStoreRequest();
            request.mManuallyRefreshStore = false;
            ServerDataHandler.instance.SendMsg(request, true, true, true);
        }

        /// <summary>
        /// Adjusts camerafor3DBox only outside VR mode; in VR mode 3D objects sit on their anchors
        /// and this camera is not used for placement.
        /// </summary>
        void SetSV3DObjViewport()
        {
            if (!MenuMgr.instance.isVRFlagf )
            {
                UIUtil.SetCameraViewport(camerafor3DBox, selfCamera, svMinP, svMaxP);
            }
        }

        /// <summary>
        /// Follows the same fill, wait one frame, add 3D icons, then re-enable scrolling order as
        /// the charge tab, using 170 units per row.
        /// </summary>
        IEnumerator DisplayAllGoods()
        {
            UIUtil.ClearAllChildren(goodsContentor);
            List<ShopConfigData> items = ShopDataInterface.GetInstance().GetCardMarketGoods();

            goodsContentor.parent.parent.GetComponent<ScrollRect>().enabled = false;
            for (int j = 0; j < items.Count; ++j)
            {
                CreateSuperItem(items[j]);
            }
            yield return null;
            SetSV3DObjViewport();
            CreateAllSuperBoxes();
            goodsContentor.parent.parent.GetComponent<ScrollRect>().enabled = true;
            // For example, 4 goods give 11 + 680 - 5 = 686.
            goodsContentor.sizeDelta = new Vector2(11 + (170) * items.Count - 5, 0);
            goodsContentor.localPosition = new Vector3(0f, -11.5f, 0f);
            GoodsScrollViewChanged(new Vector2(0, 0));

        }

        /// <summary>
        /// Reuses the contribution row prefab and DisplayContributeItemInfo, so general goods get
        /// the same contribution-based background, price and lock logic. The Goods component is
        /// tagged SUPER so later purchase handling can tell the stores apart.
        /// </summary>
        void CreateSuperItem(ShopConfigData config)
        {
            GameObject obj = Instantiate(conGoods);
            obj.transform.SetParent(goodsContentor);
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            Goods goods = obj.GetComponent<Goods>();
            goods.mMarketType = GoodsType.SUPER;
            goods.Config = config;

            DisplayContributeItemInfo(config, obj.transform);
            if (MenuMgr.instance.isVRFlagf)
            {
                MenuMgr.instance.OnInitTransfrom(obj);
            }
        }

        /// <summary>
        /// Fetches the goods list a second time and pairs entry j with row j. The list must
        /// therefore still have the same count and order as when DisplayAllGoods built the rows.
        /// </summary>
        void CreateAllSuperBoxes()
        {
            List<ShopConfigData> boxes = ShopDataInterface.GetInstance().GetCardMarketGoods();
            for (int j = 0; j < boxes.Count; ++j)
            {
                CreateContri3DIcon(boxes[j], goodsContentor.GetChild(j).GetChild(2));
            }
        }

        /// <summary>
        /// 3D objects were placed in camerafor3DBox's world space, so moving their parent row alone
        /// does not keep them over the row on screen. This recomputes each one's position for every
        /// active content. Anchors with no child are skipped, for example random slots of item type
        /// 10, contribution rows with mID below 80004, or a coin box with an unmatched pic.
        /// </summary>
        void Fresh3DBoxesPosition()
        {
            if (chargeContentor.gameObject.activeInHierarchy)
            {
                for (int j = 0; j < chargeContentor.childCount; ++j)
                {
                    Transform boxPos = chargeContentor.GetChild(j).GetChild(0);
                    
                    if (boxPos.childCount > 0)
                    {
                        Transform box = boxPos.GetChild(0);
                        if (!MenuMgr.instance.isVRFlagf)
                        {
                            box.position = camerafor3DBox.ScreenToWorldPoint(selfCamera.WorldToScreenPoint(boxPos.position));
                        }
                        else
                        {
                            box.position = boxPos.position;
                        }
                    }
                }
            }

            if (goodsContentor.gameObject.activeInHierarchy)
            {
                for (int j = 0; j < goodsContentor.childCount; ++j)
                {
                    Transform boxPos = goodsContentor.GetChild(j).GetChild(2);


                    if (boxPos.childCount > 0)
                    {
                        Transform box = boxPos.GetChild(0);
                        if (!MenuMgr.instance.isVRFlagf)
                        {
                            box.position = camerafor3DBox.ScreenToWorldPoint(selfCamera.WorldToScreenPoint(boxPos.position));
                        }
                        else
                        {
                            box.position = boxPos.position;
                        }
                    }
                }
            }

            if (randomContentor.gameObject.activeInHierarchy)
            {
                for (int j = 0; j < randomContentor.childCount; ++j)
                {
                    Transform boxPos = randomContentor.GetChild(j).GetChild(2);


                    if (boxPos.childCount > 0)
                    {
                        Transform box = boxPos.GetChild(0);
                        if (!MenuMgr.instance.isVRFlagf)
                        {
                            box.position = camerafor3DBox.ScreenToWorldPoint(selfCamera.WorldToScreenPoint(boxPos.position));
                        }
                        else
                        {
                            box.position = boxPos.position;
                        }
                    }
                }
            }
            if (contributeContentor.gameObject.activeInHierarchy)
            {
                for (int j = 0; j < contributeContentor.childCount; ++j)
                {
                    Transform root = contributeContentor.GetChild(j).GetChild(2);


                    if (root.childCount > 0)
                    {
                        Transform target = root.GetChild(0);
                        if (!MenuMgr.instance.isVRFlagf)
                        {
                            target.position = camerafor3DBox.ScreenToWorldPoint(selfCamera.WorldToScreenPoint(root.position));
                        }
                        else
                        {
                            target.position = root.position;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After one frame, resets the anchor's first child to scale 100 with no rotation and
        /// places it over the anchor. Outside VR mode the anchor is projected through the two
        /// cameras; in VR mode its world position is copied.
        /// </summary>
        IEnumerator Set3DBox(GameObject boxPos)
        {
            yield return null;
            Vector3 screenPos;
            if (!MenuMgr.instance.isVRFlagf)
            {
                screenPos = selfCamera.WorldToScreenPoint(boxPos.transform.position);
            }
            else
            {
                screenPos = boxPos.transform.position;
            }
            Transform box = boxPos.transform.GetChild(0);
            box.localScale = new Vector3(100f, 100f, 100f);
            box.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            if (!MenuMgr.instance.isVRFlagf)
            {
                box.transform.position = camerafor3DBox.ScreenToWorldPoint(screenPos);
            }
            else
            {
                box.transform.position = screenPos;
            }
        }

        /// <summary>
        /// Redraws the fixed random slots, then computes the next refresh time from the account's
        /// last manual refresh time. Page tags are hidden for this tab, and the countdown is
        /// switched on at the end.
        /// </summary>
        void InitRandomMarket()
        {
            pageTags.gameObject.SetActive(false);
            GoodsScrollViewChanged(new Vector2(0, 0));
            randomContentor.localPosition = new Vector3(0f, -11.5f, 0f);

            // CreateRandomItem fills existing children of randomContentor and does not create
            // them, so the container must already hold at least as many slots as there are items.
            List<ShopItem> rands = StoreMgr.GetInstance().GetRandomItems();
            for (int j = 0; j < rands.Count; ++j)
            {
                CreateRandomItem(j, rands[j]);
            }
            randomContentor.sizeDelta = new Vector2(11 + (180) * rands.Count - 15, 0);

            // The stored value is decoded with DateTime.FromBinary, then advanced to the next
            // half-hour or full hour, with seconds kept. For example, 14:12:40 becomes 14:30:40,
            // and 14:45:00 becomes 15:00:00.
            long lastTime = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mLastManuallyRefreshStoreTime;
            DateTime tt = DateTime.FromBinary(lastTime);
            int currentMinute = tt.Minute;
            if (currentMinute < 30)
            {
                randNextFreshTime = tt.AddMinutes(30 - currentMinute);
            }
            else
            {
                randNextFreshTime = tt.AddMinutes(60 - currentMinute);
            }
            mCountDownFlag = true;
            
        }

        /// <summary>
        /// Shows the time left until randNextFreshTime, measured against the server-side time. Only
        /// the largest unit is shown: days, then hours, then mm:ss, then 00:ss. For example, 5
        /// minutes 7 seconds shows 05:07, 12 minutes 30 seconds shows 12:30, and 45 seconds shows
        /// 00:45. Once seconds go negative, the countdown stops, the store is requested again, and
        /// the label shows only its suffix text.
        /// </summary>
        void DisplayRandomFreshCountdown()
        {
            if (mCountDownFlag)
            {
                TimeSpan freshSpan = randNextFreshTime - ServerDataHandler.instance.MRemoteTime;
                string countDown = string.Empty;
                if (freshSpan.Days > 0)
                {
                    countDown = freshSpan.Days + StrMgr.Get(845);
                }
                else if (freshSpan.Hours > 0)
                {
                    countDown = freshSpan.Hours + StrMgr.Get(846);
                }
                else if (freshSpan.Minutes > 0)
                {
                    if (freshSpan.Minutes < 10)
                    {
                        if (freshSpan.Seconds < 10)
                        {
                            countDown = "0" + freshSpan.Minutes + ":0" + freshSpan.Seconds;
                        }
                        else
                        {
                            countDown = "0" + freshSpan.Minutes + ":" + freshSpan.Seconds;
                        }
                        
                    }
                    else
                    {
                        if (freshSpan.Seconds < 10)
                        {
                            countDown = freshSpan.Minutes + ":0" + freshSpan.Seconds;
                        }
                        else
                        {
                            countDown = freshSpan.Minutes + ":" + freshSpan.Seconds;
                        }
                        
                    }
                }
                else
                {
                    if (freshSpan.Seconds >= 0)
                    {
                        if (freshSpan.Seconds < 10)
                        {
                            countDown = "00:0" + freshSpan.Seconds;
                        }
                        else
                        {
                            countDown = "00:" + freshSpan.Seconds;
                        }
                        
                    }
                    else
                    {
                        mCountDownFlag = false;
                        SendRandomStoreInitRequest();
                    }
                }
                randFreshCountDown.text = countDown + " " + StrMgr.Get(841);
            }
        }

        /// <summary>
        /// Clears the slot's anchor, then chooses the 3D object by item type: 8 gives a box, 10
        /// gives nothing, and any other type gives a card. Text and button state are filled by a
        /// coroutine that runs partly on the next frame.
        /// </summary>
        void CreateRandomItem(int index, ShopItem config)
        {
            Transform boxPos = randomContentor.GetChild(index).GetChild(2);
            UIUtil.ClearAllChildren(boxPos);
            ShopConfigData cd = StaticDataMgr.mInstance.shopConfigDataMap[config.mItemProtoID];
            switch (cd.mItemType)
            {
                case 8:
                    CreateRandom3DBox(boxPos, cd);
                    break;
                case 10:
                    break;
                default:
                    CreateRandom3DCard(boxPos, cd);
                    break;
            }
            StartCoroutine(DisplayRandomItemInfo(index, config));
        }


        /// <summary>
        /// Tilts and raises the anchor, then places a box chosen by mPic at scale 80. In VR mode
        /// the box is set on the anchor and turned 180 degrees instead of being projected.
        /// </summary>
        void CreateRandom3DBox(Transform itemRoot, ShopConfigData config = null)
        {
            itemRoot.localPosition = new Vector3(0, 50, 0);
            itemRoot.localRotation = Quaternion.Euler(new Vector3(28.539f, 221.574f, 19.302f));
            GameObject go;
            switch (config.mPic)
            {
                case "yin":
                    go = GameObject.Instantiate(silverBox);
                    break;
                case "jin":
                    go = GameObject.Instantiate(goldBox);
                    break;
                default:
                    go = GameObject.Instantiate(brozeBox);
                    break;
            }
            
            // A ClickBox carrying this config is added to the box's first child only if that child
            // has none. A ClickBox already present in the prefab keeps whatever MConfig it had.
            if (go.transform.GetChild(0).GetComponent<ClickBox>() == null)
            {
                go.transform.GetChild(0).gameObject.AddComponent<ClickBox>().MConfig = config;
            }
            
            go.transform.SetParent(itemRoot);
            go.transform.localScale = new Vector3(80, 80, 80);
            go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            if (!MenuMgr.instance.isVRFlagf)
            {
                go.transform.position = camerafor3DBox.ScreenToWorldPoint(selfCamera.WorldToScreenPoint(itemRoot.position));
            }
            else
            {
                go.transform.position = itemRoot.position;
                go.transform.localRotation = Quaternion.Euler(0, 180, 0);
            }
        }

        /// <summary>
        /// Builds a card at anchor height 96. After the switch, the prefab's GameCardBase receives
        /// a GameCardObj holding the proto id and object type and shows its skill. The card is then
        /// placed over the anchor, fitted to 145 by 230 pixels outside VR mode or given a fixed
        /// scale of 300 in VR mode, and moved to the UI3dCard layer.
        /// </summary>
        void CreateRandom3DCard(Transform itemRoot, ShopConfigData config)
        {
            itemRoot.localPosition = new Vector3(0, 96, 0);
            itemRoot.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            GameObject cardObj = null;
            Game.GameCardObj card = new Game.GameCardObj();
            card.mProtoID = config.mItemID;
            // Types 1 and 3 choose the soldier or the neutral prefab depending on whether the card
            // config has a hook hero. Types 2 and 4 use the material and drug prefabs; other types
            // have no 3D card.
            switch (config.mItemType)
            {
                case 1://card
                    if (StaticDataMgr.mInstance.cardConfigDataMa[card.mProtoID].mHookHeroID != 0)
                    {
                        card.mType = Game.EGameObjType.Soldier;
                        cardObj = GameObject.Instantiate(SoldierCardPrefab);
                        HeroUI.CardItem sItem = cardObj.AddComponent<HeroUI.CardItem>();
                        sItem.isHero = false;
                        sItem.mProtoID = card.mProtoID;
                        sItem.SetConfig(StaticDataMgr.mInstance.cardConfigDataMa[card.mProtoID]);
                    }
                    else
                    {
                        card.mType = Game.EGameObjType.Neutra;
                        cardObj = GameObject.Instantiate(NeutralCard);
                        FollowersUI.CardItem fItem = cardObj.AddComponent<FollowersUI.CardItem>();
                        fItem.isHero = false;
                        fItem.mProtoID = card.mProtoID;
                        fItem.SetConfig(StaticDataMgr.mInstance.cardConfigDataMa[card.mProtoID]);
                    }
                    break;
                case 2://material
                    card.mType = Game.EGameObjType.Material;
                    cardObj = GameObject.Instantiate(MaterialCard);
                    DrugUI.Drug3dItemMaterial mItem = cardObj.AddComponent<DrugUI.Drug3dItemMaterial>();
                    break;
                case 3://skill
                    if (StaticDataMgr.mInstance.cardConfigDataMa[card.mProtoID].mHookHeroID != 0)
                    {
                        card.mType = Game.EGameObjType.Soldier;
                        cardObj = GameObject.Instantiate(SoldierCardPrefab);
                        HeroUI.CardItem sItem = cardObj.AddComponent<HeroUI.CardItem>();
                        sItem.isHero = false;
                        sItem.mProtoID = card.mProtoID;
                        sItem.SetConfig(StaticDataMgr.mInstance.cardConfigDataMa[card.mProtoID]);
                    }
                    else
                    {
                        card.mType = Game.EGameObjType.Neutra;
                        cardObj = GameObject.Instantiate(NeutralCard);
                        FollowersUI.CardItem fItem = cardObj.AddComponent<FollowersUI.CardItem>();
                        fItem.isHero = false;
                        fItem.mProtoID = card.mProtoID;
                        fItem.SetConfig(StaticDataMgr.mInstance.cardConfigDataMa[card.mProtoID]);
                    }
                    break;
                case 4://Drug
                    cardObj = GameObject.Instantiate(DrugCardPrefab);
                    DrugUI.Drug3dItem dItem = cardObj.AddComponent<DrugUI.Drug3dItem>();
                    dItem.isDrug = false;
                    dItem.MConfig = StaticDataMgr.mInstance.drugConfigDataMap[card.mProtoID];
                    dItem.mProtoID = card.mProtoID;
                    card.mType = Game.EGameObjType.Potion;
                    // The drug's usage count is copied into the card object before SetCardInfo
                    // receives it.
                    card.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[card.mProtoID].mUsageCount;
                    break;
                default:
                    return;

            }
            Game.GameCardBase cardItem = cardObj.GetComponent<Game.GameCardBase>();
            cardItem.SetCardInfo(card);
            cardItem.ShowSkill();
            cardObj.transform.SetParent(itemRoot);
            if (!MenuMgr.instance.isVRFlagf)
            {
                cardObj.transform.position = camerafor3DBox.ScreenToWorldPoint(selfCamera.WorldToScreenPoint(itemRoot.position));
            }
            else
            {
                cardObj.transform.position = itemRoot.position;
            }
            cardObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

            float scaleIndex = UIUtil.GetInstance().GetCardScaleFactor(cardObj, camerafor3DBox, GetComponent<Canvas>(), 145, 230);
            if (!MenuMgr.instance.isVRFlagf)
            {
                cardObj.transform.localScale = new Vector3(1f, 1f, 1f) * scaleIndex;
            }
            else
            {
                cardObj.transform.localScale = new Vector3(300f, 300f, 300f);
            }
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(cardObj, "UI3dCard");
        }

        /// <summary>
        /// Fills a random slot's texts and button from the shop config. Children 3 to 7 are the
        /// reward text, name, diamond price, coin price and buy button. The reward text shows only
        /// when mRewardType is nonzero. In that case mItemNum 1 looks the reward up among cards and
        /// 2 among materials; any other mItemNum leaves the old text in place.
        /// </summary>
        IEnumerator DisplayRandomItemInfo(int index, ShopItem cdItem)
        {
            Transform itemRoot = randomContentor.GetChild(index);
            ShopConfigData config = StaticDataMgr.mInstance.shopConfigDataMap[cdItem.mItemProtoID];
            GameObject reward = itemRoot.GetChild(3).gameObject;
            
            Text rewardTxt = reward.GetComponent<Text>();
            if (config.mRewardType != 0)
            {
                reward.SetActive(true);
                switch (config.mItemNum)
                {
                    case 1:
                        rewardTxt.text = StrMgr.Get(847) + ":" + StaticDataMgr.mInstance.cardConfigDataMa[config.mRewardType].Name;
                        break;
                    case 2:
                        rewardTxt.text = StrMgr.Get(847) + ":" + StaticDataMgr.mInstance.materialDataMap[config.mRewardType].Name;
                        break;
                }
            }
            else
            {
                reward.SetActive(false);
            }
            string name = config.Name;
            // An empty configured name falls back to the name of the item the entry sells, looked
            // up by item type.
            if (name == string.Empty)
            {
                switch (config.mItemType)
                {
                    case 1://card
                        name = StaticDataMgr.mInstance.cardConfigDataMa[config.mItemID].Name;
                        break;
                    case 2://material
                        name = StaticDataMgr.mInstance.materialDataMap[config.mItemID].Name;
                        break;
                    case 3://skill
                        name = StaticDataMgr.mInstance.cardConfigDataMa[config.mItemID].Name;
                        break;
                    case 4://Drug
                        name = StaticDataMgr.mInstance.drugConfigDataMap[config.mItemID].Name;
                        break;
                    default:
                        name = "xxxx";
                        break;
                }
            }
            itemRoot.GetChild(4).GetComponent<Text>().text = name;

            // A diamond price takes priority: when both prices are positive, only the diamond
            // price is shown.
            if (config.discount_diamond > 0)
            {
                itemRoot.GetChild(5).gameObject.SetActive(true);
                itemRoot.GetChild(6).gameObject.SetActive(false);
                itemRoot.GetChild(5).GetChild(1).GetComponent<Text>().text = config.discount_diamond.ToString();
            }
            else if (config.discount_coin > 0)
            {
                itemRoot.GetChild(5).gameObject.SetActive(false);
                itemRoot.GetChild(6).gameObject.SetActive(true);
                itemRoot.GetChild(6).GetChild(1).GetComponent<Text>().text = config.discount_coin.ToString();
            }
            else
            {
                itemRoot.GetChild(5).gameObject.SetActive(false);
                itemRoot.GetChild(6).gameObject.SetActive(false);
            }
            // The button state and the Goods config are applied one frame later.
            // ShowRandomShopResult relies on this method to turn a slot into its bought state,
            // with the button disabled.
            yield return null;

            if (!cdItem.mAlreadyBuy)
            {
                if (StrMgr.language == Language.CN)
                {
                    itemRoot.GetChild(7).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Market/goumaian011");
                }
                else
                {
                    itemRoot.GetChild(7).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Market/en/goumaian01121");
                }
                itemRoot.GetChild(7).GetComponent<Button>().enabled = true;
            }
            else
            {
                if (StrMgr.language == Language.CN)
                {
                    itemRoot.GetChild(7).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Market/goumaian012");
                }
                else
                {
                    itemRoot.GetChild(7).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Market/en/goumaian01221");
                }
                itemRoot.GetChild(7).GetComponent<Button>().enabled = false;
            }
            Goods goods = itemRoot.GetComponent<Goods>();
            goods.Config = config;
            goods.mMarketType = GoodsType.RANDOM;
        }

        /// <summary>
        /// Asks for a manual refresh. Its price is the value shown by FreshDiamondNumber.
        /// </summary>
        public void ClickFreshRandomStore()
        {
            MsgRefreshRandomStoreRequest request = new MsgRefreshRandomStoreRequest();

            request.mManuallyRefreshStore = true;
            ServerDataHandler.instance.SendMsg(request, true, true, true);
        }

        public void FreshRandomStoreResponse(object args)
        {
            InitRandomMarket();
            FreshDiamondNumber();
        }

        /// <summary>
        /// The price doubles with each refresh recorded on the account: 50 × 2^n, so n = 0 gives
        /// 50, n = 1 gives 100 and n = 3 gives 400.
        /// </summary>
        void FreshDiamondNumber()
        {
            int shopFreshCost = (int)(50 * Math.Pow(2, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mRandomStoreRefreshNum));
            freshDiamondNumber.text = shopFreshCost.ToString();
        }

        /// <summary>
        /// Marks the bought slot by redrawing it with mAlreadyBuy set, then opens the card detail
        /// UI. For a box (type 8), the first random row whose config id matches plays its open
        /// animation and is passed to ShowBuyResult, or null is passed if no row matches. For other
        /// types the response's card list is filled in place when it is empty.
        /// </summary>
        public void ShowRandomShopResult(object args)
        {
            MsgShoppingRandomStoreResponse response = args as MsgShoppingRandomStoreResponse;
            ShopItem cdItem = new ShopItem();
            cdItem.mItemProtoID = response.mItemProtoID;
            cdItem.mAlreadyBuy = true;
            StartCoroutine(DisplayRandomItemInfo(response.mItemIndex, cdItem));
            List<ShopItem> rewardItems = response.mCardList;
            ShopConfigData shopItem = StaticDataMgr.mInstance.shopConfigDataMap[response.mItemProtoID];
            MenuMgr.instance.ActiveCardDetailUI();
            if (shopItem.mItemType == 8)
            {
                Goods goods = null;
                for (int i = 0; i < randomContentor.childCount; i++)
                {
                    Goods randomGood = randomContentor.GetChild(i).GetComponent<Goods>();
                    if (randomGood.Config.mID == response.mItemProtoID)
                    {
                        randomGood.PlayOpen();
                        goods = randomGood;
                        break;
                    }
                }
                DetailUI.CardDetail.instance.ShowBuyResult(rewardItems, goods);
            }
            else
            {
                // The reward is built from the shop entry itself. Its item type is mapped from 1
                // to 8 onto EShopItemType, and any other type keeps the default.
                if (rewardItems.Count == 0)
                {
                    ShopItem reward = new ShopItem();
                    reward.mItemProtoID = shopItem.mItemID;
                    switch (shopItem.mItemType)
                    {
                        case 1:
                            reward.mItemType = EShopItemType.Card;
                            break;
                        case 2:
                            reward.mItemType = EShopItemType.Material;
                            break;
                        case 3:
                            reward.mItemType = EShopItemType.Elite;
                            break;
                        case 4:
                            reward.mItemType = EShopItemType.Drug;
                            break;
                        case 5:
                            reward.mItemType = EShopItemType.ShopFollower;
                            break;
                        case 6:
                            reward.mItemType = EShopItemType.DrugConfig;
                            break;
                        case 7:
                            reward.mItemType = EShopItemType.MaterialConfig;
                            break;
                        case 8:
                            reward.mItemType = EShopItemType.ItemPackage;
                            break;
                    }
                    rewardItems.Add(reward);
                }
            }
        }
        
        /// <summary>
        /// 贡献度商店 区别于其他三个
        /// </summary>
        void InitContributeMarket()
        {
           
            // Rebuilds every contribution row from StoreMgr. The label and mCurConValue are
            // refreshed first so that each row's lock state uses the current value.
            UIUtil.ClearAllChildren(contributeContentor);
             instance.storeSVs[3].GetComponent<ScrollRect>().enabled = true;
            GoodsScrollViewChanged(new Vector2(0, 0));
            contributeContentor.localPosition = new Vector3(0f, -11.5f, 0f);
            FreshContributeLabel();
            List<ShopConfigData> conCome = StoreMgr.GetInstance().GetContributeItems();
            for (int j = 0; j < conCome.Count; ++j)
            {
                CreateContributeItem(conCome[j]);
            }
            // Each row adds 170 units, minus 15 overall, for example 3 items give 11 + 510 - 15 =
            // 506.
            contributeContentor.sizeDelta = new Vector2(11 + (170) * conCome.Count - 15, 0);
        }

       void FreshContributeLabel()
        {
            // The fractional part of the account value is dropped. The slider is full at 10500, so
            // a value of 2100 gives 0.2.
            mCurConValue = (int)Math.Floor(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mContributionValue);
            conSlider.value = mCurConValue / 10500f;
            mContributeValue.text = mCurConValue.ToString();
        }

        /// <summary>
        /// Every row gets a Goods component tagged CONTRIBUTE. Rows whose mID is below 80004 stop
        /// there, with no 3D icon, no text or price filled in, and no VR transform.
        /// </summary>
        void CreateContributeItem(ShopConfigData config)
        {
            GameObject obj = Instantiate(conGoods);
            obj.transform.SetParent(contributeContentor);
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            Goods goods = obj.GetComponent<Goods>();
            goods.mMarketType = GoodsType.CONTRIBUTE;
            goods.Config = config;
            if(config.mID < 80004)
            {
                return;
            }
            StartCoroutine(SetContribute3DIcon(config, obj.transform.GetChild(2)));

            DisplayContributeItemInfo(config, obj.transform);
            if (MenuMgr.instance.isVRFlagf)
            {
                MenuMgr.instance.OnInitTransfrom(obj);
            }
        }

        /// <summary>
        /// Waits one frame so the new row is laid out, then builds the icon: type 8 gives a box,
        /// type 9 a coin box, and anything else a card.
        /// </summary>
        IEnumerator SetContribute3DIcon(ShopConfigData config, Transform root)
        {
            yield return null;
            switch (config.mItemType)
            {
                case 8:
                    CreateRandom3DBox(root, config);
                    break;
                case 9:
                    CreateCoinBox(root, config);
                    break;
                default:
                    CreateRandom3DCard(root, config);
                    break;
            }
        }

        /// <summary>
        /// Same choice as SetContribute3DIcon but immediate. CreateAllSuperBoxes calls it after
        /// DisplayAllGoods has already waited a frame.
        /// </summary>
        void CreateContri3DIcon(ShopConfigData config, Transform root)
        {
            switch (config.mItemType)
            {
                case 8:
                    CreateRandom3DBox(root, config);
                    break;
                case 9:
                    CreateCoinBox(root, config);
                    break;
                default:
                    CreateRandom3DCard(root, config);
                    break;
            }
        }

        /// <summary>
        /// Picks a coin box prefab from mPic "c1" to "c6". Any other value returns with nothing
        /// created, which leaves the anchor empty. Outside VR mode the box is projected and fitted
        /// to 130 by 140 pixels; in VR mode it gets a fixed rotation, scale 80 and a local offset
        /// of 30.
        /// </summary>
        void CreateCoinBox(Transform itemRoot, ShopConfigData config = null)
        {
            itemRoot.localPosition = new Vector3(0, 76, 0);
            itemRoot.localRotation = Quaternion.Euler(new Vector3(28.539f, 221.574f, 19.302f));
            GameObject go = null;
            switch (config.mPic)
            {
                case "c1":
                    go = GameObject.Instantiate(chargeCoinBox[0]);
                    break;
                case "c2":
                    go = GameObject.Instantiate(chargeCoinBox[1]);
                    break;
                case "c3":
                    go = GameObject.Instantiate(chargeCoinBox[2]);
                    break;
                case "c4":
                    go = GameObject.Instantiate(chargeCoinBox[3]);
                    break;
                case "c5":
                    go = GameObject.Instantiate(chargeCoinBox[4]);
                    break;
                case "c6":
                    go = GameObject.Instantiate(chargeCoinBox[5]);
                    break;
            }
            if (go == null)
            {
                return;
            }
            go.transform.SetParent(itemRoot);
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(go, "UI3dCard");
            if (!MenuMgr.instance.isVRFlagf)
            {
                go.transform.localRotation = Quaternion.Euler(new Vector3(-97.352f, -40.703f, 54.355f));
                go.transform.position = camerafor3DBox.ScreenToWorldPoint(selfCamera.WorldToScreenPoint(itemRoot.position));
                float scaleIndex = UIUtil.GetInstance().GetCardScaleFactor(go, go.GetComponent<MeshRenderer>(), camerafor3DBox, GetComponent<Canvas>(), 130, 140);
                go.transform.localScale = new Vector3(1f, 1f, 1f) * scaleIndex;
            }
            else
            {
                go.transform.localRotation = Quaternion.Euler(new Vector3(270f, 180f, 0f));
                go.transform.localScale = new Vector3(80f, 80f, 80f);
                go.transform.localPosition = new Vector3(0f, 30f, 0f);
            }
        }

        /// <summary>
        /// Fills a row built from the shared row prefab. Children 0 and 3 to 8 are the quality
        /// background, reward text, name, diamond price, coin price, buy button and package count.
        /// The background tier follows the contribution price: up to 500, up to 2000, up to 5000,
        /// then anything higher. For example, 1200 gets the second tier and 6000 the fourth.
        /// </summary>
        void DisplayContributeItemInfo(ShopConfigData config, Transform root)
        {
            Image quaBack = root.GetChild(0).GetComponent<Image>();
            string quaPath = "Images/UI/Market/";
            if (config.contributeValue <= 500)
            {
                quaPath += "gxdseban001";
            }
            else if (config.contributeValue <= 2000)
            {
                quaPath += "gxdseban002";
            }
            else if (config.contributeValue <= 5000)
            {
                quaPath += "gxdseban003";
            }
            else if (config.contributeValue <= 1000)
            {
                quaPath += "gxdseban004";
            }
            else
            {
                quaPath += "gxdseban004";
            }
            quaBack.sprite = H.GetResourceSprite(quaPath);

            GameObject reward = root.GetChild(3).gameObject;
            Text rewardTxt = reward.GetComponent<Text>();
            if (config.mRewardType != 0)
            {
                reward.SetActive(true);
                switch (config.mItemNum)
                {
                    case 1:
                        rewardTxt.text = StrMgr.Get(847) + ":" + StaticDataMgr.mInstance.cardConfigDataMa[config.mRewardType].Name;
                        break;
                    case 2:
                        rewardTxt.text = StrMgr.Get(847) + ":" + StaticDataMgr.mInstance.materialDataMap[config.mRewardType].Name;
                        break;
                }
            }
            else
            {
                reward.SetActive(false);
            }
            
            string name = config.Name;
            if (name == string.Empty)
            {
                switch (config.mItemType)
                {
                    case 1://card
                        name = StaticDataMgr.mInstance.cardConfigDataMa[config.mItemID].Name;
                        break;
                    case 2://material
                        name = StaticDataMgr.mInstance.materialDataMap[config.mItemID].Name;
                        break;
                    case 3://skill
                        name = StaticDataMgr.mInstance.cardConfigDataMa[config.mItemID].Name;
                        break;
                    case 4://Drug
                        name = StaticDataMgr.mInstance.drugConfigDataMap[config.mItemID].Name;
                        break;
                    case 9://ItemPacket
                        // Item packets are named by a localized label followed by their package
                        // count.
                        name = StrMgr.Get(869) + ":" + config.packageCnt;
                        break;
                    default:
                        name = "xxxx";
                        break;
                }
            }
            root.GetChild(4).GetComponent<Text>().text = name;

            if (config.discount_diamond > 0)
            {
                root.GetChild(5).gameObject.SetActive(true);
                root.GetChild(6).gameObject.SetActive(false);
                root.GetChild(5).GetChild(1).GetComponent<Text>().text = config.discount_diamond.ToString();
            }
            else if (config.discount_coin > 0)
            {
                root.GetChild(5).gameObject.SetActive(false);
                root.GetChild(6).gameObject.SetActive(true);
                root.GetChild(6).GetChild(1).GetComponent<Text>().text = config.discount_coin.ToString();
            }
            else
            {
                root.GetChild(5).gameObject.SetActive(false);
                root.GetChild(6).gameObject.SetActive(false);
            }

            // Only entries with mPos 4 can be locked. For example, an mPos 4 item costing 500 with
            // a current value of 300 shows the locked sprite and the required 500 on the button
            // text, while any other mPos always shows the buy sprite.
            if (mCurConValue >= config.contributeValue || config.mPos != 4)
            {
                if (StrMgr.language == Language.CN)
                {
                    root.GetChild(7).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Market/goumaian011");
                }
                else
                {
                    root.GetChild(7).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Market/en/goumaian01121");
                }
                root.GetChild(7).GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                root.GetChild(7).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Pet/weiyang02");
                root.GetChild(7).GetChild(0).gameObject.SetActive(true);
                root.GetChild(7).GetChild(0).GetComponent<Text>().text = StrMgr.Get(848) + "\n" + config.contributeValue;
            }

            // The package count label appears only for item packets (type 9).
            if (config.mItemType == 9)
            {
                root.GetChild(8).gameObject.SetActive(true);
                root.GetChild(8).GetComponent<Text>().text = config.packageCnt.ToString();
            }
            else
            {
                root.GetChild(8).gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Refreshes the contribution label from the account, then handles the reply. For a box,
        /// the matching row plays its open animation and the reward list goes to the card detail
        /// UI. For other types an empty reward list gets one entry built from the shop config, and
        /// the bought count is stored in buyNumber, which ShowBuyCardEffect displays.
        /// </summary>
        public void ShowBuyContributeResult(object args)
        {
            FreshContributeLabel();
            MsgShoppingContributionStoreResponse response = args as MsgShoppingContributionStoreResponse;
            List<ShopItem> rewardItems = response.mCardList;
            ShopConfigData shopItem = StaticDataMgr.mInstance.shopConfigDataMap[response.mItemPackageID];
            if (shopItem.mItemType == 8)
            {
                for (int i = 0; i < contributeContentor.childCount; i++)
                {
                    Goods contributeGood = contributeContentor.GetChild(i).GetComponent<Goods>();
                    if (contributeGood.Config.mID == response.mItemPackageID)
                    {
                        contributeGood.PlayOpen();
                        DetailUI.CardDetail.instance.ShowBuyResult(rewardItems, contributeGood);
                        break;
                    }
                }
            }
            else
            {
                if (rewardItems.Count == 0)
                {
                    ShopItem reward = new ShopItem();
                    reward.mItemProtoID = shopItem.mItemID;
                    switch (shopItem.mItemType)
                    {
                        case 1:
                            reward.mItemType = EShopItemType.Card;
                            break;
                        case 2:
                            reward.mItemType = EShopItemType.Material;
                            break;
                        case 3:
                            reward.mItemType = EShopItemType.Elite;
                            break;
                        case 4:
                            reward.mItemType = EShopItemType.Drug;
                            break;
                        case 5:
                            reward.mItemType = EShopItemType.ShopFollower;
                            break;
                        case 6:
                            reward.mItemType = EShopItemType.DrugConfig;
                            break;
                        case 7:
                            reward.mItemType = EShopItemType.MaterialConfig;
                            break;
                        case 8:
                            reward.mItemType = EShopItemType.ItemPackage;
                            break;
                    }
                    rewardItems.Add(reward);
                }
                buyNumber = response.mItemCount;
            }

        }

        /// <summary>
        /// Maps the horizontal value to one of five page tags. Each 0.2 step is one page, clamped
        /// to 0 to 4, so 0.45 gives page 2 and 1.0 gives page 4. It then re-aligns all 3D objects,
        /// which is why every list builder calls it with zero after changing content.
        /// </summary>
        public void GoodsScrollViewChanged(Vector2 delta)
        {
            int index = Mathf.FloorToInt(delta.x / 0.2f);

            if (index < 0)
            {
                index = 0;
            }
            else if (index > 4)
            {
                index = 4;
            }

            for (int i = 0; i < pageTags.childCount; i++)
            {
                if (i == index)
                {
                    pageTags.GetChild(i).GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    pageTags.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }
            Fresh3DBoxesPosition();
        }

        /// <summary>
        /// Plays the open animation on the first general-goods row that matches the bought id and
        /// is a box (type 8), then opens the card detail UI whether or not a row matched.
        /// </summary>
        public void DisplayShopResult(object args)
        {
            MsgStoreResponse response = args as MsgStoreResponse;
            Goods showItem = null;
            int itemProtoID = response.mItemPackageID;
            for (int i = 0; i < goodsContentor.childCount; i++)
            {
                Goods goods = goodsContentor.GetChild(i).GetComponent<Goods>();
                if (goods.Config.mID == itemProtoID && goods.Config.mItemType == 8)
                {
                    goods.PlayOpen();
                    showItem = goods;
                    break;
                }
            }
            MenuMgr.instance.ActiveCardDetailUI();
        }

        #region IUIBase

        public GameObject GetCanvasObj()
        {
            return this.gameObject;
        }

        #endregion

        /// <summary>
        /// Switches only when another tab is active, so pressing it on the charge tab does not
        /// rebuild the rows.
        /// </summary>
        public void ClickAddDiamond()
        {
            if (curTab != 0)
            {
                SwitchTabBtn(0);
            }
        }

        public void ClickAddCoin()
        {
            if (curTab != 1)
            {
                SwitchTabBtn(1);
            }
            
        }

        /// <summary>
        /// Clears the purchase effect and the quantity panel, closes this sub UI, then reopens the
        /// UI recorded by OnRestart. Hero, elite, drug and skill screens reopen without a tab,
        /// while PVP and email reopen on their saved tab.
        /// </summary>
        public void ClickBack()
        {
            if(effect!=null)
            {
                Destroy(effect);
            }
            if(buyNumberItems.gameObject.activeSelf)
            {
                buyNumberItems.gameObject.SetActive(false);
            }
            MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
            if (mFromID == UIID.HERO || mFromID == UIID.Elite || mFromID == UIID.DRUG || mFromID == UIID.SKILL)
            {
                int tabIndex = 0;
                switch (mFromID)
                {
                    case UIID.HERO:
                        tabIndex = 0;
                        break;
                    case UIID.Elite:
                        tabIndex = 1;
                        break;
                    case UIID.SKILL:
                        tabIndex = 2;
                        break;
                    case UIID.DRUG:
                        tabIndex = 3;
                        break;
                    default:
                        break;
                }
                MenuMgr.instance.SwitchToSubUIByID(mFromID);
            }
            if (mFromID == UIID.PVP)
            {
                MenuMgr.instance.SwitchToSubUIByID(mFromID, mFromTabIndex);
            }
            if (mFromID == UIID.EMAIL)
            {
                MenuMgr.instance.SwitchToSubUIByID(mFromID, mFromTabIndex);
            }
            // The top item bar is shown again only when the bar system is current and no sub UI is
            // open after the switch.
            if (MenuMgr.instance.GetCurSysId() == UIID.BAR && MenuMgr.instance.GetCurSubSysID() == UIID.EMPTY)
            {
                TopItemNumber.instance.ItemNumberShow(true);
            }
        }

        public void OnQuit()
        {

        }

        /// <summary>
        /// Runs the random-store countdown each frame while its flag is set.
        /// </summary>
        void Update()
        {
            if (mCountDownFlag)
            {
                DisplayRandomFreshCountdown();
            }
        }

        public GameObject MarketPlane;

        /// <summary>
        /// The plane is shown when buying is not possible and hidden when it is.
        /// </summary>
        public void ChangeMarketPlan(bool iscanbuy)
        {
            if (iscanbuy)
            {
                MarketPlane.SetActive(false);
            }
            else
            {
                MarketPlane.SetActive(true);
            }
        }

        public GameObject effect_Diamond;
        public GameObject effect_Coin;

        /// <summary>
        /// A coin effect is parented to the row's child 2 at its origin. A diamond effect is only
        /// placed at child 0's world position and is not parented. Either one is destroyed after
        /// two seconds, and it is kept in effect so a tab switch or ClickBack can destroy it
        /// sooner.
        /// </summary>
        public void ShowBuySuccessEffect(GameObject obj, int lvl, BuyType type)
        {
            effect = null;
            switch (type)
            {
                case BuyType.Coin:
                    if(effect_Coin !=null)
                    {
                        effect = Instantiate(effect_Coin);
                        effect.transform.SetParent(obj.transform.GetChild(2));
                        effect.transform.localPosition = Vector3.zero;
                    }
                    break;
                case BuyType.Diamond:
                    if (effect_Diamond != null)
                    {
                        effect = Instantiate(effect_Diamond);
                        effect.transform.position = obj.transform.GetChild(0).position;
                    }
                    break;
                default:
                    break;
            }
            
            if (effect == null)
            {
                return;
            }
            Destroy(effect, 2);
        }

        [HideInInspector]
        public BuyType buyType;
        [HideInInspector]
        public int buyID;
        [HideInInspector]
        public GameObject buyObj;

        public Text freshDiamondNumber;
        GameObject effect;

        #region 购买界面，贡献值商店 商品的购买 点击确定和取消
        public BuyNumberItems buyNumberItems;
        /// <summary>
        /// The quantity cannot go below 1. int.Parse throws if the text is not a whole number.
        /// </summary>
        public void ClickMinutes()
        {
            if (int.Parse(buyNumberItems.number.text) > 1)
            {
                buyNumberItems.number.text = (int.Parse(buyNumberItems.number.text) - 1).ToString();
                buyNumberItems.FreshCost();
            }
        }

        /// <summary>
        /// The quantity cannot go above 10, the same value clickAll sets directly.
        /// </summary>
        public void ClickPlus()
        {
            if (int.Parse(buyNumberItems.number.text) < 10)
            {
                buyNumberItems.number.text = (int.Parse(buyNumberItems.number.text) + 1).ToString();
                buyNumberItems.FreshCost();
            }
        }

        /// <summary>
        /// Items with a diamond price first show a confirmation dialog with the total cost. The
        /// contribution requirement is checked only when the player confirms, against the unrounded
        /// account value. Items without a diamond price are requested immediately, with no dialog
        /// and no contribution check here.
        /// </summary>
        public void ClickBuyConfirm()
        {
            if (BuyNumberItems.shopConfig.discount_diamond > 0)
            {
                string str = StrMgr.Get(885) + " " + buyNumberItems.diamondCost.text + " " + StrMgr.Get(870) + "？";
                ShowTip.mInstance.ShowConsumeTip(str, delegate ()
                {
                    if (BuyNumberItems.shopConfig.contributeValue <= PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mContributionValue)
                    {
                        MsgShoppingContributionStoreRequest msg = new MsgShoppingContributionStoreRequest();
                        msg.mItemPackageID = BuyNumberItems.shopConfig.mID;
                        msg.mItemCount = int.Parse(buyNumberItems.number.text);
                        ServerDataHandler.instance.SendMsg(msg, true, true, true);
                    }
                    else
                    {
                        ShowTip.mInstance.Show(StrMgr.Get(848) + "：" + BuyNumberItems.shopConfig.contributeValue, 1);
                    }
                });
            }
            else
            {
                MsgShoppingContributionStoreRequest msg = new MsgShoppingContributionStoreRequest();
                msg.mItemPackageID = BuyNumberItems.shopConfig.mID;
                msg.mItemCount = int.Parse(buyNumberItems.number.text);
                ServerDataHandler.instance.SendMsg(msg, true, true, true);
            }
        }
        /// <summary>
        /// Hides the quantity panel and empties its last child. StopAllCoroutines also ends every
        /// coroutine this component started, including pending slot fills, icon builds and rising
        /// purchase labels. Scrolling is then re-enabled on the contribution scroll view.
        /// </summary>
        public void ClickBuyCancel()
        {
            buyNumberItems.gameObject.SetActive(false);
            cardEffect.closeSelected();

            StopAllCoroutines();
            UIUtil.ClearAllChildren(buyNumberItems.transform.GetChild(buyNumberItems.transform.childCount-1));
            instance.storeSVs[3].GetComponent<ScrollRect>().enabled = true;
        }

        /// <summary>
        /// Sets the quantity to the maximum that ClickPlus allows, then recomputes the cost.
        /// </summary>
        public void clickAll() {
            buyNumberItems.number.text = 10.ToString();
            buyNumberItems.FreshCost();
        }
        #endregion

        public GameObject buyCardEffect;
        public int buyNumber;
        public Game.SkillEffect cardEffect;

        /// <summary>
        /// Shows the count from the last contribution purchase as "+ n" at the origin of tf, then
        /// lets BuyCardEffect raise it.
        /// </summary>
        public void ShowBuyCardEffect(Transform tf)
        {
            Transform effect = Instantiate(buyCardEffect).transform;
            if (effect)
            {
                effect.GetChild(0).GetComponent<Text>().text = "+ " + buyNumber;
            }
            effect.SetParent(tf);
            effect.localPosition = new Vector3(0, 0, 0);
            effect.localScale = new Vector3(1, 1, 1);
            StartCoroutine(BuyCardEffect(effect));
            
        }

        /// <summary>
        /// Raises the label 30 units at 0.5 per fixed update, which takes 60 fixed steps, and
        /// destroys it on arrival.
        /// </summary>
        IEnumerator BuyCardEffect(Transform effect)
        {
            float table = effect.localPosition.y + 30;
            while (effect.localPosition.y < table)
            {
                yield return new WaitForFixedUpdate();
                effect.localPosition = Vector3.MoveTowards(effect.localPosition, new Vector3(effect.localPosition.x, table, effect.localPosition.z), 0.5f);
            }
            Destroy(effect.gameObject);
        }  
    }
}
