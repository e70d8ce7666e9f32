/*
 * Defines the client-side network layer of a two-player card battle, plus static helpers that
 * search card and buff lists and pick skill targets. INetInterface is an abstract base:
 * implementations supply the request methods that send player actions and the response handlers
 * that take ClientNetMsg messages, and they share the turn state and callback fields declared
 * here. INetInterfaceTools has lookups built on List.Find, an attack-eligibility check driven by
 * carried buffs, and ClientEffectTarget. That method turns a skill effect's target side and skill
 * type into a list of cards. It works from slot arithmetic: slots 0–3 face slots 4–7, and
 * neighbouring slots pair up as 0/1, 2/3 and so on.
 */
using System.Collections.Generic;
using System;

namespace Game
{
    /// <summary>
    /// Base contract for a battle session. Subclasses implement each abstract Client* request and
    /// Client*Response handler, and they read and write the public state below. Callers drive the
    /// optional lifecycle hooks: setup once, update every frame, stop once.
    /// </summary>
    public abstract class INetInterface
    {
        public INetInterface() { }
        /// <summary>
        /// Starts as null and is never set here, so an implementation or its creator has to assign
        /// it before use.
        /// </summary>
        public GameDateMgr gameDateMgr = null;
        /// <summary>
        /// Fixed at two entries, one per player. Both start null until filled in.
        /// ClientEffectTarget indexes 0 and 1 directly, so it needs both entries populated.
        /// </summary>
        public PlayerInfo[] playerInfoList = new PlayerInfo[2];        // 玩家信息
        /// <summary>
        /// Every callback field starts null. Invoking a null delegate throws, so whoever raises
        /// these must check for null or assign a handler first.
        /// </summary>
        public Action<int,PlayerInfo,PlayerInfo>      OnPlayerEnter = null;
        /// <summary>
        /// The last two parameters default to null, so a handler must cope with one or both lists
        /// being absent for stages that carry no cards or actions.
        /// </summary>
        public delegate void ChangeStage(EGameStage stage, long accountID, List<GameCardObj> gameCards = null, List<PlayAction> playactions = null);
        public ChangeStage       OnChangeStage = null;
        public Action<List<GameCardObj>> OnMyDealCard = null;
        public Action<List<PlayAction> > OnPlayAction = null;
        public Action<long,int> OnAddCrystal = null;
        public Action<long> OnplayReady = null;
        /// <summary>
        /// Gold amount for a PVP win, stored as a plain int with a default of 0.
        /// </summary>
        public int  pvpMoney = 0;       //PVP 胜利金币数量
        /// <summary>
        /// Holds an account ID, not an array position. It is compared against
        /// PlayerInfo.mAccountID, the same way ClientEffectTarget uses its parameter of the same
        /// name.
        /// </summary>
        public long mCurTurnAccountID = 0;       // 当前玩家回合索引
        public long mFirstTurnAccountID = 0;       // 先手玩家位置索引

        /// <summary>
        /// Both IDs default to 0, so a call without arguments passes 0 for each account.
        /// </summary>
        public abstract void ClientReadyRequest(long LocalAccountID = 0, long enemyAccountID =0);                // 客户端发送准备协议  传递1.准备标识符
        public abstract void ClientEndDeal(long curAccountID);
        public abstract void ClientPlayerPlaceCard(long curAccountID, GameCardObj controlCardInfo);            //放置小兵
        public abstract void ClientCardUsedSkill(long curAccountID, long CardMid);         //主动技能客户端使用
        public abstract void ClientEndTurn(long curAccountID);                                              //回合结束
        public abstract void ClientSettleResult(long curAccountID);
        public abstract void ClientCardDie();//小兵死亡  返回更新扣血小兵数组状态集合
        public abstract void ClientPlayerDie(long CardID);//主英雄死亡

        public abstract void ClientGameOverMgr(List<GlobalDefine.DropItems> DropCard);

        public abstract void ClientPlayactionEnd();     // 客户端播放动画完成
        public abstract void ClientSendEmjoy();     //客户端表情消息回传

