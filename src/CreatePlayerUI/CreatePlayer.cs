/*
 * Runs the character-creation screen. OnRestart collects every hero config not marked UnChoose,
 * and Init starts DisplayHeros, which builds a horizontal scroll row of 3D hero cards over several
 * frames. A HeroIcon click calls ChoseHero, which opens a confirm tip; confirming swaps the hero
 * list for the nickname panel. On that panel, random names are requested from the server and
 * arrive through the "GetNickNameList" event, which is handled only while this object is enabled.
 * ClickSure checks the name length and sends the name with the chosen hero's dynamic ID.
 */
using Game;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CreatePlayerUI
{
    public class CreatePlayer : MonoBehaviour, IUIBase
    {
        public static CreatePlayer instance = null;
        public GameObject heroIconPrefab;
        public GameObject choseHeroNode;
        public GameObject createNicknameNode;
        /// <summary>
        /// Static config ID of the hero picked through the confirm tip; it is turned into a dynamic
        /// ID only when the request is sent.
        /// </summary>
        private int mHeroID;
        private List<HeroConfigData> mCanSelectHeros = new List<HeroConfigData>();
        public GameObject mHeroCardPrefab;
        /// <summary>
        /// Index of the next name to show from mTmpNickNames; DisplayName advances it.
        /// </summary>
        private int mTmpNameIndex;
        private List<string> mTmpNickNames;
        public UnityEngine.UI.InputField nameIn;
        public long mTmpHeroID;
        public Transform minP;
        public Transform maxP;
        public RectTransform heroContentor;
        public Camera mCamera43dHero;
        public Transform pageTag;
        Canvas selfCanvas;
        public GameObject tipbg;
        public GameObject sureTip;
        public GameObject lockImage;

        /// <summary>
        /// Width of one hero slot and the gap between slots, used in DisplayHeros to size the
        /// scroll content.
        /// </summary>
        float cellW = 209;
        float cellWSpace = 5;

        void Awake()
        {
            // HeroIcon reaches this screen through instance, so the CreatePlayer that woke most
            // recently receives the hero choices.
            instance = this;
            selfCanvas = this.GetComponent<Canvas>();
        }

        void OnEnable()
        {
            EventMgr.AddEventHandler("GetNickNameList", GetNickNameList);
        }

        void OnDisable()
        {
            EventMgr.RemoveEventHandler("GetNickNameList", GetNickNameList);
        }

        // Use this for initialization
        void Start()
        {
            //修改文本
            nameIn.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = StrMgr.Get(871);
            sureTip.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = StrMgr.Get(873);
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Every hero whose config is not UnChoose is listed, including visible-but-locked ones;
        /// mCanSelectHeros is never cleared, so a second call appends duplicates.
        /// </summary>
        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {
            foreach (HeroConfigData heroCfgData in StaticDataMgr.mInstance.heroConfigDataMap.Values)
            {
                if (heroCfgData.mInitCanBeSelected != GlobalDefine.EHeroChoose.UnChoose)
                {
                    mCanSelectHeros.Add(heroCfgData);
                }
            }
            Init();
        }

        private void Init()
        {
            choseHeroNode.SetActive(true);
            createNicknameNode.SetActive(false);
            // Runs as a coroutine because building the cards spans several frames.
            StartCoroutine(DisplayHeros());
        }

        IEnumerator DisplayHeros()
        {
            UIUtil.ClearAllChildren(heroContentor);

            // Scrolling is off while the cards are placed from their slot positions and is turned
            // back on at the end.
            heroContentor.parent.parent.GetComponent<UnityEngine.UI.ScrollRect>().enabled = false;

            yield return null;

            UIUtil.SetCameraViewport(mCamera43dHero, selfCanvas.worldCamera, minP.gameObject, maxP.gameObject);

            // One empty RectTransform slot is made per hero; slot i later holds the card for
            // mCanSelectHeros[i], so the container's children and the list must stay in the same
            // order.
            for (int i = 0; i < mCanSelectHeros.Count; i++)
            {
                GameObject outer = new GameObject();
                RectTransform outerRt = outer.AddComponent<RectTransform>();
                outerRt.SetParent(heroContentor);
                outerRt.localPosition = new Vector3(0, 0, 0);
                outerRt.localScale = new Vector3(1, 1, 1);
            }

            // A frame passes between making the slots and reading their positions to place the
            // cards.
            yield return null;


            for (int i = 0; i < mCanSelectHeros.Count; i++)
            {
                Create3DIcon(heroContentor.GetChild(i), mCanSelectHeros[i]);
            }

            // Example: 4 heroes give (209 + 5) * 4 - 5 = 851 units, with no gap after the last
            // slot.
            float mWidth = (cellW + cellWSpace) * mCanSelectHeros.Count - cellWSpace;
            heroContentor.sizeDelta = new Vector2(mWidth, 0);

            yield return null;

            heroContentor.parent.parent.GetComponent<UnityEngine.UI.ScrollRect>().enabled = true;

            // Called once directly so that the first page tag is lit and the 3D cards line up with
            // their slots before any scroll event.
            HeroSVValueChanged(new Vector2(0, 0));
        }


        void Create3DIcon(Transform parent, HeroConfigData config)
        {
            // The card is parented before the name label, so it is child 0 of its slot;
            // Fresh3dCardPos relies on that order.
            GameObject card = GameObject.Instantiate(heroIconPrefab) as GameObject;
            card.transform.SetParent(parent);
            // GameCardTouch is replaced by HeroIcon, so a click on the card selects this hero.
            GameObject.Destroy(card.GetComponent<GameCardTouch>());
            var icon = card.AddComponent<HeroIcon>();
            icon.heroIndex = config.mID;
            var go3d = card.GetComponent<GameCardBase>();

            GameCardObj gco = new GameCardObj();
            gco.mProtoID = config.mID;
            gco.mType = EGameObjType.Hero;
            HeroLevelData level_data = StaticDataMgr.mInstance.heroLevelDataMap[config.mID];
            // The card shows the hero's HP at key 1 of mHPDic from heroLevelDataMap; a hero
            // missing from that map throws here.
            gco.mHp = level_data.mHPDic[1];
            go3d.SetCardInfo(gco);
            go3d.ReceiveSkill();

            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(card, "UI3dCardFloat");
            float scaleFactor = UIUtil.GetInstance().GetCardScaleFactor(card, mCamera43dHero, selfCanvas, 200, 300);
            card.transform.localScale = new Vector3(1, 1, 1) * scaleFactor;
            // The slot's position goes to screen space through the canvas camera and back into
            // world space through the 3D hero camera, so the 3D card appears over its UI slot.
            card.transform.position = mCamera43dHero.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(parent.position));

            GameObject o = new GameObject();
            RectTransform r = o.AddComponent<RectTransform>();
            UnityEngine.UI.Text t = o.AddComponent<UnityEngine.UI.Text>();

            r.SetParent(parent);
            r.localScale = new Vector3(1, 1, 1);
            // The name label sits 200 units below the slot centre.
            r.localPosition = new Vector3(0, -200, 0);
            r.sizeDelta = new Vector2(180, 80);

            string heroName = string.Empty;
            // Only the four listed IDs get a name; any other hero shows an empty label.
            switch (config.mID)
            {
                case 300000:
                    heroName = StrMgr.Get(640);
                    break;
                case 300001:
                    heroName = StrMgr.Get(641);
                    break;
                case 300002:
                    heroName = StrMgr.Get(642);
                    break;
                case 300003:
                    heroName = StrMgr.Get(643);
                    break;
                default:
                    break;
            }

            t.text = heroName;
            t.color = Color.white;
            t.font = Font.CreateDynamicFontFromOSFont("Arial", 22);
            t.fontSize = 22;
            t.alignment = TextAnchor.UpperCenter;

            // Visible-but-locked heroes get a lock image in front of the card and lose their
            // collider, so HeroIcon receives no mouse events and they cannot be chosen.
            if (config.mInitCanBeSelected == GlobalDefine.EHeroChoose.SeeAndUnChoose)
            {
                Transform tmp = GameObject.Instantiate(lockImage).transform;
                tmp.SetParent(card.transform);
                tmp.localPosition = new Vector3(0, 0, -1);
                tmp.localRotation = Quaternion.Euler(Vector3.zero);
                tmp.localScale = new Vector3(0.2f,0.2f,0.2f);
                card.GetComponent<BoxCollider>().enabled = false;
                UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(tmp.gameObject, "UI3dHeroCard");
            }

        }

        public void HeroSVValueChanged(Vector2 value_m)
        {
            // Maps scroll position x to one of four page tags in steps of 0.25. Example: x = 0.6
            // gives floor(2.4) = 2; x = 1.0 gives 4, which is clamped to 3; overscroll below 0 is
            // clamped to 0.
            int t_index = Mathf.FloorToInt(value_m.x/0.25f);
            if (t_index < 0)
            {
                t_index = 0;
            }
            else if (t_index > 3)
            {
                t_index = 3;
            }
            // Only the marker under the matching tag is shown; with more than four tags, the tags
            // after index 3 stay off.
            for (int i = 0; i < pageTag.childCount; i++)
            {
                if (i == t_index)
                {
                    pageTag.GetChild(i).GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    pageTag.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }
            // The 3D cards are repositioned from their slots after every scroll change, because
            // they are placed by projecting through two cameras, not by the layout.
            Fresh3dCardPos();
        }

        private void Fresh3dCardPos()
        {
            for (int i = 0; i < heroContentor.childCount; i++)
            {
                Transform card1 = heroContentor.GetChild(i);
                // Slots with no children are skipped.
                if (card1.childCount > 0)
                {
                    Transform go3dcard = card1.GetChild(0);
                    go3dcard.position = mCamera43dHero.ScreenToWorldPoint(selfCanvas.worldCamera.WorldToScreenPoint(card1.position));
                }
            }
        }

        public void ChoseHero(int heroID)
        {
            mHeroID = heroID;
            OpenSureTip(true);
        }

        public void OpenSureTip(bool open)
        {
            tipbg.SetActive(open);
            sureTip.SetActive(open);
            // Hiding the slots also hides their 3D cards and labels while the tip is shown, and
            // closing the tip brings them back.
            for (int i = 0; i < heroContentor.childCount; i++)
            {
                heroContentor.GetChild(i).gameObject.SetActive(!open);
            }
        }

        public void ClickChoseTipSure()
        {
            OpenSureTip(false);
            choseHeroNode.SetActive(false);
            createNicknameNode.SetActive(true);
        }

        public void ClickChoseTipCancel()
        {
            OpenSureTip(false);
        }

        public GameObject GetCanvasObj()
        {
            return this.gameObject;
        }

        public void ClickSure()
        {
            if (!CheckNickNameValid())
            {
                return;
            }
            SetNickNameAndChoosenHeroRequest();
        }

        /// <summary>
        /// 只check 长度不check 屏蔽字
        /// </summary>
        /// <returns></returns>
        public bool CheckNickNameValid()
        {
            // Lengths 3 to 8 inclusive pass: "ab" fails and shows the tip, while "abc" passes.
            if (nameIn.text.Length < 3 || nameIn.text.Length > 8)
            {
                ShowTip.mInstance.Show(StrMgr.Get(775), 1);
                return false;
            }
            return true;
        }

        public void GetNickNameList(object nameList)
        {
            // A new list resets the index, so its first name is shown as soon as it arrives.
            mTmpNickNames = nameList as List<string>;
            mTmpNameIndex = 0;
            DisplayName();
        }

        public void ClickRandomName()
        {
            // With no names yet, a server request is sent and the name appears when the
            // GetNickNameList event arrives; otherwise names are shown in turn, wrapping after the
            // last. Example with 3 names: arrival shows index 0, and the next clicks show 1, 2,
            // then 0 again.
            if ((mTmpNickNames == null)
                || (mTmpNickNames.Count == 0))
            {
                GetRandomNickNameRequest();

            }
            else if (mTmpNameIndex < mTmpNickNames.Count)
            {
                DisplayName();
            }
            else
            {
                mTmpNameIndex = 0;
                DisplayName();
            }
        }

        //获取随机昵称
        public void GetRandomNickNameRequest()
        {
            ClientNetMsg.MsgGetRandomNickNameRequest msg =
                new ClientNetMsg.MsgGetRandomNickNameRequest();
            ServerDataHandler.instance.SendMsg(msg);
        }

        public void DisplayName()
        {
            // Post-increment shows the current name and leaves the index on the next one.
            nameIn.text = mTmpNickNames[mTmpNameIndex++];
        }

        public void SetNickNameAndChoosenHeroRequest()
        {
            ClientNetMsg.MsgSetNickNameAndFirstHeroRequest msg =
                new ClientNetMsg.MsgSetNickNameAndFirstHeroRequest();
            // The static hero ID from ChoseHero is mapped to a dynamic ID through HeroMgr before
            // sending.
            msg.FillWith(nameIn.text,
                HeroMgr.GetInstance().GetDynamicIDByStaticID(mHeroID));
            ServerDataHandler.instance.SendMsg(msg);
        }

        public void OnQuit()
        {
        }
    }
}
