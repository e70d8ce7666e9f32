/*
 * Runs the PvE victory screen and its card-reward draw. ShowGameResult stores the account and
 * reward list and plays the win animation. ShowPrizeCard then shuffles the rewards, places one
 * card per Cardpos slot and plays the prize animation, and ShowCardOver opens the slots and
 * enables touch. A tap on a prizeable card either sends a draw request to the server, whose answer
 * arrives in ShowChooseCardresult, or reveals the card locally. drawcardstime counts successful
 * draws and sets both the request's draw number and the displayed cost, while isCanTouch blocks
 * taps while a request or purchase is pending.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Game
{
    public class PveWinLayer : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it refers to the most recently awakened instance.
        /// </summary>
        public static PveWinLayer mInstance;
        public GameObject SureBtn;
        public GameObject ShareBtn;
        public Camera UiCamera;
        public List<GameObject> Cardpos;
        public GameObject SoldierCardPrefab;
        public GameObject SkillCardPrefab;
        public GameObject DrugCardPrefab;
        public GameObject NeutralCard;
        public GameObject MaterialCard;
        private int mChooseIndx = -1;
        public GameObject mCostBg;

        /// <summary>
        /// Number of successful draws; the next request sends drawcardstime + 1.
        /// </summary>
        private int drawcardstime = 0;
        private long AccontID;
        private List<GameCardObj> CardList;

        /// <summary>
        /// False until ShowCardOver runs, and false again while a draw or purchase waits for an
        /// answer.
        /// </summary>
        private bool isCanTouch = false;

        private List<GameObject> prizecards;

        private List<GameCardObj> prizecardobjs;

        /// <summary>
        /// The touched card awaiting the server's draw result; ShowChooseCardresult replaces it and
        /// destroys it.
        /// </summary>
        private GameObject prizecard;

        private int mSpecialID;

        private List<GameObject> mPrizecard;

        /// <summary>
        /// Must be called before ShowPrizeCard and ShowChooseCardresult, which use the lists
        /// created here.
        /// </summary>
        public void ShowGameResult(long mCurAccountID, List<GameCardObj> cards)
        {
            AccontID = mCurAccountID;
            CardList = cards;
            prizecards = new List<GameObject>();
            prizecardobjs = new List<GameCardObj>();
            gameObject.GetComponent<Animator>().Play("win");
            mPrizecard = new List<GameObject>();
        }

        void Awake()
        {
            mInstance = this;
        }
        /// <summary>
        /// The BuyDiamond handler is registered only while this layer is enabled.
        /// </summary>
        public void OnEnable()
        {
            EventMgr.AddEventHandler("BuyDiamond", BuySuccess);

        }
        public void OnDisable()
        {
            EventMgr.RemoveEventHandler("BuyDiamond", BuySuccess);
        }
        public void ShowPrizeCard()
        {
            GameStatistics.mInstance.GameStage(PveState.PveWin, GameLogic.mInstance.StageID);
            // ListRandom reorders CardList in place, so the caller's list is shuffled too. There
            // must be no more cards than Cardpos slots, since card i goes to slot i.
            List<GameCardObj> objlist = ListRandom(CardList);
            for (int i = 0; i < objlist.Count; i++)
            {
                GameCardObj card = objlist[i];
                prizecardobjs.Add(card);
                GameObject mycard = null;
                // Each reward must be one of these five types; any other leaves mycard null for
                // the lines below.
                switch (card.mType)
                {
                    case EGameObjType.Soldier:
                        mycard = Instantiate(SoldierCardPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        break;
                    case EGameObjType.Neutra:
                        mycard = Instantiate(NeutralCard, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        break;
                    case EGameObjType.Skill:
                        mycard = Instantiate(SkillCardPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        break;
                    case EGameObjType.Potion:
                        mycard = Instantiate(DrugCardPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        break;
                    case EGameObjType.Material:
                        mycard = Instantiate(MaterialCard, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        break;
                }
                mycard.transform.SetParent(Cardpos[i].GetComponent<PrizeCardBg>().cardpos);

                mycard.GetComponent<GameCardBase>().SetCardInfo(card);
                UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(mycard, "UI3dCard");
                // The local transform is set after SetParent, so the card sits at the slot's
                // cardpos origin, unrotated, at scale 290.
                mycard.transform.localScale = new Vector3(290, 290, 290);
                mycard.transform.localEulerAngles = new Vector3(0, 0, 0);
                mycard.transform.localPosition = new Vector3(0, 0, 0);
                mPrizecard.Add(mycard);
            }
            gameObject.GetComponent<Animator>().Play("prize");
        }
        /// <summary>
        /// Acts only on the cards placed by ShowPrizeCard, not on cards revealed later.
        /// </summary>
        public void Hideedge()
        {
            foreach (GameObject card in mPrizecard)
            {
                card.GetComponent<GameCardBase>().PackUpCardEdge();
            }
        }
        public void ShowCardOver()
        {
            for (int i = 0; i < Cardpos.Count; i++)
            {
                GameObject card = Cardpos[i];
                card.SetActive(true);
                card.GetComponent<PrizeCardBg>().costbg.SetActive(true);
                // Every slot starts with a cost of 0, so the first draw is free.
                card.GetComponent<PrizeCardBg>().UpdateCardCost(0);
                // Tutorial case: in PvE stage 0 with guide group 2 and skip group 3, only the
                // third slot (index 2) keeps an enabled collider, and Event_GetReward fires on
                // every pass of the loop, once per slot.
                if (GameLogic.mInstance.StageID == 0 && GameLogic.mInstance.gametype == EGameType.GameType_Pve
                    && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 2
                    && StageMgr.GetInstance().mSkipTutorialGroupID == 3)
                {
                    if (i == 2)
                        card.transform.GetComponentInChildren<BoxCollider>().enabled = true;
                    else
                        card.transform.GetComponentInChildren<BoxCollider>().enabled = false;
                    EventMgr.FireEvent("Event_GetReward", "Event_GetReward");
                }

            }
            isCanTouch = true;
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
            {
                Ray ray = UiCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // A hit counts only when touch is open and the object's GameCardTouch allows a
                    // prize. Touch closes at once, so a second tap cannot start another draw.
                    if (isCanTouch && hit.transform.gameObject.GetComponent<GameCardTouch>() != null && hit.transform.gameObject.GetComponent<GameCardTouch>().iscanPrize)
                    {
                        isCanTouch = false;
                        if (Control.mInstance.IsConnectUI)
                        {
                            ClientNetMsg.MsgDrawCardsRequest request = new ClientNetMsg.MsgDrawCardsRequest();
                            prizecard = hit.transform.gameObject;
                            request.mStageID = GameLogic.mInstance.StageID;
                            request.mItemProtoID = hit.transform.gameObject.GetComponent<GameCardBase>().mProtoID;

                            // The draw number is 1-based: the first draw sends 1, the second sends
                            // 2.
                            request.mDrawCardsTime = (ClientNetMsg.MsgDrawCardsRequest.EDrawCardsTime)(drawcardstime + 1);

                            ServerDataHandler.instance.SendMsg(request);
                        }
                        else
                        {
                            // Without a server connection, the tapped card is revealed directly
                            // and touch reopens.
                            ShowPrizeCard(hit.transform.gameObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used when there is no server connection. Unlike ShowChooseCardresult, it keeps the
        /// touched card and does not change drawcardstime or the costs.
        /// </summary>
        public void ShowPrizeCard(GameObject card)
        {
            iTween.RotateTo(card, new Vector3(0, 0, 0), 0.5f);
            card.GetComponent<SkillEffect>().ChooseCardEffect(0);
            card.GetComponent<GameCardBase>().isbechoose = true;
            card.GetComponent<GameCardBase>().ShowCardEdge();
            ShowBtn();
            isCanTouch = true;
        }

        /// <summary>
        /// Handles the server's draw answer. A result of 0 offers a purchase through the consume
        /// tip. Any other result looks up the drawn card by proto ID among the shown rewards, puts
        /// a new face-up copy in the tapped card's slot and destroys the tapped card.
        /// </summary>
        public void ShowChooseCardresult(int result, GlobalDefine.DropItems card)
        {
            TopItemNumber.instance.FreshNumber();
            isCanTouch = true;
            if (result == 0)
            {
                ShowTip.mInstance.ShowConsumeTip(StrMgr.Get(1000), delegate()
                {
                    pay();
                });
            }
            else
            {
                // Matches the first reward with the same proto ID; if none matches, only an error
                // is logged and drawcardstime stays as it was.
                GameCardObj cardobj = prizecardobjs.Find(delegate(GameCardObj mcard)
                {
                    return mcard.mProtoID == card.mProtoID;
                });
                if (cardobj != null)
                {
                    GameObject mycard = null;
                    switch (cardobj.mType)
                    {
                        case EGameObjType.Soldier:
                            mycard = Instantiate(SoldierCardPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                            break;
                        case EGameObjType.Neutra:
                            mycard = Instantiate(NeutralCard, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                            break;
                        case EGameObjType.Skill:
                            mycard = Instantiate(SkillCardPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                            break;
                        case EGameObjType.Potion:
                            mycard = Instantiate(DrugCardPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                            break;
                        case EGameObjType.Material:
                            mycard = Instantiate(MaterialCard, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                            break;
                    }

                    mycard.GetComponent<GameCardBase>().SetCardInfo(cardobj);
                    UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(mycard, "UI3dCard");
                    // The new card takes the tapped card's parent, so it appears in the same slot.
                    mycard.transform.SetParent(prizecard.transform.parent);
                    mycard.transform.localScale = new Vector3(290, 290, 290);
                    mycard.transform.localEulerAngles = new Vector3(0, 0, 0);
                    mycard.transform.localPosition = new Vector3(0, 0, 0);

                    for (int i = 0; i < Cardpos.Count; i++)
                    {
                        // The next draw costs 150 times the draws made so far: after the first
                        // (free) draw it shows 150, after the second 300.
                        Cardpos[i].GetComponent<PrizeCardBg>().UpdateCardCost(150 * (drawcardstime + 1));
                    }

                    // The DiamondsBg on that slot hides its diamond display before the tapped card
                    // is destroyed.
                    prizecard.transform.parent.gameObject.GetComponent<DiamondsBg>().hideDiamonds();
                    Destroy(prizecard);
                    prizecards.Add(mycard);
                    // Revealed cards cannot be tapped again for another draw.
                    mycard.GetComponent<GameCardTouch>().iscanPrize = false;
                    iTween.RotateTo(mycard, new Vector3(0, 0, 0), 0.5f);
                    
                    if (GameLogic.mInstance.StageID == 0)
                    {
                        EventMgr.FireEvent("Event_GameBack", "Event_GameBack");
                    }

                    // A card whose proto ID equals mSpecialID gets the effect keyed by the drop
                    // item's mID and a 4.5 floating flame; other cards get effect 0.
                    if (cardobj.mProtoID == mSpecialID)
                    {
                        mycard.GetComponent<SkillEffect>().ChooseCardEffect((int)card.mID);
                        mycard.GetComponent<SkillEffect>().FloatFlame(4.5f);
                    }
                    else
                    {
                        mycard.GetComponent<SkillEffect>().ChooseCardEffect(0);
                    }
                    
                    // Counts only successful draws; a result of 0 or an unmatched card leaves it
                    // unchanged.
                    drawcardstime++;
                    ShowBtn();
                }
                else
                {
                    Debug.LogError("没有牌？");
                }
            }
        }
        public void pay()
        {
            // Starts purchase option 2 through PayManager.
            PayManager.mInstance.BuyDiamnod(2);
        }
        public void ShowBtn()
        {
            BtnMgr.mInstance.isCanBack = true;
            SureBtn.SetActive(true);
        }

        /// <summary>
        /// Sends a local payment request for pay ID 1 with an empty receipt, and blocks taps until
        /// BuySuccess or quitBuy reopens them.
        /// </summary>
        public void BuyDiamond()
        {
            ClientNetMsg.MsgPaymentRequest request = new ClientNetMsg.MsgPaymentRequest();
            request.mIsOver = true;
            request.mPlatformType = GlobalDefine.EPlatformType.Local;
            request.mPayID = 1;
            request.mReceiptData = string.Empty;
            ServerDataHandler.instance.SendMsg(request);

            isCanTouch = false;
        }

        public void quitBuy()
        {
            isCanTouch = true;
            mCostBg.SetActive(false);
        }

        /// <summary>
        /// Runs on the BuyDiamond event; closes the cost panel and reopens taps.
        /// </summary>
        public void BuySuccess(object param)
        {
            mCostBg.SetActive(false);
            isCanTouch = true;
        }

        /// <summary>
        /// Shuffles in place: each position i is swapped with a random index in 0..Count-1 (Range's
        /// upper bound is exclusive for ints), and the same list object is returned. An empty list
        /// is returned unchanged.
        /// </summary>
        private List<GameCardObj> ListRandom(List<GameCardObj> myList)
        {
            int index = 0;
            GameCardObj temp = null;
            for (int i = 0; i < myList.Count; i++)
            {
                index = UnityEngine.Random.Range(0, myList.Count);
                if (index != i)
                {
                    temp = myList[i];
                    myList[i] = myList[index];
                    myList[index] = temp;
                }
            }
            return myList;
        }
    }

}
