/*
 * Drives the seven-day login reward panel. OnRestart starts a coroutine that clones seven reward
 * slots, four under upPart and three under downPart, waits a frame, fills each slot from the
 * reward dictionary keyed by day 1 to 7, and plays the received effect for the current day. Each
 * slot is addressed by fixed child indices: 1 coin panel, 2 dollar panel, 3 card holder, 4 label,
 * 5 name, 6 received-flag anchor. A DailyLoginRewardOK event, handled while enabled, replays that
 * effect for a given day, and the confirm button closes the panel, may fire a tutorial event and
 * resets the stored day to -1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using Game;
using UnityEngine;
using UnityEngine.UI;
using DetailUI;

namespace DailyLoginRewardUI
{
    public class DailyLoginReward : MonoBehaviour, IUIBase
    {
        public static DailyLoginReward instance;

        /// <summary>
        /// Card prefabs cloned by Create3dCard: the soldier card for cards with a nonzero hooked
        /// hero id, the neutral card otherwise, plus the potion and material cards.
        /// </summary>
        public GameObject SoldierCardPrefab;
        public GameObject NeutralCard;
        public GameObject DrugCardPrefab;
        public GameObject MaterialCard;
        /// <summary>
        /// uiCanvas and uiCamera feed UIUtil's scale calculation for 3D cards outside VR; uiCanvas
        /// is also what GetCanvasObj returns.
        /// </summary>
        public GameObject uiCanvas;
        public GameObject floatCanvas;
        public Camera uiCamera;
        public Camera camera43d;
        public Camera camera4Float;
        public Transform upPart;
        public Transform downPart;
        /// <summary>
        /// Template cloned once per day slot; CreateItem and its helpers rely on its child order.
        /// </summary>
        public GameObject rewardItem;
        private GameObject mReceived;

        /// <summary>
        /// Subscribes to the reward confirmation event, and outside VR mode, when the local player
        /// is in guide group 0 at stage 0 with the newbie guide object active, tells the server the
        /// guide has moved to group 1.
        /// </summary>
        private void OnEnable()
        {
            EventMgr.AddEventHandler("DailyLoginRewardOK", new EventCallBack(ReceiveSuccess));
            if(!MenuMgr.instance.isVRFlagf)
            {
                if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 0)
                {
                    if (NewBieGuideMgr.mInstance.gameObject.activeSelf)
                    {
                        if (StageMgr.GetInstance().mCurStageID == 0)
                        {
                            var updateGudeStateMsg = new MsgUpdateGuideStateRequest();
                            updateGudeStateMsg.mGuideGroupID = 1;
                            ServerDataHandler.instance.SendMsg(updateGudeStateMsg, false, true, true, 0);
                        }
                    }
                }
            }  
        }
        /// <summary>
        /// Unsubscribes the handler registered in OnEnable.
        /// </summary>
        private void OnDisable()
        {
            EventMgr.RemoveEventHandler("DailyLoginRewardOK", new EventCallBack(ReceiveSuccess));
        }

        void Start()
        {
            
        }
        void Update()
        {
            
        }

        /// <summary>
        /// Builds the reward slots and locks map view movement until ClickSureBtn unlocks it.
        /// </summary>
        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {
            ShowAllRewards();
            FirstGoToMap.canMoveView = false;
        }

        public void ShowAllRewards()
        {
            StartCoroutine(CreateAllItem());
        }

        IEnumerator CreateAllItem()
        {
            // Four slots for days 1 to 4 go in the upper row, and three for days 5 to 7 go in the
            // lower row.
            for (int i = 0; i < 4; i++)
            {
                GameObject go = Instantiate(rewardItem);
                go.transform.SetParent(upPart);
                go.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
                go.transform.localPosition = new Vector3(0.0F, 0.0F, 0.0F);
            }
            for (int i = 0; i < 3; i++)
            {
                GameObject go = Instantiate(rewardItem);
                go.transform.SetParent(downPart);
                go.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
                go.transform.localPosition = new Vector3(0.0F, 0.0F, 0.0F);
            }
            // Waits one frame after cloning before looking the slots up by child index and filling
            // them.
            yield return null;
            Dictionary<int, CDDailyLoginItem> dic;
            dic = DailyLoginRewardMgr.GetInstance().GetRewardDic();
            // Day i maps to upper child i - 1 and lower child i - 5, so day 6 fills the second
            // lower slot; the dictionary must hold keys 1 to 7, or the indexer throws.
            for (int i = 1; i <= 4; i++)
            {
                CreateItem(upPart.GetChild(i - 1), dic[i],i);
            }
            for (int i = 5; i <= 7; i++)
            {
                CreateItem(downPart.GetChild(i - 5), dic[i],i);
            }
            // Plays the received effect for the day stored in the manager; ReceiveSuccess ignores
            // values outside 1 to 7, such as the -1 that ClickSureBtn stores.
            ReceiveSuccess(DailyLoginRewardMgr.GetInstance().GetDayth());
            TopItemNumber.instance.FreshNumber();
        }
        //发送服务器刚领取到的那个的协议类型
        void SendReceiveRewardRequest()
        {
            // Uses the day stored in DailyLoginRewardMgr as the index of the claimed slot.
            var dzLoginItemMsg = new MsgDailyLoginItemRequest();
            dzLoginItemMsg.mDailyLoginIndex = DailyLoginRewardMgr.GetInstance().GetDayth();
            ServerDataHandler.instance.SendMsg(dzLoginItemMsg, true, true, true, 0);
        }

        /// <summary>
        /// Fills one slot: it looks up the static config by item id, picks a coin, dollar or 3D
        /// card presentation by item type, writes the label and name text, and marks claimed
        /// rewards.
        /// </summary>
        void CreateItem(Transform root, CDDailyLoginItem cdItem, int index)
        {
            DailyLoginRewardData conf = StaticDataMgr.mInstance.dailyLoginRewardDataMap[cdItem.mID];
            // Item types without a case here, such as the mail dollar and mail money types checked
            // below, get no coin, dollar or card visuals but still get their text.
            switch (cdItem.mItemType)
            {
                //美元
                case GlobalDefine.EShopItemType.Dollar:
                    CreateDollarItem(root, index, cdItem, conf);
                    break;
                case GlobalDefine.EShopItemType.Money:
                    CreateCoinItem(root, index, cdItem, conf);
                    break;
                case GlobalDefine.EShopItemType.Card:
                    Create3dCard(root, index, cdItem, conf);
                    break;
                case GlobalDefine.EShopItemType.Elite:
                    Create3dCard(root, index, cdItem, conf);
                    break;
                case GlobalDefine.EShopItemType.Drug:
                    Create3dCard(root, index, cdItem, conf);
                    break;
                case GlobalDefine.EShopItemType.Material:
                    Create3dCard(root, index, cdItem, conf);
                    break;
            }

            // Chinese uses the config strings directly; other languages treat the config fields as
            // numeric string ids for StrMgr, so int.Parse throws if a field is not a number.
            if (StrMgr.language == GlobalDefine.ELanguageType.Chinese)
            {
                root.GetChild(4).GetComponent<Text>().text = conf.strLabel;
                root.GetChild(5).gameObject.SetActive(true);
                root.GetChild(5).GetComponent<Text>().text = conf.strName;
            }
            else
            {
                root.GetChild(4).GetComponent<Text>().text = StrMgr.Get(int.Parse(conf.strDisplayName));
                root.GetChild(5).gameObject.SetActive(true);
                if (index == 6)
                {
                    root.GetChild(5).GetComponent<Text>().text = StrMgr.Get(int.Parse(conf.strNameEn));
                }
                else if(index == 7)
                {
                    root.GetChild(5).GetComponent<Text>().text = StrMgr.Get(int.Parse(conf.strNameEn));
                }
                else
                {
                    root.GetChild(5).GetComponent<Text>().text = StrMgr.Get(int.Parse(conf.strNameEn));
                }
            }
            // Claimed items show the received flag; card rewards also have their holder turned to
            // 180 degrees, while dollar and coin rewards keep their rotation.
            if (cdItem.mIsGet)
            {
                if (cdItem.mItemType != GlobalDefine.EShopItemType.Dollar &&
                    cdItem.mItemType != GlobalDefine.EShopItemType.MailDollar &&
                    cdItem.mItemType != GlobalDefine.EShopItemType.MailMoney &&
                    cdItem.mItemType != GlobalDefine.EShopItemType.Money)
                {
                    root.transform.GetChild(3).localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                }
                root.GetChild(6).gameObject.SetActive(true);
                CreateReceivedFlag(root);
            }
        }

        /// <summary>
        /// Adds a new sprite flag under anchor child 6, with the image chosen by language, on the
        /// UI3dCardFloat layer and at scale 100. The default arguments leave the flag unrotated and
        /// still. When r is true, the flag spins to -1080 degrees about Y over two seconds, and for
        /// day 4 or 5 the card holder also turns to 180 degrees, the same rotation CreateItem gives
        /// claimed cards.
        /// </summary>
        void CreateReceivedFlag(Transform root,Vector3 rotate = new Vector3(),bool r = false,int day = 0)
        {
            root.GetChild(6).gameObject.SetActive(true);
            GameObject go = new GameObject();
            SpriteRenderer spriteRender = go.AddComponent<SpriteRenderer>();
            if (StrMgr.language == GlobalDefine.ELanguageType.Chinese)
            {
                spriteRender.sprite = H.GetResourceSprite("yilingqu", "Images/UI/DailyLoginReward");
            }
            else
            {
                spriteRender.sprite = H.GetResourceSprite("yilingqu21", "Images/UI/DailyLoginReward/aen");
            }
            go.transform.SetParent(root.GetChild(6));
            go.layer = LayerMask.NameToLayer("UI3dCardFloat");
            go.transform.position = root.GetChild(6).position;
            go.transform.localScale = new Vector3(100, 100, 100);
            go.transform.localRotation = Quaternion.Euler(rotate);
            if (r)
            {
                float time = 2f;
                iTween.RotateTo(go,new Vector3(0,-1080,0),time);
                if (day == 4 || day == 5)
                {
                    iTween.RotateTo(root.GetChild(3).gameObject, new Vector3(0, 180, 0), time);
                }
            }
        }

        /// <summary>
        /// Shows the dollar panel with the item count and hides the coin panel and the received
        /// anchor; CreateItem turns the anchor back on for claimed items.
        /// </summary>
        void CreateDollarItem(Transform parent,int index,CDDailyLoginItem cdItem, DailyLoginRewardData conf)
        {
            Transform root = parent;
            root.GetChild(1).gameObject.SetActive(false);
            root.GetChild(2).gameObject.SetActive(true);
            root.GetChild(2).GetChild(1).GetComponent<Text>().text = cdItem.mItemCount.ToString();
            root.GetChild(6).gameObject.SetActive(false);
        }

        /// <summary>
        /// Same as CreateDollarItem, but shows the coin panel instead of the dollar panel.
        /// </summary>
        void CreateCoinItem(Transform parent, int index, CDDailyLoginItem cdItem, DailyLoginRewardData conf)
        {
            Transform root = parent;
            root.GetChild(1).gameObject.SetActive(true);
            root.GetChild(2).gameObject.SetActive(false);
            root.GetChild(1).GetChild(1).GetComponent<Text>().text = cdItem.mItemCount.ToString();
            root.GetChild(6).gameObject.SetActive(false);
        }

        /// <summary>
        /// Builds a 3D card under holder child 3 from the item id. Card and Elite use the soldier
        /// prefab when the card config has a nonzero hooked hero id, and the neutral prefab
        /// otherwise. Drug uses the potion prefab with its usage count, and Material uses the
        /// material prefab.
        /// </summary>
        void Create3dCard(Transform parent, int index, CDDailyLoginItem cdItem, DailyLoginRewardData conf)
        {
            Transform root = parent;
            root.GetChild(1).gameObject.SetActive(false);
            root.GetChild(2).gameObject.SetActive(false);
            Transform card = root.GetChild(3);
            GameObject gameObj = null;
            GameCardObj gCardObj = new GameCardObj();
            gCardObj.mProtoID = cdItem.mItemID;
            switch (cdItem.mItemType)
            {
                case GlobalDefine.EShopItemType.Card:
                    if (StaticDataMgr.mInstance.cardConfigDataMa[gCardObj.mProtoID].mHookHeroID != 0)
                    {
                        gCardObj.mType = EGameObjType.Soldier;
                        gameObj = Instantiate(SoldierCardPrefab);
                    }
                    else
                    {
                        gCardObj.mType = EGameObjType.Neutra;
                        gameObj = Instantiate(NeutralCard);
                    }
                    break;
                case GlobalDefine.EShopItemType.Elite:
                    if (StaticDataMgr.mInstance.cardConfigDataMa[gCardObj.mProtoID].mHookHeroID != 0)
                    {
                        gCardObj.mType = EGameObjType.Soldier;
                        gameObj = Instantiate(SoldierCardPrefab);
                    }
                    else
                    {
                        gCardObj.mType = EGameObjType.Neutra;
                        gameObj = Instantiate(NeutralCard);
                    }
                    break;
                case GlobalDefine.EShopItemType.Drug:
                    gameObj = Instantiate(DrugCardPrefab);
                    gCardObj.mType = EGameObjType.Potion;
                    gCardObj.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[gCardObj.mProtoID].mUsageCount;
                    break;

                case GlobalDefine.EShopItemType.Material:
                    gCardObj.mType = EGameObjType.Material;
                    gameObj = Instantiate(MaterialCard);
                    break;
            }

            // gameObj stays null for any other item type, but CreateItem calls this only for the
            // four types handled above.
            GameCardBase gameCard = gameObj.GetComponent<GameCardBase>();
            gameCard.SetCardInfo(gCardObj);
            gameCard.ShowSkill();
            gameObj.transform.SetParent(card);
            gameObj.transform.position = card.position;

            // Random rewards are placed back up at 180 degrees; fixed rewards face front.
            if (cdItem.mIsRandom)
            {
                gameObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
            else
            {
                gameObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }

            // Outside VR, the scale comes from UIUtil, computed against the UI camera and canvas;
            // in VR it is a fixed 300.
            float uiScaleFactor = UIUtil.GetInstance().GetCardScaleFactor(gameObj,
                uiCamera,
                uiCanvas.GetComponent<Canvas>(),
                120,
                190);
            if (!MenuMgr.instance.isVRFlagf)
            {
                gameObj.transform.localScale = new Vector3(1, 1, 1) * uiScaleFactor;
            }
            else
            {
                gameObj.transform.localScale = new Vector3(300, 300, 300);
            }

            // Applies the UI layer to the card and its children.
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(gameObj, "UI");
        }

        /// <summary>
        /// Converts the event argument to a day and plays the received effect on its slot: days 1
        /// to 4 map to upper child day - 1, and days 5 to 7 map to lower child day - 5, so day 5 is
        /// the first lower slot. Other values do nothing, and Convert.ToInt32 throws for arguments
        /// it cannot convert.
        /// </summary>
        public void ReceiveSuccess(object args)
        {
            int dayth1 = Convert.ToInt32(args);
            if (dayth1 > 0 && dayth1 <= 4)
            {
                SuccessEffect(upPart.GetChild(dayth1 - 1),dayth1);
            }
            else if (dayth1 > 4 && dayth1 <= 7)
            {
                SuccessEffect(downPart.GetChild(dayth1 - 5),dayth1);
            }
        }

        /// <summary>
        /// Starts the flag turned 90 degrees about Y and lets CreateReceivedFlag spin it, passing
        /// the day so that days 4 and 5 also turn the card.
        /// </summary>
        public void SuccessEffect(Transform root,int dayth1)
        {
            CreateReceivedFlag(root,new Vector3(0, 90, 0),true,dayth1);
        }

        /// <summary>
        /// Closes the panel and unlocks map movement. Outside VR it may start one tutorial step,
        /// and every step requires an identity state other than NoID or LessThan18: stage 0 with
        /// guide group 0, stage 1 with guide group 2 while GudieIsMove is set, or stage 2 with
        /// guide group 3.
        /// </summary>
        public void ClickSureBtn()
        {
            MenuMgr.instance.CloseDailyLoginReward();
            FirstGoToMap.canMoveView = true;
            if (!MenuMgr.instance.isVRFlagf)
            {

                if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 0)
                {
                    if (StageMgr.GetInstance().mCurStageID == 0)
                    {
                        GlobalDefine.EIdentityIDState curState =
                            PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mIdentityIDState;
                        if (curState != GlobalDefine.EIdentityIDState.NoID &&
                            curState != GlobalDefine.EIdentityIDState.LessThan18)
                        {
                            EventMgr.FireEvent("Event_FirstFighting", "Event_FirstFighting");
                                    // A started step locks map movement again and clears
                                    // GudieIsMove.
                                    FirstGoToMap.canMoveView = false;
                                    FirstGoToMap.GudieIsMove = false;
                                    MenuSkip.mInstance.ToturialBtnShow();

                        }
                    }
                }

                if (StageMgr.GetInstance().mCurStageID == 1)
                {
                    if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 2)
                    {
                        if (FirstGoToMap.GudieIsMove)
                        {
                            GlobalDefine.EIdentityIDState curState =
                                PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mIdentityIDState;
                            if (curState != GlobalDefine.EIdentityIDState.NoID &&
                                curState != GlobalDefine.EIdentityIDState.LessThan18)
                            {
                                EventMgr.FireEvent("Event_GuideFollower", "Event_GuideFollower");
                                FirstGoToMap.canMoveView = false;
                                FirstGoToMap.GudieIsMove = false;
                                MenuSkip.mInstance.ToturialBtnShow();
                            }
                        }
                    }
                }

                if (StageMgr.GetInstance().mCurStageID == 2)
                {
                    if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3)
                    {
                        GlobalDefine.EIdentityIDState curState =
                            PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mIdentityIDState;
                        if (curState != GlobalDefine.EIdentityIDState.NoID &&
                            curState != GlobalDefine.EIdentityIDState.LessThan18)
                        {
                            // Unlike the other two steps, this one leaves GudieIsMove unchanged
                            // and does not show the tutorial button.
                            EventMgr.FireEvent("Event_GuideDrugFox", "Event_GuideDrugFox");
                            FirstGoToMap.canMoveView = false;
                        }
                    }
                }
            }
            // Resets the stored day to -1 whichever branch ran, a value that ReceiveSuccess
            // ignores.
            DailyLoginRewardMgr.GetInstance().SetDayth(-1);
        }

        public GameObject GetCanvasObj()
        {
            return uiCanvas;
        }

        public void OnQuit()
        {

        }
    }
}
