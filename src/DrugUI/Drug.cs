/*
 * Runs a potion screen that shows the current hero's potions as 3D cards and lets the player
 * compound new potions or break down owned ones. init (reached through OnRestart) reads the hero
 * and starts DisplayDrugs, which builds placeholder slots in drugContent and then a card in each
 * used slot. ClickGotoCompositeDrug hides that list and shows a composition panel;
 * SwithCompositionOrBreakdown fills either comContent with one row per configured potion or
 * breakdownContent with one row per bagged potion type. Every 3D card is drawn by mCamera3dCard,
 * not by the canvas camera. Scroll, tween and server-response callbacks therefore project each UI
 * anchor from selfCanvas.worldCamera to screen and back into mCamera3dCard space, keeping cards
 * lined up with their slots.
 */
using DetailUI;
using ClientNetMsg.DataDef;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DrugUI
{
    public class Drug : MonoBehaviour, IUIBase
    {
        /// <summary>
        /// Set in Awake, so it points at whichever Drug component woke last.
        /// </summary>
        public static Drug instance = null;
        
        // 整个界面画布
        private Canvas selfCanvas;

        /// 药剂预制件
        public GameObject drugPrefab;
        /// 药剂卡片 预制件
        public GameObject drug3dCard;
        /// 主摄像机渲染药剂的摄像机
        public Camera mCamera3dCard;
        /// 药剂滑动区域
        public ScrollRect drugSV = null;


        
        //人物现药剂值计算
        private HeroMgr heroMgr;
        
        /// <summary>
        /// Refreshed in init and in PotionHookinHeroResponse; its mProtoID selects which potions
        /// are listed, and its mID is sent in the hookin request.
        /// </summary>
        private CDHero mCurHero;
        
        //填充背包药剂Content
        public RectTransform drugContent = null;
        
        //药剂背景
        private Color mOriginBackgroudColor;
        public Image mBackgroud;
        
        //玩家持有药剂信息
        private Dictionary<int, List<CDItemPotion>> mCDPotionMap;
        /// <summary>
        /// Potions shown in the main list; the card built for mPotions[i] holds this same object
        /// through Drug3dItem.CDItem.
        /// </summary>
        private List<CDItemPotion> mPotions;
        
        // 药剂细节展示动画过渡时间
        private float detailActionTime = 0.3f;
        
        //原初滚动区坐标 与 合成区偏移
        private Vector3 originPostion;
        
        // 头部人物药剂信息
        public Text heroInfo;
        // 界面标题
        public Text largeTitle;

        /// 合成前景
        public GameObject compositionBg;
        /// 合成界面
        public GameObject composition;
        /// 合成滚动区域
        public GameObject comScrollView;
        /// 合成卡片容器
        public RectTransform comContent;
        /// 合成药剂预制件
        public GameObject compositePrefab;
        /// 合成模式切换按钮
        public Image compositeBtn;
        /// <summary>
        /// Pressed and normal sprites are swapped between compositeBtn and breakDownBtn to mark the
        /// active mode.
        /// </summary>
        private string compositeBtnImagePressed = "Images/UI/Drug/composite/hcbtlan02";
        private string compositeBtnImageNormal = "Images/UI/Drug/composite/hcbtlan01";
        /// 分解模式切换按钮
        public Image breakDownBtn;

        /// 合成卡片页签
        public Transform pageTags = null;
        
        /// 合成切换索引
        [HideInInspector]
        public int compositeIndex = 0;

        /// 合成Tag相对位置
        private string compositeRouteLight = "Images/UI/Drug/composite/hcxds01";
        /// <summary>
        /// Used as the row background when all three materials of a recipe are short (Dim) or all
        /// sufficient (Light).
        /// </summary>
        private string compositeRouteDim = "Images/UI/Drug/composite/hcxds02";
        /// 合成分页控制
        public Transform compositePageNode = null;
        /// 分解滚动区域
        public GameObject breakdownSV;
        /// 分解列表容器
        public RectTransform breakdownContent;
        /// 药剂分解预制件
        public GameObject drugbreakdown;
        /// 分解提示药剂
        public BreakdownDrugItem breakTagItem;

        /// <summary>
        /// Material frame sprites chosen by RenderComItemMaterial depending on whether the owned
        /// count reaches the required count.
        /// </summary>
        private string compositeDrugFrameLight = "Images/UI/MaterialIcon/cailiaokuang01";
        private string compositeDrugFrameDim = "Images/UI/MaterialIcon/cailiaokuang02";

        /// <summary>
        /// Cached scale for list cards; 0 means not yet measured, so the first card built computes
        /// it and later cards reuse it. CreateDrug and Create3DIcon share this cache even though
        /// they call different measuring methods.
        /// </summary>
        private float cardScaleFactor = 0f;
        /// <summary>
        /// Separate cache for composite and breakdown icons, filled by the first
        /// Create3DComDrugIcon call.
        /// </summary>
        private float comScaleFactor = 0f;
        
        /// 药剂卡片显示靠近两边的边界
        public GameObject minPObj;
        /// <summary>
        /// minPObj and maxPObj mark the screen bounds handed to UIUtil.SetCameraViewport for the
        /// list camera.
        /// </summary>
        public GameObject maxPObj;

        /// 药剂卡片位置数量
        private int posCount;

        
        #region --Life Cycle
        /// <summary>
        /// Records the background's original color and then shows it at 70% alpha; the canvas found
        /// here is used for every UI-to-3D projection.
        /// </summary>
        void Awake()
        {
            instance = this;
            heroMgr = HeroMgr.GetInstance();
            mOriginBackgroudColor = mBackgroud.color;
            Color tColor = mOriginBackgroudColor;
            tColor.a = 0.7f;
            mBackgroud.color = tColor;
            selfCanvas = GetComponent<Canvas>();
        }

        /// <summary>
        /// Handlers are registered on every enable and removed on disable, so server responses only
        /// reach this screen while it is active.
        /// </summary>
        void OnEnable()
        {
            EventMgr.AddEventHandler("PotionHookinHeroResponse", new EventCallBack(PotionHookinHeroResponse));
            EventMgr.AddEventHandler("FreshComResponse", new EventCallBack(FreshComResponse));
            EventMgr.AddEventHandler("FreshBreakDownResponse", new EventCallBack(FreshBreakDownResponse));
        }

        void OnDisable()
        {
            EventMgr.RemoveEventHandler("PotionHookinHeroResponse", new EventCallBack(PotionHookinHeroResponse));
            EventMgr.RemoveEventHandler("FreshComResponse", new EventCallBack(FreshComResponse));
            EventMgr.RemoveEventHandler("FreshBreakDownResponse", new EventCallBack(FreshBreakDownResponse));
        }
		
        // Use this for initialization
        void Start()
        {
            largeTitle.text = StrMgr.Get(647);
        }

        #endregion

        #region --IUIBase
        /// <summary>
        /// The tab and source-UI arguments are ignored; every restart rebuilds from the current
        /// hero.
        /// </summary>
        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {
            init();
        }

        public GameObject GetCanvasObj()
        {
            return gameObject;
        }

        /// <summary>
        /// Closes any open composition panel first, so the list is rebuilt in its normal state. The
        /// header is the hero config name followed by " Lv." and the level, e.g. "Name Lv.12".
        /// </summary>
        private void init()
        {
            CloseCompositionPart();
            mCurHero = HeroMgr.GetInstance().GetCurHero();
            HeroConfigData tHeroCfg = StaticDataMgr.mInstance.heroConfigDataMap[mCurHero.mProtoID];
            heroInfo.text = tHeroCfg.Name +" Lv."+ HeroMgr.GetInstance().GetCurHero().mLevel;

            StartCoroutine(DisplayDrugs());
        }

        #endregion

        #region --UI Animation
        public void EnterAnim()
        {

        }

        public void ExitAnim()
        {

        }

        /// <summary>
        /// Tweens obj to the target's position with iTween. LargePanelUpdate is named as the update
        /// callback on this object, so 3D cards follow their slots on every tween frame. The
        /// complete callback is only added when endCallBack is non-empty.
        /// </summary>
        void LargePanelMoveAction(GameObject obj, Transform to, string endCallBack, float time)
        {
            Hashtable MPHash = new Hashtable();
            MPHash.Add("position", to.position);
            MPHash.Add("time", time);
            if (!String.Empty.Equals(endCallBack) && null != endCallBack)
            {
                MPHash.Add("oncomplete", endCallBack);
                MPHash.Add("oncompletetarget", this.gameObject);
            }
            MPHash.Add("onupdate", "LargePanelUpdate");
            MPHash.Add("onupdatetarget", this.gameObject);
            iTween.MoveTo(obj, MPHash);
        }

        /// <summary>
        /// For each slot holding a card that itself has a child, moves that first child to the
        /// projection of the card's UI position into mCamera3dCard space. This is skipped in VR
        /// mode, where cards sit directly at UI positions.
        /// </summary>
        void LargePanelUpdate()
        {
            if (drugContent.childCount > 0)
            {
                for (int i = 0; i < drugContent.childCount; i++)
                {
                    if (drugContent.GetChild(i).childCount > 0 && drugContent.GetChild(i).GetChild(0).childCount > 0 && !MenuMgr.instance.isVRFlagf)
                    {
                        // Canvas-space world point → screen point via the canvas camera → world
                        // point for the 3D camera, reusing the screen depth.
                        drugContent.GetChild(i).GetChild(0).GetChild(0).position = mCamera3dCard.ScreenToWorldPoint((selfCanvas.worldCamera.WorldToScreenPoint(drugContent.GetChild(i).GetChild(0).position)));
                    }
                    
                }
            }
        }

        #endregion

        #region --药剂展示
        
        /// <summary>
        /// The map groups the hero's potions by ID; the list is what DisplayDrugs and
        /// CreateAllDrugs iterate.
        /// </summary>
        private void InitDrugsInfo()
        {
            mCDPotionMap = ItemMgr.GetInstance().GetPotionsIDCDMaps(mCurHero.mProtoID);
            mPotions = ItemMgr.GetInstance().GetPotions4Hero(mCurHero.mProtoID);
        }
    
        /// <summary>
        /// 呈现当前药剂（单个药剂全部展示）
        /// </summary>
        private IEnumerator DisplayDrugs()
        {
            // Runs as a coroutine so frames can pass between clearing the slots, sizing the
            // content and placing cards.
            InitDrugsInfo();
            UIUtil.ClearAllChildren(drugContent);

            // Scrolling is disabled while slots are rebuilt and turned back on just before the
            // cards are created.
            drugSV.GetComponent<ScrollRect>().enabled = false;
            
            // At least 10 slots are always built, so a hero with 3 potions still gets 10 slots, 7
            // of them empty. With 13 potions there are 13 slots.
            if (mPotions.Count <= 10)
                posCount = 10;
            else
                posCount = mPotions.Count;
            
            // Waits one frame after clearing the old slots before the viewport and the new slots
            // are set up.
            yield return null;
            
            Set3DCardCameraViewPort();
            // Each slot is an empty RectTransform; a potion card is later parented under it by
            // CreateDrug.
            for (int i = 0; i < posCount; i++)
            {
                GameObject card = new GameObject();
                card.AddComponent<RectTransform>();
                card.transform.SetParent(drugContent);
            }
            // Width covers ceil(posCount/2) columns of 184 plus 8, minus 14. For 10 slots: 8 +
            // 184·5 − 14 = 914. For 13 slots: 8 + 184·7 − 14 = 1282.
            drugContent.sizeDelta = new Vector2(8 + 184 * Mathf.Ceil(posCount / (float)2) - 14, 0);
            // Another frame passes after the slots are parented and sized, before CreateDrug reads
            // slot positions to place cards.
            yield return null;
            drugSV.GetComponent<ScrollRect>().enabled = true;
            CreateAllDrugs();
        }

        /// <summary>
        /// Even potions go into the first half of the slots and odd potions into the second half.
        /// With posCount 10: i=0→0, i=1→5, i=2→1, i=3→6, so consecutive potions alternate between
        /// the two halves.
        /// </summary>
        private void CreateAllDrugs()
        {
            for (int i = 0; i < mPotions.Count; i++)
            {
                int index = 0;
                if (i % 2 == 0)
                {
                    index = i / 2;
                }
                else
                {
                    // The second half starts at ceil(posCount/2); with posCount 13 that is 7, so
                    // i=1→7 and i=3→8.
                    index = Mathf.CeilToInt(posCount / (float)2) + i / 2;
                }
                CreateDrug(i, drugContent.GetChild(index));
            }
        }

        /// <summary>
        /// index selects the potion in mPotions, not the slot; the slot is passed in as parent.
        /// </summary>
        public void CreateDrug(int index, Transform parent)
        {
            GameObject drug = Instantiate(drug3dCard) as GameObject;
            drug.transform.SetParent(parent);

            // The touch component is removed from the instantiated card before its card info is
            // set.
            Destroy(drug.GetComponent<Game.GameCardTouch>());

            Game.GameCardBase gameconfig = drug.GetComponent<Game.GameCardBase>();

            Game.GameCardObj objCfg   = new Game.GameCardObj();
            objCfg.mProtoID           = mPotions[index].mProtoID;
            objCfg.mType              = Game.EGameObjType.Potion;
            objCfg.mExpendmagic       = StaticDataMgr.mInstance.drugConfigDataMap[objCfg.mProtoID].mUsageCount;
		    // Usage count comes from the drug config keyed by proto ID, so a proto ID missing from
		    // drugConfigDataMap throws here.
		    gameconfig.SetCardInfo(objCfg);
            gameconfig.ReceiveSkill();


            Drug3dItem drugItem = drug.AddComponent<Drug3dItem>();
            //引用Drug3dItem.CDItemPotion, 而不是再赋值一次是为了数据改变时能统一更新
            drugItem.CDItem = mPotions[index];

            // The card is moved to the UI3dCard layer, the layer drawn by mCamera3dCard.
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(drug, "UI3dCard");
            if (cardScaleFactor == 0)
            {
                cardScaleFactor = UIUtil.GetInstance().GetCardScaleFactorForNuetral(drug, mCamera3dCard, selfCanvas, 145, 230);
            }
            // Desktop cards use the cached screen-fit scale. The VR branch overrides it with a
            // fixed scale of 320 and zero local rotation, and places the card at the slot's own
            // position.
            drug.transform.localScale = new Vector3(cardScaleFactor, cardScaleFactor, cardScaleFactor);
            if (!MenuMgr.instance.isVRFlagf)
            {
                drug.transform.position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(parent.position));
            }
            else
            {
                drug.transform.position = parent.position;
                drug.transform.localRotation = Quaternion.Euler(Vector3.zero);
                drug.transform.localScale = new Vector3(320, 320, 320);
            }

           
            // Equip effect is on when the hero has this exact potion instance (by mID) hooked in;
            // PotionHookinHeroResponse repeats this check after a change.
            if (HeroMgr.GetInstance().JudgeHeroHookinPotion(mPotions[index].mID))
            {
                drug.GetComponent<Game.SkillEffect>().ShowEquip();
            }
            else
            {
                drug.GetComponent<Game.SkillEffect>().CloseEquip();
            }

            
        }

        /// <summary>
        /// Limits the 3D camera's viewport to the area between minPObj and maxPObj, so cards are
        /// only drawn inside the scroll region.
        /// </summary>
        private void Set3DCardCameraViewPort()
        {
            //药剂显示区域基于透视摄像机
            UIUtil.SetCameraViewport(mCamera3dCard, selfCanvas.worldCamera, minPObj, maxPObj);
        }

        /// <summary>
        /// Waits one frame, then builds a card from the first potion in items. A DrugDrag carrying
        /// the whole list is attached to it, and RenderSelf is called once the list is set. items
        /// must be non-empty.
        /// </summary>
        private IEnumerator Create3DIcon(Transform parent, List<CDItemPotion> items)
        {
            yield return null;
            GameObject icon = Instantiate(drug3dCard) as GameObject;
            Game.GameCardBase gameconfig = icon.GetComponent<Game.GameCardBase>();
            
            icon.transform.SetParent(parent);

            Game.GameCardObj objCfg = new Game.GameCardObj();
            objCfg.mProtoID = items[0].mProtoID;
            objCfg.mType = Game.EGameObjType.Potion;
            objCfg.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[objCfg.mProtoID].mUsageCount;
            gameconfig.SetCardInfo(objCfg);
            gameconfig.ReceiveSkill();

            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(icon, "UI3dCard");
            if (cardScaleFactor == 0)
            {
                cardScaleFactor = UIUtil.GetInstance().GetCardScaleFactor(icon, mCamera3dCard, selfCanvas, 145, 230);
            }
            // In VR the icon uses a fixed scale of 240 and the parent's world position instead of
            // projecting.
            if (!MenuMgr.instance.isVRFlagf)
            {
                icon.transform.localScale = new Vector3(cardScaleFactor, cardScaleFactor, cardScaleFactor);
                icon.transform.position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(parent.position));
            }
            else
            {
                icon.transform.localScale = new Vector3(240, 240,240);
                icon.transform.position = parent.position;
            }
            DrugDrag drag = icon.AddComponent<DrugDrag>();
            drag.MCDItems = items;
            drag.RenderSelf();
        }

        /// <summary>
        /// Maps horizontal normalized scroll to one of five page markers: floor(x / 0.2), clamped
        /// to 0–4. x = 0.55 selects page 2, and x = 1.0 gives 5, clamped to 4. The cards are then
        /// repositioned one frame later.
        /// </summary>
        public void ScrollChange(Vector2 param)
        {
            int pageSel = Mathf.FloorToInt(param.x / 0.2f);
            if (pageSel < 0)
            { 
                pageSel = 0;
            }
            else if (pageSel > 4)
            {
                pageSel = 4;
            }

            // Each page tag's first child is its highlight; only the selected tag's highlight
            // stays active.
            for (int i = 0; i < pageTags.childCount; i++)
            {
                if (i == pageSel)
                {
                    pageTags.GetChild(i).GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    pageTags.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
                 
            }
            StartCoroutine(ResetCardPosition());
        }

        /// <summary>
        /// Waits a frame so the scrolled slot positions are current, then snaps each card (a slot's
        /// first child) onto its slot's projected position. Empty slots are skipped.
        /// </summary>
        private IEnumerator ResetCardPosition()
        {
            yield return null;
            for (int i = 0; i < drugContent.transform.childCount; i++)
            {
                Transform parentPos = drugContent.transform.GetChild(i);
                if (parentPos.childCount > 0)
                {
                    Transform icon = parentPos.GetChild(0);
                    if (!MenuMgr.instance.isVRFlagf)
                    {
                        icon.position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(parentPos.position));
                    }
                    else
                    {
                        icon.position = parentPos.position;
                    }
                }
            }
        }

        void Update()
        {
            
            
        }

        #endregion

        #region --药剂上阵
        /// <summary>
        /// Only the hero's mID is sent; the result arrives through the PotionHookinHeroResponse
        /// event.
        /// </summary>
        public void PotionHookinHeroRequest()
        {
            ClientNetMsg.MsgSetPotionRequest request = new ClientNetMsg.MsgSetPotionRequest();
            request.mHeroID = mCurHero.mID;
            ServerDataHandler.instance.SendMsg(request, true, true, true);
        }

        /// <summary>
        /// Re-reads the current hero and then re-evaluates every card's equip effect against the
        /// updated hookin state.
        /// </summary>
        public void PotionHookinHeroResponse(object param)
        {
            mCurHero = heroMgr.GetCurHero();
            //显示穿戴效果
            for (int i = 0; i < drugContent.childCount; i++)
            {
                // Empty slots are skipped; each card holds its potion in the Drug3dItem CreateDrug gave it.
                if (drugContent.GetChild(i).childCount == 0)
                    continue;
                Transform card = drugContent.GetChild(i).GetChild(0);
                if (HeroMgr.GetInstance().JudgeHeroHookinPotion(card.GetComponent<Drug3dItem>().CDItem.mID))
                    card.GetComponent<Game.SkillEffect>().ShowEquip();
                else
                    card.GetComponent<Game.SkillEffect>().CloseEquip();
            }
        }

        #endregion

        #region --滚动区 

        /// <summary>
        /// Called as the list scrolls; the scroll delta is ignored and every card's child is
        /// re-projected.
        /// </summary>
        public void DrugScrollViewChanged(Vector2 delta)
        {
            LargePanelUpdate();
        }

        #endregion

        #region --药剂合成

        /// <summary>
        /// 点击进入药剂合成
        /// </summary>
        public void ClickGotoCompositeDrug()
        {
            // The composition panel always opens on the compound tab, index 0.
            CompositeInit();
            
            GameStatistics.mInstance.VisitInterface(EGameInterface.Synthesis);
        }

        /// <summary>
        /// 进入药剂合成界面
        /// </summary>
        private void CompositeInit()
        {
            // The potion list is hidden while composition is shown; ClickCloseComposition and
            // CloseCompositionPart reverse this.
            composition.SetActive(true);
            compositionBg.SetActive(true);
            drugContent.gameObject.SetActive(false);

            // Children 1 and 2 of the composite content's parent act as the viewport bounds for
            // the 3D camera while this panel is open.
            UIUtil.SetCameraViewport(mCamera3dCard, selfCanvas.worldCamera, comContent.parent.GetChild(1).gameObject, comContent.parent.GetChild(2).gameObject);

            compositeIndex = 0;
            SwithCompositionOrBreakdown(compositeIndex);
        }

        /// <summary>
        /// 合成分解切换
        /// </summary>
        /// <param name="args">Arguments.</param>
        public void ClickSwitchComposition(int args){
            if(args != compositeIndex){
                compositeIndex = args;
                SwithCompositionOrBreakdown(compositeIndex);          
            }
        }

        /// <summary>
        /// 0 shows the compound list and 1 the breakdown list; each toggles the scroll views, swaps
        /// the button sprites, rebuilds the list and logs the visit. Any other index changes
        /// nothing.
        /// </summary>
        private void SwithCompositionOrBreakdown(int index)
        {
            switch (index)
            {
                case 0:
                    comScrollView.SetActive(true);
                    breakdownSV.SetActive(false);
                    compositeBtn.sprite = H.GetResourceSprite(compositeBtnImagePressed, string.Empty);
                    breakDownBtn.sprite = H.GetResourceSprite(compositeBtnImageNormal, string.Empty);
                    ToCompositionMode();
                    GameStatistics.mInstance.VisitInterface(EGameInterface.Synthesis);
                    break;
                case 1:
                    comScrollView.SetActive(false);
                    breakdownSV.SetActive(true);
                    compositeBtn.sprite = H.GetResourceSprite(compositeBtnImageNormal, string.Empty);
                    breakDownBtn.sprite = H.GetResourceSprite(compositeBtnImagePressed, string.Empty);
                    ToBreakdownMode();
                    GameStatistics.mInstance.VisitInterface(EGameInterface.Decompose);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds one row per entry in drugConfigDataMap, whether or not the player can craft it.
        /// </summary>
        private void ToCompositionMode()
        {
            UIUtil.ClearAllChildren(comContent);
            comContent.localPosition = new Vector3(0, 0, 0);

            // 每次切换时都重置索引
            CompositeSVChanged(new Vector2(0, 0.9f));

            int tDrugCount = StaticDataMgr.mInstance.drugConfigDataMap.Count;

            // The config values are copied into a list first, and the rows are built from that
            // copy.
            List<DrugConfigData> tDrugCfgList = new List<DrugConfigData>();
            foreach (var tDrug in StaticDataMgr.mInstance.drugConfigDataMap.Values)
            {
                tDrugCfgList.Add(tDrug);
            }

            foreach (DrugConfigData tDrug in tDrugCfgList)
            {
                GameObject childItem = Instantiate(compositePrefab) as GameObject;
                childItem.transform.SetParent(comContent);
                childItem.transform.localScale = new Vector3(1, 1, 1);

                if (MenuMgr.instance.isVRFlagf)
                {
                    MenuMgr.instance.OnInitTransfrom(childItem);
                }

                RenderCompositeItem(childItem.transform, tDrug);
                // The row keeps its drug ID so FreshComResponse can look its config up again and
                // re-render it.
                childItem.GetComponent<CompositionDrugItem>().mID = tDrug.mID;
            }
            // 240 per row plus 10; with 6 configured potions the height is 1450.
            comContent.sizeDelta = new Vector2(0, 10 + 240 * tDrugCount);
        }

        /// <summary>
        /// Lists bagged potion types with their counts, leaving out any type currently hooked into
        /// the hero.
        /// </summary>
        private void ToBreakdownMode()
        {
            UIUtil.ClearAllChildren(breakdownContent);
            breakdownContent.localPosition = new Vector3(0, 0, 0);

            // 每次切换时都重置索引
            CompositeSVChanged(new Vector2(0, 0.9f));

            // Maps potion proto ID to owned count.
            Dictionary<int, int> bagDrugMap = ItemMgr.GetInstance().GetPotionsIDNumMaps();
            int typeNum = bagDrugMap.Count;

            foreach (KeyValuePair<int, int> bag in bagDrugMap)
            {
                bool match = false;
                // mPotionList holds indexes into cdItemPotions, with -1 for an empty entry. A bag
                // type is skipped if any hooked potion has the same proto ID.
                foreach (var td in HeroMgr.GetInstance().GetCurHero().mPotionList)
                {
                    if (td != -1 && bag.Key == ItemMgr.GetInstance().cdItemPotions[td].mProtoID)
                    {
                        match = true;
                    }
                }
                if (match)
                {
                    continue;
                }

                GameObject childItem = Instantiate(drugbreakdown) as GameObject;
                childItem.transform.SetParent(breakdownContent);
                childItem.transform.localScale = new Vector3(1, 1, 1);

                if (MenuMgr.instance.isVRFlagf)
                {
                    MenuMgr.instance.OnInitTransfrom(childItem);
                }
                 

                BreakdownDrugItem breakdownItem = childItem.GetComponent<BreakdownDrugItem>();
                breakdownItem.InitInfo(bag.Key, bag.Value);

                // The 3D icon goes under the row's first child and is created a frame later by the
                // coroutine.
                StartCoroutine(Create3DComDrugIcon(childItem.transform.GetChild(0), bag.Key));
            }
            // Equals 334 per type. typeNum is the full bag count, so hooked types that were
            // skipped still add height.
            breakdownContent.sizeDelta = new Vector2(0, (50 + 334 * typeNum) - 50);
        }

        /// <summary>
        /// Row layout by child index: 0–2 are the three material slots, 3 holds the 3D potion icon,
        /// and 5 is the compound button.
        /// </summary>
        private void RenderCompositeItem(Transform item, DrugConfigData config)
        {
            Transform iconTran = item.GetChild(0);

            bool okDraw1 = RenderComItemMaterial(iconTran.GetChild(0), config.material_1_ID, config.material_1_cnt);
            bool okDraw2 = RenderComItemMaterial(iconTran.GetChild(1), config.material_2_ID, config.material_2_cnt);
            bool okDraw3 = RenderComItemMaterial(iconTran.GetChild(2), config.material_3_ID, config.material_3_cnt);

            Transform front = iconTran.GetChild(3);
            // The icon is only created when the holder is empty, so re-rendering a row after a
            // compound does not stack duplicate icons.
            if (front.childCount == 0)
                StartCoroutine(Create3DComDrugIcon(front, config.mID));

            // The recipe is craftable only when all three materials are sufficient; this flag also
            // decides what the button does.
            bool canDrawAll = (okDraw1 && okDraw2 && okDraw3);
            Transform btnTran = iconTran.GetChild(5);
            SetComBtnCallback(btnTran, config.mID, canDrawAll);

            if (canDrawAll)
            {
                iconTran.GetComponent<Image>().sprite = H.GetResourceSprite(compositeRouteLight, string.Empty);
            }
            else
            {
                iconTran.GetComponent<Image>().sprite = H.GetResourceSprite(compositeRouteDim, string.Empty);
            }
        }

        /// <summary>
        /// Shared by composite and breakdown rows: waits a frame, builds a potion card for itemID
        /// and projects it onto parent. In VR it uses a fixed scale of 240 and parent's world
        /// position.
        /// </summary>
        private IEnumerator Create3DComDrugIcon(Transform parent, int itemID)
        {
            yield return null;
            GameObject icon = Instantiate(drug3dCard) as GameObject;
            Game.GameCardBase gameconfig = icon.GetComponent<Game.GameCardBase>();
            icon.transform.SetParent(parent);

            Game.GameCardObj objCfg = new Game.GameCardObj();
            objCfg.mProtoID = itemID;
            objCfg.mType = Game.EGameObjType.Potion;
            objCfg.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[objCfg.mProtoID].mUsageCount;
            gameconfig.SetCardInfo(objCfg);
            gameconfig.ReceiveSkill();

            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(icon, "UI3dCard");
            if (comScaleFactor == 0)
            {
                comScaleFactor = UIUtil.GetInstance().GetCardScaleFactor(icon, mCamera3dCard, selfCanvas, 145, 230);
            }
            icon.transform.localScale = Vector3.one * comScaleFactor;
            if (!MenuMgr.instance.isVRFlagf)
            {
                icon.transform.localScale = Vector3.one * comScaleFactor;
                icon.transform.position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(parent.position));
            }
            else
            {
                MenuMgr.instance.OnInitTransfrom(icon);
                icon.transform.localScale = new Vector3(240, 240,240);
                icon.transform.position = parent.position;
            }
        }

        /// <summary>
        /// 药剂合成界面呈现合成公式
        /// </summary>
        /// <param name="tIcon">图标容器</param>
        /// <param name="materialID">图标信息</param>
        /// <param name="cnt">数量信息</param>
        /// <returns>材料准备情况</returns>
        private bool RenderComItemMaterial(Transform tIcon, int materialID, int cnt)
        {
            bool okToDraw = false;

            CDItemMaterial cdm = ItemMgr.GetInstance().GetCDMaterialByStaticID(materialID);
            MaterialData mc = StaticDataMgr.mInstance.materialDataMap[materialID];
            
            //名字
            Transform nameText = tIcon.GetChild(1);
            nameText.GetComponent<Text>().text = mc.Name;

            //绘制进度
            Transform barLayer = tIcon.GetChild(2).GetChild(0);
            Transform textLayer = tIcon.GetChild(2).GetChild(1);
            long curCnt = 0;
            if (cdm != null)
            {
                curCnt = cdm.mMaterialCount;
            }
            long reqCnt = cnt;
            textLayer.GetComponent<Text>().text = curCnt + "/" + reqCnt;
            // Integer division: owned 7 of 5 gives 1, so the bar is full and the slot counts as
            // ready. Owned 3 of 5 gives 0, so the bar is filled to 3/5 = 0.6.
            if (curCnt / reqCnt >= 1)
            {
                barLayer.GetComponent<Image>().fillAmount = 1f;
                okToDraw = true;
            }
            else
            {
                barLayer.GetComponent<Image>().fillAmount = Convert.ToSingle(curCnt) / reqCnt;
            }

            //足够数量的材料图标变色绘制
            Transform frame = tIcon.GetChild(0);
            // Ready materials get the light frame and the vivid icon; short ones get the dim frame
            // and the dim icon from the material config.
            if (okToDraw)
            {
                //变色框
                frame.GetComponent<Image>().sprite = H.GetResourceSprite(compositeDrugFrameLight, string.Empty);

                //变色材料图标
                tIcon.GetComponent<Image>().sprite = H.GetResourceSprite(mc.VividImgIcon, string.Empty);
            }
            else
            {
                //变色框
                frame.GetComponent<Image>().sprite = H.GetResourceSprite(compositeDrugFrameDim, string.Empty);

                //变色材料图标
                tIcon.GetComponent<Image>().sprite = H.GetResourceSprite(mc.DimImgIcon, string.Empty);
            }

            return okToDraw;
        }

        /// <summary>
        /// Replaces the button's whole onClick event with a DrugCompositeClick carrying this drug
        /// ID and the craftable flag. The flag is fixed at render time, so rows must be re-rendered
        /// when material counts change.
        /// </summary>
        private void SetComBtnCallback(Transform tBtn, int drugID, bool canCom)
        {
            DrugCompositeClick compCallBack = new DrugCompositeClick();
            compCallBack.mID = drugID;
            compCallBack.mCanCom = canCom;
            compCallBack.handler = ClickCompositeBtn;
            tBtn.GetComponent<Button>().onClick = compCallBack;
        }

        /// <summary>
        /// A craftable recipe sends a compound request for the drug. Otherwise a tip string is
        /// shown and nothing is sent.
        /// </summary>
        private void ClickCompositeBtn(int mID, bool canCom)
        {
            if (canCom)
            {
                var req = new ClientNetMsg.MsgMetallurgyRequest();
                req.mRequestType = ClientNetMsg.MsgMetallurgyRequest.ERequestType.Compound;
                req.mDrugProtoID = mID;
                ServerDataHandler.instance.SendMsg(req, true, true, true);
            }
            else
            {
                ShowTip.mInstance.Show(StrMgr.Get(793), 1);
            }
        }

        /// <summary>
        /// 关闭合成界面
        /// </summary>
        public void ClickCloseComposition()
        {
            UIUtil.ClearAllChildren(comContent);
            composition.SetActive(false);
            compositionBg.SetActive(false);
            drugContent.gameObject.SetActive(true);

            DisplayDrugViewRect();
        }

        #endregion

        #region --药剂合成分解

        /// <summary>
        /// 合成分页 滚动区变化回调
        /// </summary>
        /// <param name="delta"></param>
        public void CompositeSVChanged(Vector2 delta)
        {
            int pageSel = Mathf.FloorToInt(delta.y / 0.2f);

            if (pageSel >= 0 && pageSel <= 4)
            {
                for (int i = 0; i < compositePageNode.childCount; i++)
                {
                    if (i == pageSel)
                    {
                        compositePageNode.GetChild(i).GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        compositePageNode.GetChild(i).GetChild(0).gameObject.SetActive(false);
                    }
                }
            }
            
            FreshCom3DIconPos();
        }

        /// <summary>
        /// Only lists active in the hierarchy are processed. Composite icons live at row child 0 →
        /// child 3 → child 0, and breakdown icons at row child 0 → child 0, matching where
        /// Create3DComDrugIcon parented them.
        /// </summary>
        private void FreshCom3DIconPos()
        {
            if (comContent.gameObject.activeInHierarchy && comContent.childCount > 0)
            {
                for (int i = 0; i < comContent.childCount; i++)
                {
                    Transform iconTran = comContent.GetChild(i).GetChild(0).GetChild(3);
                    if (!MenuMgr.instance.isVRFlagf)
                    {
                        iconTran.GetChild(0).position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(iconTran.position));
                    }
                    else
                    {
                        iconTran.GetChild(0).position = iconTran.position;
                    }
                }
            }
            if (breakdownContent.gameObject.activeInHierarchy && breakdownContent.childCount > 0)
            {
                for (int i = 0; i < breakdownContent.childCount; i++)
                {
                    Transform iconTran = breakdownContent.GetChild(i).GetChild(0);
                    if (!MenuMgr.instance.isVRFlagf)
                    {
                        iconTran.GetChild(0).position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(iconTran.position));
                    }
                    else
                    {
                        iconTran.GetChild(0).position = iconTran.position;
                    }
                }
            }
        }

        /// <summary>
        /// 刷新合成界面
        /// </summary>
        /// <param name="param">Parameter.</param>
        public void FreshComResponse(object param)
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("drugCombine", false);
            if (composition.activeInHierarchy && comScrollView.activeInHierarchy)
            {
                for (int i = 0; i < comContent.childCount; i++)
                {
                    Transform childItem = comContent.GetChild(i);
                    RenderCompositeItem(childItem, StaticDataMgr.mInstance.drugConfigDataMap[childItem.GetComponent<CompositionDrugItem>().mID]);
                }
            }
        }

        #endregion

        #region --药剂分解

        /// <summary>
        /// param must be a Dictionary&lt;int,int&gt; of gained items. Results with fewer than 4
        /// entries are also shown in the card detail UI.
        /// </summary>
        public void FreshBreakDownResponse(object param)
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("drugBreakdown", false);
            Dictionary<int, int> tGainMap = param as Dictionary<int, int>;
            if (tGainMap.Count < 4)
            {
                //次数较少时可简略显示
                MenuMgr.instance.ActiveCardDetailUI();
                DetailUI.CardDetail.instance.ShowBreakdownDrugResult(tGainMap);
            }
            // breakTagItem is the row the breakdown came from. If that potion type is still in the
            // bag its count is refreshed; otherwise the row is destroyed and the list height is
            // recalculated.
            if (breakTagItem.isActiveAndEnabled)
            {
                Dictionary<int, int> tBagMap = ItemMgr.GetInstance().GetPotionsIDNumMaps();
                int tCurMID = breakTagItem.MID;
                if (tBagMap.ContainsKey(tCurMID))
                {
                    breakTagItem.InitInfo(tCurMID, tBagMap[tCurMID]);
                }
                else
                {
                    Destroy(breakTagItem.gameObject);
                    StartCoroutine(ResetBreakdownItemContentorHeight());
                }
            }
        }

        /// <summary>
        /// Unity's Destroy takes effect at the end of the frame, so the child count is read one
        /// frame later to exclude the removed row. This gives 334 per remaining row.
        /// </summary>
        private IEnumerator ResetBreakdownItemContentorHeight()
        {
            yield return null;
            int tCount = breakdownContent.childCount;
            breakdownContent.sizeDelta = new Vector2(0, (50 + 334 * tCount) - 50);
        }
        #endregion

        #region --工具
        /// <summary>
        /// Returns to the potion list: the list content is shown and both composition objects are
        /// hidden.
        /// </summary>
        public void CloseCompositionPart()
        {
            drugContent.gameObject.SetActive(true);
            compositionBg.SetActive(false);
            composition.SetActive(false);
        }
        
        /// <summary>
        /// Restores the list camera viewport and rebuilds the list, since the composition panel
        /// changes the viewport bounds.
        /// </summary>
        private void DisplayDrugViewRect()
        {
            Set3DCardCameraViewPort();
            StartCoroutine(DisplayDrugs());
        }

        /// <summary>
        /// Leaves the screen in its list state, rebuilt, and then tells the menu that the sub-UI
        /// animation has ended.
        /// </summary>
        public void OnQuit()
        {
            CloseCompositionPart();
            DisplayDrugViewRect();
            MenuMgr.instance.SubUIAnimEnd();
        }

        #endregion
    }
}