        /// <summary>
        /// The response handlers below each receive one decoded ClientNetMsg message. They are the
        /// receiving half of the request methods above.
        /// </summary>
        public abstract void ClientReadyResponse(ClientNetMsg.MsgClientGetReadyResponse mMsg);                    // 客户端收到准备协议  
        public abstract void ClientEndDealResponse(ClientNetMsg.MsgIssueCardOverResponse mMsg);       //响应主页发送手牌完毕
        public abstract void ClientPlayerPlaceCardResponse(ClientNetMsg.MsgPlaceCardResponse mMsg);        //客户端响应服务器传过来的消息  放置手牌
        public abstract void ClientPlayactionEndResponse(ClientNetMsg.MsgPlaceCardOverResponse mMsg);            //出牌动作完毕
        public abstract void ClientEndResultResponse(ClientNetMsg.MsgEndOfTurnResponse mMsg);          //客户端回合结束时
        public abstract void ClientSettleResultResponse(ClientNetMsg.MsgPlayAnimationOverResponse msg);
        public abstract void ClientPlayerDieResponse(ClientNetMsg.MsgHeroDeadResponse msg);
        public abstract void ClientSendEmjoyResponse();      //服务器表情响应
        public abstract void ClientPvpGameOverMgr(int moneyNum);
        /// <summary>
        /// Takes the same message type as ClientReadyResponse, so an implementation can move to the
        /// deal stage straight from the ready reply.
        /// </summary>
        public abstract void ChangeStageToDealCard(ClientNetMsg.MsgClientGetReadyResponse mMsg);

        // 启动服务 (调用一次)
        public virtual void OnSetup() { }

        // 停止服务 (调用一次)
        public virtual void OnStop() { }

        // 每一帧更新(一直调用)
        public virtual void Update() { }
    }

    /// <summary>
    /// Lazily created singleton holding static search helpers. ClientEffectTarget is an instance
    /// method, so it is reached through mInstance.
    /// </summary>
    public class INetInterfaceTools
    {

        /// <summary>
        /// Creates the single instance on first access and returns the same object afterwards. The
        /// constructor is public, though, so other instances can still be made with new.
        /// </summary>
        public static INetInterfaceTools mInstance
        {
            get
            {
                if (intance == null)
                {
                    intance = new INetInterfaceTools();
                }
                return intance;
            }
        }
        private static INetInterfaceTools intance = null;
        public INetInterfaceTools()
        { }

