/*
 * Builds a hero-selection panel under the top menu. Display adds a translucent background and
 * instantiates the panel prefab, then init creates one slot per selectable hero config and fills
 * each slot with a 3D card one frame later. The cards are drawn by a separate 3D camera, so each
 * card is repositioned from its 2D slot through screen space while the panel moves or scrolls; in
 * VR mode the slot position is copied directly. SwitchHero, called from HeroIcon, stores the
 * choice, restarts the hero, skill or drug subsystem, and runs DoBack. DoBack sends the choice to
 * the server and slides the panel out, and iTween then calls Close by name.
 */
using ClientDataCtrl;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using DrugUI;
using Game;
using HeroUI;
using SkillUI;
using System;
using System.Collections;
using System.Collections.Generic;
using TopMenuUI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HeroChooseUI
{
    public class HeroChoose : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start and used by HeroIcon to reach SwitchHero and ClickBackBtn; it stays
        /// null until this component has started.
        /// </summary>
        public static HeroChoose instance = null;

        public GameObject uiPrefab;
        /// <summary>
        /// Card prefab placed as the third child of a slot, after the slot's two Text labels, which
        /// is the index PanelUpdate relies on.
        /// </summary>
        public GameObject heroIconPrefab;
        /// <summary>
        /// Slot prefab whose children 0 and 1 must carry Text components for the level label and
        /// the description.
        /// </summary>
        public GameObject heroPosPrefab;


        GameObject curUI;
        Transform herosSV;
        Transform herosContentor;
        Transform pageTag;
        /// <summary>
        /// Camera that renders the 3D cards; card positions are converted from the canvas camera's
        /// screen space into this camera's world space.
        /// </summary>
        public Camera mCamera3dCard;

        Dictionary<long, GameObject> mHeroCards = new Dictionary<long, GameObject>();
        public Dictionary<int, GameObject> heroObjs = new Dictionary<int, GameObject>();

        long curHeroId;
        int heroCnt;
        float cellW = 209;
        float cellWSpace = 5;

        GameObject mBackGround;
        Button backBtn;

        private Canvas selfCanvas;

        public GameObject lockImage;
        
        void Start()
        {
            instance = this;
        }

        /// <summary>
        /// TopMenu.instance and MenuMgr.instance must exist first, because both steps parent to and
        /// read from them.
        /// </summary>
        public void Display()
        {
            CreateBackground();
            CreateUI();
        }

        /// <summary>
        /// Stretches a full-size image over the top menu's rect at 70% opacity. In VR mode it is
        /// reset to the parent's origin and given a 960 x 640 x 20 BoxCollider if it has none.
        /// </summary>
        void CreateBackground()
        {
            mBackGround = new GameObject("ChoseHeroBg");
            RectTransform bgTrans = mBackGround.AddComponent<RectTransform>();
            Image bgImage = mBackGround.AddComponent<Image>();

            RectTransform topMenuTrans = TopMenu.instance.gameObject.transform as RectTransform;
            bgTrans.SetParent(topMenuTrans);
            bgTrans.localPosition = new Vector2(0, 0);
            bgTrans.localScale = new Vector3(1, 1, 1);

            bgImage.sprite = Resources.Load("Images/UI/Global/UIBackground", typeof(Sprite)) as Sprite;
            // The two edge calls pin the image to the bottom-left corner and set its height, then
            // its width, to the top menu's size, so it covers the whole menu rect.
            bgTrans.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, topMenuTrans.rect.height);
            bgTrans.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, topMenuTrans.rect.width);

            Color col = bgImage.color;
            col.a = 0.7f;
            bgImage.color = col;

            if (MenuMgr.instance.isVRFlagf)
            {
                mBackGround.transform.localPosition = Vector3.zero;
                mBackGround.transform.localRotation = Quaternion.Euler(Vector3.zero);

                if (mBackGround.GetComponent<BoxCollider>() == null)
                {
                    mBackGround.AddComponent<BoxCollider>().size = new Vector3(960, 640f, 20);
                }
            }
        }

        /// <summary>
        /// Instantiates the panel inactive, looks up its parts, then moves it to the out-point and
        /// shows it so init can slide it in to the in-point.
        /// </summary>
        void CreateUI()
        {
            Transform topMenuTrans = TopMenu.instance.gameObject.transform;
            Vector3 outP = TopMenu.instance.mChoseHeroOutP.position;
            Vector3 inP = TopMenu.instance.mChoseHeroInP.position;
            
            curUI = GameObject.Instantiate(uiPrefab);
            curUI.transform.SetParent(topMenuTrans);
            curUI.transform.position = inP;
            curUI.transform.localScale = new Vector3(1f, 1f, 1f);
            curUI.SetActive(false);

            selfCanvas = TopMenu.instance.gameObject.GetComponent<Canvas>();

            if (MenuMgr.instance.isVRFlagf)
            {
                MenuMgr.instance.OnInitTransfrom(curUI);
            }

            // Child indices are fixed by the prefab layout: under the root's first child, 0 is the
            // 3D card background, 1 the 2D background, 3 the back button, 4 the scroll view and 5
            // the page tags. Reordering the prefab breaks these lookups.
            herosSV = curUI.transform.GetChild(0).GetChild(4);
            herosContentor = herosSV.GetChild(0).GetChild(0);

            GameObject bgCard3D = curUI.transform.GetChild(0).GetChild(0).gameObject;
            GameObject bgUI2D = curUI.transform.GetChild(0).GetChild(1).gameObject;

            // This runs before any card exists, and card placement and scaling later go through
            // mCamera3dCard.
            UIUtil.SetCameraViewport(mCamera3dCard, selfCanvas.worldCamera, bgCard3D, bgUI2D);

            pageTag = curUI.transform.GetChild(0).GetChild(5);

            backBtn = curUI.transform.GetChild(0).GetChild(3).GetComponent<Button>();
            backBtn.onClick.AddListener(ClickBackBtn);

            // Starting selection. SwitchHero ignores a click on this same hero, and DoBack sends
            // it back unchanged if nothing else is picked.
            curHeroId = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID;

            curUI.transform.position = outP;
            curUI.SetActive(true);

            StartCoroutine(init(inP));
        }

        /// <summary>
        /// A slot is added for each hero config whose mInitCanBeSelected is non-zero. If HeroMgr's
        /// list holds the dynamic ID mapped from the config ID, the card shows the owned hero.
        /// Otherwise the config overload builds a level-1 card with a lock image.
        /// </summary>
        IEnumerator init(Vector3 inP)
        {
            // The row width counts the slots made below.
            heroCnt = 0;
            mHeroCards.Clear();

            Dictionary<int, HeroConfigData> allHeroData = StaticDataMgr.mInstance.heroConfigDataMap;
            foreach (HeroConfigData config in allHeroData.Values)
            {
                if (config.mInitCanBeSelected != 0)
                {
                    heroCnt++;
                    Dictionary<long, CDHero> heroList = HeroMgr.GetInstance().mHeroList;

                    GameObject heroPosObj = GameObject.Instantiate(heroPosPrefab);
                    RectTransform heroPos = heroPosObj.GetComponent<RectTransform>();
                    heroPos.SetParent(herosContentor);
                    heroPos.localPosition = new Vector3(0, 0, 0);
                    heroPos.localScale = new Vector3(1, 1, 1);
                    if (heroList.ContainsKey(HeroMgr.GetInstance().GetDynamicIDByStaticID(config.mID)))
                    {
                        CDHero cdhero = heroList[HeroMgr.GetInstance().GetDynamicIDByStaticID(config.mID)];
                        StartCoroutine(Create3DIcon(heroPos, cdhero));
                    }
                    else
                    {
                        StartCoroutine(Create3DIcon(heroPos, config));
                    }
                }
            }

            // Each slot takes cellW plus a gap, and the trailing gap is removed. For example, 4
            // heroes give (209 + 5) * 4 - 5 = 851.
            float mWidth = (cellW + cellWSpace) * heroCnt - cellWSpace;
            (herosContentor as RectTransform).sizeDelta = new Vector2(mWidth, 0);

            herosSV.GetComponent<ScrollRect>().onValueChanged.AddListener(HeroSVValueChanged);
            // Calling the listener once with (0, 0) lights the first page tag before any scrolling
            // happens.
            HeroSVValueChanged(new Vector2(0, 0));
            // The card coroutines started above also wait one frame, so the cards appear about
            // when the slide begins; PanelUpdate keeps them aligned during the move.
            yield return null;
            PanelMoveAction(curUI, inP);
        }

        /// <summary>
        /// Tweens obj's world position to the target over the given time and calls PanelUpdate by
        /// name on every tween update, so the cards follow their moving slots. oncomplete is added
        /// only for a non-null, non-empty method name on this GameObject, as DoBack does with
        /// Close.
        /// </summary>
        void PanelMoveAction(GameObject obj, Vector3 to, string endCallBack = null, float time = 0.33f)
        {
            Hashtable args = new Hashtable();
            args.Add("position", to);
            args.Add("time", time);

            if (!string.Empty.Equals(endCallBack) && endCallBack != null)
            {
                args.Add("oncomplete", endCallBack);
                args.Add("oncompletetarget", gameObject);
            }

            args.Add("onupdate", "PanelUpdate");
            args.Add("onupdatetarget", gameObject);
            iTween.MoveTo(obj, args);
        }

        /// <summary>
        /// Slots with two or fewer children are skipped, because their card has not been created
        /// yet.
        /// </summary>
        void PanelUpdate()
        {
            if (herosContentor.childCount > 0)
            {
                for (int j = 0; j < herosContentor.childCount; j++)
                {
                    if (herosContentor.GetChild(j).childCount > 2)
                    {
                        Transform trans = herosContentor.GetChild(j);
                        Transform child2 = trans.GetChild(2);
                        if (!MenuMgr.instance.isVRFlagf)
                        {
                            // WorldToScreenPoint keeps the slot's depth from the canvas camera as
                            // z, and ScreenToWorldPoint reuses that z as the depth in front of
                            // mCamera3dCard.
                            child2.position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(trans.position));
                        }
                        else
                        {
                            child2.position = trans.position;
                        }

                        // Repeats the same placement one frame later to catch slot movement after
                        // this call. One coroutine is started per card on every update.
                        StartCoroutine(Set3DPosBy2DPos(child2, trans));
                    }
                }
            }
        }

        IEnumerator Set3DPosBy2DPos(Transform d3, Transform d2)
        {
            yield return null;
            if (!MenuMgr.instance.isVRFlagf)
            {
                d3.position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(d2.position));
            }
            else
            {
                d3.position = d2.position;
            }
        }

        /// <summary>
        /// Builds the card for an owned hero one frame after it starts. heroIndex is set to the
        /// hero's dynamic mID, which SwitchHero stores as the current hero, and the level label and
        /// HP use the hero's own level.
        /// </summary>
        IEnumerator Create3DIcon(Transform parent, CDHero cdHero)
        {
            yield return null;
            GameObject card = Instantiate(heroIconPrefab) as GameObject;
            card.transform.SetParent(parent);
            // GameCardTouch is removed and HeroIcon is added, so clicks on this card go through
            // HeroIcon.
            Destroy(card.GetComponent<GameCardTouch>());

            HeroIcon item = card.AddComponent<HeroIcon>();
            item.heroIndex = cdHero.mID;

            GameCardBase gameconfig = card.GetComponent<GameCardBase>();
            GameCardObj objCfg = new GameCardObj();
            objCfg.mProtoID = cdHero.mProtoID;
            objCfg.mType = EGameObjType.Hero;
            // heroLevelDataMap is keyed by proto ID and mHPDic by level. A missing key makes the
            // Dictionary indexer throw and stops this coroutine before the card is set up.
            HeroLevelData mHeroLvl = StaticDataMgr.mInstance.heroLevelDataMap[cdHero.mProtoID];

            parent.GetChild(0).GetComponent<Text>().text = "lv." + cdHero.mLevel;
            string descontent = string.Empty;
            // Only the four listed proto IDs get a description string; any other ID leaves the
            // label empty.
            switch (cdHero.mProtoID)
            {
                case 300000:
                    descontent = StrMgr.Get(640);
                    break;
                case 300001:
                    descontent = StrMgr.Get(641);
                    break;
                case 300002:
                    descontent = StrMgr.Get(642);
                    break;
                case 300003:
                    descontent = StrMgr.Get(643);
                    break;
            }
            parent.GetChild(1).GetComponent<Text>().text = descontent;

            objCfg.mHp = mHeroLvl.mHPDic[cdHero.mLevel];
            gameconfig.SetCardInfo(objCfg);
            gameconfig.ReceiveSkill();

            // Moves the card and all of its children to the UI3dHeroCard layer.
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(card, "UI3dHeroCard");

            // The card is scaled uniformly by the factor UIUtil returns for a 200 by 300 size.
            float mScaleFactor = UIUtil.GetInstance().GetCardScaleFactor(card, mCamera3dCard, selfCanvas, 200, 300);
            card.transform.localScale = new Vector3(1f, 1f, 1f) * mScaleFactor;

            if (!MenuMgr.instance.isVRFlagf)
            {
                card.transform.position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(parent.position));
            }
            else
            {
                // In VR the card takes the slot's position directly, and the slot is unrotated and
                // enlarged to 1.3.
                card.transform.position = parent.position;

                parent.transform.localRotation = Quaternion.Euler(Vector3.zero);
                parent.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

                MenuMgr.instance.OnInitTransfrom(card);
            }
        }

        /// <summary>
        /// Follows the same steps for a hero missing from HeroMgr's list. The config ID serves as
        /// both heroIndex and proto ID, and level 1 is used for the label and the HP lookup.
        /// </summary>
        IEnumerator Create3DIcon(Transform parent, HeroConfigData config)
        {
            yield return null;
            GameObject card = Instantiate(heroIconPrefab) as GameObject;
            card.transform.SetParent(parent);
            Destroy(card.GetComponent<GameCardTouch>());

            HeroIcon item = card.AddComponent<HeroIcon>();
            item.heroIndex = config.mID;

            GameCardBase gameconfig = card.GetComponent<GameCardBase>();
            GameCardObj objCfg = new GameCardObj();
            objCfg.mProtoID = config.mID;
            objCfg.mType = EGameObjType.Hero;
            HeroLevelData mHeroLvl = StaticDataMgr.mInstance.heroLevelDataMap[config.mID];

            parent.GetChild(0).GetComponent<Text>().text = "lv." + 1;
            string descontent = string.Empty;
            switch (config.mID)
            {
                case 300000:
                    descontent = StrMgr.Get(640);
                    break;
                case 300001:
                    descontent = StrMgr.Get(641);
                    break;
                case 300002:
                    descontent = StrMgr.Get(642);
                    break;
                case 300003:
                    descontent = StrMgr.Get(643);
                    break;
            }
            parent.GetChild(1).GetComponent<Text>().text = descontent;

            objCfg.mHp = mHeroLvl.mHPDic[1];
            gameconfig.SetCardInfo(objCfg);
            gameconfig.ReceiveSkill();

            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(card, "UI3dHeroCard");

            float mScaleFactor = UIUtil.GetInstance().GetCardScaleFactor(card, mCamera3dCard, selfCanvas, 200, 300);
            card.transform.localScale = new Vector3(1f, 1f, 1f) * mScaleFactor;

            if (!MenuMgr.instance.isVRFlagf)
            {
                card.transform.position = mCamera3dCard.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(parent.position));
            }
            else
            {
                card.transform.position = parent.position;

                parent.transform.localRotation = Quaternion.Euler(Vector3.zero);
                parent.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

                MenuMgr.instance.OnInitTransfrom(card);
            }

            // The lock image is placed in the same slot as the card, offset by -1 on local z,
            // scaled by 100 and moved to the MostTopUI layer.
            Transform lockObj = GameObject.Instantiate(lockImage).transform;
            lockObj.SetParent(card.transform.parent);
            lockObj.localPosition = new Vector3(0f, 0f, -1f);
            lockObj.localRotation = Quaternion.Euler(Vector3.zero);
            lockObj.localScale = new Vector3(100f, 100f, 100f);

            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(lockObj.gameObject, "MostTopUI");
        }

        #region DoBack

        /// <summary>
        /// When heroId equals the current hero this returns and the panel stays open. Otherwise the
        /// hero, skill or drug subsystem is restarted if it is the current one, and the panel
        /// closes.
        /// </summary>
        public void SwitchHero(long heroId)
        {
            if (heroId == curHeroId) return;
            curHeroId = heroId;
            PlayerMgr.GetInstance().mLocalPlayer.SetCurHero(curHeroId);

            switch (MenuMgr.instance.GetCurSubSysID())
            {
                case UIID.HERO:
                    Hero.GetInstance().OnRestart();
                    break;
                case UIID.SKILL:
                    Skill.GetInstance().OnRestart();
                    break;
                case UIID.DRUG:
                    Drug.instance.OnRestart();
                    break;
            }
            DoBack();
        }

        public void HeroSVValueChanged(Vector2 value_m)
        {
            // Maps horizontal scroll from 0 to 1 onto four pages 0.25 wide, clamped to 0 through
            // 3. For example, x = 0.6 gives floor(2.4) = 2, and x = 1 gives 4, which clamps to 3.
            int idx = Mathf.FloorToInt(value_m.x / 0.25f);
            if (idx < 0) idx = 0;
            else if (idx > 3) idx = 3;
            for (int i = 0; i < pageTag.childCount; i++)
            {
                if (i == idx)
                {
                    pageTag.GetChild(i).GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    pageTag.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }
            // Realigns the cards on every scroll step so they follow their slots.
            PanelUpdate();
        }

        public void ClickBackBtn()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
            DoBack();
        }

        /// <summary>
        /// Sends curHeroId to the server even when it is unchanged, destroys the background at once
        /// and slides the panel out; Close runs when the tween ends.
        /// </summary>
        void DoBack()
        {
            MsgChooseHeroRequest msgChooseHero = new MsgChooseHeroRequest();
            msgChooseHero.mHeroID = curHeroId;
            ServerDataHandler.instance.SendMsg(msgChooseHero, true, true, true);
            Destroy(mBackGround);
            PanelMoveAction(curUI, TopMenu.instance.mChoseHeroOutP.position, "Close", 0.33f);
        }


        /// <summary>
        /// Runs as the iTween oncomplete callback from DoBack. By then the background has already
        /// been destroyed, so only the panel is left to remove.
        /// </summary>
        public void Close()
        {
            UIID curSubSys = MenuMgr.instance.GetCurSysId();
            if (curSubSys == UIID.Elite)
            {
            }
            heroObjs.Clear();
            Destroy(curUI);
        }
        #endregion

        /// <summary>
        /// Uses the same tween as PanelMoveAction with a fixed 0.33 s and a required callback. It
        /// does not call PanelUpdate, so the 3D cards are not realigned during this move.
        /// </summary>
        public void MoveWithEndCallBack(GameObject target, Vector3 position, string funcName)
        {
            Hashtable hash = new Hashtable();
            hash.Add("position", position);
            hash.Add("time", 0.33f);
            hash.Add("oncompletetarget", gameObject);
            hash.Add("oncomplete", funcName);
            iTween.MoveTo(target, hash);
        }
    }
}
