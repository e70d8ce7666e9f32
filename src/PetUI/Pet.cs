/*
 * Drives the pet screen. On each OnRestart it reads the current hero and the pet list from the
 * managers, fills in the hero summary, builds one card per pet inside a horizontally scrolled
 * content and slides the two panels in. petIndex selects both the pet in mPets and the card child
 * with the same index, and FreshPetInfo redraws the detail panel, feed button, attribute buttons
 * and bind state from that one pet. Each frame, Update snaps the scroll to the nearest card after
 * a drag and ticks the feed countdown against server time. Button handlers send requests, and the
 * PetUpdateFlush and HeroChangePetFlush events patch the cached data and redraw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using PetMsg = ClientNetMsg.DataDef;
using System;
using Game;


namespace PetUI
{
    public class Pet : MonoBehaviour, IUIBase
    {
        /// <summary>
        /// Set in Awake, so it refers to the most recently awakened pet screen.
        /// </summary>
        public static Pet instance;
        private Canvas selfCanvas;
        /// <summary>
        /// Screen-space depth of this canvas as seen by its world camera, computed once in Awake.
        /// </summary>
        public float screenZ;
        public Camera mCamera3dCard; //3D卡牌相机
        public GameObject minObj;//卡牌相机视口最小出现物体
        public GameObject maxObj;//卡牌相机视口最大出现物体  
        public Image mBackgroud; //背景  
        private Color mOriginBackgroudColor;//背景变暗 

        /// <summary>
        /// Hero currently selected in HeroMgr; reloaded in Init and when HeroChangePetFlush reports
        /// a change for this hero's ID.
        /// </summary>
        private PetMsg.CDHero mCurHero;

        //英雄信息界面的各个元素
        public Text mHeroName;                   //英雄姓名
        public Text mLevelTxt;                   //英雄等级
        public Text mQualityTxt;                 //英雄品质
        public Text mHpTxt;                      //英雄生命
        public Text mPropertyPoint;              //属性点

        public RectTransform mPetContent;           //宠物内容 
        /// <summary>
        /// Set when a drag ends and cleared once PetSVMove has placed the content exactly on a
        /// card, so snapping runs only between those two points.
        /// </summary>
        private bool swimFlag;
        private bool sv;
        /// <summary>
        /// True between OnDragBegin and OnDragEnd; while it is set, PetSVMove leaves the scroll
        /// position to the user.
        /// </summary>
        private bool dragFlag;

        #region 界面入场出场需要的组件
        public GameObject introPanel; 		//英雄介绍面板
        public GameObject petPanel; 		//宠物界面
        public Transform introInP;
        public Transform introOutP;
        public Transform petPinP;
        public Transform petPoutP;
        public GameObject petCardPrefab;      //宠物卡牌预设
        /// <summary>
        /// Index of the selected pet, shared by mPets and the children of mPetContent; reset to 0
        /// whenever the cards are rebuilt.
        /// </summary>
        private int petIndex;
        public Transform pageNode;
        #endregion

        #region 宠物详情信息
        public Text petName;                         //宠物姓名
        public Text petLevel;                        //宠物等级
        public Text petTurns;                        //宠物回合
        public Text petAttack;                       //宠物攻击
        public Text petHp;                           //宠物生命
        public Text petDes;                          //宠物介绍
        public Text turnConsume;                     //回合花费
        public Text attackConsume;                   //攻击力花费
        public Text hpConsume;                       //生命花费
        public GameObject turnUpBtn;
        public GameObject attackUpBtn;
        public GameObject hpUpBtn;
        #endregion

        /// <summary>
        /// Pets taken from ItemMgr, in the same order as the cards under mPetContent;
        /// PetUpdateFlush replaces entries in place by ID.
        /// </summary>
        private List<PetMsg.CDItemPet> mPets;              //宠物列表



        #region 喂食组件需要的变量和方法
        /// <summary>
        /// Time the selected pet may next be fed, decoded from the pet's mTime and compared against
        /// server time.
        /// </summary>
        private System.DateTime mNextFeedTime;
        public GameObject mFeedBtn;
        public GameObject mBindBtn;
        /// <summary>
        /// False while the countdown is shown; FreshCountDown keeps running every frame until
        /// CheckCurCanFeedState sets it.
        /// </summary>
        private bool mCanFeed;
        public Text mFoodNum;
        public Text mGrowProgress;
        public Image mGrowBar;
        #endregion

        public GameObject petHookInCurHero;          //宠物上场先关信息的对象
        public Image petHookInCurHeroBtn;            //宠物上场按钮

        public Image mHeroImage;  
        

        #region 美化界面的label
        //英雄部分
        public Text largeTitle;                                    //宠物标签
        public Text talentLabel;                                   //天赋标签
        public Text levelLabel;                                    //等级标签
        public Text qualityLabel;                                  //品质标签
        public Text hpLabel;                                       //生命标签

        //宠物部分
        public Text level_large_Label;                             //等级标签
        public Text turn_large_label;                              //回合标签
        public Text attack_large_label;                            //攻击标签
        public Text hp_large_label;                                //生命标签

        //喂食和绑定部分
        public Text feedBtnLabel;                                  //喂食按钮标签
        #endregion


        #region 宠物属性上限内容
        public Text turn_consume_label;                            //喂食最大回合上限
        public Text attack_consume_label;                          //喂食最大攻击上限
        public Text hp_consume_label;                              //喂食最大生命上限
        #endregion

        /// <summary>
        /// Scale applied to 3D cards, computed on first use; 0 means it has not been computed yet.
        /// </summary>
        private float cardScaleFactor;
        /// <summary>
        /// Width of one card slot in the scroll content; card i rests at local x = -i * 170.
        /// </summary>
        private float mPetSizeW = 170;

        /// <summary>
        /// Dims the background by setting its alpha to 0.7 and keeps the original color in
        /// mOriginBackgroudColor. Needs a Canvas with a world camera on this object, since screenZ
        /// is read from it.
        /// </summary>
        void Awake() 
        {
            instance = this;  
            selfCanvas = GetComponent<Canvas>();
            screenZ = selfCanvas.worldCamera.WorldToScreenPoint(transform.position).z;
            mOriginBackgroudColor = mBackgroud.color;
            Color c = mOriginBackgroudColor;
            c.a = 0.7f;
            mBackgroud.color = c;
        } 

        /// <summary>
        /// Handlers are registered only while the screen is enabled, so pet and bind updates raised
        /// while it is disabled are not applied to it.
        /// </summary>
        void OnEnable()
        {
            EventMgr.AddEventHandler("PetUpdateFlush", new EventCallBack(PetUpdateFlush));
            EventMgr.AddEventHandler("HeroChangePetFlush", new EventCallBack(HeroChangePetFlush));
        }

        void OnDisable()
        {
            EventMgr.RemoveEventHandler("PetUpdateFlush", new EventCallBack(PetUpdateFlush));
            EventMgr.RemoveEventHandler("HeroChangePetFlush", new EventCallBack(HeroChangePetFlush));
            
        }
         //读取配置
        void Start()
        {
            largeTitle.text = StrMgr.Get(215);                                                  //宠物标签
            talentLabel.text = StrMgr.Get(236) + ":";                                           //天赋标
            levelLabel.text = StrMgr.Get(238) + ":";                                            //等级标签
            qualityLabel.text = StrMgr.Get(239) + ":";                                          //品质标签
            hpLabel.text = StrMgr.Get(240) + ":";                                               //生命标签
            level_large_Label.text = StrMgr.Get(238) + ":";                                     //等级标签
            turn_large_label.text = StrMgr.Get(242) + ":";                                      //回合标签
            attack_large_label.text = StrMgr.Get(243) + ":";                                    //攻击标签
            hp_large_label.text = StrMgr.Get(240) + ":";                                        //生命标签
            turn_consume_label.text = StrMgr.Get(244) + string.Empty;                           //回合花费最大值
            attack_consume_label.text = StrMgr.Get(244) + string.Empty;                         //攻击花费最大值
            hp_consume_label.text = StrMgr.Get(244) + string.Empty;                             //生命花费最大值
        }

        public GameObject GetCanvasObj()
        {
            return gameObject;
        }

        /// <summary>
        /// The tab arguments are not used; every call rebuilds the whole screen through Init.
        /// </summary>
        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {
            //当菜单栏刷新的时候调用的接口
            Init();
        }

        /// <summary>
        /// Order matters. The viewport is set while the pet panel sits at its shown position, and
        /// mCurHero and mPets must be loaded before HeroDescribe and InitPetPanel read them.
        /// EnterAnim runs last, so the panels animate in only after everything is filled.
        /// </summary>
        private void Init()
        {
            Set3DCardCameraViewPort();
            mCurHero = HeroMgr.GetInstance().GetCurHero();
            mPets = ItemMgr.GetInstance().GetPets();
            HeroDescribe();
            InitPetPanel();
            EnterAnim();
        }

        /// <summary>
        /// Snaps each panel to its off-screen point and then tweens it to its on-screen point over
        /// 0.33 seconds, so the motion is the same wherever the panels were left.
        /// </summary>
        public void EnterAnim()
        {
            introPanel.transform.position = introOutP.position;
            iTween.MoveTo(introPanel, introInP.position, 0.33f);
            petPanel.transform.position = petPoutP.position;
            iTween.MoveTo(petPanel, petPinP.position, 0.33f);
        }

        /// <summary>
        /// The intro panel is handed to MenuMgr to move out, while the pet panel is tweened here
        /// directly.
        /// </summary>
        public void ExitAnim()
        {
            MenuMgr.instance.SubUIElementMoveAction(introPanel, introOutP.position);  
            iTween.MoveTo(petPanel, petPoutP.position, 0.33f);
        }

        ///上部英雄描述
        private void HeroDescribe()
        {
            // Both config tables are keyed by the hero's prototype ID, and the HP table inside the
            // level data is keyed by level.
            int tProtoID = mCurHero.mProtoID;
            HeroConfigData heroConfig = StaticDataMgr.mInstance.heroConfigDataMap[tProtoID];
            mHeroName.text = heroConfig.Name;
            mLevelTxt.text = Convert.ToString(mCurHero.mLevel);
            // Quality strings are consecutive entries starting at ID 218, so a quality value of 2
            // reads string 220.
            mQualityTxt.text = StrMgr.Get(218 + (ushort)mCurHero.mQuality);

            HeroLevelData heroLevelData = StaticDataMgr.mInstance.heroLevelDataMap[tProtoID];
            // HP shown is the level table's value for the hero's current level.
            mHpTxt.text = Convert.ToString(heroLevelData.mHPDic[mCurHero.mLevel]);

            mHeroImage.sprite = H.GetResourceSprite(heroConfig.GetSmallFrameImage(), string.Empty);                                           //显示对应英雄的图标
        }

        ///设置显示3D卡牌相机参数
        private void Set3DCardCameraViewPort()
        {
            // Puts the pet panel at its on-screen point before the 3D camera viewport is fitted
            // between minObj and maxObj; EnterAnim later moves it out and back to this same point.
            petPanel.transform.position = petPinP.position;
            UIUtil.SetCameraViewport(mCamera3dCard, selfCanvas.worldCamera, minObj, maxObj);
        }

        private void InitPetPanel()
        {
            DisplayPetOnSV();
        }

        private void DisplayPetOnSV()
        {
            // Removes the old cards so the child count matches mPets.Count; PetUpdateFlush relies
            // on child i showing pet i.
            UIUtil.ClearAllChildren(mPetContent);
            for (int i = 0; i < mPets.Count; i++)
            {
                GameObject card = GameObject.Instantiate(petCardPrefab) as GameObject;
                card.transform.SetParent(mPetContent);
                card.transform.localScale = new Vector3(1f, 1f, 1f);
                card.transform.localPosition = new Vector3(0f, 0f, 0f);
                FreshPetCard(card,mPets[i]);
            }

            // The content is one slot wide per pet, so 3 pets give a width of 510. The scroll
            // position and the selection then go back to the first card.
            mPetContent.sizeDelta = new Vector2(mPetSizeW * mPets.Count, 0);
            petIndex = 0;
            mPetContent.localPosition = new Vector3(0f, 0f, 0f);
            // With no pets, this takes the empty branch of FreshPetInfo and disables the feed and
            // bind buttons.
            FreshPetInfo();
        }

        //暂时不需要3d卡牌
        IEnumerator Create3DIcon(PetMsg.CDItemPet item,Transform parent)
        {
            // Defers building the card by one frame.
            yield return null;
            GameObject icon = GameObject.Instantiate(petCardPrefab) as GameObject;
            GameCardBase gameconfig = icon.GetComponent<GameCardBase>();
            icon.transform.SetParent(parent);
            GameCardObj objCfg = new GameCardObj();
            objCfg.mProtoID = item.mProtoID;
            objCfg.mType = EGameObjType.Potion;
            gameconfig.SetCardInfo(objCfg);
            gameconfig.ReceiveSkill();
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(icon, "UI3dCard");       
            //由于存在loadSkill和GetSkill异步,该方法必须放到协程中保证前面的代码执行完毕
            if (cardScaleFactor == 0)
            {
                // The scale is measured from the first card built and reused for every later card.
                cardScaleFactor = UIUtil.GetInstance().GetCardScaleFactor(icon, mCamera3dCard, selfCanvas, 145, 230);
            }
            icon.transform.localScale = new Vector3(cardScaleFactor, cardScaleFactor, cardScaleFactor);
            // Projects the parent's position through the UI camera to screen space and back
            // through the 3D card camera, so the card lands over its UI slot.
            icon.transform.position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(parent.position));
        }

        ///宠物卡片
        private void FreshPetCard(GameObject card , PetMsg.CDItemPet item)
        {
            // Card texts are found by child position: 0 shows mBout, 1 the name, 2 the intro, 3
            // mAttack and 4 mBlood, so reordering the prefab's children changes what each text
            // shows.
            PetConfigData staticData = StaticDataMgr.mInstance.petConfigDataMap[item.mProtoID];
            Transform cardTrans = card.transform;
            cardTrans.GetChild(0).GetComponent<Text>().text = item.mBout + string.Empty;
            cardTrans.GetChild(1).GetComponent<Text>().text = staticData.Name;
            cardTrans.GetChild(2).GetComponent<Text>().text = staticData.Intro;
            cardTrans.GetChild(3).GetComponent<Text>().text = item.mAttack  + string.Empty;
            cardTrans.GetChild(4).GetComponent<Text>().text = item.mBlood + string.Empty;
        }

        /// <summary>
        /// Runs scroll snapping and the feed countdown every frame; each does nothing unless its
        /// flags allow it.
        /// </summary>
        void Update()
        { 
            PetSVMove();
            FreshCountDown();
        }

        /// <summary>
        /// Maps the normalized horizontal scroll position to one of three page markers. For
        /// example, x = 0.5 gives 0.5 / 0.333 ≈ 1.5, floored to 1, so only child 1's marker is
        /// shown. A result outside 0 to 2, such as x = 1.0 giving 3, leaves the markers unchanged.
        /// </summary>
        public void PetSVChanged(Vector2 posV)
        {
            int i = Mathf.FloorToInt(posV.x / 0.333f);
            if (i >= 0 && i <= 2)
            {
                for (int j = 0; j < pageNode.childCount; j++)
                {
                    if (j == i)
                    {
                        pageNode.GetChild(j).GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        pageNode.GetChild(j).GetChild(0).gameObject.SetActive(false);
                    }
                }
            }
        }

        //宠物slider移动
        private void PetSVMove()
        {
            if (!dragFlag && swimFlag) 
            {
                float feel = mPetContent.localPosition.x;
                // The search starts from the full content width, so a position farther than that
                // from every card falls back to index 0.
                float dis = mPets.Count * mPetSizeW;
                int targetIndex = 0;
                for (int i = 0; i < mPets.Count; i++)
                {
                    // Distance to card i's rest point, -i * 170. At x = -200 with 3 pets, the
                    // distances are 200, 30 and 140, so card 1 is chosen.
                    float temp = Mathf.Abs(feel - i * -mPetSizeW);
                    if (temp < dis)
                    {
                        dis = temp;
                        targetIndex = i;                        
                    }
                }
                // Each frame covers a fraction deltaTime * 9 of the remaining gap, which gives an
                // eased glide toward the card.
                float posX = Mathf.Lerp(feel, targetIndex* -mPetSizeW, Time.deltaTime * 9);  
                mPetContent.localPosition = new Vector2(posX, 0);
                // The detail panel is redrawn as soon as the nearest card changes, before the
                // glide finishes.
                if (petIndex != targetIndex) 
                {
                    petIndex = targetIndex;
                    FreshPetInfo();
                }
                // Snapping stops only when the position equals the card's rest point exactly.
                if (mPetContent.localPosition.x == petIndex * -mPetSizeW)
                {
                    swimFlag = false;
                }
            }
        }

        //刷新宠物信息
        private void FreshPetInfo()
        {
            // With no pets, the feed and bind buttons are disabled and the detail texts keep their
            // previous values.
            if (mPets.Count < 1)
            {
                SetFeedBtnCanFeedState(false);
                petHookInCurHeroBtn.GetComponent<Button>().interactable = false;       
                return;
            }
            else
            {
                petHookInCurHeroBtn.GetComponent<Button>().interactable = true;  
            }
            //宠物信息
            PetMsg.CDItemPet item = mPets[petIndex];          
            PetConfigData petConfig = StaticDataMgr.mInstance.petConfigDataMap[item.mProtoID];
            petName.text = petConfig.Name;
            petLevel.text = item.mPetLevel + string.Empty;
            petDes.text = petConfig.Desc;
            mPropertyPoint.text = item.mAttributePoints + string.Empty;
            petTurns.text = item.mBout + string.Empty;
            petAttack.text = item.mAttack + string.Empty;
            petHp.text = item.mBlood + string.Empty;
            //宠物属性操作信息
            PetAttrUpRule petAttrUp = StaticDataMgr.mInstance.petAttrUpRuleMap[petConfig.mAttrUpRuleID];
            turnConsume.text = petAttrUp.mTurnConsume + string.Empty;
            attackConsume.text = petAttrUp.mAttackConsume + string.Empty;
            hpConsume.text = petAttrUp.mHpConsume + string.Empty;
            //按钮状态设置
            SetAttrUpBtnState(turnUpBtn,petAttrUp.mTurnConsume, item.mAttributePoints);
            SetAttrUpBtnState(attackUpBtn,petAttrUp.mAttackConsume, item.mAttributePoints);
            SetAttrUpBtnState(hpUpBtn,petAttrUp.mHpConsume, item.mAttributePoints);
            //初始化喂食时间关系
            mNextFeedTime = DateTime.FromBinary(item.mTime);
            InitCurCanFeedState(item);
            SetEatFoodProgress(item);     
            SetBindState();
        }

       
        //初始化喂食按钮状态
        private void InitCurCanFeedState(PetMsg.CDItemPet cdItemPet)
        {
            // Starts from not feedable, so switching away from a feedable pet shows the countdown
            // unless the check proves otherwise. The check applies the button state itself when
            // feeding is allowed, so only the locked state is applied here.
            mCanFeed = false;
            CheckCurCanFeedState();
            if (!mCanFeed)
            {
                SetFeedBtnCanFeedState(mCanFeed);
            }
        }

        /// 判断宠物当前是否可以吃饭
        private void CheckCurCanFeedState()
        {
            // Feeding becomes possible once server time reaches the next feed time. This check
            // only ever turns mCanFeed on, never off.
            if (ServerDataHandler.instance.MRemoteTime.CompareTo(mNextFeedTime) >= 0 && mPets.Count > 0)
            {
                mCanFeed = true;
                SetFeedBtnCanFeedState(mCanFeed);
            }
        }

        /// 设置宠物可以喂食状态
        private void SetFeedBtnCanFeedState(bool state)
        {
            // Child 0 of the feed button holds the countdown text and is shown only while feeding
            // is locked; the Button component itself is disabled in that state.
            if (state)
            {
                mFeedBtn.transform.GetChild(0).gameObject.SetActive(false);  //喂食倒计时
                mFeedBtn.GetComponent<Button>().enabled = true;        //可以显示按钮
                mFeedBtn.GetComponent<Image>().sprite = Resources.Load("Images/UI/Pet/weiyang01", typeof(Sprite)) as Sprite;
            }
            else
            {
                mFeedBtn.transform.GetChild(0).gameObject.SetActive(true);
                mFeedBtn.GetComponent<Button>().enabled = false;
                mFeedBtn.GetComponent<Image>().sprite = Resources.Load("Images/UI/Pet/weiyang02", typeof(Sprite)) as Sprite;
            }
        }

        /// 显示喂食倒计时
        private void FreshCountDown()
        {
            // Runs every frame while feeding is locked and shows only the largest units: 1 hour 5
            // minutes shows hours and minutes, while 3 days shows just days. The check at the end
            // unlocks the button on the frame server time passes mNextFeedTime.
            if (!mCanFeed && mPets.Count > 0)
            {
                Text countDown = mFeedBtn.transform.GetChild(0).GetComponent<Text>();
                string str = "下次喂养\n";
                TimeSpan timeDif = mNextFeedTime - ServerDataHandler.instance.MRemoteTime;                       
                if (timeDif.Days > 0)
                {
                    str = str + timeDif.Days + "天";
                }
                else if (timeDif.Hours > 0)
                {
                    str = str + timeDif.Hours + "小时" + timeDif.Minutes + "分钟";
                }
                else if (timeDif.Minutes > 0)
                {
                    str = str + timeDif.Minutes + "分钟" + timeDif.Seconds + "秒";
                }
                else if (timeDif.Seconds >= 0)
                {
                    str = str + timeDif.Seconds + "秒";
                }
                countDown.text = str;
                CheckCurCanFeedState();
            }
        }

        /// <summary>
        /// Enables the button when the cost needV is at most the available points haveV, so a cost
        /// of 3 with 5 points enables it and shows the enabled sprite.
        /// </summary>
        private void SetAttrUpBtnState(GameObject btn,int needV,int haveV)
        {
            if (needV <= haveV)
            {
                btn.GetComponent<Button>().enabled = true;
                btn.GetComponent<Image>().sprite = Resources.Load("Images/UI/Pet/tisheng1", typeof(Sprite)) as Sprite;
            }
            else
            {
                btn.GetComponent<Button>().enabled = false;
                btn.GetComponent<Image>().sprite = Resources.Load("Images/UI/Pet/tisheng2", typeof(Sprite)) as Sprite;
            }
        }

        private void SetBindState()
        {
            // A match between the hero's bound pet ID and the selected pet's ID shows the bound
            // marker. ClickSwitchHookInHero uses the same comparison to decide between unbinding
            // and binding.
            if (mCurHero.mCurPetID == mPets[petIndex].mID)
            {
                petHookInCurHero.SetActive(true);
                petHookInCurHeroBtn.sprite = Resources.Load("Images/UI/Pet/shangchang02", typeof(Sprite)) as Sprite;
            }
            else
            {
                petHookInCurHero.SetActive(false);
                petHookInCurHeroBtn.sprite = Resources.Load("Images/UI/Pet/shangchang01", typeof(Sprite)) as Sprite;
            }
        }

        private void SetEatFoodProgress(PetMsg.CDItemPet itemPet)
        {
            PetConfigData petConfig = StaticDataMgr.mInstance.petConfigDataMap[itemPet.mProtoID];
            PetUpgradeRule upStaticData = StaticDataMgr.mInstance.petUpRuleMap[petConfig.mPetUpRuleID];
            int foodType = petConfig.mUpConsumeID;
            // Food is the material whose static ID is the pet's mUpConsumeID; a material the
            // player does not hold counts as 0.
            PetMsg.CDItemMaterial item = ItemMgr.GetInstance().GetCDMaterialByStaticID(foodType);
            long c = 0;
            if (item != null)
            {
                c = item.mMaterialCount;
            }
            mFoodNum.text = c + string.Empty;
            // The growth needed comes from the pet's upgrade rule at its current level.
            int needC = upStaticData.GetMaterialCountByLevel(itemPet.mPetLevel);
            mGrowProgress.text = itemPet.mExtent + "/" + needC;
            // Reaching or passing the target fills the bar. Otherwise the bar shows the ratio, so
            // 30 of 50 gives 0.6.
            if (itemPet.mExtent / needC >= 1)
            {
                mGrowBar.fillAmount = 1f;
            }
            else
            {
                mGrowBar.fillAmount = Convert.ToSingle(itemPet.mExtent) / needC;
            }
        }

        #region 按钮事件790,791,792,793
        public void ClickTalentAsk()
        {
            print("---点击了天赋点旁的问好--");
        }

        public void ClickFeedTimeAsk()
        {
            print("-------点击了喂养进度条旁边的问号-----------");
        }

        /// <summary>
        /// Sends a pet upgrade request for the selected pet only; no local state is changed here.
        /// </summary>
        public void ClickFeedPet()
        {
            print("---点击了喂养宠物------");
            ClientNetMsg.MsgUpgradePetRequest upPet = new ClientNetMsg.MsgUpgradePetRequest();
            upPet.mPetID = mPets[petIndex].mID;
            ServerDataHandler.instance.SendMsg(upPet, true, true, true, 0);            
        }

        /// <summary>
        /// Toggles the binding. If the selected pet is already the hero's pet, the request carries
        /// pet ID -1; otherwise it carries the selected pet's ID. The current hero's ID is always
        /// included.
        /// </summary>
        public void ClickSwitchHookInHero()
        {
            print("------点击了绑定宠物---------" + mCurHero.mCurPetID + "-----"+mPets[petIndex].mID);
            ClientNetMsg.MsgChangePetRequest req = new ClientNetMsg.MsgChangePetRequest();
            if (mCurHero.mCurPetID == mPets[petIndex].mID)
            {
                req.mPetID = -1;
            }
            else
            {
                req.mPetID = mPets[petIndex].mID;
            }
            req.mHeroID = mCurHero.mID;
            ServerDataHandler.instance.SendMsg(req, true, true, true);
        }

        public void ClickDisplayIllustration()
        {
            print("----点击了图鉴---");
        }

        /// <summary>
        /// The three attribute handlers differ only in the EAttribute value they send, and each
        /// targets the selected pet.
        /// </summary>
        public void ClickUprageTurn()
        {
            ClientNetMsg.MsgUpgradePetAttributeRequest req = new ClientNetMsg.MsgUpgradePetAttributeRequest();
            req.mPetID = mPets[petIndex].mID;
            req.mAttribute = ClientNetMsg.MsgUpgradePetAttributeRequest.EAttribute.Bout;
            ServerDataHandler.instance.SendMsg(req, true, true, true);
        }

        public void ClickUpgradeAttack()
        {
            ClientNetMsg.MsgUpgradePetAttributeRequest req = new ClientNetMsg.MsgUpgradePetAttributeRequest();
            req.mPetID = mPets[petIndex].mID;
            req.mAttribute = ClientNetMsg.MsgUpgradePetAttributeRequest.EAttribute.Attack;
            ServerDataHandler.instance.SendMsg(req, true, true, true);
        }

        public void ClickUpgradeHp()
        {
            ClientNetMsg.MsgUpgradePetAttributeRequest req = new ClientNetMsg.MsgUpgradePetAttributeRequest();
            req.mPetID = mPets[petIndex].mID;
            req.mAttribute = ClientNetMsg.MsgUpgradePetAttributeRequest.EAttribute.Blood;
            ServerDataHandler.instance.SendMsg(req, true, true, true);
        }
        #endregion

        #region 通知

        /// <summary>
        /// Replaces the cached pet with the same mID and redraws its card at the matching child
        /// index. If no pet matches, flushIndex stays -1, which never equals petIndex, so nothing
        /// is redrawn. The details are refreshed only when the updated pet is the selected one.
        /// </summary>
        public void PetUpdateFlush(object param)
        {
            UIUtil.Log("----------PetUpdateFlush-----------");
            int flushIndex = -1;
            PetMsg.CDItemPet item = param as PetMsg.CDItemPet;
            for (int i = 0; i < mPets.Count; i++)
            {
                if (mPets[i].mID == item.mID)
                {
                    mPets[i] = item;
                    flushIndex = i;
                    break;
                }
            }
            if (flushIndex != -1)
            {
                FreshPetCard(mPetContent.GetChild(flushIndex).gameObject, item);
            }
            if (flushIndex == petIndex)
            {
                FreshPetInfo();
            }
        }

        /// <summary>
        /// The argument is a hero ID. Only a change for the hero shown here reloads it from HeroMgr
        /// and updates the bind marker.
        /// </summary>
        public void HeroChangePetFlush(object arg)
        {
            long heroID = Convert.ToInt64(arg);
            if (heroID == mCurHero.mID)
            {
                mCurHero = HeroMgr.GetInstance().GetCurHero();
                SetBindState();
            }
        }
        #endregion

        public void OnDragBegin()
        {          
            dragFlag = true;
        }

        /// <summary>
        /// Ending a drag hands the scroll back to PetSVMove, which snaps it to the nearest card.
        /// </summary>
        public void OnDragEnd()
        {         
            dragFlag = false;
            swimFlag = true;
        }

        #region 按钮事件

        /// <summary>
        /// Opens the hero chooser; this screen is not refreshed here.
        /// </summary>
        public void ChangeHero()
        {
            HeroChooseUI.HeroChoose.instance.Display();
        }

        #endregion

        /// <summary>
        /// Only plays the exit animation.
        /// </summary>
        public void OnQuit()
        {
            ExitAnim();
        }
    }
}