        /// <summary>
        /// List.Find returns the first card whose mID equals the argument, or null when none match.
        /// The null check after it returns the same result either way.
        /// </summary>
        public static GameCardObj FindCardBymID(int mID, List<GameCardObj> cards)      //珊选卡牌
        {
            GameCardObj card = null;
            card = cards.Find(delegate(GameCardObj cardobj)
            {
                return cardobj.mID == mID;
            });
            if (card != null)
            {
                return card;
            }
            else
                return null;
        }
        /// <summary>
        /// Returns the first card in the given slot. When isclientHp is true, a matched card with
        /// mHp at or below 0 gives null instead. Find stops at that first match, so a second card
        /// sharing the slot is never looked at.
        /// </summary>
        public static GameCardObj FindCardBySlotIndx(byte indx, List<GameCardObj> cards,bool isclientHp = false)      //珊选卡牌
        {
            GameCardObj card = null;
            card = cards.Find(delegate(GameCardObj cardobj)
            {
                if (isclientHp)
                {
                    return cardobj.mSlotIdx == indx;
                }
                else
                {
                    return cardobj.mSlotIdx == indx;
                }
            });
            if (card != null)
            {
                if (isclientHp && card.mHp <= 0)//处理客户端特殊情况
                {
                    return null;
                }

                return card;
            }
            return card;
        }
        /// <summary>
        /// Returns the first library card whose mID matches, or null. The argument is a long, so it
        /// is compared against mID at that width.
        /// </summary>
        public static LibCardObj FindCardLibByMid(long mID, List<LibCardObj> cards)      //珊选卡牌
        {
            LibCardObj cardlib = null;
            cardlib = cards.Find(delegate(LibCardObj cardobj)
            {
                return cardobj.mID == mID;
            });
            return cardlib;
        }
        /// <summary>
        /// Same lookup as above, but it matches on mProtoID rather than mID. Returns null when
        /// nothing matches.
        /// </summary>
        public static LibCardObj FindCardLibByProteID(long ProteID, List<LibCardObj> cards)      //珊选卡牌
        {
            LibCardObj cardlib = null;
            cardlib = cards.Find(delegate(LibCardObj cardobj)
            {
                return cardobj.mProtoID == ProteID;
            });
            return cardlib;
        }
        /// <summary>
        /// A value of 2 for mContinuetype works as a wildcard and matches on buff effect alone. Any
        /// other value also requires the buff's mContinuetype, cast to int, to be equal. For
        /// example, IsCanAtk passes 0 and FindCardByBuffEffect passes 1. Returns the first match,
        /// or null.
        /// </summary>
        public static CarryBuff FindBuffByBuffEffect(EBuffEffect buffeffect, List<CarryBuff> carrybuffs, int mContinuetype = 2)
        {
            CarryBuff foundbuff = null;
            foundbuff = carrybuffs.Find(delegate(CarryBuff carrybuff)
            {
                if (mContinuetype != 2)
                {
                    return carrybuff.mBuffEffect == buffeffect && mContinuetype == (int)carrybuff.mContinuetype;
                }
                else
                {
                    return carrybuff.mBuffEffect == buffeffect;
                }
            });
            return foundbuff;
        }
        /// <summary>
        /// Returns the first buff whose mBuffID equals BuffID, or null when the list has none.
        /// </summary>
        public static CarryBuff FindBuffByID(int BuffID, List<CarryBuff> Buffs)
        {
            return Buffs.Find(delegate(CarryBuff buff)
            {
                return BuffID == buff.mBuffID;
            });
        }
        /// <summary>
        /// The result starts false and only becomes true if the card carries ContinuousAtk with
        /// continue type 0. Silence or Ice (type 0), or hp at or below 0, then override it to
        /// false. So a card with no buffs cannot attack. A card with ContinuousAtk and Ice also
        /// cannot attack, because the later checks win.
        /// </summary>
        public static bool IsCanAtk(GameCardObj card)
        {
            bool atk = false;
            CarryBuff cbi;
            // Each lookup here passes continue type 0, so buffs of the same effect with any other
            // continue type are ignored in this check.
            cbi = FindBuffByBuffEffect(EBuffEffect.Be_ContinuousAtk, card.mCarryBuffs, 0);
            if (cbi != null)
            {
                atk = true;
            }
            cbi = FindBuffByBuffEffect(EBuffEffect.Be_Silence, card.mCarryBuffs, 0);
            if (cbi != null)
            {
                atk = false;
            }
            cbi = FindBuffByBuffEffect(EBuffEffect.Be_Ice, card.mCarryBuffs, 0);
            if (cbi != null)
            {
                atk = false;
            }

            // Checked last, so a dead card is never reported as able to attack, whatever buffs it
            // carries.
            if (card.mHp <= 0)
            {
                atk = false;
            }
            return atk;
        }
        /// <summary>
        /// Returns the first card in list order that carries the effect with continue type 1 and
        /// still has mHp above 0. Returns null when none qualify.
        /// </summary>
        public static GameCardObj FindCardByBuffEffect(EBuffEffect buffeffect, List<GameCardObj> cards)
        {
            GameCardObj card;
            card = cards.Find(delegate(GameCardObj cardobj)
            {
                return FindBuffByBuffEffect(buffeffect, cardobj.mCarryBuffs, 1) != null && cardobj.mHp > 0;
            });
            return card;
        }
        //技能目标
        public List<GameCardObj> ClientEffectTarget(GameCardObj card, SkillAndBuffEffect effect, List<GameCardObj> initiativeCards, List<GameCardObj> passiveCards, long mCurTurnAccountID, PlayerInfo[] playerInfoList) //卡牌effect 具体使用技能
        {
            // A new list is built on each call. The effect's mSkillTarget picks the side, and
            // mskillType picks the shape. On the self side the initiative (caster's) cards are
            // searched first; on the other side the passive cards come first. Any side and type
            // pairing with no case below returns an empty list. Some shapes add from both lists,
            // so the result can hold cards from either side.
            List<GameCardObj> targetcards = new List<GameCardObj>();
            switch (effect.mSkillTarget)
            {
                // Shapes aimed at the caster's own side. Most of them scan initiativeCards, but
                // T_One and T_Follows also take matches from passiveCards.
                case ESkillTarget.self:
                    switch (effect.mskillType)
                    {
                        // Keeps only Soldier and Neutra cards from the caster's list, which leaves
                        // out heroes and any other object type.
                        case ESkillType.T_Teams:
                            for (var i = 0; i < initiativeCards.Count; i++)
                            {
                                if (initiativeCards[i].mType == EGameObjType.Soldier || initiativeCards[i].mType == EGameObjType.Neutra)
                                {
                                    targetcards.Add(initiativeCards[i]);
                                }
                            }
                            break;
                        case ESkillType.T_AllCard:
                            for (var i = 0; i < initiativeCards.Count; i++)
                            {
                                targetcards.Add(initiativeCards[i]);
                            }
                            break;
                        // Adds at most one card from each list: the first card sharing the
                        // caster's slot on the caster's side, then the first one on the opposing
                        // side. That gives up to two targets, own side first.
                        case ESkillType.T_One:
                            for (var i = 0; i < initiativeCards.Count; i++)
                            {
                                if (card.mSlotIdx == initiativeCards[i].mSlotIdx)
                                {
                                    targetcards.Add(initiativeCards[i]);
                                    break;
                                }
                            }
                            for (var i = 0; i < passiveCards.Count; i++)
                            {
                                if (card.mSlotIdx == passiveCards[i].mSlotIdx)
                                {
                                    targetcards.Add(passiveCards[i]);
                                    break;
                                }
                            }
                            break;
                        // Unlike T_One, this adds every card sharing the caster's slot in both
                        // lists. The Hero test is on the caster, not on the target, so a Hero
                        // caster gets an empty result.
                        case ESkillType.T_Follows:
                            for (var i = 0; i < initiativeCards.Count; i++)
                            {
                                if (card.mSlotIdx == initiativeCards[i].mSlotIdx && card.mType != EGameObjType.Hero)
                                {
                                    targetcards.Add(initiativeCards[i]);
                                }
                            }
                            for (var i = 0; i < passiveCards.Count; i++)
                            {
                                if (card.mSlotIdx == passiveCards[i].mSlotIdx && card.mType != EGameObjType.Hero)
                                {
                                    targetcards.Add(passiveCards[i]);
                                }
                            }
                            break;
                        // A Soldier or Neutra caster targets every Hero-typed card in its own
                        // list. Any other caster gets the hero of whichever player's account
                        // matches mCurTurnAccountID, and falls back to playerInfoList[1] when the
                        // first does not match.
                        case ESkillType.T_Hero:
                            if (card.mType == EGameObjType.Soldier || card.mType == EGameObjType.Neutra)
                            {
                                for (var i = 0; i < initiativeCards.Count; i++)
                                {
                                    if (initiativeCards[i].mType == EGameObjType.Hero)
                                    {
                                        targetcards.Add(initiativeCards[i]);
                                    }
                                }
                            }
                            else
                            {
                                if (mCurTurnAccountID == playerInfoList[0].mAccountID)
                                {
                                    targetcards.Add(playerInfoList[0].mHeroInfo);
                                }
                                else
                                {
                                    targetcards.Add(playerInfoList[1].mHeroInfo);
                                }
                            }

                            break;
                        // Collects entries in the caster's list with the same mID as the caster.
                        // In practice this is the caster itself, if present. T_CardSelf below does
                        // the same.
                        case ESkillType.T_Player:
                            for (var i = 0; i < initiativeCards.Count; i++)
                            {
                                if (initiativeCards[i].mID == card.mID)
                                {
                                    targetcards.Add(initiativeCards[i]);
                                }
                            }
                            break;
                        // Finds the slot paired with the caster's: an even slot pairs with the
                        // next one and an odd slot with the previous one. For example, slot 2
                        // pairs with 3 and slot 5 with 4. Cards in either the caster's slot or its
                        // partner's are added.
                        case ESkillType.T_Half://上下卡牌
                            int curindx = card.mSlotIdx;
                            int targetindx = 0;
                            curindx = curindx % 2;
                            if (curindx == 0)
                            {
                                targetindx = card.mSlotIdx + 1;
                            }
                            else if (curindx == 1)
                            {
                                targetindx = card.mSlotIdx - 1;
                            }
                            for (var i = 0; i < initiativeCards.Count; i++)
                            {
                                if (initiativeCards[i].mSlotIdx == card.mSlotIdx || initiativeCards[i].mSlotIdx == targetindx)
                                {
                                    targetcards.Add(initiativeCards[i]);
                                }
                            }
                            break;
                        // Takes the first mSkillTargetNum non-hero cards other than the caster, in
                        // list order. For example, with a count of 2 and the list [hero, caster,
                        // A, B, C], the result is A and B. A count of 0 or less gives nothing.
                        case ESkillType.T_CardNum:
                            int maxnum2 = effect.mSkillTargetNum;
                            for (var i = 0; i < initiativeCards.Count; i++)
                            {
                                if (maxnum2 > 0 && initiativeCards[i].mType != EGameObjType.Hero && initiativeCards[i].mID != card.mID)
                                {
                                    maxnum2--;
                                    targetcards.Add(initiativeCards[i]);
                                }
                            }
                            break;
                        // Uses the same pair arithmetic as T_Half, but adds only the partner
                        // slot's cards, never the caster's own slot.
                        case ESkillType.T_Side://上下卡牌
                            int _curindx = card.mSlotIdx;
                            int _targetindx = 0;
                            _curindx = _curindx % 2;
                            if (_curindx == 0)
                            {
                                _targetindx = card.mSlotIdx + 1;
                            }
                            else if (_curindx == 1)
                            {
                                _targetindx = card.mSlotIdx - 1;
                            }
                            for (var i = 0; i < initiativeCards.Count; i++)
                            {
                                if (initiativeCards[i].mSlotIdx == _targetindx)
                                {
                                    targetcards.Add(initiativeCards[i]);
                                }
                            }
                            break;
                        // Matches by mID, so the caster is returned only if it appears in
                        // initiativeCards.
                        case ESkillType.T_CardSelf://自身
                            for (var i = 0; i < initiativeCards.Count; i++)
                            {
                                if (initiativeCards[i].mID == card.mID)
                                {
                                    targetcards.Add(initiativeCards[i]);
                                }
                            }
                            break;
                       
                    }
                    break;
                // Shapes aimed at the opposing side. They mirror the self branch with passiveCards
                // scanned first, although some cases add their own opposite-slot rules.
                case ESkillTarget.other:
                    switch (effect.mskillType)
                    {
                        case ESkillType.T_Teams:
                            for (var i = 0; i < passiveCards.Count; i++)
                            {
                                if (passiveCards[i].mType == EGameObjType.Soldier || passiveCards[i].mType == EGameObjType.Neutra)
                                {
                                    targetcards.Add(passiveCards[i]);
                                }
                            }
                            break;
                        case ESkillType.T_AllCard:
                            for (var i = 0; i < passiveCards.Count; i++)
                            {
                                targetcards.Add(passiveCards[i]);
                            }
                            break;
                        // Same two-step pick as the self T_One, but the opponent's first card in
                        // that slot comes before the caster side's.
                        case ESkillType.T_One:
                            for (var i = 0; i < passiveCards.Count; i++)
                            {
                                if (card.mSlotIdx == passiveCards[i].mSlotIdx)
                                {
                                    targetcards.Add(passiveCards[i]);
                                    break;
                                }
                            }
                            for (var i = 0; i < initiativeCards.Count; i++)
                            {
                                if (card.mSlotIdx == initiativeCards[i].mSlotIdx)
                                {
                                    targetcards.Add(initiativeCards[i]);
                                    break;
                                }
                            }
                            break;
                        case ESkillType.T_Follows:
                            for (var i = 0; i < passiveCards.Count; i++)
                            {
                                if (card.mSlotIdx == passiveCards[i].mSlotIdx && card.mType != EGameObjType.Hero)
                                {
                                    targetcards.Add(passiveCards[i]);
                                }
                            }
                            for (var i = 0; i < initiativeCards.Count; i++)
                            {
                                if (card.mSlotIdx == initiativeCards[i].mSlotIdx && card.mType != EGameObjType.Hero)
                                {
                                    targetcards.Add(initiativeCards[i]);
                                }
                            }
                            break;
                        // For a non-Soldier and non-Neutra caster, this takes the hero of the
                        // player whose account does not match mCurTurnAccountID. That is the
                        // reverse of the self T_Hero choice.
                        case ESkillType.T_Hero:
                            if (card.mType == EGameObjType.Soldier || card.mType == EGameObjType.Neutra)
                            {
                                for (var i = 0; i < passiveCards.Count; i++)
                                {
                                    if (passiveCards[i].mType == EGameObjType.Hero)
                                    {
                                        targetcards.Add(passiveCards[i]);
                                    }
                                }
                            }
                            else
                            {
                                if (mCurTurnAccountID == playerInfoList[0].mAccountID)
                                {
                                    targetcards.Add(playerInfoList[1].mHeroInfo);
                                }
                                else
                                {
                                    targetcards.Add(playerInfoList[0].mHeroInfo);
                                }
                            }
                            break;
                        // A caster in slots 0–3 faces the passive card four slots higher, and a
                        // caster in slots 4–7 faces the one four slots lower. Only cards whose
                        // isSleep is 0 count. For example, a caster in slot 1 targets slot 5, and
                        // a caster in slot 6 targets slot 2. If nothing qualifies, a hero is added
                        // instead, chosen by the caster's slot range and not by turn.
                        case ESkillType.T_Target://对面目标对象
                            int counttarget = 0;
                            int cardindx = card.mSlotIdx;
                            // Writes the caster's slot to the game log, and the matched target
                            // slots are logged below, to trace targeting.
                            GameTool.Log("牌的位置" + cardindx);
                            if (cardindx >= 0 && cardindx <= 3)
                            {
                                for (var i = 0; i < passiveCards.Count; i++)
                                {
                                    if (passiveCards[i].mSlotIdx - 4 == cardindx && passiveCards[i].isSleep == 0)
                                    {
                                        GameTool.Log("目标的位置 " + passiveCards[i].mSlotIdx);
                                        targetcards.Add(passiveCards[i]);
                                        counttarget++;
                                    }
                                }
                                if (counttarget == 0)//对面没人
                                {
                                    // A caster in slots 0–3 with nothing opposite falls back to
                                    // the hero stored at playerInfoList[1].
                                    targetcards.Add(playerInfoList[1].mHeroInfo);
                                }
                            }
                            else
                            {
                                for (var i = 0; i < passiveCards.Count; i++)
                                {
                                    if (passiveCards[i].mSlotIdx + 4 == cardindx && passiveCards[i].isSleep == 0)
                                    {
                                        GameTool.Log("目标的位置 " + passiveCards[i].mSlotIdx);
                                        targetcards.Add(passiveCards[i]);
                                        counttarget++;
                                    }
                                }
                                if (counttarget == 0)//对面没人
                                {
                                    // A caster in slots 4–7 with nothing opposite falls back to
                                    // the hero stored at playerInfoList[0].
                                    targetcards.Add(playerInfoList[0].mHeroInfo);
                                }
                            }
                            break;
                        // Uses the same opposite-slot and isSleep rule as T_Target, but with no
                        // hero fallback, so the result can be empty.
                        case ESkillType.T_TargetWithoutHero://对面目标对象
                            int _cardindx = card.mSlotIdx;
                            if (_cardindx >= 0 && _cardindx <= 3)
                            {
                                for (var i = 0; i < passiveCards.Count; i++)
                                {
                                    if (passiveCards[i].mSlotIdx - 4 == _cardindx && passiveCards[i].isSleep == 0)
                                    {
                                        GameTool.Log("目标的位置 " + passiveCards[i].mSlotIdx);
                                        targetcards.Add(passiveCards[i]);
                                    }
                                }
                            }
                            else
                            {
                                for (var i = 0; i < passiveCards.Count; i++)
                                {
                                    if (passiveCards[i].mSlotIdx + 4 == _cardindx && passiveCards[i].isSleep == 0)
                                    {
                                        GameTool.Log("目标的位置 " + passiveCards[i].mSlotIdx);
                                        targetcards.Add(passiveCards[i]);
                                    }
                                }
                            }
                            break;
                        // A Hero caster receives every passive card, heroes included. A caster of
                        // any other type receives nothing.
                        case ESkillType.T_Player:
                            for (var i = 0; i < passiveCards.Count; i++)
                            {
                                if (card.mType == EGameObjType.Hero)
                                {
                                    targetcards.Add(passiveCards[i]);
                                }
                            }
                            break;
                        case ESkillType.T_Half://上下卡牌
                            int curindx = card.mSlotIdx;
                            int targetindx = 0;
                            curindx = curindx % 2;
                            if (curindx == 0)
                            {
                                targetindx = card.mSlotIdx + 1;
                            }
                            else if (curindx == 1)
                            {
                                targetindx = card.mSlotIdx - 1;
                            }
                            for (var i = 0; i < passiveCards.Count; i++)
                            {
                                if (passiveCards[i].mSlotIdx == card.mSlotIdx && passiveCards[i].mSlotIdx == targetindx)
                                {
                                    targetcards.Add(passiveCards[i]);
                                }
                            }
                            break;
                        // Applies the same capped pick as the self T_CardNum, counting down
                        // mSkillTargetNum over the opponent's non-hero cards other than the
                        // caster.
                        case ESkillType.T_CardNum:
                            int maxnum2 = effect.mSkillTargetNum;
                            for (var i = 0; i < passiveCards.Count; i++)
                            {
                                if (maxnum2 > 0 && passiveCards[i].mType != EGameObjType.Hero && passiveCards[i].mID != card.mID)
                                {
                                    maxnum2--;
                                    targetcards.Add(passiveCards[i]);
                                }
                            }
                            break;
                        // Works out the caster's pair partner as T_Half does, then takes the
                        // opposing cards facing that partner slot. This happens only when some
                        // opposing card faces the caster itself. For example, a caster in slot 0
                        // has partner 1: if a passive card sits in slot 4, the cards in slot 5 are
                        // added; otherwise the result is empty.
                        case ESkillType.T_Side://上下卡牌
                            int _curindx = card.mSlotIdx;
                            int _targetindx = 0;
                            _curindx = _curindx % 2;
                            if (_curindx == 0)
                            {
                                _targetindx = card.mSlotIdx + 1;
                            }
                            else if (_curindx == 1)
                            {
                                _targetindx = card.mSlotIdx - 1;
                            }
                            // A partner below 4 means the caster is in slots 0–3, so opposing
                            // slots are four higher. Otherwise they are four lower.
                            if (_targetindx < 4)
                            {
                                // Stays true while no opposing card faces the caster, and in that
                                // case the partner-facing cards are skipped.
                                bool hero = true;
                                for (var i = 0; i < passiveCards.Count; i++)
                                {
                                    if (passiveCards[i].mSlotIdx - 4 == card.mSlotIdx)
                                    {
                                        hero = false;
                                    }
                                }
                                if (!hero)
                                {
                                    for (var i = 0; i < passiveCards.Count; i++)
                                    {
                                        if (passiveCards[i].mSlotIdx - 4 == _targetindx)
                                        {
                                            targetcards.Add(passiveCards[i]);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                bool hero = true;
                                for (var i = 0; i < passiveCards.Count; i++)
                                {
                                    if (passiveCards[i].mSlotIdx + 4 == card.mSlotIdx)
                                    {
                                        hero = false;
                                    }
                                }
                                if (!hero)
                                {
                                    for (var i = 0; i < passiveCards.Count; i++)
                                    {
                                        if (passiveCards[i].mSlotIdx + 4 == _targetindx)
                                        {
                                            targetcards.Add(passiveCards[i]);
                                        }
                                    }
                                }
                            }
                            break;
                    }
                    break;
                // Targets both sides. Only T_Hero, T_AllCard and T_Teams are handled here; any
                // other type returns an empty list.
                case ESkillTarget.both:
                    switch (effect.mskillType)
                    {
                        case ESkillType.T_Hero:
                            // Adds both players' heroes, first the one at index 0 and then the one
                            // at index 1, whatever the turn or caster.
                            targetcards.Add(playerInfoList[0].mHeroInfo);
                            targetcards.Add(playerInfoList[1].mHeroInfo);
                            break;
                        // Passive cards are added before initiative cards, which is the reverse of
                        // the T_Teams ordering just below.
                        case ESkillType.T_AllCard:
                            for (var i = 0; i < passiveCards.Count; i++)
                            {
                                targetcards.Add(passiveCards[i]);
                            }
                            for (int j = 0; j < initiativeCards.Count; j++)
                            {
                                targetcards.Add(initiativeCards[j]);
                            }
                            break;
                        case ESkillType.T_Teams:
                            for (var i = 0; i < initiativeCards.Count; i++)
                            {
                                if (initiativeCards[i].mType == EGameObjType.Soldier || initiativeCards[i].mType == EGameObjType.Neutra)
                                {
                                    targetcards.Add(initiativeCards[i]);
                                }
                            }
                            for (var i = 0; i < passiveCards.Count; i++)
                            {
                                if (passiveCards[i].mType == EGameObjType.Soldier || passiveCards[i].mType == EGameObjType.Neutra)
                                {
                                    targetcards.Add(passiveCards[i]);
                                }
                            }
                            break;
                    }
                    break;
            }
            // The caller owns the returned list. Every case builds it fresh, so changing it does
            // not affect the input lists, although the card objects inside are the same
            // references.
            return targetcards;
        }
    }
}
