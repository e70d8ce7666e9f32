/*
 * Replays a list of play actions received for one turn as card animations and state changes on
 * both players' desks and hands, one action at a time, with a pause after each. playCardAction
 * records whose turn it is in mCurTurnAccountID and starts PlayCardActions as a coroutine, keeping
 * the enumerator so a hero's death can stop the replay early. Each action's type picks a branch
 * that finds cards by serverID in the local or enemy lists on GameLogic.mInstance, changes attack,
 * HP, crystals or list membership, and then waits a configured time. After the loop, instant PvP
 * applies hero HP stored by UpdateHeroHp from the "UpdateHp" event and reports back through
 * netInterface, while other modes copy HP from netInterface.playerInfoList and pass control to the
 * local player or GameRobot. The end-turn button is disabled on entry and is enabled again only at
 * the end of a local, non-result replay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// Scene component that holds the inspector-set pause lengths, card prefabs and helper
    /// references used while replaying actions, plus the per-replay turn owner and the last hero HP
    /// snapshot.
    /// </summary>
    public class CardActionAndEffect : MonoBehaviour
    {

        /// <summary>
        /// Seconds waited after each ReadyAttick action; it defaults to zero, like the attack and
        /// hurt pauses below it.
        /// </summary>
        public float CardReadyAtkTime = 0f;
        /// <summary>
        /// Seconds waited once per Attick action, after every target's attack effect has been
        /// started, so all targets of one attack animate together.
        /// </summary>
        public float CardAtkTime = 0f;
        /// <summary>
        /// Seconds waited after each Behurt action.
        /// </summary>
        public float CardBeHurtTime = 0f;
        /// <summary>
        /// Seconds waited after each RemoveBuff action. AddBuff does not use a field; it waits the
        /// buff's own mBuffTime instead.
        /// </summary>
        public float removeBuffTime;
        public float SleepTime;
        /// <summary>
        /// Seconds waited after each PlaceCard action. This comes on top of any 0.1 s or 1 s waits
        /// inside the spell and potion path.
        /// </summary>
        public float PlaceCardTime;
        /// <summary>
        /// Seconds waited after each CardGG action. If a hero died in that action, this is the last
        /// yield before the coroutine stops.
        /// </summary>
        public float CardDieTime;
        /// <summary>
        /// Instantiated for each summoned card of type Soldier; NeutraCardPrefab below is used for
        /// type Neutra. Summoned cards of any other type get no prefab.
        /// </summary>
        public GameObject SoliderCardPrefab = null;
        public GameObject NeutraCardPrefab = null;
        /// <summary>
        /// Shows the floating attack and HP numbers. AddBuff, SkillEffect and Behurt actions call
        /// it, so it must be assigned before those actions are replayed.
        /// </summary>
        public ChangeNumEffect numEffect = null;
        /// <summary>
        /// Used to call isCanBeEndTure at the end of a local non-PvP replay and from
        /// AllCardCanTouch.
        /// </summary>
        public StagePlaceCard placecard;
        /// <summary>
        /// Account whose turn is being replayed. It decides which desk attacks, which desk gets
        /// hurt, and whose crystals a placed card costs. The running coroutine reads it on every
        /// action, so a new playCardAction call while a replay is running changes it for that
        /// replay as well.
        /// </summary>
        private long mCurTurnAccountID = 0;

        /// <summary>
        /// Enumerator of the running replay, kept so the CardGG branch can pass the same object to
        /// StopCoroutine when a hero is destroyed.
        /// </summary>
        private IEnumerator playActionAndEffect;
        /// <summary>
        /// Map from account ID to hero HP, replaced as a whole by each "UpdateHp" event. It is read
        /// only at the end of an instant PvP replay and stays null until the first event arrives.
        /// </summary>
        private Dictionary<long, int> HerosHp;

        void OnEnable()
        {
            // Subscribes only while the component is enabled; the matching removal in OnDisable
            // keeps a disabled or destroyed component from receiving hero HP updates.
            EventMgr.AddEventHandler("UpdateHp", UpdateHeroHp);
        }

        void OnDisable()
        {
            EventMgr.RemoveEventHandler("UpdateHp", UpdateHeroHp);
        }

        public void playCardAction(long SrcAccountID, List<PlayAction> playactions,bool isResult)
        {
            mCurTurnAccountID = SrcAccountID;
            // The enumerator is stored before it is started because StopCoroutine in the CardGG
            // branch needs this same object to stop the replay.
            playActionAndEffect = PlayCardActions(playactions,isResult);
            StartCoroutine(playActionAndEffect);
        }

        public IEnumerator PlayCardActions(List<PlayAction> playactions,bool isResult)
        {
            // Blocks ending the turn while the replay runs. Only a local, non-result replay
            // enables the button again at the end.
            StagePlaceCard.mInstance.endButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
            GameTool.Log("动作数量" + playactions.Count);
            foreach (PlayAction playaction in playactions)
            {
                GameTool.Log(playaction.mActionType);
                switch (playaction.mActionType)
                {
                    // 准备动作
                    case EActionType.ReadyAttick:
                        // Only the turn owner's desk is searched. Every desk card whose serverID
                        // equals mSrcCardID starts its ready-attack animation; there is no break,
                        // so duplicate IDs would all animate.
                        List<GameObject> deskcard = null;
                        if (mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                        {
                            deskcard = GameLogic.mInstance.localPlayerinfo.DeskCard;
                        }
                        else if (mCurTurnAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
                        {
                            deskcard = GameLogic.mInstance.enemyPlayerinfo.DeskCard;
                        }
                        foreach (GameObject card in deskcard)
                        {
                            if (card.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID)
                            {
                                card.GetComponent<SkillEffect>().SoliderReadyAttack();
                            }
                        }
                        yield return new WaitForSeconds(CardReadyAtkTime);
                        break;
                    // 攻击动作
                    case EActionType.Attick:
                        // The attacker is looked up on the turn owner's desk and every target in
                        // mDestIDs on the opponent's desk, so an ID on the wrong side is never
                        // found.
                        GameTool.Log("----------Card attick");
                        List<GameObject> atkDeskCards = null;
                        List<GameObject> beHurtDeskCards = null;
                        if (mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                        {
                            atkDeskCards = GameLogic.mInstance.localPlayerinfo.DeskCard;
                            beHurtDeskCards = GameLogic.mInstance.enemyPlayerinfo.DeskCard;
                        }
                        else if (mCurTurnAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
                        {
                            beHurtDeskCards = GameLogic.mInstance.localPlayerinfo.DeskCard;
                            atkDeskCards = GameLogic.mInstance.enemyPlayerinfo.DeskCard;
                        }
                        // findCardByMid returns the first match or null. A missing attacker makes
                        // every target below be skipped silently.
                        GameObject atkcard = findCardByMid(playaction.mSrcCardID, atkDeskCards);
                        foreach (int beHurtID in playaction.mDestIDs)
                        {
                            GameObject beHurtCard = findCardByMid(beHurtID, beHurtDeskCards);
                            // A target that is not on the opponent's desk is skipped, and the
                            // other targets are still processed.
                            if (atkcard != null && beHurtCard != null)
                            {
                                GameTool.Log(beHurtCard.GetComponent<GameCardBase>().mSlotIdx);
                                //打脸
                                if (beHurtCard.GetComponent<GameCardBase>().cardType == ECardType.Hero)
                                {
                                    // In instant PvP a hero target does not use its own slot
                                    // index. The value passed is 9 when the attacking player is
                                    // the one who took the first turn and 8 otherwise. For
                                    // example, if the local player moved first and the enemy is
                                    // attacking now, the path goes through the else branch below
                                    // and passes 8.
                                    if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                                    {
                                        if (GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                        {
                                            if (mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                            {
                                                atkcard.GetComponent<SkillEffect>().ActiveActions("wuligongji_fadong", 9, playaction.mChangeNum, mCurTurnAccountID);
                                            }
                                            else
                                            {
                                                atkcard.GetComponent<SkillEffect>().ActiveActions("wuligongji_fadong", 8, playaction.mChangeNum, mCurTurnAccountID);

                                            }
                                        }
                                        else
                                        {
                                            // Mirror of the branch above for the case where the
                                            // enemy moved first: here a local attack passes 8 and
                                            // an enemy attack passes 9.
                                            if (mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                            {
                                                atkcard.GetComponent<SkillEffect>().ActiveActions("wuligongji_fadong", 8, playaction.mChangeNum, mCurTurnAccountID);
                                            }
                                            else
                                            {
                                                atkcard.GetComponent<SkillEffect>().ActiveActions("wuligongji_fadong", 9, playaction.mChangeNum, mCurTurnAccountID);

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Outside instant PvP, a hero target uses its own
                                        // mSlotIdx, the same as any other card.
                                        atkcard.GetComponent<SkillEffect>().ActiveActions("wuligongji_fadong", beHurtCard.GetComponent<GameCardBase>().mSlotIdx, playaction.mChangeNum, mCurTurnAccountID);
                                    }
                                }
                                else
                                {
                                    atkcard.GetComponent<SkillEffect>().ActiveActions("wuligongji_fadong", beHurtCard.GetComponent<GameCardBase>().mSlotIdx, playaction.mChangeNum, mCurTurnAccountID);
                                }
                            }
                        }
                        // One pause per Attick action, however many targets it has.
                        yield return new WaitForSeconds(CardAtkTime);
                        break;
                    // 出牌动作
                    case EActionType.PlaceCard:
                        // Soldier and Neutra cards come from HandCard and go into a desk slot;
                        // every other type is taken from the othercard list and takes the spell,
                        // trap or potion path further down.
                        int placeCount = 0;
                        List<GameObject> HandCards = null;
                        List<GameObject> OtherHandcards = null;
                        if (mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                        {
                            HandCards = GameLogic.mInstance.localPlayerinfo.HandCard;
                            OtherHandcards = GameLogic.mInstance.localPlayerinfo.othercard;
                            // In PvE with StageID 0, a local placement fires "Event_HaveNoCanCard"
                            // only when mConLevel is 1; other levels fire nothing here. The event
                            // fires before the card itself is found.
                            if (GameLogic.mInstance.gametype == EGameType.GameType_Pve && GameLogic.mInstance.StageID == 0)
                            {
                                switch (GameLogic.mInstance.mConLevel)
                                {
                                 case 1:
                                        EventMgr.FireEvent("Event_HaveNoCanCard", "Event_HaveNoCanCard");
                                        break;
                                }
                            }
                        }
                        else if (mCurTurnAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
                        {
                            HandCards = GameLogic.mInstance.enemyPlayerinfo.HandCard;
                            OtherHandcards = GameLogic.mInstance.enemyPlayerinfo.othercard;
                        }
                        if (playaction.mtype == EGameObjType.Soldier || playaction.mtype == EGameObjType.Neutra) 
                        {
                            GameObject handcard = findCardByMid(playaction.mSrcCardID, HandCards);
                            // Scans every desk slot for the one whose mSlotIdx equals the action's
                            // slot. If the hand card was not found, nothing in this loop runs.
                            foreach (GameObject deskslot in GameLogic.mInstance.deskIndx)
                            {
                                if (handcard != null && deskslot.GetComponent<DeskSlot>().mSlotIdx == playaction.mSlotIdx)
                                {
                                    // Slots 4 to 7 inclusive, in PvE stage 0 with mConLevel 3,
                                    // also fire "Event_SkillCard". A placement in slot 3 or 8 does
                                    // not.
                                    if (playaction.mSlotIdx >= 4 && playaction.mSlotIdx <= 7 && GameLogic.mInstance.gametype == EGameType.GameType_Pve && GameLogic.mInstance.StageID == 0 && GameLogic.mInstance.mConLevel == 3)
                                    {
                                        EventMgr.FireEvent("Event_SkillCard", "Event_SkillCard");
                                    }
                                    // Clears the selection and the touch effect and starts the
                                    // drop effect at the slot's position, after PlaceCards has
                                    // moved the card to that slot.
                                    handcard.GetComponent<SkillEffect>().closeSelected();
                                    placeCount++;
                                    handcard.GetComponent<GameCardBase>().PlaceCards(mCurTurnAccountID, deskslot.GetComponent<DeskSlot>().mSlotIdx, deskslot.GetComponent<Transform>().position);
                                    handcard.GetComponent<GameCardTouch>().RemoveEffect();
                                    handcard.GetComponent<SkillEffect>().PlaceCardEffect("diuka01", deskslot.transform.position);
                                    if (mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                    {

                                        VoiceMgr.mInstance.PlaceCard();
                                        // The crystal count is reduced by the card's mExpendmagic
                                        // and the result is passed to SetStalNum. For example, 5
                                        // crystals and a cost of 3 pass 2.
                                        int cost = handcard.GetComponent<GameCardBase>().mExpendmagic;
                                        int costNum = GameLogic.mInstance.localPlayerinfo.crystalNum;
                                        costNum -= cost;
                                        GameLogic.mInstance.localPlayerinfo.SetStalNum(costNum, false);

                                        // The play is recorded and the card is taken out of the
                                        // hand before it is added to a desk list, so the card is
                                        // never in both lists at once.
                                        PlayRecordsMgr.mInstance.AddPlayRecordsMgr(handcard.GetComponent<GameCardBase>().CardInfo(), GameLogic.mInstance.localPlayerinfo.mAccountID);
                                        GameLogic.mInstance.localPlayerinfo.RemoveHandCard(handcard, mCurTurnAccountID);
                                        // A spy card is added to the opponent's DeskCard list, so
                                        // later lookups by desk treat it as the opponent's card.
                                        // Placed by the local player, it goes into the enemy desk
                                        // list.
                                        if (handcard.GetComponent<GameCardBase>().CardInfo().isSpy)
                                        {
                                            if (mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                            {
                                                // Makes the placed local card selectable on the desk
                                                // again.
                                                handcard.GetComponent<GameCardTouch>().isCanChoose = true;
                                            }
                                            GameLogic.mInstance.enemyPlayerinfo.DeskCard.Add(handcard);
                                        }
                                        else
                                        {
                                            if (mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                            {
                                                handcard.GetComponent<GameCardTouch>().isCanChoose = true;
                                            }
                                            GameLogic.mInstance.localPlayerinfo.DeskCard.Add(handcard);
                                        }
                                    }
                                    else if (mCurTurnAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
                                    {
                                        // Same steps for an enemy placement, without setting
                                        // isCanChoose. An enemy spy card ends up in the local
                                        // DeskCard list.
                                        VoiceMgr.mInstance.PlaceCard();
                                        int cost = handcard.GetComponent<GameCardBase>().mExpendmagic;
                                        int costNum = GameLogic.mInstance.enemyPlayerinfo.crystalNum;
                                        costNum -= cost;
                                        GameLogic.mInstance.enemyPlayerinfo.SetStalNum(costNum, false);
                                        PlayRecordsMgr.mInstance.AddPlayRecordsMgr(handcard.GetComponent<GameCardBase>().CardInfo(), GameLogic.mInstance.enemyPlayerinfo.mAccountID);
                                        GameLogic.mInstance.enemyPlayerinfo.RemoveHandCard(handcard, mCurTurnAccountID);
                                        if (handcard.GetComponent<GameCardBase>().CardInfo().isSpy)
                                        {
                                            GameLogic.mInstance.localPlayerinfo.DeskCard.Add(handcard);
                                        }
                                        else
                                        {
                                            GameLogic.mInstance.enemyPlayerinfo.DeskCard.Add(handcard);
                                        }
                                    }
                                }
                            }
                        }
                        //法术牌和陷阱牌
                        else 
                        {
                            // Spell, trap and potion cards are matched by serverID in the turn
                            // owner's othercard list. Each match yields inside this loop, so the
                            // pauses add to the PlaceCardTime wait.
                            Debug.Log("要出牌" + playaction.mSrcCardID);
                            for (int j=0;j < OtherHandcards.Count;j++)
                            {
                                GameObject othercard = OtherHandcards[j];
                                Debug.Log("手里有的牌"+othercard.GetComponent<GameCardBase>().serverID);
                                if (othercard.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID)
                                {
                                    
                                    othercard.GetComponent<SkillEffect>().closeSelected();

                                    //不是药水
                                    if (playaction.mtype != EGameObjType.Potion)
                                    {
                                        if (mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                        {
                                            int cost = othercard.GetComponent<GameCardBase>().mExpendmagic;
                                            int costNum = GameLogic.mInstance.localPlayerinfo.crystalNum;
                                            costNum -= cost;
                                            GameLogic.mInstance.localPlayerinfo.SetStalNum(costNum, false);

                                            PlayRecordsMgr.mInstance.AddPlayRecordsMgr(othercard.GetComponent<GameCardBase>().CardInfo(), GameLogic.mInstance.localPlayerinfo.mAccountID);
                                            // Local order: PlaceCard, then the "xiaoshi" effect, a
                                            // 0.1 s wait, and only then removal from the hand, so
                                            // the effect starts while the card is still in the
                                            // list.
                                            othercard.GetComponent<GameCardBase>().PlaceCard(mCurTurnAccountID);
                                            othercard.GetComponent<SkillEffect>().SkillAndBuffEffect("xiaoshi");
                                            yield return new WaitForSeconds(0.1f);
                                            GameLogic.mInstance.localPlayerinfo.RemoveHandCard(othercard, mCurTurnAccountID);
                                        }
                                        else
                                        {
                                            int cost = othercard.GetComponent<GameCardBase>().mExpendmagic;
                                            int costNum = GameLogic.mInstance.enemyPlayerinfo.crystalNum;
                                            costNum -= cost;
                                            GameLogic.mInstance.enemyPlayerinfo.SetStalNum(costNum, false);
                                            PlayRecordsMgr.mInstance.AddPlayRecordsMgr(othercard.GetComponent<GameCardBase>().CardInfo(), GameLogic.mInstance.enemyPlayerinfo.mAccountID);

                                            //改变效果
                                            othercard.GetComponent<GameCardBase>().PlaceCard(mCurTurnAccountID);
                                            yield return new WaitForSeconds(1);
                                            othercard.GetComponent<SkillEffect>().SkillAndBuffEffect("xiaoshi");
                                            yield return new WaitForSeconds(0.1f);
                                            GameLogic.mInstance.enemyPlayerinfo.RemoveHandCard(othercard, mCurTurnAccountID);
                                        }
                                    }
                                    //是药水
                                    else
                                    {
                                        // Potion path for the local player: recorded and played
                                        // with no crystal change, then the same effect, 0.1 s wait
                                        // and removal as a local spell.
                                        if (mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                        {
                                            PlayRecordsMgr.mInstance.AddPlayRecordsMgr(othercard.GetComponent<GameCardBase>().CardInfo(), GameLogic.mInstance.localPlayerinfo.mAccountID);
                                            othercard.GetComponent<GameCardBase>().PlaceCard(mCurTurnAccountID);
                                            othercard.GetComponent<SkillEffect>().SkillAndBuffEffect("xiaoshi");
                                            yield return new WaitForSeconds(0.1f);
                                            GameLogic.mInstance.localPlayerinfo.RemoveHandCard(othercard, mCurTurnAccountID);
                                        }
                                        else
                                        {
                                            // Enemy potion: the same one-second wait before the
                                            // effect as an enemy spell, again with no crystal
                                            // change.
                                            PlayRecordsMgr.mInstance.AddPlayRecordsMgr(othercard.GetComponent<GameCardBase>().CardInfo(), GameLogic.mInstance.enemyPlayerinfo.mAccountID);
                                            othercard.GetComponent<GameCardBase>().PlaceCard(mCurTurnAccountID);
                                            yield return new WaitForSeconds(1);
                                            othercard.GetComponent<SkillEffect>().SkillAndBuffEffect("xiaoshi");
                                            yield return new WaitForSeconds(0.1f);
                                            GameLogic.mInstance.enemyPlayerinfo.RemoveHandCard(othercard, mCurTurnAccountID);
                                        }
                                    }
                                }
                            }

                        }
                        yield return new WaitForSeconds(PlaceCardTime);
                        break;
                    // 加buff
                    case EActionType.AddBuff:
                        // Buff data is looked up from mSkillOrBuffProtoID; its mBuffName picks the
                        // visual and its mBuffTime sets this action's pause.
                        BuffEffectAndTime Buffeffect = new BuffEffectAndTime(playaction.mSkillOrBuffProtoID);
                        // Each target ID is searched on both desks. The break stops at the first
                        // match within one desk only, so one ID is applied once per desk at most.
                        foreach (int buffID in playaction.mDestIDs)
                        {
                            //玩家自己
                            foreach (GameObject desk in GameLogic.mInstance.localPlayerinfo.DeskCard)
                            {
                                if (desk.GetComponent<GameCardBase>().serverID == buffID)
                                {
                                    GameTool.Log("加buff");
                                    desk.GetComponent<SkillEffect>().Addbuff(Buffeffect.mBuffName);
                                    // The floating number shows the change and mAtk is raised by
                                    // mChangeNum. For example, attack 3 with a change of 2 becomes
                                    // 5, and a negative change lowers it with no floor.
                                    numEffect.AddAtkNum(playaction.mChangeNum, desk.transform.position);
                                    desk.GetComponent<GameCardBase>().mAtk += playaction.mChangeNum;
                                    desk.GetComponent<GameCardBase>().UpdateCardInfo();
                                    break;
                                }
                            }
                            //敌方的牌
                            foreach (GameObject desk1 in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                            {
                                if (desk1.GetComponent<GameCardBase>().serverID == buffID)
                                {
                                    desk1.GetComponent<SkillEffect>().Addbuff(Buffeffect.mBuffName);
                                    numEffect.AddAtkNum(playaction.mChangeNum, desk1.transform.position);
                                    desk1.GetComponent<GameCardBase>().mAtk += playaction.mChangeNum;
                                    desk1.GetComponent<GameCardBase>().UpdateCardInfo();
                                    break;
                                }
                            }

                        }
                        yield return new WaitForSeconds((float)Buffeffect.mBuffTime);
                        break;
                    case EActionType.SkillEffect:
                        GameTool.Log(playaction.mActionEffect);
                        // Effect data from mSkillOrBuffProtoID gives the effect's name, its
                        // position kind and its duration. The duration also sets this action's
                        // pause unless the effect is E_Spy.
                        SkillEffectAndTime mEffectandTime = new SkillEffectAndTime(playaction.mSkillOrBuffProtoID);
                        //玩家自己
                        foreach (GameObject desk in GameLogic.mInstance.localPlayerinfo.DeskCard)
                        {
                            // The outer loop runs over desk cards and the inner loop over target
                            // IDs. The break below leaves only the inner loop, so each desk card
                            // is handled at most once.
                            foreach (int ID in playaction.mDestIDs)
                            {
                                if (desk.GetComponent<GameCardBase>().serverID == ID)
                                {
                                    switch (mEffectandTime.meffectpos)
                                    {
                                        // EP_Normal plays on the card itself. Camera and center
                                        // effects are global, so they play once per matched
                                        // target: two targets start the same camera effect twice.
                                        case EffectPos.EP_Normal:
                                            desk.GetComponent<SkillEffect>().SkillAndBuffEffect(mEffectandTime.mSkillEffectName);
                                            break;
                                        case EffectPos.EP_Camera:
                                            CameraEffect.mInstance.PlayEffect(mEffectandTime.mSkillEffectName);
                                            break;
                                        case EffectPos.EP_Center:
                                            CenterEffect.mInstance.PlayEffect(mEffectandTime.mSkillEffectName);
                                            break;
                                        case EffectPos.EP_Save:
                                            // Save and Load hand the card and the effect duration
                                            // to EffectTransfer rather than playing the effect
                                            // directly.
                                            EffectTransfer.mInstance.SaveEffect(mEffectandTime.mSkillEffectName,desk,(float)mEffectandTime.mSkillEffectTime);
                                            break;
                                        case EffectPos.Ep_Load:
                                            EffectTransfer.mInstance.LoadEffect(mEffectandTime.mSkillEffectName,desk,(float)mEffectandTime.mSkillEffectTime);
            
                                            break;
                                    }
                                    // A positive change shows as a heal and zero or below shows as
                                    // damage, then mHp is changed by the signed amount. For
                                    // example, HP 10 with a change of -4 becomes 6.
                                    if (playaction.mActionEffect == ESkillEffect.E_ChangeHp)
                                    {
                                        if (playaction.mChangeNum > 0)
                                        {
                                            numEffect.AddHpNum(playaction.mChangeNum, desk.transform.position);
                                        }
                                        else
                                        {
                                            numEffect.CutHpNum(playaction.mChangeNum, desk.transform.position);
                                        }
                                        // A local hero that is hit by an HP change has isdie reset
                                        // to false. The enemy branch below does not do this.
                                        if (desk.GetComponent<GameCardBase>().cardType == ECardType.Hero)
                                        {
                                            desk.GetComponent<GameCardHero>().isdie = false;
                                        }
                                        desk.GetComponent<GameCardBase>().mHp += playaction.mChangeNum;
                                        desk.GetComponent<GameCardBase>().UpdateCardInfo();
                                    }
                                    //间谍速卡
                                    if (playaction.mActionEffect == ESkillEffect.E_Spy)
                                    {
                                        AddCrystal(GameLogic.mInstance.enemyPlayerinfo.mAccountID, playaction.mChangeNum, desk);
                                    }
                                    break;
                                }
                            }
                        }
                        //敌方的牌
                        foreach (GameObject desk1 in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                        {
                            foreach (int ID in playaction.mDestIDs)
                            {
                                if (desk1.GetComponent<GameCardBase>().serverID == ID)
                                {
                                    switch (mEffectandTime.meffectpos)
                                    {
                                        case EffectPos.EP_Normal:
                                            desk1.GetComponent<SkillEffect>().SkillAndBuffEffect(mEffectandTime.mSkillEffectName);
                                            break;
                                        case EffectPos.EP_Camera:
                                            CameraEffect.mInstance.PlayEffect(mEffectandTime.mSkillEffectName);
                                            break;
                                        case EffectPos.EP_Center:
                                            CenterEffect.mInstance.PlayEffect(mEffectandTime.mSkillEffectName);
                                            break;
                                        case EffectPos.EP_Save:
                                            EffectTransfer.mInstance.SaveEffect(mEffectandTime.mSkillEffectName, desk1, (float)mEffectandTime.mSkillEffectTime);
                                            break;
                                        case EffectPos.Ep_Load:
                                            EffectTransfer.mInstance.LoadEffect(mEffectandTime.mSkillEffectName, desk1, (float)mEffectandTime.mSkillEffectTime);

                                            break;
                                    }
                                    if (playaction.mActionEffect == ESkillEffect.E_ChangeHp)
                                    {
                                        if (playaction.mChangeNum > 0)
                                        {
                                            numEffect.AddHpNum(playaction.mChangeNum, desk1.transform.position);
                                        }
                                        else
                                        {
                                            numEffect.CutHpNum(playaction.mChangeNum, desk1.transform.position);
                                        }
                                        desk1.GetComponent<GameCardBase>().mHp += playaction.mChangeNum;
                                        desk1.GetComponent<GameCardBase>().UpdateCardInfo();
                                    }

                                    //间谍速卡
                                    if (playaction.mActionEffect == ESkillEffect.E_Spy)
                                    {
                                        AddCrystal(GameLogic.mInstance.localPlayerinfo.mAccountID, playaction.mChangeNum, desk1);
                                    }
                                    break; 
                                }
                            }
                        }
                        //数据特效
                        if (playaction.mActionEffect == ESkillEffect.E_Spy)
                        {
                            yield return new WaitForSeconds(1.0f);
                        }
                        else
                        {
                            yield return new WaitForSeconds((float)mEffectandTime.mSkillEffectTime);
                        }
                        break;
                    // 减buff
                    case EActionType.RemoveBuff:
                        // RemoveBuff targets the single card mSrcCardID, not mDestIDs, and
                        // searches both desks, stopping at the first match in each.
                        BuffEffectAndTime b = new BuffEffectAndTime(playaction.mSkillOrBuffProtoID);
                        foreach (GameObject desk in GameLogic.mInstance.localPlayerinfo.DeskCard)
                        {
                            if (desk.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID)
                            {
                                desk.GetComponent<SkillEffect>().removebuff(b.mBuffName);
                                GameTool.Log("移除的buff效果" + playaction.mChangeNum);
                                // The attack change is applied only if the result is not negative.
                                // It is not clamped: attack 2 with a change of -3 would give -1,
                                // so attack stays at 2 while the buff visual is still removed.
                                if (desk.GetComponent<GameCardBase>().mAtk + playaction.mChangeNum >= 0)
                                {
                                    desk.GetComponent<GameCardBase>().mAtk += playaction.mChangeNum;
                                    GameTool.Log("移除的buff效果" + playaction.mChangeNum);
                                    desk.GetComponent<GameCardBase>().UpdateCardInfo();
                                }
                                break;
                            }
                        }
                        foreach (GameObject desk in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                        {
                            if (desk.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID)
                            {
                                desk.GetComponent<SkillEffect>().removebuff(b.mBuffName);
                                if (desk.GetComponent<GameCardBase>().mAtk + playaction.mChangeNum >= 0)
                                {
                                    desk.GetComponent<GameCardBase>().mAtk += playaction.mChangeNum;
                                    desk.GetComponent<GameCardBase>().UpdateCardInfo();
                                }
                                break;
                            }
                        }
                        yield return new WaitForSeconds(removeBuffTime);
                        break;
                    // 卡牌受伤
                    case EActionType.Behurt:
                        // Here mSrcCardID names the card that is hurt. It is looked up only on the
                        // opponent of the turn owner.
                        List<GameObject> BeHurtCards = null;
                        if (mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                        {
                            BeHurtCards = GameLogic.mInstance.enemyPlayerinfo.DeskCard;
                        }
                        else if (mCurTurnAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
                        {
                            BeHurtCards = GameLogic.mInstance.localPlayerinfo.DeskCard;
                        }
                        foreach (GameObject gameobj in BeHurtCards)
                        {
                            if (gameobj.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID)
                            {
                                // The hurt number is shown without changing mHp here; HP is synced
                                // from server data at the end of the replay.
                                numEffect.CutHpNum(playaction.mChangeNum, gameobj.transform.position);
                                // The card is scaled to 1.4 times its size at once, then tweened
                                // back to its original scale over 0.2 s with a bounce.
                                Vector3 originalScale = gameobj.transform.localScale;
                                gameobj.transform.localScale = originalScale * 1.4f;
                                iTween.ScaleTo(gameobj, iTween.Hash("scale", originalScale, "easetype", iTween.EaseType.easeOutBounce, "time", 0.2f));
                                gameobj.GetComponent<SkillEffect>().PassiveActions(mCurTurnAccountID, "wuligongji_beiji", playaction.mChangeNum);
                                // The camera shakes only when the hurt card is not a hero.
                                if (gameobj.GetComponent<GameCardBase>().cardType != ECardType.Hero)
                                {
                                    ShakeCamera.mInstance.Shake();
                                }
                                break;
                            }
                        }
                        yield return new WaitForSeconds(CardBeHurtTime);
                        break;
                    // 卡牌死亡
                    case EActionType.CardGG:
                        // Walks the list backwards so that RemoveAt does not shift a card that has
                        // not been checked yet into the current index.
                        for(int i=GameLogic.mInstance.localPlayerinfo.DeskCard.Count - 1; i >= 0; i--)
                        {
                            GameObject gameobj = GameLogic.mInstance.localPlayerinfo.DeskCard[i];
                            if (gameobj.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID)
                            {
                                // Only non-hero cards play the disappear animation; every matched
                                // card is broken and removed from the desk list.
                                if (gameobj.GetComponent<GameCardBase>().cardType != ECardType.Hero)
                                {
                                    gameobj.GetComponent<SkillEffect>().CardDisappearAction();

                                }
                                gameobj.GetComponent<GameCardBase>().BreakThisCard();
                                GameLogic.mInstance.localPlayerinfo.DeskCard.RemoveAt(i);
                                if (gameobj.GetComponent<GameCardBase>().cardType == ECardType.Hero)
                                {
                                    // Stopping the coroutine from inside itself lets this step run
                                    // on to its next yield, after the CardDieTime wait. After
                                    // that, no further actions run, and neither do the
                                    // end-of-replay sync, the network notification nor the
                                    // end-button re-enable.
                                    StopCoroutine(playActionAndEffect);
                                }
                            }
                        }
                        for (int i = GameLogic.mInstance.enemyPlayerinfo.DeskCard.Count - 1; i >= 0; i--)
                        {
                            GameObject gameobj = GameLogic.mInstance.enemyPlayerinfo.DeskCard[i];
                            if (gameobj.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID)
                            {
                                if (gameobj.GetComponent<GameCardBase>().cardType != ECardType.Hero)
                                {
                                    gameobj.GetComponent<SkillEffect>().CardDisappearAction();
                                }
                                gameobj.GetComponent<GameCardBase>().BreakThisCard();
                                GameLogic.mInstance.enemyPlayerinfo.DeskCard.RemoveAt(i);
                                if (gameobj.GetComponent<GameCardBase>().cardType == ECardType.Hero)
                                {
                                    StopCoroutine(playActionAndEffect);
                                }
                            }
                        }
                        yield return new WaitForSeconds(CardDieTime);
                        break;
                    // Puts every desk card with a matching ID to sleep, on both sides. This branch
                    // yields nothing, so the next action starts in the same frame.
                    case EActionType.Sleep:
                        for (int i = 0; i < GameLogic.mInstance.localPlayerinfo.DeskCard.Count; i++)
                        {
                            GameObject gameobj = GameLogic.mInstance.localPlayerinfo.DeskCard[i];
                            if (gameobj.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID)
                            {
                                gameobj.GetComponent<SkillEffect>().CardSleep();
                            }
                        }
                        for (int i = 0; i < GameLogic.mInstance.enemyPlayerinfo.DeskCard.Count; i++)
                        {
                            GameObject gameobj = GameLogic.mInstance.enemyPlayerinfo.DeskCard[i];
                            if (gameobj.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID)
                            {
                                gameobj.GetComponent<SkillEffect>().CardSleep();
                            }
                        }
                        break;
                    // 卡牌还原
                    case EActionType.Back:
                        // Unselects the matching card in all four hand lists of both players; only
                        // the othercard lists are checked for null entries.
                        foreach (GameObject gameobj in GameLogic.mInstance.localPlayerinfo.HandCard)
                        {
                            if (gameobj.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID)
                            {
                                gameobj.GetComponent<GameCardTouch>().UnselectThisCard();
                            }
                        }
                        foreach (GameObject gameobj in GameLogic.mInstance.enemyPlayerinfo.HandCard)
                        {
                            if (gameobj.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID)
                            {
                                gameobj.GetComponent<GameCardTouch>().UnselectThisCard();
                            }
                        }
                        foreach (GameObject gameobj in GameLogic.mInstance.localPlayerinfo.othercard)
                        {
                            if ((gameobj != null) && (gameobj.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID))
                            {
                                gameobj.GetComponent<GameCardTouch>().UnselectThisCard();
                            }
                        }
                        foreach (GameObject gameobj in GameLogic.mInstance.enemyPlayerinfo.othercard)
                        {
                            if((gameobj != null) && (gameobj.GetComponent<GameCardBase>().serverID == playaction.mSrcCardID))
                            {
                                gameobj.GetComponent<GameCardTouch>().UnselectThisCard();
                            }
                        }
                        break;
                    // 解除休眠
                    case EActionType.RemoveSleep:
                        // Only the two hero cards are compared, so a non-hero mSrcCardID does
                        // nothing here.
                        if (playaction.mSrcCardID == GameLogic.mInstance.localPlayerinfo.HeroCard.GetComponent<GameCardBase>().serverID)
                        {
                            GameLogic.mInstance.localPlayerinfo.HeroCard.GetComponent<SkillEffect>().RemoveCardSleepEffect();
                            // In PvE with StageID 0, waking the local hero also plays
                            // "jiaxue_beiji", sets its HP to 2000, refreshes the display and calls
                            // ReplyBlood.
                            if (GameLogic.mInstance.StageID == 0&&GameLogic.mInstance.gametype == EGameType.GameType_Pve)
                            {
                                GameLogic.mInstance.localPlayerinfo.HeroCard.GetComponent<SkillEffect>().UseSkillAction("jiaxue_beiji", GameLogic.mInstance.localPlayerinfo.mAccountID);
                                GameLogic.mInstance.localPlayerinfo.HeroCard.GetComponent<GameCardBase>().mHp = 2000;
                                GameLogic.mInstance.localPlayerinfo.HeroCard.GetComponent<GameCardBase>().UpdateCardInfo();
                                GameLogic.mInstance.ReplyBlood();
                            }
                        }
                        else if (playaction.mSrcCardID == GameLogic.mInstance.enemyPlayerinfo.HeroCard.GetComponent<GameCardBase>().serverID)
                        {
                            GameLogic.mInstance.enemyPlayerinfo.HeroCard.GetComponent<SkillEffect>().RemoveCardSleepEffect();
                        }
                        break;
                    // 卡牌消失
                    case EActionType.Sacrifice:
                        // Side is chosen by the action's own mSrcAccountID, not by the turn owner;
                        // any account other than the local one is treated as the enemy. No
                        // disappear animation plays and no pause follows.
                        List<GameObject> add = null;
                        if (playaction.mSrcAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                        {
                            add = GameLogic.mInstance.localPlayerinfo.DeskCard;
                        }
                        else
                        {
                            add = GameLogic.mInstance.enemyPlayerinfo.DeskCard;
                        }
                        for (int i = add.Count - 1; i >= 0; i--)
                        {
                            if (playaction.mSrcCardID == add[i].GetComponent<GameCardBase>().serverID)
                            {
                                add[i].GetComponent<GameCardBase>().BreakThisCard();
                                add.RemoveAt(i);
                            }
                        }
                        break;
                    // 召唤生物
                    case EActionType.Summno:
                        // A null or empty SummonCard list makes this action do nothing.
                        if (playaction.SummonCard != null && playaction.SummonCard.Count > 0)
                        {
                            foreach (GameCardObj summonobj in playaction.SummonCard)
                            {
                                // Only Soldier and Neutra summons get a prefab instance. For any
                                // other type addcard stays null.
                                GameObject addcard = null;
                                if (summonobj.mType == EGameObjType.Soldier)
                                {
                                    addcard = Object.Instantiate(SoliderCardPrefab);
                                }
                                else if (summonobj.mType == EGameObjType.Neutra)
                                {
                                    addcard = Object.Instantiate(NeutraCardPrefab);
                                }
                                // The new card is placed at, and added to the desk for, every slot
                                // whose mSlotIdx matches, which is one time when slot indices are
                                // unique. The owner is chosen by the action's mSrcAccountID.
                                foreach (GameObject deskslot in GameLogic.mInstance.deskIndx)
                                {
                                    if (deskslot.GetComponent<DeskSlot>().mSlotIdx == summonobj.mSlotIdx)
                                    {
                                        addcard.GetComponent<GameCardBase>().AddSummonCard(summonobj, deskslot.transform.position);
                                        if (playaction.mSrcAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                        {
                                            GameLogic.mInstance.localPlayerinfo.DeskCard.Add(addcard);
                                        }
                                        else
                                        {
                                            GameLogic.mInstance.enemyPlayerinfo.DeskCard.Add(addcard);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // 添加卡牌
                    case EActionType.AddCard:
                        // Cards are dealt one by one: Licensing, 0.1 s, add to hand, 0.3 s, so
                        // three cards take 1.2 s. Unlike Summno, SummonCard is not checked for
                        // null here.
                        int cardIdx = 0;
                        while (cardIdx < playaction.SummonCard.Count)
                        {
                            GameObject setcard = GameCardBox.mInstance.Licensing(playaction.mSrcAccountID, playaction.SummonCard[cardIdx]);
                            yield return new WaitForSeconds(0.1f);
                            GameCardBox.mInstance.CardAddPlayerHand(playaction.mSrcAccountID, setcard);
                            yield return new WaitForSeconds(0.3f);
                            cardIdx++;
                        }
                        break;
                    case EActionType.DropCard:
                        // For each ID in mDestIDs, both players' HandCard and othercard lists are
                        // searched; every match is hidden and then removed through RemoveHandCard
                        // with the action's mSrcAccountID.
                        for (int i = 0; i < playaction.mDestIDs.Count; i++)
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                GamePlayer userinfo = null;
                                if (j == 0)
                                {
                                    userinfo = GameLogic.mInstance.localPlayerinfo;
                                }
                                else
                                {
                                    userinfo = GameLogic.mInstance.enemyPlayerinfo;
                                }
                                for (int k = 0; k < userinfo.HandCard.Count; k++)
                                {
                                    
                                    if (playaction.mDestIDs[i] == userinfo.HandCard[k].GetComponent<GameCardBase>().serverID)
                                    {
                                        userinfo.HandCard[k].SetActive(false);
                                        userinfo.RemoveHandCard(userinfo.HandCard[k], playaction.mSrcAccountID);
                                    }
                                }
                                for (int k = 0; k < userinfo.othercard.Count; k++)
                                {

                                    if (playaction.mDestIDs[i] == userinfo.othercard[k].GetComponent<GameCardBase>().serverID)
                                    {
                                        userinfo.othercard[k].SetActive(false);
                                        userinfo.RemoveHandCard(userinfo.othercard[k], playaction.mSrcAccountID);
                                    }
                                }
                            }
                        }
                        break;
                }
            }

            // End-of-replay sync. Instant PvP takes hero HP from the last "UpdateHp" event; other
            // modes take every desk card's HP from netInterface.playerInfoList.
            if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
            {
                Debug.Log("从服务器获取血量什么的 然后更新桌子上的卡牌");
                // With no "UpdateHp" event yet received, the hero HP step is skipped. Keys that
                // match neither player are ignored.
                if (HerosHp != null)
                {
                    foreach (long mIDs in HerosHp.Keys)
                    {
                        if (GameLogic.mInstance.localPlayerinfo.mAccountID == mIDs)
                        {
                            // Every hero-type card on that player's desk gets the stored HP. With
                            // the spy rule above, this list can contain a card placed by the other
                            // player.
                            foreach (GameObject deskcard in GameLogic.mInstance.localPlayerinfo.DeskCard)
                            {
                                if (deskcard.GetComponent<GameCardBase>().cardType == ECardType.Hero)
                                {
                                    deskcard.GetComponent<GameCardBase>().mHp = HerosHp[mIDs];
                                    deskcard.GetComponent<GameCardBase>().UpdateCardInfo();
                                }
                            }
                        }
                        else if (GameLogic.mInstance.enemyPlayerinfo.mAccountID == mIDs)
                        {
                            foreach (GameObject deskcard in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                            {
                                if (deskcard.GetComponent<GameCardBase>().cardType == ECardType.Hero)
                                {
                                    deskcard.GetComponent<GameCardBase>().mHp = HerosHp[mIDs];
                                    deskcard.GetComponent<GameCardBase>().UpdateCardInfo();
                                }
                            }
                        }
                    }
                }
                // A normal replay tells the server the client has finished playing the actions. A
                // result replay asks for settlement for the local account.
                if (!isResult)
                {
                    GameLogic.mInstance.netInterface.ClientPlayactionEnd();
                }
                else
                {
                    GameLogic.mInstance.netInterface.ClientSettleResult(GameLogic.mInstance.localPlayerinfo.mAccountID);
                }
            }
            else
            {
                // Index 0 of playerInfoList is matched against the local desk and index 1 against
                // the enemy desk, by serverID; desk cards with no server entry keep their current
                // HP.
                foreach (GameObject card in GameLogic.mInstance.localPlayerinfo.DeskCard)
                {
                    foreach (GameCardObj carddata in GameLogic.mInstance.netInterface.playerInfoList[0].mDeskCards)
                    {
                        if (card.GetComponent<GameCardBase>().serverID == carddata.mID)
                        {
                            card.GetComponent<GameCardBase>().mHp = carddata.mHp;
                            card.GetComponent<GameCardBase>().UpdateCardInfo();
                        }
                    }
                }
                foreach (GameObject card in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                {
                    foreach (GameCardObj carddata in GameLogic.mInstance.netInterface.playerInfoList[1].mDeskCards)
                    {
                        if (card.GetComponent<GameCardBase>().serverID == carddata.mID)
                        {
                            card.GetComponent<GameCardBase>().mHp = carddata.mHp;
                            card.GetComponent<GameCardBase>().UpdateCardInfo();
                        }
                    }
                }
                // After a local replay, a 0.2 s wait comes before placement is re-enabled for the
                // local player and the end-turn check runs.
                if (mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID && !isResult)
                {
                    yield return new WaitForSeconds(0.2f);
                    StagePlaceCard.mInstance.ClientCardCarnPlace();
                    placecard.isCanBeEndTure();
                }
                //敌人出牌
                if (mCurTurnAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID && !isResult)
                {
                    // After an enemy replay, a 0.5 s wait comes before the robot plays its next
                    // cards.
                    yield return new WaitForSeconds(0.5f);
                    GameRobot.mInstance.PlaceCard();
                }
                if (isResult)
                {
                    // Outside PvP the settlement request carries the turn owner's account, while
                    // the PvP branch above always passes the local account.
                    GameLogic.mInstance.netInterface.ClientSettleResult(mCurTurnAccountID);
                }
                
            }
            // Only a local, non-result replay enables the end-turn button again. After an enemy
            // replay it stays disabled from the start of this method.
            if (!isResult && mCurTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                StagePlaceCard.mInstance.endButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
            }
            
        }

        // 添加速迦
        public void AddCrystal(long mAccountID, int cout, GameObject card)
        {
            // The amount is added to the current crystal count and the new total is passed on. For
            // example, 4 crystals plus 2 passes 6. The enemy is updated through the GamePlayer
            // component on enemyPlayer, and an account matching neither player changes nothing.
            if (mAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                int curCrystalNum = GameLogic.mInstance.localPlayerinfo.crystalNum;
                curCrystalNum += cout;
                GameLogic.mInstance.localPlayerinfo.AddStalNum(curCrystalNum, card);
            }
            else if (mAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
            {
                int curCrystalNum = GameLogic.mInstance.enemyPlayerinfo.crystalNum;
                curCrystalNum += cout;
                GameLogic.mInstance.enemyPlayer.GetComponent<GamePlayer>().AddStalNum(curCrystalNum, card);
            }
        }

        /// <summary>
        /// Runs the end-turn check only while the game stage is PlaceCard; at any other stage it
        /// does nothing.
        /// </summary>
        public void AllCardCanTouch()
        {
            if (GS_Game.mInstance.stages.mCurStage == EGameStage.PlaceCard)
            {
                placecard.isCanBeEndTure();
            }
        }

        /// <summary>
        /// List.Find returns the first card whose serverID equals Mid, or null when none does. The
        /// attack and placement branches rely on that null to skip missing cards.
        /// </summary>
        public GameObject findCardByMid(int Mid, List<GameObject> cardlist)
        {
            return cardlist.Find(card => card.GetComponent<GameCardBase>().serverID == Mid);
        }

        /// <summary>
        /// Returns the first desk slot whose mSlotIdx equals indx, or null if no slot matches.
        /// </summary>
        public GameObject findDeskSlotByIndx(byte indx, List<GameObject> deskslots)
        {
            return deskslots.Find(deskslot => deskslot.GetComponent<DeskSlot>().mSlotIdx == indx);
        }

        //更新英雄卡牌血量
        public void UpdateHeroHp(System.Object args)
        {
            // Handler for the "UpdateHp" event. The argument is cast to an account-to-HP map, so
            // any other type throws InvalidCastException. The map is only read at the end of an
            // instant PvP replay.
            HerosHp = (Dictionary<long, int>)args;
        }
    }
}
