/*
 * Drives one panel with three jobs: an enlarged view of a soldier card, elite, skill or potion
 * with its stats and upgrade and equip controls; a paged reveal of items bought in the shop; and
 * small result and announcement popups. Each Show entry point stores the item data and mLType,
 * then starts a coroutine that clones the card under a float root, waits a frame, scales it, and
 * fills the bottom panel. Filling the panel caches mCanUpgrade, mMoneyEnough and mQualityPermit,
 * which ClickUpgrade reads before sending a request. Server replies arrive through EventMgr
 * handlers registered in OnEnable, and they refresh both the clone and the list card. The purchase
 * reveal uses an alpha fade polled in Update and shows buyCards five at a time, with
 * buyResultIndex marking the next page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DetailUI
{

    /// <summary>
    /// The detail panel component. Awake publishes it through the static instance, and the other
    /// panels call its public Show, Click and refresh methods. OnRestart, OnQuit and OnPointerClick
    /// have empty bodies, and GetCanvasObj returns null.
    /// </summary>
    public class CardDetail : MonoBehaviour, IUIBase, IPointerClickHandler
    {

        /// <summary>
        /// Assigned in Awake, so if more than one of these panels exists, the one that woke last is
        /// the one reached through this field.
        /// </summary>
        public static CardDetail instance;

        public Text mTitle;

        public GameObject extraConsume;
        public GameObject upgradeBtn;
        public GameObject mainConsume;   

        /// <summary>
        /// Holds the scale computed for the latest float card or buy card. In VR it holds the
        /// factor divided by 20, while the real local scale is set to a fixed value.
        /// </summary>
        private Vector3 originScale;
        public Transform pageTags;
        public Transform cardDestTran;
        /// <summary>
        /// The single clone shown in the detail view. The Create coroutines make it and ClearData
        /// destroys it. Buy-result cards are kept in buyCards instead.
        /// </summary>
        private GameObject floatCard;
        private Canvas mFloatCanvas;
        /// <summary>
        /// Written by every create coroutine and by every CreateBuyCard call, so after a page is
        /// built it holds the last card's factor. ClickAllDiscover and DisplayAutoNextGroup pass
        /// this one value to every flip.
        /// </summary>
        private float floatCardScalefactor;
        /// <summary>
        /// Read once from the canvas in Awake. Scaling, dragging and SetFloatCardPos all convert
        /// coordinates through this camera.
        /// </summary>
        private Camera mFloatCamera;
        public Image mBackgroud;

        public GameObject cardPrefab;

        /// <summary>
        /// Set by ClickUpgrade before any of its checks, so it turns true even when no request goes
        /// out. FreshCardInfo and SkillUpgradeSuccess stop the intensify effect and clear it.
        /// </summary>
        [HideInInspector]
        public bool isIntensify;

        /// <summary>
        /// The owned card being shown. ShowDetail sets it, FreshCardInfo replaces it with the
        /// server copy, and ClearData nulls it. Upgrade, equip, resolve and the progress bar all
        /// read it.
        /// </summary>
        public ClientNetMsg.DataDef.CDItemCard mCDItemCard;
        public CardConfigData mConfig;
        private ClientNetMsg.DataDef.CDItemSkill mCDSkill;
        private SkillCardData mSkillConf;
        private ClientNetMsg.DataDef.CDItemPotion mCDPotion;
        private DrugConfigData mDrugConf;
        /// <summary>
        /// The list card the detail was opened from. FreshCardInfo and EquipFresh update it
        /// together with the clone so both stay in step.
        /// </summary>
        private GameObject mOriginCard;
        /// <summary>
        /// Upgrade gates cached by the display methods and read by ClickUpgrade and
        /// ResolveEndFresh. If ClickUpgrade runs before a display method has refreshed them, it
        /// sees the previous view's values.
        /// </summary>
        private bool mCanUpgrade;
        private bool mMoneyEnough;
        private bool mQualityPermit;

        public Text proccessBarTxt;
        public Image proccessBar;
        public Text proccessBarTip;

        public GameObject upgradeEffectPrefab;

        public GameObject detailRoot;

        public Transform mfloatCardRoot;
        public Transform mfloatCardRootMarket;

        public GameObject marketRoot;

        public GameObject mTipBg;

        public Image mCurQuality;
        public GameObject nextQualityTip;


        public Text upgrade_coin_label;
        public Text upgrade_coin_cnt;

        public GameObject SoldierCardPrefab;
        public GameObject SkillCardPrefab;
        public GameObject DrugCardPrefab;
        public GameObject PetCardPrefab;
        public GameObject NeutralCard;
        public GameObject MaterialCard;
        /// <summary>
        /// One anchor per slot on a page. CreateBuyCard indexes this array with i - curHead, which
        /// ranges over 0..4, so five entries are needed.
        /// </summary>
        public Transform[] buyResultPos;
        /// <summary>
        /// The list given to ShowBuyResult or ShowGainItemsTip. Paging, LastTip and
        /// GetShopItemByProtoID all read it.
        /// </summary>
        private List<GlobalDefine.ShopItem> shopItems;
        public GameObject buyResultSure;
        [HideInInspector]
        public bool allDiscoverMode;
        /// <summary>
        /// Set by ClickSkip and reset by ShowBuyResult and ClickAllDiscover. It blocks the
        /// automatic next page and keeps the confirm button hidden.
        /// </summary>
        private bool isSkipMode;
        public GameObject allDiscover;
        public GameObject button_Skip;

        private Color bgColor;
        private float alphaV;
        /// <summary>
        /// The end alpha of FadeIn, and also the fixed alpha that every detail entry point gives
        /// the background.
        /// </summary>
        private float fadeInDest = 0.8f;
        /// <summary>
        /// Alpha change per second, so a full fade from 0 to 0.8 takes 0.8 / 0.8 = 1 second
        /// whatever the frame rate.
        /// </summary>
        private float fadeSpeed = 0.8f;
        /// <summary>
        /// Update polls both flags every frame. Each Fade method clears its own flag once it
        /// reaches its end alpha.
        /// </summary>
        private bool fadeInFlag;
        private bool fadeOutFlag;
        /// <summary>
        /// One page of revealed purchases; CreateBuyCard fills these slots and the page handlers
        /// destroy and null them.
        /// </summary>
        private GameObject[] buyCards = new GameObject[5];
        /// <summary>
        /// Index in shopItems of the first item on the next page. It grows by 5 after each page
        /// even when fewer items remain, so with 7 items it goes 0, 5, 10.
        /// </summary>
        private int buyResultIndex;

        private MarketUI.Goods buyGoods;

        public GameObject gainItemsTip;
        public Text gainTipTitle;
        public Text gainItems;
        public RectTransform gainContentor;
        public ScrollRect gainSV;

        /// <summary>
        /// Persist between PackGainItemTxt calls: the previous entry is kept here so the next entry
        /// can be padded against its length.
        /// </summary>
        private string lastStr = string.Empty;
        private string curStr = string.Empty;
        private string space = " ";

        public GameObject mbreakdownDrugTip;

        public GameObject openAnnounce;
        public RectTransform openAContentor;
        public ScrollRect openASV;
        public Text openAText;
        public Text openATitle;

        public GameObject equip;
        private bool mEquiped;

        /// <summary>
        /// Set by ShowDetail, ShowDrugDetail and ShowSkillDetail. Nearly every method branches on
        /// it. MarketShowDetail and MarketShowDrugDetail leave the value from the last view.
        /// </summary>
        private L_Type mLType;
        /// <summary>
        /// Flip delay that ClickAllDiscover and DisplayAutoNextGroup add up, giving each card a 0.1
        /// second stagger.
        /// </summary>
        private float timer;
        
        /// <summary>
        /// Set true by MarketShowDrugDetail and false by ShowDrugDetail.
        /// </summary>
        public bool isMarket;
        /// <summary>
        /// The config id MarketSetCardInfo looks up. It is public and this class never assigns it,
        /// so a caller must set it before that method runs.
        /// </summary>
        public int mProtoIDBuf;

        /// <summary>
        /// Rows under curInfo and nextInfo: child 0 carries a label Text with the quality star
        /// Image as its own child 0, and children 1 to 3 are text lines. Cards use rows 1 to 3 for
        /// attack, hp and intro, skills use row 1 for the intro, and potions use row 3.
        /// </summary>
        public Transform curInfo;
        public Transform nextInfo;

        public GameObject cardCost;

        public GameObject button_Resolve;
        public GameObject resolveInterface;

        /// <summary>
        /// The Canvas must sit on this same GameObject. Its worldCamera is read once here, so a
        /// camera assigned to the canvas later is not picked up.
        /// </summary>
        void Awake()
        {
            instance = this;
            mFloatCanvas = GetComponent<Canvas>();
            mFloatCamera = mFloatCanvas.worldCamera;
        }

        // Use this for initialization
        void Start()
        {

            curInfo.GetChild(0).GetComponent<Text>().text = StrMgr.Get(849);
            nextInfo.GetChild(0).GetComponent<Text>().text = StrMgr.Get(850);
            extraConsume.transform.GetChild(0).GetComponent<Text>().text = StrMgr.Get(244);
        }
        /// <summary>
        /// Handlers are registered only while the panel is enabled. ClickBreakdownDrugSure and
        /// CloseOpenAnnounce deactivate the whole GameObject, and OnDisable then removes the
        /// handlers.
        /// </summary>
        void OnEnable()
        {
            EventMgr.AddEventHandler("FreshCardInfo", FreshCardInfo);
            EventMgr.AddEventHandler("EquipFresh", EquipFresh);
            EventMgr.AddEventHandler("SkillUpgradeSuccess", SkillUpgradeSuccess);
            EventMgr.AddEventHandler("BindSkillResponse", BindSkillResponse);
           
        }

        /// <summary>
        /// Must remove the same method groups that OnEnable added. Otherwise events would still
        /// reach a disabled panel.
        /// </summary>
        void OnDisable()
        {
            EventMgr.RemoveEventHandler("FreshCardInfo", FreshCardInfo);
            EventMgr.RemoveEventHandler("EquipFresh", EquipFresh);
            EventMgr.RemoveEventHandler("SkillUpgradeSuccess", SkillUpgradeSuccess);
            EventMgr.RemoveEventHandler("BindSkillResponse", BindSkillResponse);
            
        }


        /// <summary>
        /// The only place the fades advance: one step per frame while a flag is set.
        /// </summary>
        void Update()
        {
            if (fadeInFlag)
            {
                FadeIn();
            }
            if (fadeOutFlag)
            {
                FadeOut();
            }
        }

        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {
        }

        //显示卡牌详情
        public void ShowDetail(GameObject card, Camera originCamera,
            ClientNetMsg.DataDef.CDItemCard mData, L_Type ltype = L_Type.LNULL)
        {
            // Entry point for an owned soldier or elite card. The coroutine runs synchronously up
            // to its first yield, so mCDItemCard, assigned after the StartCoroutine call, is
            // already in place when SetCardInfo runs a frame later.
            detailRoot.SetActive(true);
            mTitle.text = StrMgr.Get(853);

            mBackgroud.gameObject.SetActive(true);
            // Copies the background colour and sets its alpha to fadeInDest, so the detail view
            // appears at once without fading. bgColor is also the colour FadeIn and FadeOut write
            // back later.
            bgColor = mBackgroud.color;
            bgColor.a = fadeInDest;
            mBackgroud.color = bgColor;

            extraConsume.SetActive(true);
            mLType = ltype;
            equip.SetActive(false);
            mEquiped = false;
            mOriginCard = card;
            StartCoroutine(CreateFloatCard(card, originCamera));
            mCDItemCard = mData;
        }

        public void MarketShowDetail(GameObject card, Camera originCamera)
        {
            // Market card view. It sets no mLType, mOriginCard or mCDItemCard, and
            // MarketCreateFloatCard only builds and scales the clone without filling any info.
            detailRoot.SetActive(true);
            mTitle.text = StrMgr.Get(853);

            mBackgroud.gameObject.SetActive(true);
            bgColor = mBackgroud.color;
            bgColor.a = fadeInDest;
            mBackgroud.color = bgColor;

            extraConsume.SetActive(true);
            StartCoroutine(MarketCreateFloatCard(card, originCamera));
        }


        public void ShowDrugDetail(GameObject drug, Camera originCamera,
            ClientNetMsg.DataDef.CDItemPotion mData, L_Type ltype = L_Type.LNULL)
        {
            // Potion view. The config is looked up before the coroutine starts. ShowDrugInfo is
            // passed as the end action so it runs after SetCardInfo, which skips DisplayBottomInfo
            // for DRUG.
            button_Resolve.SetActive(false);
            isMarket = false;
            detailRoot.SetActive(true);
            mTitle.text = StrMgr.Get(851);

            mBackgroud.gameObject.SetActive(true);
            bgColor = mBackgroud.color;
            bgColor.a = fadeInDest;
            mBackgroud.color = bgColor;

            mOriginCard = drug;
            mLType = ltype;
            mCDPotion = mData;
            mDrugConf = StaticDataMgr.mInstance.drugConfigDataMap[mCDPotion.mProtoID];
            StartCoroutine(CreateFloatCard(drug, originCamera, true, () =>
            {
                ShowDrugInfo();
            }));
        }

        public void MarketShowDrugDetail(GameObject drug, Camera originCamera)
        {
            // Market potion view: it marks isMarket and builds the clone, but stores no potion
            // data.
            button_Resolve.SetActive(false);
            detailRoot.SetActive(true);
            isMarket = true;
            mTitle.text = StrMgr.Get(851);

            mBackgroud.gameObject.SetActive(true);
            bgColor = mBackgroud.color;
            bgColor.a = fadeInDest;
            mBackgroud.color = bgColor;
            StartCoroutine(MarketCreateFloatCard(drug, originCamera));
        }

        /// <summary>
        /// 显示技能详情
        /// </summary>
        public void ShowSkillDetail(GameObject card, Camera originCamera,
             ClientNetMsg.DataDef.CDItemSkill mData, SkillCardData conf, L_Type ltype = L_Type.LNULL)
        {
            // Serves both an owned skill (mData set) and one not yet learned (mData null with conf
            // supplied). The config comes from the owned item's proto id when there is one;
            // otherwise conf is used as given. A null card makes CreateFloatSkill build the clone
            // from SkillCardPrefab.
            button_Resolve.SetActive(false);
            detailRoot.SetActive(true);

            mBackgroud.gameObject.SetActive(true);
            bgColor = mBackgroud.color;
            bgColor.a = fadeInDest;
            mBackgroud.color = bgColor;

            mTitle.text = StrMgr.Get(852);

            extraConsume.SetActive(false);
            equip.SetActive(false);
            mEquiped = false;
            mOriginCard = card;
            mCDSkill = mData;
            mLType = ltype;
            if (mCDSkill != null)
            {
                mSkillConf = StaticDataMgr.mInstance.skillCardDataMap[mCDSkill.mProtoID];
            }
            else
            {
                mSkillConf = conf;
            }

            StartCoroutine(CreateFloatSkill(card, originCamera));
        }

        IEnumerator MarketCreateFloatCard(GameObject card, Camera originCamera, bool detailFlag = true)
        {
            // Market version: it hides marketRoot, which the detail versions show, and parents the
            // clone under the market float root.
            floatCard = UnityEngine.Object.Instantiate(card);
            marketRoot.SetActive(false);
            floatCard.transform.SetParent(mfloatCardRootMarket);
            // Gives the new clone one frame, which includes its Start, before it is positioned and
            // scaled.
            yield return null;
            floatCard.transform.localPosition = new Vector3(0, 0, 0);

            // Every caller in this class leaves detailFlag at true, so the larger pair of size
            // arguments is the one used.
            if (detailFlag)
            {
                floatCardScalefactor = UIUtil.GetInstance().GetCardScaleFactor(floatCard, mFloatCamera, mFloatCanvas, 300, 400);
            }
            else
            {
                floatCardScalefactor = UIUtil.GetInstance().GetCardScaleFactor(floatCard, mFloatCamera, mFloatCanvas, 145, 230);
            }

            // In VR the clone gets a fixed local scale of 240 after MenuMgr.OnInitTransfrom, while
            // originScale keeps the computed factor divided by 20.
            if (!MenuMgr.instance.isVRFlagf)
            {
                originScale = new Vector3(floatCardScalefactor, floatCardScalefactor, floatCardScalefactor);
                floatCard.transform.localScale = originScale;
            }
            else
            {
                originScale = new Vector3(floatCardScalefactor / 20, floatCardScalefactor / 20, floatCardScalefactor / 20);
                MenuMgr.instance.OnInitTransfrom(floatCard);
                floatCard.transform.localScale = new Vector3(240, 240, 240);
            }
            // The clone keeps the layers of the card it was copied from. This call moves it and
            // every child to UI3dCardFloat.
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(floatCard, "UI3dCardFloat");
        }

        /// <summary>
        /// 创建卡牌实体
        /// </summary>
        IEnumerator CreateFloatCard(GameObject card, Camera originCamera, bool detailFlag = true,Action actionAtTheEnd = null)
        {
            // Shared by the card and potion detail views. After the frame wait and the scaling it
            // calls SetCardInfo and then actionAtTheEnd, which ShowDrugDetail uses to run
            // ShowDrugInfo only once the clone has been sized.
            floatCard = UnityEngine.Object.Instantiate(card);
            floatCard.transform.SetParent(mfloatCardRoot);
            marketRoot.SetActive(true);

            yield return null;
            floatCard.transform.localPosition = new Vector3(0, 0, 0);

            if (detailFlag)
            {
                floatCardScalefactor = UIUtil.GetInstance().GetCardScaleFactor(floatCard, mFloatCamera, mFloatCanvas, 300, 400);
            }
            else
            {
                floatCardScalefactor = UIUtil.GetInstance().GetCardScaleFactor(floatCard, mFloatCamera, mFloatCanvas, 145, 230);
            }

            if (!MenuMgr.instance.isVRFlagf)
            {
                originScale = new Vector3(floatCardScalefactor, floatCardScalefactor, floatCardScalefactor);
                floatCard.transform.localScale = originScale;
            }
            else
            {
                originScale = new Vector3(floatCardScalefactor / 20, floatCardScalefactor / 20, floatCardScalefactor / 20);
                MenuMgr.instance.OnInitTransfrom(floatCard);
                floatCard.transform.localScale = new Vector3(240, 240, 240);
            }
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(floatCard, "UI3dCardFloat");
            SetCardInfo();
            
            if(actionAtTheEnd != null)
            {
                actionAtTheEnd();
            }
        }

        /// <summary>
        /// 用于创建和配置ECard的一些信息
        /// </summary>
        IEnumerator CreateFloatSkill(GameObject card, Camera originCamera, bool detailFlag = true)
        {
            // marketRoot is shown before the clone exists. The card face is filled from
            // mSkillConf.mID after the frame wait, so mSkillConf must be set before this starts,
            // as ShowSkillDetail does.
            marketRoot.SetActive(true);
            if (card == null)
            {
                floatCard = UnityEngine.Object.Instantiate(SkillCardPrefab);
            }
            else
            {
                floatCard = UnityEngine.Object.Instantiate(card);
            }
            floatCard.transform.SetParent(mfloatCardRoot);
            yield return null;

            floatCard.transform.localPosition = new Vector3(0, 0, 0);
            if (detailFlag)
            {
                floatCardScalefactor = UIUtil.GetInstance().GetCardScaleFactor(floatCard, mFloatCamera, mFloatCanvas, 300, 400);
            }
            else
            {
                floatCardScalefactor = UIUtil.GetInstance().GetCardScaleFactor(floatCard, mFloatCamera, mFloatCanvas, 145, 230);
            }

            if (!MenuMgr.instance.isVRFlagf)
            {
                originScale = new Vector3(floatCardScalefactor, floatCardScalefactor, floatCardScalefactor);
                floatCard.transform.localScale = originScale;
            }
            else
            {
                originScale = new Vector3(floatCardScalefactor / 20, floatCardScalefactor / 20, floatCardScalefactor / 20);
                MenuMgr.instance.OnInitTransfrom(floatCard);
                floatCard.transform.localScale = new Vector3(240, 240, 240);
            }
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(floatCard, "UI3dCardFloat");

            SetGameCardInfo(floatCard, mSkillConf.mID, true);
            SetSkillUIInfo();
        }

        public void SetFloatCardPos(GameObject floatCard, GameObject originCard, Camera originCamera)
        {
            // WorldToScreenPoint returns the distance from originCamera in z. ScreenToWorldPoint
            // reuses that as depth, so the clone lands under the same screen point as the list
            // card, at that distance from the float camera.
            Vector3 originPos = originCard.transform.position;
            Vector3 screenPos = originCamera.WorldToScreenPoint(originPos);
            Vector3 floatCardPos = mFloatCamera.ScreenToWorldPoint(screenPos);  
            floatCard.transform.position = floatCardPos;
        }


        void MarketSetCardInfo()
        {
            // Fills the market card from mProtoIDBuf rather than from an owned item. Stripping the
            // list-item component differs by type, and for ELITE it also hides the upgrade button.
            equip.SetActive(false);
            mConfig = StaticDataMgr.mInstance.cardConfigDataMa[mProtoIDBuf];
            if(mLType == L_Type.CARD)
            {
                if (floatCard.GetComponent<HeroUI.CardItem>() != null)
                {
                    Destroy(floatCard.GetComponent<HeroUI.CardItem>());
                }
                
            }
            else if(mLType==L_Type.ELITE)
            {
                if (floatCard.GetComponent<FollowersUI.CardItem>() != null)
                {
                    Destroy(floatCard.GetComponent<FollowersUI.CardItem>());
                    equip.SetActive(false);
                    upgradeBtn.SetActive(false);
                }
            
            }
            SetGameCardInfo(floatCard, mProtoIDBuf, true);
            MarketDisplayBottomInfo();
        }

        void SetCardInfo()
        {
            // With no owned card, as on the potion path, mConfig and the card face keep their
            // previous values. DRUG skips the bottom panel here because ShowDrugInfo builds its
            // own.
            if (mCDItemCard != null)
            {
                mConfig = StaticDataMgr.mInstance.cardConfigDataMa[mCDItemCard.mProtoID];
                SetGameCardInfo(floatCard, mCDItemCard.mProtoID, true);
            }

            StartCoroutine(FreshFLoatCardEquipButton());

            if (mLType!=L_Type.DRUG)
            {
                DisplayBottomInfo();
            } 
        }

        IEnumerator FreshFLoatCardEquipButton()
        {
            // Destroy only takes effect at the end of the frame. The yield after it puts the equip
            // check after the component removal.
            if (mLType == L_Type.CARD)
            {
                if (floatCard.GetComponent<HeroUI.CardItem>() != null)
                {
                    Destroy(floatCard.GetComponent<HeroUI.CardItem>());
                }
                else if (floatCard.GetComponent<FollowersUI.CardItem>() != null)
                {
                    Destroy(floatCard.GetComponent<FollowersUI.CardItem>());
                    equip.SetActive(true);
                    yield return null;
                    // An equipped card gets the equipped sprite for the current language and the
                    // equip effect on the clone. Otherwise it gets the other sprite pair, and the
                    // effect is not closed here.
                    if (HeroMgr.GetInstance().JudgeCurHeroEquipElite(mCDItemCard.mID))
                    {
                        if (StrMgr.language == Language.CH)
                        {
                            equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/zhuangbei02", string.Empty); ;
                        }
                        else
                        {
                            equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/en/zhuangbei0221", string.Empty); ;
                        }
                        floatCard.GetComponent<Game.SkillEffect>().ShowEquip();
                    }
                    else
                    {
                        if (StrMgr.language == Language.CH)
                        {
                            equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/zhuangbei01", string.Empty); ;
                        }
                        else
                        {
                            equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/en/zhuangbei0121", string.Empty); ;
                        }
                    }
                }
            }
        }

        void SetDrugCardInfo()
        {
            // EquipFresh(null) first refreshes the equip sprite and effects on both the clone and
            // the list card. Then the potion's face is drawn from its proto id.
            EquipFresh(null);
            SetGameCardInfo(floatCard, mCDPotion.mProtoID, true);
        }

        void SetGameCardInfo(GameObject card, int cardID, bool showDesFlag)
        {
            //得到gameobj物件
            Game.GameCardBase gameObj = card.GetComponent<Game.GameCardBase>();
            // The card type comes from mLType, not from the card itself. LNULL or any unlisted
            // type leaves mType as constructed. For potions, the drug config's usage count is
            // copied into mExpendmagic.
            Game.GameCardObj cardObj = new Game.GameCardObj();
            cardObj.mProtoID = cardID;
            switch (mLType)
            {
                case L_Type.CARD:
                    cardObj.mType = Game.EGameObjType.Soldier;
                    break;
                case L_Type.ELITE:
                    cardObj.mType = Game.EGameObjType.Neutra;
                    break;
                case L_Type.SKILL:
                    cardObj.mType = Game.EGameObjType.Skill;
                    break;
                case L_Type.DRUG:
                    cardObj.mType = Game.EGameObjType.Potion;
                    cardObj.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[cardID].mUsageCount;
                    break;
            }

            gameObj.SetCardInfo(cardObj);
            // The detail clone is drawn with ShowSkill. FreshCardInfo redraws the list card with
            // showDesFlag false, which calls ReceiveSkill instead.
            if (showDesFlag)
            {
                gameObj.ShowSkill();
            }
            else
            {
                gameObj.ReceiveSkill();
            }   
        }

        void FreshCardInfo(object mNewCDItemCard)
        {
            // With no child under the float root, no detail clone is open and the event is
            // ignored.
            if (mfloatCardRoot.childCount == 0)
            {
                return;
            }
            BgmCtrl.instance.effectCtrl.PlayEffect("followerUpgrade", false);         

            // The event argument must be the updated CDItemCard. Order matters: the list card gets
            // the new item and face first, then mCDItemCard is replaced and SetCardInfo redraws
            // the clone and panel, then the list-side upgrade effect plays.
            ClientNetMsg.DataDef.CDItemCard networkSycn = mNewCDItemCard as ClientNetMsg.DataDef.CDItemCard;
            mOriginCard.GetComponent<ICardDetailBaseData>().SetCDItemCard(networkSycn);

            if (isIntensify)
            {
                floatCard.GetComponent<Game.SkillEffect>().IntensifyCardEffect(false);
                isIntensify = false;
            }
            SetGameCardInfo(mOriginCard, networkSycn.mProtoID, false);

            mCDItemCard = networkSycn;
            SetCardInfo();
            // Runs the bottom panel again after SetCardInfo has already run it for every type
            // except DRUG.
            DisplayBottomInfo();
            if (mLType == L_Type.CARD)
            {
                HeroUI.Hero.GetInstance().CardUIUPEffect(mOriginCard, networkSycn);
            }
            else if (mLType == L_Type.ELITE)
            {
                FollowersUI.Followers.instance.CardUIUPEffect(mOriginCard, networkSycn);
            }    
        }

        void SetSkillUIInfo()
        {
            // The equip control appears only for an owned skill. A skill bound to the current hero
            // hides the button again but still gets the equipped sprite and effect.
            if (mCDSkill != null)
            {
                equip.SetActive(true);
                if (HeroMgr.GetInstance().JudgeCurHeroBindSkill(mCDSkill.mID))
                {
                    equip.SetActive(false);
                    if (StrMgr.language == Language.CH)
                    {
                        equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/zhuangbei02", string.Empty); ;
                    }
                    else
                    {
                        equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/en/zhuangbei0221", string.Empty); ;
                    }
                    floatCard.GetComponent<Game.SkillEffect>().ShowEquip();
                }
                else
                {
                    equip.SetActive(true);
                    if (StrMgr.language == Language.CH)
                    {
                        equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/zhuangbei01", string.Empty); ;
                    }
                    else
                    {
                        equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/en/zhuangbei0121", string.Empty); ;
                    }
                    floatCard.GetComponent<Game.SkillEffect>().CloseEquip();
                }
            }
            else
            {
                equip.SetActive(false);
            }
            //升级按钮
            upgradeBtn.SetActive(true);
            // An unlearned skill shows the learn sprite; an owned one shows the upgrade sprite.
            // The choice of language follows StrMgr.language.
            if (mCDSkill == null)
            {
                if (StrMgr.language == Language.CH)
                {
                    upgradeBtn.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/xuexi", string.Empty);
                }
                else
                {
                    upgradeBtn.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Skill/en/xuexi21", string.Empty);
                }
            }
            else
            {
                if (StrMgr.language == Language.CH)
                {
                    upgradeBtn.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Hero/shengji", string.Empty);
                }
                else
                {
                    upgradeBtn.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Hero/en/shengji21", string.Empty);
                }
            }

            proccessBarTxt.transform.parent.gameObject.SetActive(true);
            proccessBarTip.text = StrMgr.Get(868);
            // Black quality is treated as the top: the upgrade button, next-tier info and progress
            // bar are hidden, the glow is closed, and both gates are cleared.
            if (mSkillConf.mQuality == SkillQuality.Q_Black)
            {
                upgradeBtn.SetActive(false);
                nextInfo.gameObject.SetActive(false);
                proccessBarTxt.transform.parent.gameObject.SetActive(false);     
                floatCard.GetComponent<Game.SkillEffect>().CloseCardUp();
                mCanUpgrade = false;
                mQualityPermit = false;
            }
            else
            {
                nextInfo.gameObject.SetActive(true);

                // The cost comes from the next skill tier. The integer quotient reaches 1 exactly
                // when points cover the cost: 30 points against 50 gives 0, so the bar fills to
                // 0.6; 60 against 50 gives 1, a full bar.
                int curSkillPoints = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mSkillPoints;
                int consumePoints = HeroMgr.GetInstance().GetNextSkillCardConf(mCDSkill, mSkillConf).mConsumePoint;
                proccessBarTxt.text = curSkillPoints + "/" + consumePoints;
                if ((curSkillPoints / consumePoints) >= 1)
                {
                    proccessBar.fillAmount = 1;
                    mCanUpgrade = true;
                }
                else
                {
                    mCanUpgrade = false;
                    proccessBar.fillAmount = System.Convert.ToSingle(curSkillPoints) / consumePoints;
                }

                // The skill quality must be strictly below the hero's. Skill 2 with hero 3 is
                // permitted; skill 3 with hero 3 is not.
                if ((short)mSkillConf.mQuality >= (ushort)HeroMgr.GetInstance().GetCurHero().mQuality)
                {
                    mQualityPermit = false;
                }
                else
                {
                    mQualityPermit = true;
                }

                // The upgrade glow needs enough points and the quality permit. Money is not
                // checked for skills.
                if (mCanUpgrade && mQualityPermit)
                {
                    floatCard.GetComponent<Game.SkillEffect>().ShowCardUp("MostTopUI");
                }
                else
                {
                    floatCard.GetComponent<Game.SkillEffect>().CloseCardUp();
                }
            }
            //2D
            if (mCDSkill == null)
            {
                // An unlearned skill has no current tier, so all four current-info rows are
                // hidden.
                curInfo.GetChild(0).gameObject.SetActive(false);
                curInfo.GetChild(1).gameObject.SetActive(false);
                curInfo.GetChild(2).gameObject.SetActive(false);
                curInfo.GetChild(3).gameObject.SetActive(false);
                
            }
            else
            {
                curInfo.GetChild(0).gameObject.SetActive(true);
                // The star sprite path ends in the quality value plus one, so quality 0 loads the
                // path ending in 01.
                curInfo.GetChild(0).GetChild(0).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Global/quality/dengjixing0" + ((short)mSkillConf.mQuality + 1), string.Empty);
                curInfo.GetChild(0).GetChild(0).GetComponent<Image>().SetNativeSize();//恢复原图大小
                curInfo.GetChild(2).gameObject.SetActive(false);
                curInfo.GetChild(3).gameObject.SetActive(false);
                curInfo.GetChild(1).gameObject.SetActive(true);
                curInfo.GetChild(1).GetComponent<Text>().text = StrMgr.Get(213) + "：" + mSkillConf.CardIntro();
            }
            ShowHigherQualityTip();
        }

        void DisplayBottomInfo()
        {

            // Owned soldier or elite card panel. It shows every section first and hides the
            // next-tier parts when mConfig is at its highest quality; after that it refreshes the
            // progress, money and quality gates and the glow.
            button_Resolve.SetActive(true);

            curInfo.GetChild(0).gameObject.SetActive(true);
            curInfo.GetChild(0).GetChild(0).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Global/quality/dengjixing0" + ((short)mConfig.mQuality + 1), string.Empty);
            curInfo.GetChild(0).GetChild(0).GetComponent<Image>().SetNativeSize();//恢复原图大小
            nextInfo.gameObject.SetActive(true);
            cardCost.SetActive(true);
            upgradeBtn.SetActive(true);
            proccessBar.gameObject.SetActive(true);
            proccessBarTxt.transform.parent.gameObject.SetActive(true);
            //卡牌是否可以继续升阶
            if (mConfig.mQuality == mConfig.mHighestQuality)
            {
                //界面消失
                nextInfo.gameObject.SetActive(false);
                cardCost.SetActive(false);
                upgradeBtn.SetActive(false);
                proccessBar.gameObject.SetActive(false);
                proccessBarTxt.transform.parent.gameObject.SetActive(false);
                //发光消失 floatCard
                floatCard.GetComponent<Game.SkillEffect>().CardUp.SetActive(false);
            }
            if (StrMgr.language == Language.CH)
            {
                upgradeBtn.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Hero/shengji", string.Empty);
            }
            else
            {
                upgradeBtn.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Hero/en/shengji21", string.Empty);

            }

            proccessBarTxt.transform.parent.gameObject.SetActive(true);
            proccessBarTip.text = StrMgr.Get(854);

            //进度条
            int curMaterialCardCount = mCDItemCard.mMaterialCardCount;
            int upgradeBaseMaterialCount = mConfig.UpgradeBaseCnt;
            proccessBarTxt.text = curMaterialCardCount + "/" + upgradeBaseMaterialCount;
            // The integer quotient is at least 1 exactly when the material count reaches the base:
            // 7 / 10 gives 0, so the fill is 0.7; 12 / 10 gives 1, so the bar is full and the text
            // reads 12/10.
            if ((curMaterialCardCount / upgradeBaseMaterialCount) >= 1)
            {
                proccessBar.fillAmount = 1;
                mCanUpgrade = true;
            }
            else
            {
                mCanUpgrade = false;
                proccessBar.fillAmount = System.Convert.ToSingle(curMaterialCardCount) / upgradeBaseMaterialCount;
            }
            
            //hook点扩充升级sprite显示
            FreshCardUpgradeTip();


            //升级需要金币是否足够
            if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney < mConfig.UpgradeCoinCnt)
            {
                // Reached only when money is below the cost. A balance exactly equal to
                // UpgradeCoinCnt counts as enough.
                mMoneyEnough = false;
            }
            else
            {
                mMoneyEnough = true;
            }

            if(mLType == L_Type.CARD)
            {
                //卡牌品质是否允许升阶
                if (mConfig.mHookHeroID != 0)
                {
                    // A hero-bound card is blocked when its quality is above the hero's or at or
                    // above its own top. Equal to the hero's is allowed, unlike the skill rule.
                    // Cards with mHookHeroID 0 always pass.
                    if ((short)mConfig.mQuality > (ushort)HeroMgr.GetInstance().GetCurHero().mQuality || mConfig.mQuality >= mConfig.mHighestQuality)
                    {

                        mQualityPermit = false;
                    }
                    else
                    {
                        mQualityPermit = true;
                    }
                }
                else
                {
                    mQualityPermit = true;
                }

                // For soldier cards the glow needs materials, money and the quality permit
                // together.
                if (mCanUpgrade && mMoneyEnough && mQualityPermit)
                {
                    floatCard.GetComponent<Game.SkillEffect>().ShowCardUp("MostTopUI");
                }
                else
                {
                    floatCard.GetComponent<Game.SkillEffect>().CloseCardUp();
                }

                //2D
                curInfo.GetChild(0).gameObject.SetActive(true);
                curInfo.GetChild(0).GetChild(0).GetComponent<Image>().SetNativeSize();//恢复原图大小
                curInfo.GetChild(1).gameObject.SetActive(true);
                curInfo.GetChild(1).GetComponent<Text>().text = StrMgr.Get(243) + "：" + mConfig.mAttack;
                curInfo.GetChild(2).gameObject.SetActive(true);
                curInfo.GetChild(2).GetComponent<Text>().text = StrMgr.Get(240) + "：" + mConfig.mHp;
                curInfo.GetChild(3).gameObject.SetActive(true);
                curInfo.GetChild(3).GetComponent<Text>().text = StrMgr.Get(213) + "：" + mConfig.CardIntro();
            }
            else if(mLType == L_Type.ELITE)
            {
                // For elites the glow depends only on materials and money. mQualityPermit is not
                // updated on this path.
                if (mCanUpgrade && mMoneyEnough)
                {
                    floatCard.GetComponent<Game.SkillEffect>().ShowCardUp("MostTopUI");
                }
                else
                {
                    floatCard.GetComponent<Game.SkillEffect>().CloseCardUp();
                }

                //2D
                curInfo.GetChild(0).gameObject.SetActive(true);
                curInfo.GetChild(0).GetChild(0).GetComponent<Image>().SetNativeSize();//恢复原图大小
                
                curInfo.GetChild(1).gameObject.SetActive(true);
                curInfo.GetChild(1).GetComponent<Text>().text = StrMgr.Get(243) + "：" + mConfig.mAttack;
                curInfo.GetChild(2).gameObject.SetActive(true);
                curInfo.GetChild(2).GetComponent<Text>().text = StrMgr.Get(240) + "：" + mConfig.mHp;
                curInfo.GetChild(3).gameObject.SetActive(true);
                curInfo.GetChild(3).GetComponent<Text>().text = StrMgr.Get(213) + "：" + mConfig.CardIntro();
            }

            ShowHigherQualityTip();
        }

        void MarketDisplayBottomInfo()
        {
            //2D
            curInfo.GetChild(0).gameObject.SetActive(true);
            // Market variant of the bottom panel. The glow goes on the UI layer instead of
            // MostTopUI, the equip button is hidden, and the upgrade button is hidden at the end
            // whatever the gates say.
            curInfo.GetChild(0).GetChild(0).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Global/quality/dengjixing0" + ((short)mConfig.mQuality + 1), string.Empty);
            curInfo.GetChild(0).GetChild(0).GetComponent<Image>().SetNativeSize();//恢复原图大小
            equip.SetActive(false);
            //卡牌是否可以继续升阶
            if (mConfig.mQuality == mConfig.mHighestQuality)
            {
                //界面消失
                proccessBarTxt.transform.parent.gameObject.SetActive(false);

            }
            else
            {
                proccessBarTxt.transform.parent.gameObject.SetActive(true);
                proccessBarTip.text = StrMgr.Get(854);

                //进度条
                int curMaterialCardCount = mCDItemCard.mMaterialCardCount;
                int upgradeBaseMaterialCount = mConfig.UpgradeBaseCnt;
                proccessBarTxt.text = curMaterialCardCount + "/" + upgradeBaseMaterialCount;
                if ((curMaterialCardCount / upgradeBaseMaterialCount) >= 1)
                {
                    proccessBar.fillAmount = 1;
                    mCanUpgrade = true;
                }
                else
                {
                    mCanUpgrade = false;
                    proccessBar.fillAmount = System.Convert.ToSingle(curMaterialCardCount) / upgradeBaseMaterialCount;
                }
              
                //hook点扩充升级sprite显示
                FreshCardUpgradeTip();

                //升级需要金币是否足够
                if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney < mConfig.UpgradeCoinCnt)
                {
                    mMoneyEnough = false;
                }
                else
                {
                    mMoneyEnough = true;
                }

                //卡牌品质是否允许升阶
                if (mLType == L_Type.CARD)
                {
                    if (mConfig.mHookHeroID != 0)
                    {
                        if ((short)mConfig.mQuality > (ushort)HeroMgr.GetInstance().GetCurHero().mQuality && mConfig.mQuality >= mConfig.mHighestQuality)
                        {

                            mQualityPermit = false;
                        }
                        else
                        {
                            mQualityPermit = true;
                        }
                    }
                    else
                    {
                        mQualityPermit = true;
                    }

                    if (mCanUpgrade && mMoneyEnough && mQualityPermit)
                    {
                        floatCard.GetComponent<Game.SkillEffect>().ShowCardUp("UI");
                    }
                    else
                    {
                        floatCard.GetComponent<Game.SkillEffect>().CloseCardUp();
                    }

                    //2D
                    curInfo.GetChild(0).gameObject.SetActive(true);
                    curInfo.GetChild(0).GetChild(0).GetComponent<Image>().SetNativeSize();//恢复原图大小
                    curInfo.GetChild(1).gameObject.SetActive(true);
                    curInfo.GetChild(1).GetComponent<Text>().text = StrMgr.Get(243) + "：" + mConfig.mAttack;
                    curInfo.GetChild(2).gameObject.SetActive(true);
                    curInfo.GetChild(2).GetComponent<Text>().text = StrMgr.Get(240) + "：" + mConfig.mHp;
                    curInfo.GetChild(3).gameObject.SetActive(true);
                    curInfo.GetChild(3).GetComponent<Text>().text = StrMgr.Get(213) + "：" + mConfig.CardIntro();
                }
                else if (mLType == L_Type.ELITE)
                {
                    if (mCanUpgrade && mMoneyEnough)
                    {
                        floatCard.GetComponent<Game.SkillEffect>().ShowCardUp("UI");
                    }
                    else
                    {
                        floatCard.GetComponent<Game.SkillEffect>().CloseCardUp();
                    }

                    //2D
                    curInfo.GetChild(0).gameObject.SetActive(true);
                    curInfo.GetChild(0).GetChild(0).GetComponent<Image>().SetNativeSize();//恢复原图大小
                    
                    curInfo.GetChild(1).gameObject.SetActive(true);
                    curInfo.GetChild(1).GetComponent<Text>().text = StrMgr.Get(243) + "：" + mConfig.mAttack;
                    curInfo.GetChild(2).gameObject.SetActive(true);
                    curInfo.GetChild(2).GetComponent<Text>().text = StrMgr.Get(240) + "：" + mConfig.mHp;
                    curInfo.GetChild(3).gameObject.SetActive(true);
                    curInfo.GetChild(3).GetComponent<Text>().text = StrMgr.Get(213) + "：" + mConfig.CardIntro();
                }

                ShowHigherQualityTip();
            }

            upgradeBtn.SetActive(false);
        }

        void ShowDrugInfo()
        {
            // Potions have no upgrade path: the extra-consume block, upgrade button, progress bar
            // and next-tier info are hidden. Only the star and the intro row are shown, and the
            // equip button stays.
            extraConsume.SetActive(false);
            equip.SetActive(true);
            upgradeBtn.SetActive(false);
            proccessBarTxt.transform.parent.gameObject.SetActive(false);
            nextInfo.gameObject.SetActive(false);
            curInfo.GetChild(0).GetChild(0).gameObject.SetActive(true);
            curInfo.GetChild(0).gameObject.SetActive(true);
            curInfo.GetChild(0).GetChild(0).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Global/quality/dengjixing0" + (mDrugConf.mQuality + 1), string.Empty);
            curInfo.GetChild(0).GetChild(0).GetComponent<Image>().SetNativeSize();//恢复原图大小
            curInfo.GetChild(1).gameObject.SetActive(false);
            curInfo.GetChild(2).gameObject.SetActive(false);
            curInfo.GetChild(3).gameObject.SetActive(true);
            curInfo.GetChild(3).GetComponent<Text>().text = StrMgr.Get(213) + "：" + mDrugConf.CardIntro();
            SetDrugCardInfo();
        }

        void MarketShowDrugInfo()
        {
            // Market potion refresh: it shows equip, hides upgrade, and runs the same equip and
            // face update as the detail view.
            equip.SetActive(true);
            upgradeBtn.SetActive(false);
            SetDrugCardInfo();
        }

        /// <summary>
        /// 显示下一阶数值
        /// </summary>
        void ShowHigherQualityTip()
        {
            // For cards, a null next-tier config hides only the star image; the text rows keep
            // whatever they held before. Skills put their intro in row 1 and hide rows 2 and 3.
            if (mLType == L_Type.CARD || mLType == L_Type.ELITE)
            {
                CardConfigData higherQuality = mConfig.GetHigherQualityConfig();
                if (higherQuality == null)
                {
                    nextInfo.GetChild(0).GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    nextInfo.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    nextInfo.GetChild(0).GetChild(0).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Global/quality/dengjixing0" + ((short)higherQuality.mQuality + 1), string.Empty);
                    nextInfo.GetChild(0).GetChild(0).GetComponent<Image>().SetNativeSize();//恢复原图大小
                    Text t1 = nextInfo.GetChild(1).GetComponent<Text>();
                    t1.gameObject.SetActive(true);
                    t1.text = StrMgr.Get(243) + "：" + higherQuality.mAttack;
                    Text t2 = nextInfo.GetChild(2).GetComponent<Text>();
                    t2.gameObject.SetActive(true);
                    t2.text = StrMgr.Get(240) + "：" + higherQuality.mHp;
                    Text bodyInfo = nextInfo.GetChild(3).GetComponent<Text>();
                    bodyInfo.gameObject.SetActive(true);
                    bodyInfo.text = StrMgr.Get(213) + "：" + higherQuality.CardIntro();
                }
            }
            else if(mLType == L_Type.SKILL)
            {
                SkillCardData higherQuality = HeroMgr.GetInstance().GetNextSkillCardConf(mCDSkill, mSkillConf);
                if (higherQuality == null)
                {
                    nextInfo.GetChild(0).GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    nextInfo.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    nextInfo.GetChild(0).GetChild(0).GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Global/quality/dengjixing0" + ((short)higherQuality.mQuality + 1), string.Empty);
                    nextInfo.GetChild(0).GetChild(0).GetComponent<Image>().SetNativeSize();//恢复原图大小
                    Text bodyInfo = nextInfo.GetChild(1).GetComponent<Text>();
                    bodyInfo.gameObject.SetActive(true);
                    bodyInfo.text = StrMgr.Get(213) + "：" + higherQuality.CardIntro();
                    Text t2 = nextInfo.GetChild(2).GetComponent<Text>();
                    t2.gameObject.SetActive(false);
                    Text t3 = nextInfo.GetChild(3).GetComponent<Text>();
                    t3.gameObject.SetActive(false);
                }
            }
        }

        public void ShowBuyResult(List<GlobalDefine.ShopItem> items, MarketUI.Goods goods)
        {
            // Starts a purchase reveal. The background goes to alpha 0 and fadeInFlag hands
            // control to Update. No card is built until FadeInEnd, once the fade is complete.
            isSkipMode = false;
            shopItems = items;
            buyResultIndex = 0;
            mBackgroud.gameObject.SetActive(true);
            Color tempColor = mBackgroud.color;
            tempColor.a = 0f;
            mBackgroud.color = tempColor;
            buyGoods = goods;
            allDiscoverMode = false;
            fadeInFlag = true;
        }

        private void FadeIn()
        {
            // Each frame adds deltaTime × 0.8 to the alpha. At 60 frames per second that is about
            // 0.0133 per frame, so 0.8 is reached after roughly 60 frames. The final step clamps
            // the alpha to 0.8 and ends the fade.
            if (alphaV < fadeInDest)
            {
                alphaV += Time.deltaTime * fadeSpeed;
                bgColor.a = alphaV;
                mBackgroud.color = bgColor;
            }
            else
            {
                alphaV = fadeInDest;
                bgColor.a = alphaV;
                mBackgroud.color = bgColor;
                fadeInFlag = false;
                FadeInEnd();
            }
        }

        private void FadeInEnd()
        {
            
            // Builds the first page. With 3 items, slots 0 to 2 are filled and buyResultIndex
            // becomes 5.
            allDiscover.SetActive(true);
            button_Skip.SetActive(true);
            for (int i = buyResultIndex; i < (buyResultIndex + 5); i++)
            {
                if (i < shopItems.Count)
                {
                    CreateBuyCard(i, buyResultIndex);
                }
                else
                {
                    break;
                }
            }
            buyResultIndex += 5;
        }

        private void CreateBuyCard(int i, int curHead)
        {
            // Builds one face-down card in the slot i - curHead. Card, Material and Drug are the
            // item types this switch instantiates; a Card with a hooked hero uses the soldier
            // prefab, otherwise the neutral one.
            GameObject item = null;
            Game.GameCardObj cardObj = new Game.GameCardObj();
            cardObj.mProtoID = shopItems[i].mItemProtoID;
            switch(shopItems[i].mItemType)
            {
                case GlobalDefine.EShopItemType.Card:
                    if (StaticDataMgr.mInstance.cardConfigDataMa[cardObj.mProtoID].mHookHeroID != 0)
                    {
                        cardObj.mType = Game.EGameObjType.Soldier;
                        item = Instantiate(SoldierCardPrefab);
                    }
                    else
                    {
                        cardObj.mType = Game.EGameObjType.Neutra;
                        item = Instantiate(NeutralCard);
                    }
                    break;
                case GlobalDefine.EShopItemType.Material:
                    cardObj.mType = Game.EGameObjType.Material;
                    item = Instantiate(MaterialCard);
                    break;
                case GlobalDefine.EShopItemType.Drug:
                    cardObj.mType = Game.EGameObjType.Potion;
                    cardObj.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[cardObj.mProtoID].mUsageCount;
                    item = Instantiate(DrugCardPrefab);
                    // FloatFlame reads floatCardScalefactor before this card's own factor is
                    // computed below, so it gets the value left by the previous card or view.
                    item.GetComponent<Game.SkillEffect>().FloatFlame(floatCardScalefactor / 100);
                    break;
            }

            Game.GameCardBase gameObj = item.GetComponent<Game.GameCardBase>();
            gameObj.SetCardInfo(cardObj);
            gameObj.ReceiveSkill();
            item.transform.SetParent(buyResultPos[i - curHead].transform);
            item.transform.localPosition = new Vector3(0, 0, 0);
            // The card starts showing its back. The added Card3DItem holds the face state that
            // ClickAllDiscover and CheckAllFront read.
            Card3DItem c3di = item.AddComponent<Card3DItem>();
            c3di.SetBackside();
            floatCardScalefactor = UIUtil.GetInstance().GetCardScaleFactor(item, mFloatCamera, mFloatCanvas, 145, 230);
            originScale = new Vector3(floatCardScalefactor, floatCardScalefactor, floatCardScalefactor);
            // In VR the card gets a fixed scale of 300, is turned 180 degrees about Y, and the
            // market markers are hidden. ClickBuyResultSure shows the markers again.
            if (!MenuMgr.instance.isVRFlagf)
            {
                item.transform.localScale = originScale;
            }
            else
            {
                item.transform.localScale = new Vector3(300, 300, 300);
                MenuMgr.instance.OnInitTransfrom(item);
                item.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                MarketUI.Market.instance.MarkerUnShow(false);
            }
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(item, "UI3dCardFloat");
            buyCards[i - curHead] = item;
        }

        private void FadeOut()
        {
            // Mirrors FadeIn. Once the alpha reaches 0, FadeOutEnd hides the background and asks
            // MenuMgr to close the detail.
            if (alphaV > 0)
            {
                alphaV -= Time.deltaTime * fadeSpeed;
                bgColor.a = alphaV;
                mBackgroud.color = bgColor;
            }
            else
            {
                alphaV = 0f;
                bgColor.a = alphaV;
                mBackgroud.color = bgColor;
                fadeOutFlag = false;
                FadeOutEnd();
            }
        }

        private void FadeOutEnd()
        {
            mBackgroud.gameObject.SetActive(false);
            MenuMgr.instance.CloseCardDetail();
        }

        public void ClickBuyResultSure()
        {
            // Clears the current page. If items remain, the next page is built the same way as in
            // FadeInEnd. Otherwise the reveal fades out and the goods animation stops.
            for (int i = 0; i < 5; i++)
            {
                Destroy(buyCards[i]);
                buyCards[i] = null;
            }

            // card nums > 5
            if (buyResultIndex < shopItems.Count)
            {
                buyResultSure.SetActive(false);
                allDiscover.SetActive(true);
                button_Skip.SetActive(true);
                for (int i = buyResultIndex; i < (buyResultIndex + 5); i++)
                {
                    if (i < shopItems.Count)
                    {
                        CreateBuyCard(i, buyResultIndex);
                    }
                    else
                    {
                        break;
                    }
                }
                buyResultIndex += 5;
            }
            else
            {
                allDiscoverMode = false;
                buyResultSure.SetActive(false);
                fadeOutFlag = true;
                button_Skip.gameObject.SetActive(false);
                buyGoods.AnimStop();
            }
            MarketUI.Market.instance.MarkerUnShow(true);
        }

        public void ClickAllDiscover()
        {
            // Flips only the cards still showing their back, each 0.1 seconds after the previous
            // one: backs in slots 0, 2 and 3 start at 0, 0.1 and 0.2.
            isSkipMode = false;
            allDiscoverMode = true;
            allDiscover.SetActive(false);
            timer = 0;
            for (int i = 0; i < 5; i++)
            {
                if (buyCards[i] == null)
                {
                    continue;
                }
                Card3DItem c3di = buyCards[i].GetComponent<Card3DItem>();

                if(c3di.mState == Card3DItem.CardState.G_BACK)
                {
                    StartCoroutine(c3di.RotateToFront(timer, floatCardScalefactor));
                    timer += 0.1f;
                }
               
            }
        }

        public void CheckAllFront()
        {
            // Returns while any slot still shows a back. Once all are face up, it goes to the next
            // page in reveal-all mode, or to the item summary, or to the confirm button.
            for (int i = 0; i < 5; i++)
            {
                if (buyCards[i] == null)
                {
                    continue;
                }
                Card3DItem c3di = buyCards[i].GetComponent<Card3DItem>();
                if (c3di.mState == Card3DItem.CardState.G_BACK)
                {
                    return;
                }
            }
            if (allDiscoverMode && buyResultIndex < shopItems.Count && !isSkipMode)
            {
                StartCoroutine(DisplayAutoNextGroup());
            }
            else if(buyResultIndex == shopItems.Count && shopItems.Count > 5)
            {
                StartCoroutine(LastTip());
            }
            else
            {
                StartCoroutine(DisplayBuyResultSure());
            }
        }

        IEnumerator DisplayBuyResultSure()
        {
            // Waits 0.2 seconds before swapping the reveal-all button for the confirm button. Skip
            // mode suppresses the confirm button.
            yield return new WaitForSeconds(0.2f);
            allDiscover.SetActive(false);
            if (!isSkipMode)
            {
                buyResultSure.SetActive(true);
            }   
        }

        /// <summary>
        /// 全部翻开以后， 自动进入下一轮
        /// </summary>
        IEnumerator DisplayAutoNextGroup()
        {
            // Leaves the revealed page up for 1.2 seconds, builds the next page, waits 1 more
            // second, then flips every filled slot with the 0.1 second stagger.
            yield return new WaitForSeconds(1.2f);
            for (int i = 0; i < 5; i++)
            {
                Destroy(buyCards[i]);
                buyCards[i] = null;
            }

            for (int i = buyResultIndex; i < (buyResultIndex + 5); i++)
            {
                if (i < shopItems.Count)
                {
                    CreateBuyCard(i, buyResultIndex);
                }
                else
                {
                    break;
                }
            }
            buyResultIndex += 5;
            yield return new WaitForSeconds(1f);
            timer = 0;
            for (int i = 0; i < 5; i++)
            {
                if (buyCards[i])
                {
                    Card3DItem c3di = buyCards[i].GetComponent<Card3DItem>();
                    StartCoroutine(c3di.RotateToFront(timer, floatCardScalefactor));
                    timer += 0.1f;
                }
            }
        }

        /// <summary>
        /// 在最后一次点击跳过的时候会弹出一个具体道具的一览
        /// </summary>
        IEnumerator LastTip()
        {

            // Shared end of skip and of the last full page. It hides the reveal controls, clears
            // the slots after 0.1 seconds, and lists every purchased item from all pages.
            allDiscover.SetActive(false);
            button_Skip.SetActive(false);
            yield return new WaitForSeconds(0.1f);

            for (int i = 0; i < 5; i++)
            {
                Destroy(buyCards[i]);
                buyCards[i] = null;
            }

            gainItemsTip.SetActive(true);
            gainTipTitle.text = StrMgr.Get(881);

            // Counts each occurrence once, so a purchase of A, B, A is listed as A × 2 and B × 1.
            Dictionary<int, int> dic = new Dictionary<int, int>();
            for (int i = 0; i < shopItems.Count; i++)
            {
                if (!dic.ContainsKey(shopItems[i].mItemProtoID))
                {
                    dic.Add(shopItems[i].mItemProtoID, 1);
                }
                else
                {
                    int cnt = dic[shopItems[i].mItemProtoID];
                    dic[shopItems[i].mItemProtoID] = cnt + 1;
                }
            }

            InitGainItemsInfo(dic);
        }
        public void QuitAction()
        {
            DoBack();
        }
        /// <summary>
        /// Destroys the clone and drops the item data before closing. When the current subsystem is
        /// the hero screen, the hero's level-up check runs afterwards.
        /// </summary>
        public void DoBack()
        {
            ClearData();
            mBackgroud.gameObject.SetActive(false);
            detailRoot.SetActive(false);
            MenuMgr.instance.CloseCardDetail();
            if (MenuMgr.instance.GetCurSubSysID() == UIID.HERO)
            {
                HeroUI.Hero.GetInstance().JudgeHeroLevelUp(mBackgroud.gameObject);
            }
        }

        public void ClearData()
        {
            // Only the owned-item references are cleared; mConfig, mSkillConf and mDrugConf keep
            // their last values.
            Destroy(floatCard);
            mCDItemCard = null;
            mCDPotion = null;
            mCDSkill = null;
        }

        public GameObject GetCanvasObj()
        {
            return null;
        }

        public void OnQuit()
        {

        }

        public void OnPointerClick(PointerEventData eventData)
        {

        }

        public void OnCardDrag()
        {
            // Keeps the clone at its current depth: the clone's screen z becomes the pointer's z,
            // so converting back moves it under the pointer without changing its distance from the
            // camera.
            Vector3 tempv3 = mFloatCamera.WorldToScreenPoint(floatCard.transform.position);
            Vector3 mousePos = Input.mousePosition;
            mousePos.z = tempv3.z;
            Vector3 originPos = mFloatCamera.ScreenToWorldPoint(mousePos);
            floatCard.transform.position = originPos;
        }

        public void VROnCardDrag(Vector3 pos)
        {
            // The VR pointer position is used directly, pushed 1 unit further along z.
            floatCard.transform.position = new Vector3(pos.x, pos.y, pos.z + 1);
        }

        public void ClickUpgrade()
        {
            // isIntensify is set before any check. Each branch tests its gates in order and shows
            // the tip for the first one that fails. Soldier cards check quality, then materials,
            // then money. Elites skip the quality gate, and skills check only mCanUpgrade.
            isIntensify = true;
            if (mLType == L_Type.CARD)
            {
                if (mQualityPermit)
                {
                    if (mCanUpgrade)
                    {
                        if (mMoneyEnough)
                        {
                            //申请升级
                            ClientNetMsg.MsgUpgradeItemRequest request = new ClientNetMsg.MsgUpgradeItemRequest();
                            request.mItemID = mCDItemCard.mID;
                            ServerDataHandler.instance.SendMsg(request);
                            //用于升级提示
                            HeroUI.Hero.GetInstance().beforeCD = HeroMgr.GetInstance().GetCurHero();
                        }
                        else
                        {
                            ShowTip.mInstance.Show(StrMgr.Get(791));
                        }
                    }
                    else
                    {
                        ShowTip.mInstance.Show(StrMgr.Get(856));
                    }
                }
                else
                {
                    ShowTip.mInstance.Show(StrMgr.Get(857));
                }
            }
            else if (mLType == L_Type.ELITE)
            {
                if (mCanUpgrade)
                {
                    if (mMoneyEnough)
                    {
                        //申请升级
                        ClientNetMsg.MsgUpgradeItemRequest request = new ClientNetMsg.MsgUpgradeItemRequest();
                        request.mItemID = mCDItemCard.mID;
                        ServerDataHandler.instance.SendMsg(request);
                    }
                    else
                    {
                        ShowTip.mInstance.Show(StrMgr.Get(791));
                    }
                }
                else
                {
                    ShowTip.mInstance.Show(StrMgr.Get(856));
                }
            }
            else if (mLType == L_Type.SKILL)
            {
                if (mCanUpgrade)
                {
                    ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest request = new ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest();
                    if (mCDSkill == null)
                    {
                        // For an unlearned skill, only mSkillNum values 200 and 202 set an id and
                        // a branch; other values send the request with those fields as
                        // constructed. The 202 case sends the base skill of the leaf.
                        if (mSkillConf.mSkillNum == 200)
                        {
                            request.mSkillID = mSkillConf.mID;
                            request.mBranch = ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest.EBranch.Top;
                        }
                        else if (mSkillConf.mSkillNum == 202)
                        {
                            request.mSkillID = SkillUI.Skill.GetInstance().GetLeafSkillBaseSkill(mSkillConf).mID;
                            request.mBranch = ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest.EBranch.Rigth;
                        }
                    }
                    else
                    {
                        // An owned skill always sends its own id. mSkillNum 200 or 201 chooses the
                        // Left branch and every other value chooses Right.
                        request.mSkillID = mCDSkill.mID;
                        if (mSkillConf.mSkillNum == 200 || mSkillConf.mSkillNum == 201)
                        {
                            request.mBranch = ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest.EBranch.Left;
                        }
                        else
                        {
                            request.mBranch = ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest.EBranch.Rigth;
                        }
                    }
                    ServerDataHandler.instance.SendMsg(request);
                }
                else
                {
                    ShowTip.mInstance.Show(StrMgr.Get(780));
                }
            }
        }

        public void SkillUpgradeSuccess(object args)
        {
            // Moves the view to the next tier: the next config is found, the owned skill for it is
            // fetched, and mSkillConf is reloaded from that skill's proto id. Then the clone and
            // panel are redrawn and the skill screen and red tips are told.
            BgmCtrl.instance.effectCtrl.PlayEffect("skillUpgrade", false);
            SkillCardData cconf = HeroMgr.GetInstance().GetNextSkillCardConf(mCDSkill, mSkillConf);
            mCDSkill = HeroMgr.GetInstance().GetCDSkillByConf(cconf);
            mSkillConf = StaticDataMgr.mInstance.skillCardDataMap[mCDSkill.mProtoID];
            if(isIntensify)
            {
                floatCard.GetComponent<Game.SkillEffect>().IntensifyCardEffect(false);
                isIntensify = false;
            }
            SetGameCardInfo(floatCard, mSkillConf.mID, true);
            SetSkillUIInfo();
            SkillUI.Skill.GetInstance().SkillUpgradeSuccess(mCDSkill);
            floatCard.GetComponent<Game.GameCardSkill>().ChangeColorToNormal();
            TopMenuUI.TopMenu.instance.FreshRedTip();
        }

        private void FreshCardUpgradeTip()
        {
            // Only the cost text is refreshed. The money gate is computed by the display methods.
            upgrade_coin_cnt.text = mConfig.UpgradeCoinCnt.ToString();
        }

        public void ShowGainItemsTip(List<GlobalDefine.ShopItem> items, int count = 1)
        {
            // The first occurrence of a proto id starts at count, and each later one adds 1. With
            // count 3 and items A, A, B, this gives A: 4 and B: 3.
            mTipBg.SetActive(true);
            gainItemsTip.SetActive(true);
            gainTipTitle.text = StrMgr.Get(881);

            shopItems = items;
            Dictionary<int, int> dic = new Dictionary<int, int>();
            for (int i = 0; i < items.Count; i++)
            {
                if (!dic.ContainsKey(items[i].mItemProtoID))
                {
                    dic.Add(items[i].mItemProtoID, count);
                }
                else
                {
                    int cnt = dic[items[i].mItemProtoID];
                    dic[items[i].mItemProtoID] = cnt + 1;
                }
            }

            InitGainItemsInfo(dic);
        }

        public void ShowBoxItemsTip(List<int> items)
        {
            // Lists names by matching each id against every shop config entry. An id with several
            // matching entries is listed once per match, and an id with none adds nothing. The
            // text goes into the gainItems template itself rather than into clones.
            mTipBg.SetActive(true);
            gainItemsTip.SetActive(true);
            gainTipTitle.text = StrMgr.Get(941);

            string content = string.Empty;
            foreach(int protoId in items)
            {
                foreach(ShopConfigData data in StaticDataMgr.mInstance.shopConfigDataMap.Values)
                {
                    if(protoId == data.mItemID)
                    {
                        content = content + data.Name + "\n";
                    }
                }
            }
            gainItems.text = content;

            StartCoroutine(AdjustGainItemsInfoHeight());
        }

        public void GoodsScrollViewChanged(Vector2 delta)
        {
            // Maps the scroll position to one of five page tags: y = 0.45 gives 2.25, floored to
            // 2; y = 1.0 gives 5, clamped to 4. Only child 0 of each tag is toggled.
            int num = Mathf.FloorToInt(delta.y / 0.2f);
            if (num < 0)
            {
                num = 0;
            }
            else if (num > 4)
            {
                num = 4;
            }
            for (int i = 0; i < pageTags.childCount; i++)
            {
                if (i == num)
                {
                    pageTags.GetChild(i).GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    pageTags.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 显示获得物品的窗口
        /// </summary>
        private void InitGainItemsInfo(Dictionary<int, int> dic)
        {

            // Looks up each distinct id's type through the first matching entry in shopItems, then
            // adds one text line with its label, name and count. A card whose mHookHeroID is 0
            // gets the same label as the Elite type.
            int i = 0;
            foreach(int protoID in dic.Keys)
            {
               
                GlobalDefine.ShopItem shopItem =  GetShopItemByProtoID(protoID);
                switch (shopItem.mItemType)
                {
                    case GlobalDefine.EShopItemType.Card:
                        CardConfigData data = StaticDataMgr.mInstance.cardConfigDataMa[protoID];
                        if(data.mHookHeroID == 0)
                        {
                            //elite
                            CreateGainText(StrMgr.Get(909) + ":", StaticDataMgr.mInstance.cardConfigDataMa[protoID].Name, dic[protoID]);
                        }
                        else
                        {
                            CreateGainText(StrMgr.Get(908) + ":", StaticDataMgr.mInstance.cardConfigDataMa[protoID].Name, dic[protoID]);
                        }
                        break;
                    case GlobalDefine.EShopItemType.Drug:
                        CreateGainText(StrMgr.Get(214) + ":", StaticDataMgr.mInstance.drugConfigDataMap[protoID].Name, dic[protoID]);
                        break;
                    case GlobalDefine.EShopItemType.Elite:
                        CreateGainText(StrMgr.Get(909) + ":", StaticDataMgr.mInstance.cardConfigDataMa[protoID].Name, dic[protoID]);
                        break;
                    case GlobalDefine.EShopItemType.Material:
                        CreateGainText(StrMgr.Get(919) + ":", StaticDataMgr.mInstance.materialDataMap[protoID].Name, dic[protoID]);
                        break;
                    case GlobalDefine.EShopItemType.nullType:
                        break;
                }
                i++;
            }

            StartCoroutine(AdjustGainItemsInfoHeight());
        }

        private string PackGainItemTxt(string gain, string mtype, string nName, int mCnt, int index = 2)
        {
            // An even index starts a new line. An odd index pads with spaces until the previous
            // entry plus the padding reaches 30 characters: a previous entry of 18 characters gets
            // 12 spaces, and one of 30 or more gets none.
            curStr = mtype + " " + nName + " X " + mCnt;
            if (gain == string.Empty)
            {
                gain += mtype + " " + nName + " X " + mCnt;
            }
            else
            {
                if(index % 2 == 0)
                {
                    gain = gain + "\n" + mtype + " " + nName + " X " + mCnt;
                }
                else
                {
                    string tempStr = string.Empty;
                    while ((lastStr + tempStr).Length < 30)
                    {
                        tempStr += space;
                    }
                    gain = gain + tempStr + mtype + " " + nName + " X " + mCnt;
                }
            }
            lastStr = curStr;
            return gain;
        }

        private void CreateGainText(string mtype, string nName, int mCnt)
        {
            
            string gainText = mtype + " " + nName + " X " + mCnt;
            // Each line is a clone of the gainItems Text, parented under gainContentor with its
            // scale and position reset.
            Text text = Instantiate(gainItems);
            text.text = gainText;
            text.transform.SetParent(gainContentor);
            text.transform.localScale = new Vector3(1f, 1f, 1f);
            text.transform.localPosition = Vector3.zero;
        }

        private GlobalDefine.ShopItem GetShopItemByProtoID(int mProtoID)
        {
            // Returns the first entry with the id, or null when shopItems has none.
            for (int i = 0; i < shopItems.Count; i++)
            {
                if (mProtoID == shopItems[i].mItemProtoID)
                {
                    return shopItems[i];
                }
            }
            return null;
        }


        private IEnumerator AdjustGainItemsInfoHeight()
        {
            // Waits a frame so lines added this frame are counted, then sizes the content at two
            // lines per row: 5 lines make 3 rows, so the height is 3 × 50 + 50 = 200.
            yield return null;
            int row = 0;
            if (gainContentor.childCount % 2 == 0)
            {
                row = gainContentor.childCount / 2;
            }
            else
            {
                row = gainContentor.childCount / 2 + 1;
            }
            float h = row * 50 + 50;
            gainContentor.sizeDelta = new Vector2(0f, h);
            gainContentor.localPosition = new Vector3(0f, 0f, 0f);
        }

        public void CloseGainItemsTip()
        {
            // Also ends the purchase reveal: it starts the fade-out that closes the detail, stops
            // the goods animation when one is stored, and removes the text lines.
            allDiscoverMode = false;
            buyResultSure.SetActive(false);
            fadeOutFlag = true;
            if (buyGoods != null)
            {
                buyGoods.AnimStop();
            }
            mTipBg.SetActive(false);
            gainItemsTip.SetActive(false);
            UIUtil.ClearAllChildren(gainContentor);
        }

        public void ShowBreakdownDrugResult(Dictionary<int, int> dic)
        {
            mTipBg.SetActive(true);
            mbreakdownDrugTip.SetActive(true);
            
            // Children 2 to 4 of the tip are the three result slots. All are hidden first, and
            // only as many as the dictionary has entries are shown again.
            for (int i = 2; i < 5; i++)
            {
                mbreakdownDrugTip.transform.GetChild(i).gameObject.SetActive(false);
            }
            int j = 0;
            foreach (KeyValuePair<int, int> one in dic)
            {
                Transform t = mbreakdownDrugTip.transform.GetChild(j + 2);
                t.gameObject.SetActive(true);
                // Centres the slots by count: one at x 0, two at −90 and 90, three at −155, 0 and
                // 155, all at y 52. Other counts keep their existing positions.
                switch (dic.Count)
                {
                    case 1:
                        t.localPosition = new Vector3(0, 52f, 0);
                        break;
                    case 2:
                        t.localPosition = new Vector3(-90 + j * 180, 52f, 0);
                        break;
                    case 3:
                        t.localPosition = new Vector3(-155 + j * 155, 52f, 0);
                        break;
                    default:
                        break;
                }

                RenderResultMaterialItem(t, one.Key, one.Value);
                j++;
            }
        }

        private void RenderResultMaterialItem(Transform tRoot, int id, int count)
        {
            // A slot shows the material's icon, its name in child 0 and the count in child 2's
            // first child.
            MaterialData mData = StaticDataMgr.mInstance.materialDataMap[id];
            tRoot.GetComponent<Image>().sprite = H.GetResourceSprite(mData.VividImgIcon, string.Empty);
            tRoot.GetChild(0).GetComponent<Text>().text = mData.Name;
            tRoot.GetChild(2).GetChild(0).GetComponent<Text>().text = count + string.Empty;
        }

        public void ClickBreakdownDrugSure()
        {
            mTipBg.SetActive(false);
            mbreakdownDrugTip.SetActive(false);
            // Deactivating the panel also runs OnDisable, which removes its event handlers.
            gameObject.SetActive(false);
        }

        public void ShowOpenAnnounce(string _title, string _content)
        {
            openAnnounce.SetActive(true);
            openATitle.text = _title;
            openAText.text = _content;
            // The height is read a frame later, once the new text has been laid out.
            StartCoroutine(AdjustOpenAnnounceHeight());
        }

        private IEnumerator AdjustOpenAnnounceHeight()
        {
            yield return null;
            // Scrolling is enabled only for tall text: a 200-unit text gives 205 and scrolls,
            // while 120 gives 125 and stays fixed.
            float h = ((RectTransform)openAText.transform).rect.height + 5;
            openAContentor.sizeDelta = new Vector2(0f, h);
            openAContentor.localPosition = new Vector3(0f, 0f, 0f);
            if (h > 170)
            {
                openASV.enabled = true;
            }
            else
            {
                openASV.enabled = false;
            }
        }

        public void CloseOpenAnnounce()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false);
            openAnnounce.SetActive(false);
            gameObject.SetActive(false);
        }

        public void ClickEquipCard()
        {
            // The equip button acts on soldier cards, skills and potions; ELITE has no branch
            // here.
            if (mLType == L_Type.CARD)
            {
                EquipElite();
            }
            else if(mLType == L_Type.SKILL)
            {
                BindSkillRequest();
            }
            else if(mLType == L_Type.DRUG)
            {
                BindDrugRequest();
            }
        }

        private void EquipElite()
        {
            // Toggles the card on the current hero. Equipping is refused with a tip when the
            // hero's elite slots are full. The change goes through HeroMgr; the sprite is
            // refreshed by EquipFresh.
            if (HeroMgr.GetInstance().JudgeCurHeroEquipElite(mCDItemCard.mID))
            {
                HeroMgr.GetInstance().UnloadEliteForCurHero(mCDItemCard.mID);
            }
            else
            {
                if (HeroMgr.GetInstance().JudgeCurHeroEliteFull())
                {
                    ShowTip.mInstance.Show(StrMgr.Get(859));
                }
                else
                {
                    HeroMgr.GetInstance().EquipEliteForCurHero(mCDItemCard.mID);
                }
            }

        }

        private void BindSkillRequest()
        {
            // A bound skill is unbound with Delete. Otherwise the location is the branch id minus
            // one, so branch 1 sends location value 0.
            ClientNetMsg.MsgChangeHeroSkillCardRequest request = new ClientNetMsg.MsgChangeHeroSkillCardRequest();
            request.mSkillID = mCDSkill.mID;
            if (HeroMgr.GetInstance().JudgeCurHeroBindSkill(mCDSkill.mID))
            {
                request.mLocation = ClientNetMsg.MsgChangeHeroSkillCardRequest.ELocation.Delete;
            }
            else
            {
                request.mLocation = (ClientNetMsg.MsgChangeHeroSkillCardRequest.ELocation)(short)(mSkillConf.mBranchID - 1);
            }

            ServerDataHandler.instance.SendMsg(request);
        }

        private void BindDrugRequest()
        {
            // Same toggle as EquipElite for the current potion: unload when equipped, refuse with
            // a tip when the hero's potion slots are full.
            if (HeroMgr.GetInstance().JudgeHeroHookinPotion(mCDPotion.mID))
            {
                HeroMgr.GetInstance().UnloadDrugForCurHero(mCDPotion.mID);
            }
            else
            {
                if (HeroMgr.GetInstance().JudgeCurHeroDrugFull())
                {
                    ShowTip.mInstance.Show(StrMgr.Get(860));
                }
                else
                {
                    HeroMgr.GetInstance().EquipDrugForCurHero(mCDPotion.mID);
                }
            }
        }

        public void EquipFresh(object args)
        {
            // Redraws the equipped state for soldier cards and potions on both the clone and the
            // list card. Other types are left as they are.
            if (mLType == L_Type.CARD)
            {
                if (HeroMgr.GetInstance().JudgeCurHeroEquipElite(mCDItemCard.mID))
                {
                    if (StrMgr.language == Language.CH)
                    {
                        equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/zhuangbei02", string.Empty); ;
                    }
                    else
                    {
                        equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/en/zhuangbei0221", string.Empty); ;
                    }
                    floatCard.GetComponent<Game.SkillEffect>().ShowEquip();
                    mOriginCard.GetComponent<Game.SkillEffect>().ShowEquip();
                }
                else
                {
                    if (StrMgr.language == Language.CH)
                    {
                        equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/zhuangbei01", string.Empty); ;
                    }
                    else
                    {
                        equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/en/zhuangbei0121", string.Empty); ;
                    }
                    floatCard.GetComponent<Game.SkillEffect>().CloseEquip();
                    mOriginCard.GetComponent<Game.SkillEffect>().CloseEquip();
                }
            }
            else if (mLType == L_Type.DRUG)
            {
                if (HeroMgr.GetInstance().JudgeHeroHookinPotion(mCDPotion.mID))
                {
                    if (StrMgr.language == Language.CH)
                    {
                        equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/zhuangbei02", string.Empty);
                    }
                    else
                    {
                        equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/en/zhuangbei0221", string.Empty);
                    }
                    floatCard.GetComponent<Game.SkillEffect>().ShowEquip();
                    mOriginCard.GetComponent<Game.SkillEffect>().ShowEquip();
                }
                else
                {
                    if (StrMgr.language == Language.CH)
                    {
                        equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/zhuangbei01", string.Empty);
                    }
                    else
                    {
                        equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/en/zhuangbei0121", string.Empty);
                    }
                    floatCard.GetComponent<Game.SkillEffect>().CloseEquip();
                    mOriginCard.GetComponent<Game.SkillEffect>().CloseEquip();
                }
            }
        }

        void BindSkillResponse(object param)
        {
            // Same equip display as SetSkillUIInfo. When the skill is bound, the button is hidden.
            // The skill screen is told about the new binding in either case.
            if (HeroMgr.GetInstance().JudgeCurHeroBindSkill(mCDSkill.mID))
            {
                equip.SetActive(false);
                if (StrMgr.language == Language.CH)
                {
                    equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/zhuangbei02", string.Empty); ;
                }
                else
                {
                    equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/en/zhuangbei0221", string.Empty); ;
                }
                floatCard.GetComponent<Game.SkillEffect>().ShowEquip();

            }
            else
            {
                equip.SetActive(true);
                if (StrMgr.language == Language.CH)
                {
                    equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/zhuangbei01", string.Empty); ;
                }
                else
                {
                    equip.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Detail/en/zhuangbei0121", string.Empty); ;
                }
                floatCard.GetComponent<Game.SkillEffect>().CloseEquip();
            }
            SkillUI.Skill.GetInstance().BindSkillResponse(mCDSkill);
        }

        public void ClickSkip()
        {
            // StopAllCoroutines ends every coroutine this panel started, including pending page
            // advances and the flips started here. isSkipMode then keeps a late CheckAllFront from
            // auto-advancing or showing the confirm button.
            isSkipMode = true;
            StopAllCoroutines();
            StartCoroutine(LastTip());
            buyResultSure.SetActive(false);
        }

        public void ClickResolve()
        {
            // Only an owned card can be resolved; the resolve view opens on its confirm-free
            // screen with the current material count.
            if (mCDItemCard == null)
            {
                return;
            }          
            resolveInterface.SetActive(true);
            ResolveFollower.Instance.confirmInterface.SetActive(false);
            ResolveFollower.Instance.InitNumber(mCDItemCard, mCDItemCard.mMaterialCardCount);
        }

        public void ResolveEndFresh()
        {
            //进度条
            mConfig = StaticDataMgr.mInstance.cardConfigDataMa[mCDItemCard.mProtoID];

            // Redoes only the material progress after resolving. The money and quality gates keep
            // the values cached by the last DisplayBottomInfo.
            int curMaterialCardCount = mCDItemCard.mMaterialCardCount;
            int upgradeBaseMaterialCount = mConfig.UpgradeBaseCnt;
            proccessBarTxt.text = curMaterialCardCount + "/" + upgradeBaseMaterialCount;
            if ((curMaterialCardCount / upgradeBaseMaterialCount) >= 1)
            {
                proccessBar.fillAmount = 1;
                mCanUpgrade = true;
            }
            else
            {
                mCanUpgrade = false;
                proccessBar.fillAmount = System.Convert.ToSingle(curMaterialCardCount) / upgradeBaseMaterialCount;
            }

            if (mCanUpgrade && mMoneyEnough && mQualityPermit)
            {
                floatCard.GetComponent<Game.SkillEffect>().ShowCardUp("MostTopUI");
            }
            else
            {
                floatCard.GetComponent<Game.SkillEffect>().CloseCardUp();
            } 
        }
    }
}
