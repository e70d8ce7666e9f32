/*
 * Runs the card-placing phase of a turn: OnActive records whose turn it is, arms the end-turn
 * button and, for the local player, highlights every card that can be played right now. ChooseSlot
 * decides playability from the card's config entry (target side, slot rule, needed count) plus the
 * board and crystal count, and ClientCardCarnPlace applies that result to each hand card and other
 * card. Placing a card is sent through the network interface, whose play-action callback is
 * pointed at OnPlayAction to animate results. Ending a turn runs Endturn, then end() waits until
 * isCanEndPlace is true again before EndRoundButtonCallBack sends the end-turn message.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using StaticData;

namespace Game
{
    public class StagePlaceCard : StageBase
    {
        /// <summary>
        /// Gate for finishing the turn: set true when the local player's phase starts or
        /// isCanBeEndTure is called, set false by OnPlayAction; end() waits on it.
        /// </summary>
        private bool isCanEndPlace = true;
        public int mCardNum = 1;
        public long SrcAccountID;
        /// <summary>
        /// Assigned in Awake, so it refers to the most recently awakened instance.
        /// </summary>
        public static StagePlaceCard mInstance;
        public GameObject endButton;
        public int i;
        public CardActionAndEffect cardeffect;
        public GameObject buttonEffect;
        public GameObject MenuBtn;
        bool isinit;//是否是第一次开始攻击

        public bool Placeisover;//玩家放牌结束阶段
        bool isover;

        public override void OnActive(long mAccountID, List<GameCardObj> gameCards = null, List<PlayAction> playactions = null)
        {
            // Reset on every activation; within this class only Endturn sets it true.
            Placeisover = false;
            EnjoyMgr.mInstance.mCurAccount = mAccountID;
            EnjoyMgr.mInstance.InitEmjoyInfo(); 
            // MenuBtn is turned on the first time this stage activates and is never turned off
            // here.
            if (!isinit)
            {

                isinit = true;
                MenuBtn.SetActive(true);
            }

            GameTool.Log("OnActive:" + this.GetType().Name);
            // Counts placing phases across both players; the tutorial checks below and the dealing
            // pause in StartTurnAndDealCard read it.
            GameLogic.mInstance.mConLevel++;
            SrcAccountID = mAccountID;
            // Plain assignment replaces any earlier callback, so play actions arriving from the
            // network are animated by this stage's OnPlayAction.
            GameLogic.mInstance.netInterface.OnPlayAction = OnPlayAction;

            // An account matching neither player leaves the end button and touch state as they
            // were.
            if (mAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                isCanEndPlace = true;
                endButton.SetActive(true);
                endButton.GetComponent<Button>().interactable = true;
                ClientCardCarnPlace();
            }
            else if (mAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
            {


                // The robot is started for the enemy's turn in every game type except instant PvP.
                if (GameLogic.mInstance.gametype != EGameType.GameType_InstantPvP)
                {

                    GameRobot.mInstance.GameRobotStartWork();
                }


                endButton.SetActive(true);
                // The button stays visible but disabled during the enemy's turn.
                endButton.GetComponent<Button>().interactable = false;
                
            }

            // Tutorial steps run only in PvE stage 0 while the local guide group is at most 1 and
            // no tutorial group is set to be skipped.
            if (GameLogic.mInstance.StageID == 0 && GameLogic.mInstance.gametype == EGameType.GameType_Pve)
            {
                if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() <= 1 && StageMgr.GetInstance().mSkipTutorialGroupID == 0)
                {
                   
                    // At mConLevel 1 the card-description event fires and every local hand and
                    // other card has its collider turned off, so none of them receive raycast
                    // hits; at mConLevel 3 a different event fires; other levels do nothing.
                    if (GameLogic.mInstance.mConLevel == 1)
                    {
                        EventMgr.FireEvent("Event_CardDesc", "Event_CardDesc");


                        foreach (GameObject card in GameLogic.mInstance.localPlayerinfo.HandCard)
                        {

                            card.GetComponent<BoxCollider>().enabled = false;
                        }
                        foreach (GameObject card in GameLogic.mInstance.localPlayerinfo.othercard)
                        {

                            card.GetComponent<BoxCollider>().enabled = false;
                        }
                    }
                    else if (GameLogic.mInstance.mConLevel == 3)
                    {
                        EventMgr.FireEvent("Event_SypCard", "Event_SypCard");
                    }

                }
            }


         
            if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
            {
                // Runs for either side in instant PvP, passing the active account to the button
                // effect.
                endButton.GetComponent<BtnEffect>().playBtnEffect( mAccountID);
            }

        }

        public override void OnDiactive()
        {

        }

        void Awake()
        {

            mInstance = this;

        }

        public void OnPlayerOutOftheCard(GameCardObj cardinfo)
        {

            // Touch is locked only when this is the local player's phase; selection highlights are
            // cleared in every case.
            if (SrcAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {

                HandCardTouchMgr.mInstance.isCanBeTouch = false;
            }
            //关闭选中状态

            closeAllCardSelected();

            // The placement is always sent under the local account, whichever account owns this
            // phase.
            GameLogic.mInstance.netInterface.ClientPlayerPlaceCard(GameLogic.mInstance.localPlayerinfo.mAccountID, cardinfo);

        }

        public void OnPlayAction(List<PlayAction> playactions)
        {

            // Blocks end() until isCanBeEndTure is called; this happens even when the hero check
            // below skips the animation.
            isCanEndPlace = false;

            //当英雄死亡时，不处理演出

            if (GameLogic.mInstance.localPlayerinfo.HeroCard != null && GameLogic.mInstance.enemyPlayerinfo.HeroCard != null)
            {

                // Animations run only while both heroes exist; false marks this as placing-phase
                // playback, whereas StageSettleResult passes true.
                cardeffect.playCardAction(SrcAccountID, playactions, false);
            }

        }

        /// <summary>
        /// Locks and clears input, marks placing as over, disables the button, then hands off to
        /// end(), which may still wait for an action to finish.
        /// </summary>
        public void Endturn()
        {
            endButton.GetComponent<BtnEffect>().BtnEffectStop();
            HandCardTouchMgr.mInstance.isCanBeTouch = false;

            HandCardTouchMgr.mInstance.UnSelect();

            HandCardTouchMgr.mInstance.willPlacecard = null;

            Placeisover = true;
            
            buttonEffect.SetActive(false);

            VoiceMgr.mInstance.Btn();

            endButton.GetComponent<Button>().interactable = false;

            StartCoroutine(end());
        
        }

        IEnumerator end()
        {
            // Checked once per physics step; while isCanEndPlace stays false the end-turn message
            // is not sent.
            while (!isCanEndPlace)//等待攻击状态完成
            {

                yield return new WaitForFixedUpdate();
            }

            EndRoundButtonCallBack();
        }

        public void EndRoundButtonCallBack()
        {
            // Called directly while an action is still playing, this skips the end-turn message
            // but still clears highlights and refreshes positions.
            if (isCanEndPlace)
            {
               

                GameLogic.mInstance.netInterface.ClientEndTurn(GameLogic.mInstance.localPlayerinfo.mAccountID);
            }


            closeAllCardSelected();
            // Invoke looks UpdatePos up by its name string and runs it 0.1 s later.
            Invoke("UpdatePos", 0.1f);
        }


        /// <summary>
        /// Clears highlights on both hand cards and other cards; every card in both lists must
        /// carry a SkillEffect component.
        /// </summary>
        public void closeAllCardSelected()
        {

            foreach (GameObject card in GameLogic.mInstance.localPlayerinfo.HandCard)
            {

                card.GetComponent<SkillEffect>().closeSelected();
            }
            foreach (GameObject card in GameLogic.mInstance.localPlayerinfo.othercard)
            {

                card.GetComponent<SkillEffect>().closeSelected();
            }
        }

        public void UpdatePos()
        {

            // Re-lays out the local cards with 0 as the second argument, then closes any enlarged
            // card view.
            GameLogic.mInstance.localPlayerinfo.updatePos(GameLogic.mInstance.localPlayerinfo.mAccountID, 0f);

            ShowBigCard.mInstance.closeBigCard();

        }

        /// <summary>
        /// The counterpart of OnPlayAction: reopens the gate that end() waits on.
        /// </summary>
        public void isCanBeEndTure()
        {

            isCanEndPlace = true;

        }



        /// <summary>
        /// Re-enables touch on all cards, then, on the local player's phase, also turns hand touch
        /// on and recomputes highlights.
        /// </summary>
        public void CardCanTouch()
        {
            
            cardeffect.AllCardCanTouch();

            //PVP模式下，玩家出牌阶段，计算是否可选的逻辑

            if (SrcAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                HandCardTouchMgr.mInstance.isCanBeTouch = true;
                ClientCardCarnPlace();
            }
        }

        /// <summary>
        /// Highlights each local card that ChooseSlot accepts and clears the rest; buttonEffect is
        /// shown only when no card was highlighted, and hand touch is enabled at the end.
        /// </summary>
        public void ClientCardCarnPlace()
        {
            List<GameObject> emptyDesk = new List<GameObject>();

            bool isChange = false;
         
            foreach (GameObject card in GameLogic.mInstance.localPlayerinfo.HandCard)
            {
                if (ChooseSlot(card))
                {
                    isChange = true;
                    card.GetComponent<SkillEffect>().ShowSelected();
                }
                else
                {

                    card.GetComponent<SkillEffect>().closeSelected();
                }
            }

            foreach (GameObject card2 in GameLogic.mInstance.localPlayerinfo.othercard)
            {
                if (ChooseSlot(card2))
                {
                    isChange = true;
                    card2.GetComponent<SkillEffect>().ShowSelected();
                }
                else
                {

                    card2.GetComponent<SkillEffect>().closeSelected();
                }

                // Potion cards in the other-card list are highlighted even when ChooseSlot
                // rejected them, overriding the closeSelected just above; potions in the hand list
                // get no such override.
                if (card2.GetComponent<GameCardBase>().cardType == EGameObjType.Potion)
                {
                    isChange = true;
                    card2.GetComponent<SkillEffect>().ShowSelected();
                }
            }

            if (isChange)
            {
                buttonEffect.SetActive(false);
            }
            else {
                buttonEffect.SetActive(true);
            }

            HandCardTouchMgr.mInstance.isCanBeTouch = true;
        }

        /// <summary>
        /// Returns true when the card has at least one legal target and is affordable. It reads the
        /// card's target side, slot rule and needed count from the config table for its type, then
        /// scans every desk slot; one matching slot is enough, and the scan never stops early, so
        /// its backward order does not change the result.
        /// </summary>
        public bool ChooseSlot(GameObject handcard)
        {
            //枚举场中的所有牌插槽
            List<GameObject> decidxTmp = new List<GameObject>();
            // Copies the slot objects into a list for the scans below; deskIndx itself is left
            // unchanged.
            for (int i = 0; i < GameLogic.mInstance.deskIndx.Length; i++)
            {

                decidxTmp.Add(GameLogic.mInstance.deskIndx[i]);
            }

            PlaceTarget placecardAttrib = PlaceTarget.PT_Null;
            PlaceTargetType placecardAttribRoad = PlaceTargetType.PC_Null;

            // Read only by the PC_CardNum rule on the own side.
            int placeCardNeedNum = 0;

            bool isCurSelect = false;

            // Neutra and Soldier both read cardConfigDataMa; a card type not listed here keeps
            // PT_Null, so no target case matches and the result is false.
            switch (handcard.GetComponent<GameCardBase>().cardType)
            {

                case EGameObjType.Neutra:    //第一个tab的中立card          
                    CardConfigData cardData = StaticDataMgr.mInstance.cardConfigDataMa[handcard.GetComponent<GameCardBase>().mProtoID];

                    placecardAttrib = (PlaceTarget)cardData.NPlaceTarget;

                    placecardAttribRoad = (PlaceTargetType)cardData.mPlaceCardType;

                    placeCardNeedNum = (int)cardData.mPlaceCardNeedNum;
                    break;

                case EGameObjType.Potion:    //第二个tab的药水 
                    DrugConfigData drugData;
                    drugData = StaticDataMgr.mInstance.drugConfigDataMap[handcard.GetComponent<GameCardBase>().mProtoID];
                    placecardAttrib = (PlaceTarget)drugData.NPlaceTarget;
                    placecardAttribRoad = (PlaceTargetType)drugData.mPlaceCardType;
                    placeCardNeedNum = (int)drugData.mPlaceCardNeedNum;
                    break;

                case EGameObjType.Skill:      //第三个tab的技能
                    SkillCardData skillData = StaticDataMgr.mInstance.skillCardDataMap[handcard.GetComponent<GameCardBase>().mProtoID];
                    placecardAttrib = (PlaceTarget)skillData.NPlaceTarget;
                    placecardAttribRoad = (PlaceTargetType)skillData.mPlaceCardType;
                    placeCardNeedNum = (int)skillData.mPlaceCardNeedNum;
                    break;

                case EGameObjType.Soldier:

                    CardConfigData cardData2 = StaticDataMgr.mInstance.cardConfigDataMa[handcard.GetComponent<GameCardBase>().mProtoID];

                    placecardAttrib = (PlaceTarget)cardData2.NPlaceTarget;

                    placecardAttribRoad = (PlaceTargetType)cardData2.mPlaceCardType;

                    placeCardNeedNum = (int)cardData2.mPlaceCardNeedNum;
                    break;
            }
            // Slot ranges 0-3 and 4-7 are tested separately, and slot 8 or 9 is excluded from some
            // rules; which range or slot applies flips with the first-turn check in each branch.
            switch (placecardAttrib)
            {
                case PlaceTarget.PT_Self:   //可放置在自己的场上
                    switch (placecardAttribRoad)
                    {
                        case PlaceTargetType.PC_HaveCard:
                            for (int i = decidxTmp.Count - 1; i >= 0; i--)
                            {
                                byte mSlotIndex = decidxTmp[i].GetComponent<DeskSlot>().mSlotIdx;

                                GameObject findcard = findCardBySlot(mSlotIndex, GameLogic.mInstance.localPlayerinfo.DeskCard);

                                // The first branch covers every game type except instant PvP, and
                                // instant PvP when the local player took the first turn; the else
                                // branch covers instant PvP when the other side went first.
                                if ((GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP && GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID) || GameLogic.mInstance.gametype != EGameType.GameType_InstantPvP)
                                {
                                    // Needs any occupied local desk slot other than 8 (other than
                                    // 9 in the else branch).
                                    if (findcard != null && mSlotIndex != 8)
                                    {

                                        isCurSelect = true;
                                    }
                                }
                                else
                                {
                                    if (findcard != null && mSlotIndex != 9)
                                    {

                                        isCurSelect = true;
                                    }
                                }
                            }

                            break;

                        case PlaceTargetType.PC_NoCard:
                            for (int i = decidxTmp.Count - 1; i >= 0; i--)
                            {
                                byte mSlotIndex = decidxTmp[i].GetComponent<DeskSlot>().mSlotIdx;

                                GameObject findcard = findCardBySlot(mSlotIndex, GameLogic.mInstance.localPlayerinfo.DeskCard);

                                if ((GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP && GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID) || GameLogic.mInstance.gametype != EGameType.GameType_InstantPvP)
                                {
                                    // Needs an empty local slot in 0-3, or in 4-7 in the else
                                    // branch. Example: on the first branch with slots 0-3 all
                                    // filled, no slot matches and this rule gives false.
                                    if (mSlotIndex < 4 && findcard == null)
                                    {

                                        isCurSelect = true;
                                    }
                                }
                                else
                                {
                                    if ((mSlotIndex > 3 &&mSlotIndex < 8) && findcard == null)
                                    {

                                        isCurSelect = true;
                                    }
                                }
                            }

                            break;
                        case PlaceTargetType.PC_CardNum:

                            // Requires more desk cards than placeCardNeedNum before looking for an
                            // empty slot: with 3 desk cards and a need of 2, 3 - 1 = 2 passes;
                            // with a need of 3 it fails.
                            if (GameLogic.mInstance.localPlayerinfo.DeskCard.Count - 1 >= placeCardNeedNum)
                            {
                                for (int i = decidxTmp.Count - 1; i >= 0; i--)
                                {
                                    byte mSlotIndex = decidxTmp[i].GetComponent<DeskSlot>().mSlotIdx;

                                    GameObject findcard = findCardBySlot(mSlotIndex, GameLogic.mInstance.localPlayerinfo.DeskCard);

                                    if ((GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP && GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID) || GameLogic.mInstance.gametype != EGameType.GameType_InstantPvP)
                                    {
                                        if (mSlotIndex < 4 && findcard == null)
                                        {

                                            isCurSelect = true;
                                        }
                                    }
                                    else
                                    {
                                        if ((mSlotIndex > 3 && mSlotIndex < 8) && findcard == null)
                                        {

                                            isCurSelect = true;
                                        }
                                    }
                                }
                            }
                            break;

                        case PlaceTargetType.PC_NoHero:

                            // Same test as PC_HaveCard: any occupied local slot other than 8, or
                            // other than 9 in the else branch.
                            for (int i = decidxTmp.Count - 1; i >= 0; i--)
                            {
                                byte mSlotIndex = decidxTmp[i].GetComponent<DeskSlot>().mSlotIdx;
                                GameObject findcard = findCardBySlot(mSlotIndex, GameLogic.mInstance.localPlayerinfo.DeskCard);

                                if ((GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP && GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID) || GameLogic.mInstance.gametype != EGameType.GameType_InstantPvP)
                                {
                                    if (mSlotIndex != 8 && findcard != null)
                                    {

                                        isCurSelect = true;
                                    }
                                }
                                else
                                {
                                    if (mSlotIndex != 9 && findcard != null)
                                    {

                                        isCurSelect = true;
                                    }
                                }
                            }

                            break;

                        case PlaceTargetType.PC_HeroCard:
                            // Hero-targeted cards always pass the slot test; only the cost check
                            // below can reject them.
                            isCurSelect = true;

                            break;
                    }

                    break;
                case PlaceTarget.PT_Other:    //可放置在敌人场上


                    switch (placecardAttribRoad)
                    {
                        case PlaceTargetType.PC_HaveCard:
                            for (int i = decidxTmp.Count - 1; i >= 0; i--)
                            {
                                byte mSlotIndex = decidxTmp[i].GetComponent<DeskSlot>().mSlotIdx;
                                // Enemy-side rules search the enemy's desk cards, and the excluded
                                // slot is swapped: 9 in the first branch, 8 in the else branch.
                                GameObject findcard = findCardBySlot(mSlotIndex, GameLogic.mInstance.enemyPlayerinfo.DeskCard);

                                if ((GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP && GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID) || GameLogic.mInstance.gametype != EGameType.GameType_InstantPvP)
                                {
                                    if (findcard != null && mSlotIndex != 9)
                                    {

                                        isCurSelect = true;
                                    }
                                }
                                else
                                {
                                    if (findcard != null && mSlotIndex != 8)
                                    {

                                        isCurSelect = true;
                                    }
                                }

                            }

                            break;

                        case PlaceTargetType.PC_NoCard:
                            for (int i = decidxTmp.Count - 1; i >= 0; i--)
                            {
                                byte mSlotIndex = decidxTmp[i].GetComponent<DeskSlot>().mSlotIdx;

                                GameObject findcard = findCardBySlot(mSlotIndex, GameLogic.mInstance.enemyPlayerinfo.DeskCard);

                                if ((GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP && GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID) || GameLogic.mInstance.gametype != EGameType.GameType_InstantPvP)
                                {

                                    // The empty-slot ranges are the reverse of the own-side rule:
                                    // 4-7 in the first branch, 0-3 in the else branch.
                                    if ((mSlotIndex > 3 && mSlotIndex < 8) && findcard == null)
                                    {

                                        isCurSelect = true;
                                    }
                                }
                                else
                                {
                                    if (mSlotIndex < 4 && findcard == null)
                                    {

                                        isCurSelect = true;
                                    }
                                }

                            }

                            break;

                        case PlaceTargetType.PC_CardNum:
                            for (int i = decidxTmp.Count - 1; i >= 0; i--)
                            {
                                byte mSlotIndex = decidxTmp[i].GetComponent<DeskSlot>().mSlotIdx;
                                GameObject findcard = findCardBySlot(mSlotIndex, GameLogic.mInstance.localPlayerinfo.DeskCard);

                                if ((GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP && GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID) || GameLogic.mInstance.gametype != EGameType.GameType_InstantPvP)
                                {
                                    if ((mSlotIndex > 3 && mSlotIndex < 8) && findcard == null)
                                    {

                                        isCurSelect = true;
                                    }
                                }
                                else
                                {
                                    if (mSlotIndex < 4 && findcard == null)
                                    {

                                        isCurSelect = true;
                                    }
                                }

                            }

                            break;

                        case PlaceTargetType.PC_HeroCard:

                            isCurSelect = true;

                            break;
                    }


                    break;
            }

            //判断魔力值是否满足

            if (handcard.GetComponent<GameCardBase>().cardType != EGameObjType.Potion)
            {
                // Any non-potion card costing more than the local crystalNum is rejected whatever
                // the slot scan found, while potions skip this check. Example: a cost of 3 with 2
                // crystals gives false.
                if (handcard.GetComponent<GameCardBase>().mExpendmagic > GameLogic.mInstance.localPlayerinfo.crystalNum)
                {
                    isCurSelect = false;
                }
            }

            return isCurSelect;
        }

        public GameObject findCardBySlot(byte slot, List<GameObject> cards)

        {
            GameObject card = null;
            // List.Find returns the first card whose mSlotIdx equals slot, or null when none does,
            // which the slot rules read as an empty slot.
            card = cards.Find((GameObject fc) =>
            {
                return (fc.GetComponent<GameCardBase>().mSlotIdx == slot);
            });

            return card;
        }








    }
}
