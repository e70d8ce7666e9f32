/*
 * Drives the mail screen: a scrolling list of mail rows on the left and a detail panel on the
 * right with the selected mail's text, its attachment slots and a receive button. OnRestart
 * rebuilds everything from EmailMgr's list, creating one EmailItem row per mail and selecting the
 * first. Reading, receiving one mail, receiving all and deleting taken mails each only send a
 * MsgMailOprRequest. The rows change when the FreshMailUI event fires and FreshMailUI reconciles
 * them with the manager's current list. emailObjs and curMail are the state both paths read and
 * update.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using ClientNetMsg;
using ClientNetMsg.DataDef;

namespace EmailUI
{
    public class Email : MonoBehaviour, IUIBase
    {
        /// <summary>
        /// Set in Awake; EmailItem.ClickSelf reaches the screen through it, so rows report to
        /// whichever Email woke last.
        /// </summary>
        public static Email instance;

        /// <summary>
        /// Copy of EmailMgr's list, replaced in Init and FreshMailUI; ShowEmails builds rows in its
        /// order.
        /// </summary>
        private List<CDMail> mails = new List<CDMail>();
        /// <summary>
        /// Row objects keyed by mail ID; FreshMailUI uses the keys to find rows whose mail no
        /// longer exists in the manager.
        /// </summary>
        private Dictionary<long, GameObject> emailObjs = new Dictionary<long, GameObject>();

        public GameObject emailPrefab;

        /// <summary>
        /// The canvas's world camera, used to turn a UI slot position into screen coordinates when
        /// placing 3D cards.
        /// </summary>
        private Camera selfCamera;

        public Transform minObj;
        public Transform maxObj;

        //top
        public Text coinText;
        public Text diamondText;

        //left
        public RectTransform mSVContent;
        public ScrollRect mSV;

        //right
        public RectTransform wordContent;
        public ScrollRect wordSV;
        public Text mWords;
        public Text extraTitle;
        public GameObject[] extraItems;
        public Button mReceive;

        /// <summary>
        /// Row shown in the detail panel; null until a row is selected, and it compares equal to
        /// null once its row object has been destroyed.
        /// </summary>
        private GameObject curMail;

        /// <summary>
        /// Separate camera the 3D attachment cards are positioned against; Init sets its viewport
        /// to the whole screen.
        /// </summary>
        public Camera camera43DUI;
        public GameObject SoldierCardPrefab;
        
        private void Awake()
        {
            instance = this;
            selfCamera = GetComponent<Canvas>().worldCamera;
        }

        void OnEnable()
        {
            // Handlers are registered only while enabled and removed in OnDisable, so refresh
            // events fired while the screen is hidden are not handled.
            EventMgr.AddEventHandler("FreshMailUI", FreshMailUI);
            EventMgr.AddEventHandler("FreshCoinText", FreshCoinText);
            EventMgr.AddEventHandler("FreshDiamondText", FreshDiamondText);
        }
        void OnDisable()
        {
            EventMgr.RemoveEventHandler("FreshMailUI", FreshMailUI);
            EventMgr.RemoveEventHandler("FreshCoinText", FreshCoinText);
            EventMgr.RemoveEventHandler("FreshDiamondText", FreshDiamondText);
        }

        void Start()
        {
        }

        /// <summary>
        /// All parameters are ignored; every restart rebuilds the screen from scratch.
        /// </summary>
        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        { 
            Init();
        }

        void Init()
        {
            // The account values are passed as strings, which the object parameter of the refresh
            // handlers accepts.
            FreshCoinText(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney.ToString());
            FreshDiamondText(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mDollar.ToString());
            mails = EmailMgr.GetInstance().GetMails();

            camera43DUI.rect = new Rect(0, 0, 1, 1);

            // The detail panel is blanked first so nothing from a previous mail stays visible if
            // the new list is empty.
            ClearCurMail();
            ShowEmails();
        }

        private void ShowEmails()
        {
            // Row references are dropped before the children are cleared, so the dictionary ends
            // up holding only the new rows.
            emailObjs.Clear();

            UIUtil.ClearAllChildren(mSVContent);
            for (int i = 0; i < mails.Count; i++)
            {
                CreateItem(i);
            }
            mSVContent.localPosition = new Vector3(0, 0, 0);
            // Height is 111 per row plus 5 minus 9, e.g. 3 mails give 5 + 333 - 9 = 329.
            mSVContent.sizeDelta = new Vector2(0, 5 + (111 * mails.Count) - 9);
        }

        private void CreateItem(int i)
        {
            CDMail mail = mails[i];
            // The first mail is selected as it is created, which also sends a Read request if it
            // is unread.
            if (i == 0)
            {
                SetCurMail(CreateOne(mail));
            }
            else
            {
                CreateOne(mail);
            }
        }

        GameObject CreateOne(CDMail mail)
        {
            GameObject item = GameObject.Instantiate(emailPrefab);
            item.transform.SetParent(mSVContent);
            item.transform.localScale = new Vector3(1, 1, 1);
            EmailItem emailItem = item.GetComponent<EmailItem>();
            emailItem.Config = mail;
            emailItem.RenderSelf();
            // Dictionary.Add throws on a repeated key, so every mail in the list needs a distinct
            // ID.
            emailObjs.Add(mail.ID, item);
            return item;
        }

        public void SetCurMail(GameObject btn)
        {
            // The previous row gets its normal sprite back and becomes clickable again.
            if (curMail != null)
            {
                curMail.GetComponent<EmailItem>().SetBtnNotChosen();
            }
            curMail = btn;
            EmailItem emailItem = curMail.GetComponent<EmailItem>();
            // The chosen row's Button is disabled, so clicking the selected row again does
            // nothing.
            emailItem.SetBtnChosen();
            // Only the server is told the mail was read; the row's state and unread flag are
            // unchanged here, and FreshMail redraws the flag when the list is refreshed.
            if (emailItem.Config.mState==CDMail.EState.Unread)
            {
                MsgMailOprRequest msg = new MsgMailOprRequest();
                msg.mOperation = MsgMailOprRequest.EOperation.Read;
                msg.mMailID = emailItem.Config.ID;
                ServerDataHandler.instance.SendMsg(msg);
            }
            ShowCurMail();
        }

        private void ClearCurMail()
        {
            // Hides everything in the detail panel; curMail itself is left as it is.
            mWords.text = string.Empty;
            extraTitle.gameObject.SetActive(false);
            ClearExtra();
            mReceive.gameObject.SetActive(false);
        }

        private void ShowCurMail()
        {
            CDMail mail = curMail.GetComponent<EmailItem>().Config;
            mWords.text = mail.mContent;
            // Started as a coroutine because the text's new height can't be read in the same frame
            // the text is set.
            StartCoroutine(AdjustWordsHeight());
            // Slots from the previous mail are emptied before the new attachments fill them by
            // position.
            ClearExtra();
            // With no attachments the title and receive button are hidden and the method returns
            // before the receive state is set.
            if (mail.mItemList.Count > 0)
            {
                extraTitle.gameObject.SetActive(true);
                extraTitle.text = StrMgr.Get(884) + "：";
                mReceive.gameObject.SetActive(true);
                DisplayExtraItems(mail.mItemList);
 
            }
            else
            {
                extraTitle.gameObject.SetActive(false);
                mReceive.gameObject.SetActive(false);
                return;
            }
            
            // A mail whose award was taken keeps the button visible but disabled, with its text
            // child showing a label; otherwise the button is clickable, the label is hidden and
            // the sprite follows the UI language.
            if (mail.mState == CDMail.EState.AlreadyTakeAward)
            {
                mReceive.GetComponent<Button>().enabled = false;
                mReceive.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Pet/weiyang02", "");
                mReceive.transform.GetChild(0).gameObject.SetActive(true);
                mReceive.transform.GetChild(0).GetComponent<Text>().text = StrMgr.Get(818);
            }
            else
            {
                mReceive.GetComponent<Button>().enabled = true;
                if (StrMgr.language == GlobalDefine.language.Chinese)
                {
                    mReceive.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Email/lingqu", "");
                }
                else
                {
                    mReceive.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Email/en/lingqu21", "");
                }
                mReceive.transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        IEnumerator AdjustWordsHeight()
        {
            // Waiting one frame lets the text's rect reflect the new content; the scroll content's
            // width stays 0 and only its height follows the text.
            yield return null;
            wordContent.sizeDelta = new Vector2(0, mWords.GetComponent<RectTransform>().rect.height);
        }

        private void ClearExtra()
        {
            // Child 0 of each slot holds spawned content such as 3D cards and child 1 holds the
            // count text; every slot is hidden and its spawned content cleared.
            for(int i=0; i<extraItems.Length; i++)
            {
                extraItems[i].SetActive(false);
                Transform parent = extraItems[i].transform.GetChild(0);
                UIUtil.ClearAllChildren(parent);
            }
        }

        private void DisplayExtraItems(List<CDMail.CDMailItem> cdItems)
        {
            // Item i goes into extraItems[i], so the list must be no longer than extraItems; Item,
            // Pet, Skill and unknown types leave their slot hidden, and later items keep their
            // positions.
            for (int i = 0; i < cdItems.Count; i++)
            {
                switch(cdItems[i].mItemType)
                {
                    case GlobalDefine.EMailItemType.Card:
                        Create3dCardItem(i, cdItems[i]);
                        break;
                    case GlobalDefine.EMailItemType.Dollar:
                        CreateDollarItem(i, cdItems[i]);
                        break;
                    case GlobalDefine.EMailItemType.Item:
                        break;
                    case GlobalDefine.EMailItemType.Material:
                        Create3dMaterialItem(i, cdItems[i]);
                        break;
                    case GlobalDefine.EMailItemType.Money:
                        CreateMoneyItem(i, cdItems[i]);
                        break;
                    case GlobalDefine.EMailItemType.Pet:
                        break;
                    case GlobalDefine.EMailItemType.Potion:
                        Create3dPotionItem(i, cdItems[i]);
                        break;
                    case GlobalDefine.EMailItemType.Skill:
                        break;
                    default:
                        break;
                }
            }
        }

        private void Create3dCardItem(int index, CDMail.CDMailItem cdItem)
        {
            // The slot's own image and count text are blanked so only the 3D card shows.
            GameObject obj = extraItems[index];
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = false;
            obj.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
            Transform group = obj.transform.GetChild(0);
            // The holder is moved down 17 units before its position is used to place the card.
            group.localPosition = new Vector3(0, -17, 0);
            
            Game.GameCardObj cardInfo = new Game.GameCardObj();
            cardInfo.mProtoID = cdItem.mItemProtoID;
            cardInfo.mType = Game.EGameObjType.Soldier;
            GameObject card3d = GameObject.Instantiate(SoldierCardPrefab);
            Game.GameCardBase card = card3d.GetComponent<Game.GameCardBase>();
            card.SetCardInfo(cardInfo);
            card.ReceiveSkill();
            card3d.transform.SetParent(group);
            // WorldToScreenPoint gives the holder's pixel position with its distance from the UI
            // camera as z; ScreenToWorldPoint uses that z as depth in front of camera43DUI, so the
            // card lands at the slot's screen position.
            card3d.transform.position = camera43DUI.ScreenToWorldPoint(selfCamera.WorldToScreenPoint(group.position));
            card3d.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            float scaleFactor = UIUtil.GetInstance().GetCardScaleFactor(card3d, camera43DUI, GetComponent<Canvas>(), 150f, 150f);
            // The factor from UIUtil is applied equally on all three axes.
            card3d.transform.localScale = new Vector3(1, 1, 1) * scaleFactor;
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(card3d, "UI3dCard");
        }

        private void CreateDollarItem(int index, CDMail.CDMailItem cdItem)
        {
            // Diamond and coin slots show a native-size icon with the count in child 1.
            GameObject obj = extraItems[index];
            Transform group = obj.transform.GetChild(0);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Email/zuanshi01", "");
            obj.GetComponent<Image>().SetNativeSize();
            obj.transform.GetChild(1).GetComponent<Text>().text = cdItem.mItemCount.ToString();
        }

        private void CreateMoneyItem(int index, CDMail.CDMailItem cdItem)
        {
            GameObject obj = extraItems[index];
            obj.SetActive(true);
            Transform group = obj.transform.GetChild(0);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Email/jinbidui01", "");
            obj.GetComponent<Image>().SetNativeSize();
            obj.transform.GetChild(1).GetComponent<Text>().text = cdItem.mItemCount.ToString();
        }

        private void Create3dMaterialItem(int index, CDMail.CDMailItem cdItem)
        {
            // Material slots show only the count; nothing is placed in the holder.
            GameObject obj = extraItems[index];
            obj.GetComponent<Image>().enabled = false;
            obj.SetActive(true);
            Transform group = obj.transform.GetChild(0);
            obj.transform.GetChild(1).GetComponent<Text>().text = cdItem.mItemCount.ToString();
        }

        private void Create3dPotionItem(int index, CDMail.CDMailItem cdItem)
        {
            // Potion slots are shown with neither icon, model nor count.
            GameObject obj = extraItems[index];
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = false;
            obj.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
        }

        public void FreshMailUI(object args)
        {
            // Each mail from the manager either updates its existing row or gets a new row at the
            // top.
            mails = EmailMgr.GetInstance().GetMails();
            for (int i=0; i< mails.Count; i++)
            {
                FreshMail(mails[i]);
            }
            // IDs are gathered first because removing from emailObjs while enumerating its Keys
            // would throw.
            List<long> destroyID = new List<long>();
            foreach (long id in emailObjs.Keys)
            {
                if (!EmailMgr.GetInstance().MailExistByID(id))
                {
                    destroyID.Add(id);
                }
            }
            for (int i=0; i<destroyID.Count; i++)
            {
                // Removing the selected row blanks the panel; curMail then reads as null once
                // Unity destroys the object at the end of the frame.
                if (curMail == emailObjs[destroyID[i]])
                {
                    ClearCurMail();
                }
                Destroy(emailObjs[destroyID[i]]);
                emailObjs.Remove(destroyID[i]);
            }
            // Reselection waits a frame so destroyed rows are gone from both curMail and the
            // content's children.
            StartCoroutine(FreshCurMail());
        }

        private IEnumerator FreshCurMail()
        {
            yield return null;
            // The top row is selected only when no selected row remains; a selection that still
            // exists is kept as it is.
            if (curMail == null && mSVContent.childCount > 0)
            {
                SetCurMail(mSVContent.GetChild(0).gameObject);
            }
        }

        private void FreshMail(CDMail mail)
        {
            if (emailObjs.ContainsKey(mail.ID))
            {
                // Only the config and unread flag are redrawn; title, attachment icon and date
                // keep their first rendering.
                EmailItem item = emailObjs[mail.ID].GetComponent<EmailItem>();
                item.Config = mail;
                item.RenderNewFlag();
                // For the selected mail with attachments, the receive button is brought in line
                // with the new state the same way ShowCurMail does; the text and slots are not
                // rebuilt.
                if (curMail == emailObjs[mail.ID] && mail.mItemList.Count > 0)
                {
                    if (mail.mState == CDMail.EState.AlreadyTakeAward)
                    {
                        mReceive.GetComponent<Button>().enabled = false;
                        mReceive.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Pet/weiyang02", "");
                        mReceive.transform.GetChild(0).gameObject.SetActive(true);
                        mReceive.transform.GetChild(0).GetComponent<Text>().text = StrMgr.Get(818);
                    }
                    else
                    {
                        mReceive.GetComponent<Button>().enabled = true;
                        if (StrMgr.language == GlobalDefine.language.Chinese)
                        {
                            mReceive.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Email/lingqu", "");
                        }
                        else
                        {
                            mReceive.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Email/en/lingqu21", "");
                        }
                        mReceive.transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                var obj = CreateOne(mail);
                // New mails are placed first in the list, above the existing rows.
                obj.transform.SetAsFirstSibling();
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void FreshCoinText(object coinNum)
        {
            // Any object is accepted and shown through ToString, so both event payloads and the
            // strings from Init work.
            coinText.text = coinNum.ToString();
        }

        public void FreshDiamondText(object diamondNum)
        {
            diamondText.text = diamondNum.ToString();
        }

        /// <summary>
        /// Like the other click handlers, this only sends a request; the rows change only through
        /// FreshMailUI.
        /// </summary>
        public void ClickDeleteRead()
        {
            MsgMailOprRequest msg = new MsgMailOprRequest();
            msg.mOperation = MsgMailOprRequest.EOperation.DeleteAllTaken;
            ServerDataHandler.instance.SendMsg(msg);
        }

        public void ClickReceiveAll()
        {
            MsgMailOprRequest msg = new MsgMailOprRequest();
            msg.mOperation = MsgMailOprRequest.EOperation.TakeAll;
            ServerDataHandler.instance.SendMsg(msg);
        }

        public void ClickReceiveBtn()
        {
            MsgMailOprRequest msg = new MsgMailOprRequest();
            msg.mOperation = MsgMailOprRequest.EOperation.TakeAward;
            // Needs a selected row; curMail is null before any selection.
            msg.mMailID = curMail.GetComponent<EmailItem>().Config.ID;
            ServerDataHandler.instance.SendMsg(msg);
        }

        public void ClickAddDiamond()
        {
            // Opens the market on tab 0 with the mail screen recorded as where it came from;
            // ClickAddCoin opens tab 1.
            MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET, 0, UIID.EMAIL, 0);
        }

        public void ClickAddCoin()
        {
            MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET, 1, UIID.EMAIL, 0);
        }

        public void ClickBackBtn()
        {
            // Closes the current sub UI and shows the top item counters again.
            MenuMgr.instance.DisableCurSubUI();
            TopItemNumber.instance.ItemNumberShow(true);
        }

        public GameObject GetCanvasObj()
        {
            return gameObject;
        }
        public void OnQuit()
        {
        }
    }
}
