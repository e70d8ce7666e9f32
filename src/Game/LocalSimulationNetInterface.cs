/*
 * Runs a full two-player card match on the client without a server. It deals cards, resolves
 * placements, attacks, skills, buffs, deaths and summons, and reports each step as PlayAction
 * records through OnPlayAction or OnChangeStage. ClientReadyRequest sets up both players and picks
 * who starts, and PreparationForTheGame deals and schedules the turn start. ClientEndDeal then
 * moves to placement, ClientPlayerPlaceCard and ClientEndTurn resolve a play or the end-of-turn
 * combat, and ClientSettleResult passes the turn and deals again. The resolution helpers append to
 * the shared PlayActions list, which PreparationForTheGame, ClientPlayerPlaceCard, ClientEndTurn
 * and ResultAction clear first, and they change the card objects in playerInfoList in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameObjectInfo;
using ClientNetMsg;
using System.Linq;
using GlobalDefine;
namespace Game
{
    /// <summary>
    /// Board slots: player 0's desk uses slots 0 to 3 and player 1's uses 4 to 7, so adding or
    /// subtracting 4 gives the facing slot. Even slot n pairs with n+1 and odd n with n-1 as side
    /// partners. Slot 8 is grouped with player 0, and slot 9 is looked up on player 1's desk. A
    /// card's isSleep is 0 while active, 1 once marked at zero hp, and 2 after its death skill has
    /// run. A library entry's mInLib is 1 while it can be drawn and 0 while it is out.
    /// </summary>
    public class LocalSimulationNetInterface : INetInterface
    {
        /// <summary>
        /// Sets nothing up. ClientReadyRequest must run before any other entry point, because it
        /// creates gameDateMgr, mVirtualCard and the two playerInfoList entries that every other
        /// method reads.
        /// </summary>
        public LocalSimulationNetInterface()
        {
        }
        /// <summary>
        /// Shared record of one resolution step. Helpers append to it and never replace it, so the
        /// same list instance is what OnPlayAction and OnChangeStage receive and what later clears
        /// empty.
        /// </summary>
        List<PlayAction> PlayActions = new List<PlayAction>();
        /// <summary>
        /// Cards dealt since the last ClientEndDeal. DealCard appends to it and returns this same
        /// list, so recursive DealCard calls keep adding to one list and ClientEndDeal empties it.
        /// </summary>
        List<GameCardObj> WillDealCards = new List<GameCardObj>();
        long mCurFirstAccountID;
        /// <summary>
        /// Left at 0, so the local player is playerInfoList[0]. The tutorial dealing path and the
        /// hero checks in ClientPlayerDie compare against this index.
        /// </summary>
        int localplayerIndx;
        /// <summary>
        /// Index of the enemy in playerInfoList, always the slot other than localplayerIndx.
        /// </summary>
        int enemyplayerIndx = 1;
        long nextID = 1;
 

        /// <summary>
        /// Post-increments, so the first call returns 1, the next 2, and so on.
        /// </summary>
        public long GetNextID()
        {
            return nextID++;
        }
        /// <summary>
        /// Exit flag for the death-skill loops. ClientCardDieSkill sets it true only on a pass that
        /// finds no card at isSleep 1.
        /// </summary>
        bool isClient;

  
        int mStageID;
        /// <summary>
        /// Summoned cards waiting to be put on the board. ClientSummonEffect fills and filters it,
        /// and ClientSummon moves the cards to the current player's desk and clears it.
        /// </summary>
        List<GameCardObj> WillSummonCard = new List<GameCardObj>();

        /// <summary>
        /// Resolves the basic placement through placeAtion. Its handcard is read afterwards for the
        /// card's place-time skill.
        /// </summary>
        VirtualServerCard mVirtualCard;
        /// <summary>
        /// Counts deals made on player 0's turns. The stage-0 tutorial path uses it to choose which
        /// scripted card to hand out.
        /// </summary>
        public int mDealNum;
        /// <summary>
        /// Starts a match. It wires the robot's end-turn and place-card callbacks to this instance,
        /// creates the data manager and virtual card, and then, only if OnPlayerEnter has a
        /// subscriber, fills both player slots, announces them, picks the first turn and runs the
        /// first deal. Without a subscriber, no players are set up and no turn starts.
        /// </summary>
        public override void ClientReadyRequest(long LocalAccountID = 0L, long enemyAccountID = 0L)
        {
            gameDateMgr = new GameDateMgr();
            

            // The robot calls back straight into this class's ClientEndTurn and
            // ClientPlayerPlaceCard, so robot turns go through the same resolution path as the
            // local player's.
            GameRobot.mInstance.ClientEndTurn = ClientEndTurn;
            GameRobot.mInstance.ClientPlayerPlaceCard = ClientPlayerPlaceCard;
            mStageID = GameLogic.mInstance.StageID;
            mVirtualCard = new VirtualServerCard();

            // Everything from player setup to the first deal depends on this subscriber check.
            if (OnPlayerEnter != null)
            {
                gameDateMgr.InitPlayerInfo(GameLogic.mInstance.gametype);
                // Both slots are filled before OnPlayerEnter fires, because playerindx and every
                // later lookup by index expect both entries to exist.
                playerInfoList[localplayerIndx] = gameDateMgr.LocalPlayerInfo;
                playerInfoList[enemyplayerIndx] = gameDateMgr.EnemyPlayerInfo;


                OnPlayerEnter(mStageID, playerInfoList[localplayerIndx], playerInfoList[enemyplayerIndx]);

                // Stage 0 always lets player 0 move first. Other stages choose at random.
                if (mStageID == 0)
                {
                    mCurTurnAccountID = playerInfoList[0].mAccountID;
                }
                else
                {
                    // Range(0, 100) returns 0 to 99, so random % 2 is 0 for 50 values and 1 for 50
                    // values. Each player starts with equal odds; for example, 37 gives index 1.
                    int random = UnityEngine.Random.Range(0, 100);
                    mCurTurnAccountID = playerInfoList[random % 2].mAccountID;
                }
                if (OnChangeStage != null)
                {
                    OnChangeStage(EGameStage.GameStart, mCurTurnAccountID, null, null);
                }

                // The first deal runs right after GameStart is raised, with mCurTurnAccountID
                // already set.
                PreparationForTheGame();

            }
        }

        /// <summary>
        /// Has an empty body, so a ready response passed here changes nothing.
        /// </summary>
        public override void ChangeStageToDealCard(MsgClientGetReadyResponse mMsg)
        {

        }
        /// <summary>
        /// Starts a turn for mCurTurnAccountID. It deals into that player's hand, clears
        /// PlayActions, and, when isConPlay is set, schedules StartTurnAndDealCard with the dealt
        /// cards. On player 1's turns, EnemyTurn is scheduled first. Nothing happens without an
        /// OnChangeStage subscriber.
        /// </summary>
        public void PreparationForTheGame()
        {

            if (OnChangeStage != null)
            {      
                List<GameCardObj> Gamecards = new List<GameCardObj>();
                // mDealNum goes up only on player 0's turns and before DealCard runs, so the first
                // tutorial deal reads it as 1 and picks willDealCard[0].
                if (mCurTurnAccountID == playerInfoList[0].mAccountID)
                {
                    mDealNum++;
                }
                // Gamecards is the WillDealCards list itself, or null when DealCard finds the
                // libraries too small. Listeners that keep it will see it emptied by
                // ClientEndDeal.
                Gamecards = DealCard();                                   
                 
                // The scheduled lambdas read the PlayActions field when they fire. Any step that
                // clears or fills the list before then changes what listeners receive.
                PlayActions.Clear();
                if (mCurTurnAccountID == playerInfoList[0].mAccountID)
                {                        
                    // With isConPlay false, the deal still changes hands and libraries, but no
                    // stage change is scheduled.
                    if (GameLogic.mInstance.isConPlay)
                    {
                        GameLogic.mInstance.Schedule(1f, (obj) =>
                            {
                                OnChangeStage(EGameStage.StartTurnAndDealCard, mCurTurnAccountID, Gamecards, PlayActions);
                            }, null);
                    }
                }
                else
                {
                    if (mCurTurnAccountID == playerInfoList[1].mAccountID)
                    {
                        if (GameLogic.mInstance.isConPlay)
                        {
                            // Both lambdas use the same 0.5-second delay and are scheduled in this
                            // order. EnemyTurn is queued before StartTurnAndDealCard.
                            GameLogic.mInstance.Schedule(0.5f, (obj) =>
                               {
                                   OnChangeStage(EGameStage.EnemyTurn, mCurTurnAccountID, null, null);
                               }, null);
                            GameLogic.mInstance.Schedule(0.5f, (obj) =>
                             {
                                 OnChangeStage(EGameStage.StartTurnAndDealCard, mCurTurnAccountID, Gamecards, PlayActions);
                             }, null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Deals cards to the current player. It tops soldiers up to five in hand and may add one
        /// skill or potion card. Each drawn card gets mInLib 0, goes into mHandCards and
        /// WillDealCards, and raises the matching hand counter. The method returns WillDealCards,
        /// or null after logging when both libraries hold one entry or fewer.
        /// </summary>
        public List<GameCardObj> DealCard()
        {
          
            int indx = playerindx();
            // The check is on library size, not on cards still available. A soldier library of 1
            // with an empty other library fails. A library of 10 with every entry drawn passes and
            // simply deals nothing.
            if (playerInfoList[indx].mSoldierCardLib.Count > 1 || playerInfoList[indx].mOtherCardLib.Count > 1)
            {
                // Only stage 0 of a PvE game, on the local player's deal, can take the scripted
                // tutorial path. Every other deal uses the random loop further down.
                if (GameLogic.mInstance.StageID == 0 && GameLogic.mInstance.gametype == EGameType.GameType_Pve)
                {
                    if (indx == localplayerIndx)
                    {
                        // Scripted dealing applies to the local player's first two deals (mDealNum
                        // 1 and 2) when UI is connected. From the third deal on, the random path
                        // is used.
                        if (mDealNum < 3&&Control.mInstance.IsConnectUI)
                        {
                            // Tells DealCardID which hero is in play before its willDealCard list
                            // is read below.
                            DealCardID.mInstance.ChooseHeroCard(playerInfoList[0].mHeroInfo.mProtoID);
                            // This loop has no library-exhaustion guard. It keeps drawing until
                            // five soldiers are in hand, so the library needs enough available
                            // entries other than the two excluded protos.
                            while (playerInfoList[indx].HandSoldierCount < 5)
                            {
                                // The fifth soldier is always the scripted one. With mDealNum 2,
                                // for example, willDealCard[1] is looked up by proto in the
                                // soldier library and dealt.
                                if (playerInfoList[indx].HandSoldierCount == 4)
                                {
                                    LibCardObj thelib = INetInterfaceTools.FindCardLibByProteID((int)DealCardID.mInstance.willDealCard[mDealNum - 1], playerInfoList[indx].mSoldierCardLib);
                                    GameCardObj card = gameDateMgr.CardObj(mCurTurnAccountID, thelib.mID, thelib.mProtoID, 0, thelib.mType);
                                    thelib.mInLib = 0;
                                    playerInfoList[indx].mHandCards.Add(card);
                                    WillDealCards.Add(card);
                                    playerInfoList[indx].HandSoldierCount += 1;
                                }
                                else
                                {
                                    int randomnum = UnityEngine.Random.Range(0, playerInfoList[indx].mSoldierCardLib.Count);

                                    LibCardObj lib = playerInfoList[indx].mSoldierCardLib[randomnum];

                                    // Random picks skip both scripted protos, so they can reach
                                    // the hand only through the fifth-card rule above. Picks that
                                    // fail the test just loop again.
                                    if (lib.mInLib == 1 && lib.mProtoID != DealCardID.mInstance.willDealCard[0] && lib.mProtoID != DealCardID.mInstance.willDealCard[1])
                                    {

                                        GameCardObj card = gameDateMgr.CardObj(mCurTurnAccountID, lib.mID, lib.mProtoID, 0, lib.mType);
                                        lib.mInLib = 0;
                                        playerInfoList[indx].mHandCards.Add(card);
                                        WillDealCards.Add(card);
                                        playerInfoList[indx].HandSoldierCount += 1;
                                    }

                                }

                            }
                        }
                        else
                        {
                            // Draws random soldiers while the hand has fewer than five and some
                            // library entry is still drawable.
                            while (playerInfoList[indx].HandSoldierCount < 5 && playerInfoList[indx].mSoldierCardLib.Exists(l => l.mInLib == 1))
                            {

                                int randomnum = UnityEngine.Random.Range(0, playerInfoList[indx].mSoldierCardLib.Count);

                                LibCardObj lib = playerInfoList[indx].mSoldierCardLib[randomnum];
       
                                if (lib.mInLib == 1)
                                {
                                    GameCardObj card = gameDateMgr.CardObj(mCurTurnAccountID, lib.mID, lib.mProtoID, 0, lib.mType);
                                    lib.mInLib = 0;
                                    playerInfoList[indx].mHandCards.Add(card);
                                    WillDealCards.Add(card);
                                    playerInfoList[indx].HandSoldierCount += 1;
                                }
                                else
                                {
                                    // On a pick that is already out, DealCard restarts from the
                                    // top and its result is returned. Cards dealt so far stay in
                                    // hand and in WillDealCards, so the restart carries on filling
                                    // rather than undoing anything.
                                    return DealCard();
                                }
                            }

                        }
                    }
                    else
                    {
                        // Non-local deals in the stage-0 PvE game use the same random fill as any
                        // other deal.
                        while (playerInfoList[indx].HandSoldierCount < 5 && playerInfoList[indx].mSoldierCardLib.Exists(l => l.mInLib == 1))
                        {

                            int randomnum = UnityEngine.Random.Range(0, playerInfoList[indx].mSoldierCardLib.Count);

                            LibCardObj lib = playerInfoList[indx].mSoldierCardLib[randomnum];

                            if (lib.mInLib == 1)
                            {

                                GameCardObj card = gameDateMgr.CardObj(mCurTurnAccountID, lib.mID, lib.mProtoID, 0, lib.mType);
                                lib.mInLib = 0;
                                playerInfoList[indx].mHandCards.Add(card);
                                WillDealCards.Add(card);
                                playerInfoList[indx].HandSoldierCount += 1;
                            }
                            else
                            {
                                return DealCard();
                            }
                        }

                    }
                }
                else
                {
                    while (playerInfoList[indx].HandSoldierCount < 5 && playerInfoList[indx].mSoldierCardLib.Exists(l => l.mInLib == 1))
                    {

                        int randomnum = UnityEngine.Random.Range(0, playerInfoList[indx].mSoldierCardLib.Count);

                        LibCardObj lib = playerInfoList[indx].mSoldierCardLib[randomnum];

                        if (lib.mInLib == 1)
                        {

                            GameCardObj card = gameDateMgr.CardObj(mCurTurnAccountID, lib.mID, lib.mProtoID, 0, lib.mType);
                            lib.mInLib = 0;
                            playerInfoList[indx].mHandCards.Add(card);
                            WillDealCards.Add(card);
                            playerInfoList[indx].HandSoldierCount += 1;
                        }
                        else
                        {
                            return DealCard();
                        }
                    }
                }

                // Adds at most one skill or potion per deal, and only while fewer than two such
                // cards are in hand. For example, with HandOtherCount 0, one deal brings it to 1
                // and the next deal to 2.
                if (playerInfoList[indx].HandOtherCount < 2 && playerInfoList[indx].mOtherCardLib.Count > 0)
                {
                    int randomother = UnityEngine.Random.Range(0, playerInfoList[indx].mOtherCardLib.Count);
                    LibCardObj lib = playerInfoList[indx].mOtherCardLib[randomother];
                    GameCardObj card = new GameCardObj();
                    // A pick of an entry that is already out is retried below. A drawable entry
                    // whose type is neither Skill nor Potion deals nothing.
                    if (lib.mInLib == 1)
                    {
                        switch (lib.mType)
                        {
                            case EGameObjType.Skill:
                                card = gameDateMgr.CardObj(mCurTurnAccountID, lib.mID, lib.mProtoID, 0, EGameObjType.Skill);
                                lib.mInLib = 0;
                                playerInfoList[indx].mHandCards.Add(card);    
                                WillDealCards.Add(card);                            
                                playerInfoList[indx].HandOtherCount += 1;
                                break;
                            case EGameObjType.Potion:
                                card = gameDateMgr.CardObj(mCurTurnAccountID, lib.mID, lib.mProtoID, 0, EGameObjType.Potion);
                                lib.mInLib = 0;
                                playerInfoList[indx].mHandCards.Add(card);
                                WillDealCards.Add(card);
                                playerInfoList[indx].HandOtherCount += 1;
                                break;
                        }
                    }
                    else
                    {
                        // Retries only if some other-card entry is still drawable. Otherwise the
                        // deal ends without an extra card.
                        bool cando = false;
                        foreach (LibCardObj ob in playerInfoList[indx].mOtherCardLib)
                        {
                            if (ob.mInLib != 0)
                            {
                                cando = true;
                            }

                        }
                        if (cando)
                        {
                            // This restart runs the soldier loop again, which adds nothing now
                            // that the hand is full or the library is empty, and then repeats this
                            // other-card pick.
                            return DealCard();

                        }

                    }
                }
                GameTool.Log(WillDealCards.Count);
                // Returns the field itself, not a copy.
                return WillDealCards;
            }
            else
            {
                GameTool.LogError("CardLib is Null");
                return null;
            }


        }
        /// <summary>
        /// Ends the dealing step. WillDealCards is emptied so the next DealCard starts a fresh
        /// list, and the game moves to placement when isConPlay is set. curAccountID is not
        /// compared to mCurTurnAccountID.
        /// </summary>
        public override void ClientEndDeal(long curAccountID)
        {
            GameTool.Log("To complete the licensing");
            WillDealCards.Clear();
            if (GameLogic.mInstance.isConPlay)
            {
                OnChangeStage(EGameStage.PlaceCard, mCurTurnAccountID, null, null);
            }
        }


        /// <summary>
        /// Resolves one card played by curAccountID. The virtual card makes the placement action,
        /// the placed card's place-time skill runs, and deaths are then settled in order: mark
        /// zero-hp cards, run death skills until none remain, remark, remove the dead, put pending
        /// summons on the board and check heroes. Continuous and hero-hp buffs are refreshed last,
        /// and the action list goes out through OnPlayAction.
        /// </summary>
        public override void ClientPlayerPlaceCard(long curAccountID, GameCardObj controlCardInfo)
        {
            PlayActions.Clear();
            int indx = playerindx();
            PlayAction action = mVirtualCard.placeAtion(curAccountID, controlCardInfo, playerInfoList);
            PlayActions.Add(action);       
            // Only a real placement fires the card's ST_Place skill. Other action types from
            // placeAtion skip straight to the death settlement.
            if (action.mActionType == EActionType.PlaceCard)
            { 
                ClientCardCarrySkill(mVirtualCard.handcard, ESkillTriggerTime.ST_Place);
            }
            // Cards brought to zero hp by the place skill move to isSleep 1 here, so the loop
            // below can run their death skills.
            ClientCardSleep();
            isClient = false;
            // Each pass of ClientCardDieSkill handles the cards at isSleep 1. A death skill with
            // E_Deadly can mark more cards, so the loop repeats until a pass finds none.
            while (isClient == false)
            {
                ClientCardDieSkill();
            }
            // A second marking pass catches cards that death skills dropped to zero hp.
            // ClientCardDie then removes them, along with every card at isSleep 2.
            ClientCardSleep();
            ClientCardDie();
            // Summons queued by skills are placed only after the dead have left their slots.
            ClientSummon();
            ClientHeroCardDie();
            GameTool.Log("return the Actions list");

            // Continuous buffs are checked against the current player's turn here. ResultAction
            // uses the other player's index instead.
            ClientContinueBuff(playerindx());
            ClientHeroHpChangeBuff();
            if (PlayActions != null)
            {
                GameTool.Log("Place Card Action Already Complate");
                OnPlayAction(PlayActions);
            }
            else
            {
                GameTool.LogError("play action is null");
            }
           
        }
        /// <summary>
        /// Runs a card's carried skill when its trigger time equals triggertime. TS_Null always
        /// uses the first carried skill. TS_HeroHp picks a skill from the current player's hero hp
        /// ratio. Any other trigger kind does nothing.
        /// </summary>
        public void ClientCardCarrySkill(GameCardObj card,ESkillTriggerTime triggertime)
        {
            if (card.mTriggerTime == triggertime)
            {
                switch (card.mSkillTrigger)
                {
                    case SkillTrigger.TS_Null:

                        // The skill is looked up again by ID through gameDateMgr rather than used
                        // as stored on the card.
                        ClientUseSkill(card, gameDateMgr.carrySkill(card.carrySkills[0].mSkillID));

                        break;
                    // Uses the hero of the player whose turn it is, found through playerindx, not
                    // necessarily the card owner's hero.
                    case SkillTrigger.TS_HeroHp:
                        int indx = playerindx();
                        float maxhp = playerInfoList[indx].mHeroInfo.mInitHp;                     
                        float hp = playerInfoList[indx].mHeroInfo.mHp;
                        // Thresholds are scanned in order, and the first one the hp ratio exceeds
                        // decides. For example, with hp 600 of 1000 and thresholds [80, 50], 0.6
                        // is not above 0.8 but is above 0.5, so skill 1 is chosen.
                        for (int i = 0; i < card.mTriggerNum.Count; i++)
                        {
                            if (hp / maxhp > (card.mTriggerNum[i] / 100f))
                            {
                                // A skill fires once per band. Firing re-arms every other skill
                                // and disarms this one, so staying in the same band fires nothing,
                                // while moving to another band fires that band's skill.
                                if (card.carrySkills[i].isCanBeUse)
                                {
                                    foreach (CarrySkill skill in card.carrySkills)
                                    {
                                        skill.isCanBeUse = true;
                                    }
                                    card.carrySkills[i].isCanBeUse = false;
                                    ClientUseSkill(card, card.carrySkills[i]);
                                }
                                // Stops at the first threshold passed, whether or not its skill
                                // could fire.
                                break;
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Chooses which desk counts as the caster's side, then applies every effect of the skill.
        /// Soldiers and neutrals use their own slot. Other card types use the current player's
        /// side.
        /// </summary>
        public void ClientUseSkill(GameCardObj card,CarrySkill carryskill)
         {
             if(card.mType == EGameObjType.Soldier || card.mType == EGameObjType.Neutra)
             {
                 // Slots 0 to 3 make player 0's desk the caster side, and slots 4 to 7 make it
                 // player 1's. A soldier or neutral at slot 8 or above applies nothing.
                 if (card.mSlotIdx < 4)
                 {
                     ClientEffectAndTarget(card, carryskill, playerInfoList[0].mDeskCards, playerInfoList[1].mDeskCards);
                 }
                 else if (card.mSlotIdx > 3 && card.mSlotIdx < 8)
                 {
                     ClientEffectAndTarget(card, carryskill, playerInfoList[1].mDeskCards, playerInfoList[0].mDeskCards);
                 }
             }
             else
             {
                 // Skill, potion or hero cards act for whoever's turn it is.
                 if (mCurTurnAccountID == playerInfoList[0].mAccountID)
                 {
                     ClientEffectAndTarget(card, carryskill, playerInfoList[0].mDeskCards, playerInfoList[1].mDeskCards);
                 }
                 else
                 {
                     ClientEffectAndTarget(card, carryskill, playerInfoList[1].mDeskCards, playerInfoList[0].mDeskCards);
                 }

             }       
        }

        /// <summary>
        /// Applies each effect ID of the skill in order. For each one, it looks the effect up, asks
        /// ClientEffectTarget for targets among the two desks, and passes both to
        /// ClientEffectUseType.
        /// </summary>
        public void ClientEffectAndTarget(GameCardObj card, CarrySkill skill, List<GameCardObj> initiativeCards, List<GameCardObj> passiveCards)
        {
            for (int i = 0; i < skill.mEffectId.Count; i++)
            {
                ClientEffectUseType(card, gameDateMgr.SabEffect(skill.mEffectId[i]), ClientEffectTarget(card, gameDateMgr.SabEffect(skill.mEffectId[i]),initiativeCards,passiveCards));
            }
        }
        /// <summary>
        /// Target selection is left entirely to INetInterfaceTools, which also gets the current
        /// turn account and both players.
        /// </summary>
        public List<GameCardObj> ClientEffectTarget(GameCardObj card, SkillAndBuffEffect effect, List<GameCardObj> initiativeCards,List<GameCardObj> passiveCards)
        {
            return INetInterfaceTools.mInstance.ClientEffectTarget(card, effect, initiativeCards, passiveCards, mCurTurnAccountID, playerInfoList);
        }

        /// <summary>
        /// Applies one effect to its targets. The immediate result (hp change, kill, card draw and
        /// so on) is recorded and applied first by ClientPromptEffect. A buff is then attached, or
        /// a summon queued, according to mUseType.
        /// </summary>
        public void ClientEffectUseType(GameCardObj card, SkillAndBuffEffect effect, List<GameCardObj> targetcards)
        {
            ClientPromptEffect(card, effect, targetcards);
            switch (effect.mUseType)
            {
                case SkillUseType.UT_Addbuff:

                    // A buff ID of 0 means the effect carries no buff, so nothing is added.
                    if (effect.mCarryBuffID != 0)
                    {
                        CarryBuff buff = gameDateMgr.carryBuff(effect.mCarryBuffID);

                        ClientAddBuff(card, buff, targetcards);
                    }

                    break;
                case SkillUseType.UT_Summon:

                    ClientSummonEffect(card, effect);

                    break;
            }
        }
        /// <summary>
        /// Builds a SkillEffect action naming every target, then applies the effect's immediate
        /// result. ChangeHp heals or damages each target in place. Deadly marks targets for death,
        /// Spy only records its number, and AddCard and DropCard move cards. Copy and ChangeValue
        /// record nothing. Any other effect records the plain action.
        /// </summary>
        public void ClientPromptEffect(GameCardObj card, SkillAndBuffEffect effect, List<GameCardObj> targetcards)
        {

            PlayAction action = new PlayAction();
            action.mtype = card.mType;
            action.mActionType = EActionType.SkillEffect;
            action.mSrcCardID = (int)card.mID;
            action.mActionEffect = effect.mSkillEffect;
            action.mDestIDs = new List<int>();
            for (int i = 0; i < targetcards.Count; i++)
            {
                action.mDestIDs.Add((int)targetcards[i].mID);
            }
            action.mSkillOrBuffProtoID = effect.mEffectId;
            action.mSlotIdx = 0;
            switch (effect.mSkillEffect)
            {
              
                // changesum counts targets whose hp was handled, and the action is added only when
                // it is positive. Because one action serves every target, mChangeNum ends up
                // holding the last processed target's change, and with the backward loop that is
                // targets[0].
                case ESkillEffect.E_ChangeHp:
                    int changesum = 0;
                    List<PlayAction> InsteadBehurtSkill = null;
                    for (int i = targetcards.Count-1; i >= 0; i--)
                    {
                        GameCardObj targetcard = targetcards[i];                 
                        int value = effect.mSkillEffectNum;

                        int hp = targetcard.mHp;
                        int maxhp = targetcard.mInitHp;
                        // A heal is capped at max hp. With hp 7, max 10 and value 5, the change is
                        // 3 and hp becomes 10. With value 2, the change is 2 and hp becomes 9.
                        if (value > 0)
                        {  
                            if (value + hp >= maxhp)
                            {
                                action.mChangeNum = maxhp - hp;
                                targetcard.mHp = maxhp;
                                
                                changesum++;
                            }
                            else
                            {
                                action.mChangeNum = value;
                                targetcard.mHp += value;                              
                                changesum++;
                            }                          
                        }
                        else if (value < 0)
                        {
                            CarryBuff bufff = null;
                            // A nonzero mSpecialEffect skips the divine shield lookup, so that
                            // damage ignores shields.
                            if (effect.mSpecialEffect == 0)
                            {
                                bufff = INetInterfaceTools.FindBuffByBuffEffect(EBuffEffect.Be_DivineShild, targetcard.mCarryBuffs, 0);
                            }
                            if (bufff == null)
                            {
                                // Guard cards with the InsteadBehurt buff on the target's side
                                // absorb the hit first. The returned actions hold their
                                // non-positive hp changes.
                                InsteadBehurtSkill = ClientInsteadBehurt(-value, targetcard);
                                if (InsteadBehurtSkill.Count < 1)
                                {
                                    // With no guards, hp is floored at 0. For example, hp 3 and
                                    // value -5 record -3 and leave hp 0, while hp 8 and value -5
                                    // record -5 and leave hp 3.
                                    if (value + hp <= 0)
                                    {
                                        action.mChangeNum = -hp;
                                        targetcard.mHp = 0;                                        
                                        changesum++;
                                    }
                                    else
                                    {
                                       action.mChangeNum = value;
                                       targetcard.mHp += value;                                      
                                       changesum++;
                                    }
                                }
                                else
                                {
                                    // shanghai is the sum of the guards' negative changes. With
                                    // value -5 and guards absorbing 3, shanghai is -3, which is
                                    // greater than -5, so the target takes -2. If the guards
                                    // absorb all 5, the target's hp is left alone.
                                    changesum++;
                                    int shanghai = 0;
                                    foreach (PlayAction acs in InsteadBehurtSkill)
                                    {
                                        shanghai += acs.mChangeNum;
                                    }
                                    if (shanghai > value)
                                    {
                                        action.mChangeNum = value - shanghai;
                                        targetcard.mHp += (value - shanghai);                                     
                                    }
                                }
                            }
                            else
                            {
                                // A shielded target drops out of the action's targets and loses
                                // the shield instead of hp.
                                action.mDestIDs.Remove((int)targetcards[i].mID);
                                ClientRemoveBuff(bufff, targetcard);
                            }

                            
                        }
                    }
                    if (changesum > 0)
                    {
                        PlayActions.Add(action);
                        // InsteadBehurtSkill holds the list from the most recent target that went
                        // through the guard step. Its actions follow the main action.
                        if (InsteadBehurtSkill != null)
                        {
                            foreach (PlayAction ac in InsteadBehurtSkill)
                            {
                                PlayActions.Add(ac);
                            }
                        }
                    }
                    break;
                // Marking isSleep 1 sends the targets through the death-skill loop and removal,
                // even with hp left.
                case ESkillEffect.E_Deadly:
                    for (int i = targetcards.Count-1; i >=0; i--)
                    {
                        ClientCardSacrifice(targetcards[i]);
                    }
                    break;
                case ESkillEffect.E_Spy:
                    action.mChangeNum = effect.mSkillEffectNum;
                    PlayActions.Add(action);
                    break;
                case ESkillEffect.E_AddCard:
                    ClientAddcCard(effect);
                    break;
                case ESkillEffect.E_DropCard:
                    ClientDropCard(effect);
                    break;
                case ESkillEffect.E_Copy:
                    ClientCopyCard(card, effect, targetcards);
                    break;
                // No action is recorded for these two effects.
                case ESkillEffect.E_ChangeValue:

                    break;


                default:
                    PlayActions.Add(action);
                    break;
            }


        }


        /// <summary>
        /// Draws cards from a library straight into a hand and records one AddCard action listing
        /// all of them. mSkillTarget self means the current player and other means the opponent;
        /// any other target uses player 0. For each of mControlCardNum picks, it gathers drawable
        /// entries of the type in mControlCardType[i], so that list must have at least
        /// mControlCardNum items.
        /// </summary>
        public void ClientAddcCard(SkillAndBuffEffect effect)
        {
          
            PlayAction ac = new PlayAction();
           
            ac.mActionType = EActionType.AddCard;
            int indx = 0;
            switch (effect.mSkillTarget)
            {
                case ESkillTarget.self:
                    indx = playerindx();
                    break;
                case ESkillTarget.other:
                    // With two players, |index - 1| swaps 0 and 1.
                    indx = Mathf.Abs(playerindx() - 1);
                    break;
                default:
                    break;
            }

            ac.mSrcAccountID = playerInfoList[indx].mAccountID;
            ac.SummonCard = new List<GameCardObj>();
            for (int i = 0; i < effect.mControlCardNum; i++)
            {


                List<LibCardObj> CardNormalList = new List<LibCardObj>();
                switch (effect.mControlCardType[i])
                {
                    case ControlCardType.Card_Normal:
                        for (int j = 0; j < playerInfoList[indx].mSoldierCardLib.Count; j++)
                        {
                            if (playerInfoList[indx].mSoldierCardLib[j].mInLib == 1)
                            {
                                CardNormalList.Add(playerInfoList[indx].mSoldierCardLib[j]);
                            }
                        }
                        break;
                    case ControlCardType.Card_Other:
                        for (int j = 0; j < playerInfoList[indx].mOtherCardLib.Count; j++)
                        {
                            if (playerInfoList[indx].mOtherCardLib[j].mInLib == 1)
                            {
                                CardNormalList.Add(playerInfoList[indx].mOtherCardLib[j]);
                            }
                        }
                        break;
                    case ControlCardType.Card_All:
                        for (int j = 0; j < playerInfoList[indx].mSoldierCardLib.Count; j++)
                        {
                            if (playerInfoList[indx].mSoldierCardLib[j].mInLib == 1)
                            {

                                CardNormalList.Add(playerInfoList[indx].mSoldierCardLib[j]);
                            }
                        }
                        for (int j = 0; j < playerInfoList[indx].mOtherCardLib.Count; j++)
                        {
                            if (playerInfoList[indx].mOtherCardLib[j].mInLib == 1)
                            {
                                CardNormalList.Add(playerInfoList[indx].mOtherCardLib[j]);

                            }

                        }
                        break;
                    // Card_Appoint gathers no candidates, so those picks add nothing.
                    case ControlCardType.Card_Appoint:

                        break;
                    default:
                        break;
                }
                // A pick with no drawable candidates is skipped, but the AddCard action is still
                // recorded, with whatever was drawn.
                if (CardNormalList.Count > 0)
                {
                    int randomID = UnityEngine.Random.Range(0, CardNormalList.Count);
                    LibCardObj lib = CardNormalList[randomID];
                    lib.mInLib = 0;
                    // The new card object is created with the current turn account even when it
                    // goes to the opponent's hand.
                    GameCardObj card = gameDateMgr.CardObj(mCurTurnAccountID, lib.mID, lib.mProtoID, 0, lib.mType);
                    playerInfoList[indx].mHandCards.Add(card);
                    // Soldiers and neutrals count toward HandSoldierCount. Anything else counts
                    // toward HandOtherCount.
                    if (lib.mType == EGameObjType.Soldier || lib.mType == EGameObjType.Neutra)
                    {
                        playerInfoList[indx].HandSoldierCount += 1;
                    }
                    else
                    {
                        playerInfoList[indx].HandOtherCount += 1;
                    }
                    ac.SummonCard.Add(card);
                }

            }
            PlayActions.Add(ac);
        }

        /// <summary>
        /// Discards random hand cards from the chosen player and records one DropCard action with
        /// their IDs. Players are chosen the same way as in ClientAddcCard. Each discarded card's
        /// library entry, found by mID in the soldier or other library, is returned to the draw
        /// pile, so every hand card must have one.
        /// </summary>
        public void ClientDropCard(SkillAndBuffEffect effect)
        {
            PlayAction ac = new PlayAction();
           
            ac.mActionType = EActionType.DropCard;
            int indx = 0;
            switch (effect.mSkillTarget)
            {
                case ESkillTarget.self:
                    indx = playerindx();
                    break;
                case ESkillTarget.other:
                    indx = Mathf.Abs(playerindx() - 1);
                    break;
                default:
                    break;
            }

            ac.mSrcAccountID = playerInfoList[indx].mAccountID;
            ac.mDestIDs = new List<int>();
            for (int i = 0; i < effect.mControlCardNum; i++)
            {
                List<GameCardObj> CardNormalList = new List<GameCardObj>();
                switch (effect.mControlCardType[i])
                {
                    case ControlCardType.Card_Normal:
                        for (int j = 0; j < playerInfoList[indx].mHandCards.Count; j++)
                        {
                            if (playerInfoList[indx].mHandCards[j].mType == EGameObjType.Neutra || playerInfoList[indx].mHandCards[j].mType == EGameObjType.Soldier)
                            {
                                CardNormalList.Add(playerInfoList[indx].mHandCards[j]);
                            }
                        }
                        break;
                    case ControlCardType.Card_Other:
                        for (int j = 0; j < playerInfoList[indx].mHandCards.Count; j++)
                        {
                            if (playerInfoList[indx].mHandCards[j].mType == EGameObjType.Skill || playerInfoList[indx].mHandCards[j].mType == EGameObjType.Potion)
                            {
                                CardNormalList.Add(playerInfoList[indx].mHandCards[j]);
                            }
                        }
                        break;
                    // Card_All lists soldiers and neutrals first and then skills and potions, so
                    // every hand card of those four types can be picked.
                    case ControlCardType.Card_All:
                        for (int j = 0; j < playerInfoList[indx].mHandCards.Count; j++)
                        {
                            if (playerInfoList[indx].mHandCards[j].mType == EGameObjType.Neutra || playerInfoList[indx].mHandCards[j].mType == EGameObjType.Soldier)
                            {
                                CardNormalList.Add(playerInfoList[indx].mHandCards[j]);
                            }
                        }
                        for (int j = 0; j < playerInfoList[indx].mHandCards.Count; j++)
                        {
                            if (playerInfoList[indx].mHandCards[j].mType == EGameObjType.Skill || playerInfoList[indx].mHandCards[j].mType == EGameObjType.Potion)
                            {
                                CardNormalList.Add(playerInfoList[indx].mHandCards[j]);
                            }
                        }
                        break;
                    default:
                        break;
                }
                if (CardNormalList.Count > 0)
                {
                    int randomID = UnityEngine.Random.Range(0, CardNormalList.Count);
                    ac.mDestIDs.Add((int)CardNormalList[randomID].mID);
                    playerInfoList[indx].mHandCards.Remove(CardNormalList[randomID]);
                    LibCardObj lib = null;
                    if (CardNormalList[randomID].mType == EGameObjType.Soldier || CardNormalList[randomID].mType == EGameObjType.Neutra)
                    {
                        lib = INetInterfaceTools.FindCardLibByMid(CardNormalList[randomID].mID, playerInfoList[indx].mSoldierCardLib);
                    }
                    else
                    {
                        lib = INetInterfaceTools.FindCardLibByMid(CardNormalList[randomID].mID, playerInfoList[indx].mOtherCardLib);
                    }
                    // A discarded potion uses up one charge. It goes back to the library and
                    // leaves the hand count only while charges remain. At zero charges, the entry
                    // stays drawn.
                    if (lib.mType == EGameObjType.Potion)
                    {
                        lib.mDrugCanUseNum -= 1;
                        if (lib.mDrugCanUseNum > 0)
                        {                            
                            playerInfoList[indx].HandOtherCount -= 1;
                            lib.mInLib = 1;
                        }
                    }
                    else
                    {
                        // Skills, soldiers and neutrals always return to the library, and the
                        // matching hand counter drops.
                        lib.mInLib = 1;
                        if (lib.mType == EGameObjType.Skill)
                        {
                            playerInfoList[indx].HandOtherCount -= 1;
                        }
                        else
                        {
                            playerInfoList[indx].HandSoldierCount -= 1;
                        }
                    }
                }
            }
            PlayActions.Add(ac);
        }
        /// <summary>
        /// Has an empty body, so E_Copy effects change nothing.
        /// </summary>
        public void ClientCopyCard(GameCardObj card, SkillAndBuffEffect effect, List<GameCardObj> targetcards)
        {

        }
        /// <summary>
        /// Has an empty body.
        /// </summary>
        public void ClentChangeValue()
        {

        }
        /// <summary>
        /// Adds a buff to each target and records an AddBuff action carrying the caster's slot. A
        /// buff with mContinuetype 1 is added only to targets without a buff of the same effect.
        /// Otherwise, stacking is limited by mCovercout, and at the cap an existing copy's duration
        /// is extended instead.
        /// </summary>
        public void ClientAddBuff(GameCardObj card, CarryBuff buff, List<GameCardObj> targetcards)
        {

            PlayAction action = new PlayAction();
            action.mtype = card.mType;
            action.mActionType = EActionType.AddBuff;
            action.mSrcCardID = (int)card.mID;
            action.mDestIDs = new List<int>();
            GameTool.Log(targetcards.Count);
            for (int i = 0; i < targetcards.Count; i++)
            {
                action.mDestIDs.Add((int)targetcards[i].mID);
            }
            action.mSkillOrBuffProtoID = buff.mBuffID;
            action.mSlotIdx = card.mSlotIdx;
            // mContinuetype 1 buffs are not stacked. A target that already has this buff effect is
            // skipped. The same action object is added once for each target that gets the buff.
            if (buff.mContinuetype == 1)
            {
                for (int i = 0; i < targetcards.Count; i++)
                {
                    GameCardObj addbuffCard = targetcards[i];
                    if (INetInterfaceTools.FindBuffByBuffEffect(buff.mBuffEffect, addbuffCard.mCarryBuffs, 2) == null)
                    {
                        switch (buff.mBuffEffect)
                        {
                            // Ice and Silence start disarmed. ClientBuff re-arms them at the next
                            // round tick, so they do not act in the round they are applied.
                            case EBuffEffect.Be_Ice:
                                buff.isCanBeTrigger = false;
                                break;
                            case EBuffEffect.Be_Silence:
                                buff.isCanBeTrigger = false;
                                break;                          
                        }
                        PlayActions.Add(action);
                        addbuffCard.mCarryBuffs.Add(buff);
                    }
                }

            }
            else
            {


                for (int i = 0; i < targetcards.Count; i++)
                {
                     int buffnum = 0;
                     GameCardObj addbuffCard = targetcards[i];
                     CarryBuff samebuff = null;
                     foreach (CarryBuff bu in addbuffCard.mCarryBuffs)
                     {
                         if (bu.mBuffID == buff.mBuffID)
                         {
                             buffnum++;
                             samebuff = bu;
                         }
                     }
                     // mCovercout -1 allows any number of copies. For example, with a cap of 2 and
                     // one copy present, buffnum is 1 and a second copy is added, while with two
                     // present the branch below runs.
                     if (buff.mCovercout == -1 || buffnum < buff.mCovercout)
                     {
                         switch(buff.mBuffEffect)
	                                {
		                                // For Strong, the action reports the buff's attack bonus
		                                // as its change.
		                                case EBuffEffect.Be_Strong:
                                             int chuan=buff.mBuffEffectNum;
                                             action.mChangeNum=chuan;
		                                break;
                                         // Silence strips every buff the target holds that has no
                                         // trigger ID, apart from other Silence buffs, before the
                                         // silence is added.
                                         case EBuffEffect.Be_Silence:
                                         for(int l=addbuffCard.mCarryBuffs.Count-1;l>=0;l--)
                                         {
                                             CarryBuff bu=addbuffCard.mCarryBuffs[l];
                                             if(bu.mTriggerID==0&&bu.mBuffEffect!=EBuffEffect.Be_Silence)
                                             {
                                                 ClientRemoveBuff(bu,addbuffCard);
                                             }

                                         }
                                         break;
	                                }
                         
                         PlayActions.Add(action);
                         addbuffCard.mCarryBuffs.Add(buff);
                     }
                     else
                     {
                         // At the cap, a timed non-Strong buff is extended. Existing 2 rounds plus
                         // a new 3 gives 5. A permanent copy (-1 rounds) or a Strong buff is left
                         // unchanged.
                         if (samebuff != null && buff.mBuffEffect != EBuffEffect.Be_Strong && samebuff.mContinueRound != -1)
                         {
                             samebuff.mContinueRound += buff.mContinueRound;
                         }

                     }
                }
            }
        }

        /// <summary>
        /// Queues summoned cards in WillSummonCard with target slots taken from the caster's slot.
        /// Any queued card whose slot holds an active card on the current player's desk is then
        /// dropped. Nothing is placed here; ClientSummon does that.
        /// </summary>
        public void ClientSummonEffect(GameCardObj card, SkillAndBuffEffect effect)
        {
           
            GameTool.Log("召唤！！！！");
            switch (effect.mSummonPos)
            {
                case EsummonPos.ES_Normal:
                    // ES_Normal makes one soldier in the caster's own slot from the first summon
                    // ID, with the dynamic ID counter raised by 200.
                    GameCardObj newcardobj = gameDateMgr.CardObj(mCurTurnAccountID, gameDateMgr.CardDynamicID += 200, (int)effect.mSummonID[0], 0,EGameObjType.Soldier);
                    newcardobj.mSlotIdx = card.mSlotIdx;
                    WillSummonCard.Add(newcardobj);
                    break;
                case EsummonPos.ES_Half:
                    // ES_Half starts at the caster's own slot and moves toward its partner. From
                    // slot 2, two IDs go to 2 and 3. From slot 5, they go to 5 and 4.
                    int attIdx = card.mSlotIdx;
                    if (attIdx % 2 == 0)
                    {
                        foreach (int cardID in effect.mSummonID)
                        {
                            GameCardObj card2 = gameDateMgr.CardObj(mCurTurnAccountID, gameDateMgr.CardDynamicID += 1, (int)cardID, 0,EGameObjType.Soldier);
                            card2.mSlotIdx = (byte)attIdx++;
                            WillSummonCard.Add(card2);                           
                        }
                    }
                    else
                    {
                        foreach (int cardID in effect.mSummonID)
                        {
                            GameCardObj card2 = gameDateMgr.CardObj(mCurTurnAccountID, gameDateMgr.CardDynamicID += 1, (int)cardID, 0,EGameObjType.Soldier);
                            card2.mSlotIdx = (byte)attIdx--;
                            WillSummonCard.Add(card2);                           
                        }
                    }
                    break;
                case EsummonPos.ES_Side:
                    // ES_Side makes neutrals and starts one step past the caster. From slot 2, two
                    // IDs go to 3 and 4. From slot 5, they go to 4 and 3.
                    int attIdxs = card.mSlotIdx;
                    if (attIdxs % 2 == 0)
                    {
                        foreach (int cardID in effect.mSummonID)
                        {
                            GameCardObj card2 = gameDateMgr.CardObj(mCurTurnAccountID, gameDateMgr.CardDynamicID += 1, (int)cardID, 0, EGameObjType.Neutra);
                            card2.mSlotIdx = (byte)(attIdxs = attIdxs + 1);
                            WillSummonCard.Add(card2);                            
                        }
                    }
                    else
                    {
                        foreach (int cardID in effect.mSummonID)
                        {
                            GameCardObj card2 = gameDateMgr.CardObj(mCurTurnAccountID, gameDateMgr.CardDynamicID += 1, (int)cardID, 0, EGameObjType.Neutra);
                            card2.mSlotIdx = (byte)(attIdxs = attIdxs - 1);
                            WillSummonCard.Add(card2);                           
                        }
                    }
                    break;                          
            }
            // The occupancy check covers the whole queue, including cards queued earlier. Only
            // active cards (isSleep 0) block a slot, so a slot held by a dying card can still be
            // summoned into.
            for (int i = 0; i < WillSummonCard.Count; i++)
            {
                bool cansummon = true;
                int indx = playerindx();
                for (int j = 0; j < playerInfoList[indx].mDeskCards.Count; j++)
                {
                    if (WillSummonCard[i].mSlotIdx == playerInfoList[indx].mDeskCards[j].mSlotIdx && playerInfoList[indx].mDeskCards[j].isSleep == 0)
                    {
                        cansummon = false;
                    }

                }
                if (cansummon == false)
                {                   
                    WillSummonCard.RemoveAt(i);
                    // Stepping i back after RemoveAt keeps the next card from being skipped.
                    i--;
                }
            }
        }
        /// <summary>
        /// Places every queued summon on the current player's desk and records one Summno action
        /// listing them. Each new card's ST_Place skill then runs. The queue is cleared whether or
        /// not anything was placed.
        /// </summary>
        public void ClientSummon()
        {
            if (WillSummonCard.Count > 0)
            {
                PlayAction action = new PlayAction();
                action.mActionType = EActionType.Summno;
                action.mSrcAccountID = mCurTurnAccountID;
                action.SummonCard = new List<GameCardObj>();
                for (int i = 0; i < WillSummonCard.Count; i++)
                {                                    
                    action.SummonCard.Add(WillSummonCard[i]);
                }
                PlayActions.Add(action);
                foreach (GameCardObj summonCard in WillSummonCard)
                {
                    if (mCurTurnAccountID == playerInfoList[0].mAccountID)
                    {
                        playerInfoList[0].mDeskCards.Add(summonCard);
                    }
                    else
                    {
                        playerInfoList[1].mDeskCards.Add(summonCard);
                    }
                    ClientCardCarrySkill(summonCard, ESkillTriggerTime.ST_Place);
                }                
            }
            WillSummonCard.Clear();
        }
        /// <summary>
        /// Ends the current player's turn. It picks the desks with the current player's as the
        /// acting side and, when isConPlay is set, raises SettleResult with the actions from
        /// ResultAction. If mCurTurnAccountID matches neither player, both desks are empty lists.
        /// With isConPlay false, ResultAction does not run at all.
        /// </summary>
        public override void ClientEndTurn(long curAccountID)
        {
            List<GameCardObj> InitiativeDeskcards = new List<GameCardObj>();
            List<GameCardObj> PassiveDeskCards = new List<GameCardObj>();
            PlayActions.Clear();
            if (mCurTurnAccountID == playerInfoList[0].mAccountID)
            {
                InitiativeDeskcards = playerInfoList[0].mDeskCards;
                PassiveDeskCards = playerInfoList[1].mDeskCards;            
            }
            else
            {
                if (mCurTurnAccountID == playerInfoList[1].mAccountID)
                {
                    InitiativeDeskcards = playerInfoList[1].mDeskCards;
                    PassiveDeskCards = playerInfoList[0].mDeskCards;          
                }
            }
       
            if (GameLogic.mInstance.isConPlay)
            {
                OnChangeStage(EGameStage.SettleResult, mCurTurnAccountID, null, ResultAction(InitiativeDeskcards,PassiveDeskCards));
            }
        }

        /// <summary>
        /// Resolves the end of a turn in a fixed order. First the acting side's round-over skills,
        /// then round-start buffs, then attacks, the death loop, removal, summons and hero checks.
        /// Buff durations tick next, then continuous buffs are checked for the player about to
        /// move, round-over buffs run on both desks, and hero-hp buffs update. Last come the
        /// waiting side's round-over skills. It returns the live PlayActions list.
        /// </summary>
        public List<PlayAction> ResultAction(List<GameCardObj> InitiativeDeskcards, List<GameCardObj> PassiveDeskCards)
        {
            PlayActions.Clear();
            for (int i = 0; i < InitiativeDeskcards.Count; i++)
            {
                GameCardObj card = InitiativeDeskcards[i];
                ClientCardCarrySkill(card, ESkillTriggerTime.ST_RoundOver);
            }
            for (int i = 0; i < InitiativeDeskcards.Count; i++)
            {
                // With isSingle true, ClientCarryBuff acts only for cards in the current player's
                // slot range. The pass over the passive desk therefore acts only on cards whose
                // slot falls in that range.
                ClientCarryBuff(InitiativeDeskcards[i], ESkillTriggerTime.ST_RoundStart, InitiativeDeskcards, PassiveDeskCards, true);
            }
            for (int i = 0; i < PassiveDeskCards.Count; i++)
            {
                ClientCarryBuff(PassiveDeskCards[i], ESkillTriggerTime.ST_RoundStart, PassiveDeskCards, InitiativeDeskcards, true);
            }
            // Attacks run after start-of-round buffs, so a freeze or strength bonus applied at
            // round start already counts.
            ClientCardReadyAtk(InitiativeDeskcards, PassiveDeskCards);
            ClientCardSleep();
            // The same death cascade as in ClientPlayerPlaceCard: death skills repeat until a pass
            // finds no newly marked card.
            isClient = false;
            while (isClient == false)
            {
                ClientCardDieSkill();
            }
            ClientCardSleep();
            ClientCardDie();
            ClientSummon();
            ClientHeroCardDie();
            // Durations tick only after combat, so a buff with one round left still acts during
            // this turn's attacks.
            ClientBuff();
            GameTool.Log("return the Actions list");
            // Continuous buffs are checked against the player who moves next, the opposite of the
            // call in ClientPlayerPlaceCard.
            ClientContinueBuff(Mathf.Abs(playerindx() - 1));
            for (int i = 0; i < playerInfoList[0].mDeskCards.Count; i++)
            {
                ClientCarryBuff(playerInfoList[0].mDeskCards[i], ESkillTriggerTime.ST_RoundOver, playerInfoList[0].mDeskCards, playerInfoList[1].mDeskCards);
            }
            for (int i = 0; i < playerInfoList[1].mDeskCards.Count; i++)
            {
                ClientCarryBuff(playerInfoList[1].mDeskCards[i], ESkillTriggerTime.ST_RoundOver, playerInfoList[1].mDeskCards, playerInfoList[0].mDeskCards);
            }
            ClientHeroHpChangeBuff();

            // acindx is the side that waited this turn. Its round-over skills run last.
            int acindx = 0;
            if (mCurTurnAccountID == playerInfoList[0].mAccountID)
            {
                acindx = 1;
            }
            else
            {
                acindx = 0;
            }

            for (int i = 0; i < playerInfoList[acindx].mDeskCards.Count; i++)
            {
                ClientCardCarrySkill(playerInfoList[acindx].mDeskCards[i], ESkillTriggerTime.ST_RoundOver);
            }

            return PlayActions;
        }
        /// <summary>
        /// Passes the turn to the other player of curAccountID and starts that player's turn with a
        /// fresh deal. If curAccountID matches neither player, the turn stays where it was and the
        /// same player is dealt again.
        /// </summary>
        public override void ClientSettleResult(long curAccountID)
        {
            if (curAccountID == playerInfoList[0].mAccountID)
            {
                mCurTurnAccountID = playerInfoList[1].mAccountID;
            }
            else
            {
                if (curAccountID == playerInfoList[1].mAccountID)
                {
                    mCurTurnAccountID = playerInfoList[0].mAccountID;
                }
            }
            PreparationForTheGame();
           
        }
        /// <summary>
        /// Ends the match when a hero dies. It stops continuous play and sets mCurTurnAccountID to
        /// the account whose hero died. With the UI connected, the result goes to the server as a
        /// stage exit (PvE) or a PvP finish. Without it, five prize cards are drawn and GameEnd is
        /// raised locally.
        /// </summary>
        public override void ClientPlayerDie(long CardID)
        {
            GameLogic.mInstance.isConPlay = false;
            List<GameCardObj> GameOverCards=null;
            // Any CardID other than the local hero's ID counts as the enemy's hero dying.
            if (CardID == playerInfoList[localplayerIndx].mHeroInfo.mID)
            {
                mCurTurnAccountID = playerInfoList[localplayerIndx].mAccountID;
            }
            else
            {
                mCurTurnAccountID = playerInfoList[enemyplayerIndx].mAccountID;
            }

            if (Control.mInstance.IsConnectUI == true)
            {

                if (GameLogic.mInstance.gametype == EGameType.GameType_Pve)
                {
                    MsgExitStageRequest mMsg = new MsgExitStageRequest();


                    mMsg.mStageID = mStageID;
                    if (mCurTurnAccountID == playerInfoList[localplayerIndx].mAccountID)
                    {
                        // The local player losing sends Error, and the enemy losing sends Success.
                        mMsg.mResult = (MsgExitStageRequest.EResult.Error);

                    }
                    else
                    {
                        mMsg.mResult = (MsgExitStageRequest.EResult.Success);

                    }
                    ServerDataHandler.instance.SendMsg(mMsg, false, true, true, 0);

                    // Stage 0 with a zero result byte and guide group at most 1 advances the guide
                    // to group 2 on the server and sets the tutorial skip group to 3.
                    if (GameLogic.mInstance.StageID == 0 && (byte)mMsg.mResult == 0 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() <= 1)
                    {
                        ClientNetMsg.MsgUpdateGuideStateRequest mMsg2 = new MsgUpdateGuideStateRequest();
                        mMsg2.mGuideGroupID = 2;
                        ServerDataHandler.instance.SendMsg(mMsg2, false, true, true, 0);

                        StageMgr.GetInstance().mSkipTutorialGroupID = 3;
                    }

                    // Stage 1 at guide group 3 sets the skip group to 5 on a zero result byte. The
                    // next check sets mLost when the result is Error.
                    if (GameLogic.mInstance.StageID == 1 && (byte)mMsg.mResult == 0 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3)
                    {
                        StageMgr.GetInstance().mSkipTutorialGroupID = 5;

                    }
                    if (GameLogic.mInstance.StageID == 1 && mMsg.mResult == MsgExitStageRequest.EResult.Error && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3)
                    {
                        StageMgr.GetInstance().mLost = true;
                    }
                }
                else
                {
                    MsgNormalPVPFinishRequest mMsg = new MsgNormalPVPFinishRequest();
                    if (mCurTurnAccountID == playerInfoList[localplayerIndx].mAccountID)
                    {
                        mMsg.mPVPFinishResult = MsgNormalPVPFinishRequest.EPVPFinishResult.Losing;
                    }
                    else
                    {
                        mMsg.mPVPFinishResult = MsgNormalPVPFinishRequest.EPVPFinishResult.Winning;
                    }

                    // The PvP report names the enemy from GameLogic's record, not from
                    // playerInfoList.
                    mMsg.mPlayerAccountID = GameLogic.mInstance.enemyPlayerinfo.mAccountID;

                    ServerDataHandler.instance.SendMsg(mMsg, false, true, true, 0);
                }

            }

            else
            {

                GameOverCards=   ClientPrizeCard();
           
                // GameEnd carries the account whose hero died and the prize cards.
                OnChangeStage(EGameStage.GameEnd, mCurTurnAccountID, GameOverCards, null);

            }

        }

        /// <summary>
        /// Draws five prize cards at random from player 0's soldier and other libraries combined.
        /// Picks are made with replacement and ignore mInLib, so duplicates are possible. The
        /// libraries together need at least one entry, since Range(0, 0) returns 0 and index 0
        /// would not exist.
        /// </summary>
        public List<GameCardObj> ClientPrizeCard()
        {
            List<GameCardObj> prizecards = new List<GameCardObj>();
            List<LibCardObj> libCards = new List<LibCardObj>();
            foreach(LibCardObj lib in playerInfoList[0].mSoldierCardLib)
            {
                libCards.Add(lib);
            }
            foreach(LibCardObj lib in playerInfoList[0].mOtherCardLib)
            {
                libCards.Add(lib);
            }
            for(int i=0;i<5;i++)
            {
                int randomnum=UnityEngine.Random.Range(0,libCards.Count);
                GameCardObj card=gameDateMgr.CardObj(mCurTurnAccountID,libCards[randomnum].mID,libCards[randomnum].mProtoID,0,libCards[randomnum].mType);
                if(card!=null)
                {
                    prizecards.Add(card);
                }
            }
            return prizecards;
        }

        public override void ClientPlayactionEnd()
        {

        }
        public override void ClientSendEmjoy()
        {

        }


        /// <summary>
        /// Builds a CardGG action for a card that leaves play. Callers add it to PlayActions
        /// themselves.
        /// </summary>
        public PlayAction DieAction(int mID,EGameObjType cardtype)
        {
          
            PlayAction action = new PlayAction();
            action.mtype = cardtype;
            action.mActionType = EActionType.CardGG;
            action.mSrcCardID = mID;
            return action;
        }
        /// <summary>
        /// Builds a RemoveSleep action that brings a card back from the sleeping state.
        /// </summary>
        public PlayAction removeSleepAction(int mID, EGameObjType cardtype)
        {
           
            PlayAction action = new PlayAction();
            action.mtype = cardtype;
            action.mActionType = EActionType.RemoveSleep;
            action.mSrcCardID = mID;
            return action;
        }
        /// <summary>
        /// Removes soldiers and neutrals that are at isSleep 2 or have no hp left from both desks,
        /// recording a CardGG for each and returning their library entries to the draw pile. Hero
        /// and other card types stay on the desk.
        /// </summary>
        public override void ClientCardDie()
        {
            // Iterating backward keeps RemoveAt from shifting cards that have not been checked
            // yet.
            for (int i = playerInfoList[0].mDeskCards.Count-1; i >=0; i--)
            {
                GameCardObj card = playerInfoList[0].mDeskCards[i];
               
                if (card.isSleep == 2 || card.mHp <= 0)
                {
                
                    if (card.mType == EGameObjType.Soldier || card.mType == EGameObjType.Neutra)
                    {                        
                        PlayAction diePlayAction = DieAction((int)card.mID,  card.mType);
                        PlayActions.Add(diePlayAction);
                        playerInfoList[0].mDeskCards.RemoveAt(i);
                        LibCardObj die_Lib=null;
                        // A card with PT_Self belongs to this desk owner's library. Any other
                        // placement target is looked up in the opposite player's library. A card
                        // with no library entry is removed without returning anything.
                        if (card.mPlaceCardTarget == PlaceCardTarget.PT_Self)
                        {
                             die_Lib = INetInterfaceTools.FindCardLibByMid(card.mID, playerInfoList[0].mSoldierCardLib);
                        }
                        else
                        {
                             die_Lib = INetInterfaceTools.FindCardLibByMid(card.mID, playerInfoList[1].mSoldierCardLib);
                        }
                        if (die_Lib != null)
                        {
                            die_Lib.mInLib = 1;
                        }
                    }
                }
            }
            for (int i = playerInfoList[1].mDeskCards.Count - 1; i >= 0; i--)
            {
                GameCardObj card = playerInfoList[1].mDeskCards[i];               

                if (card.isSleep == 2 || card.mHp <= 0)
                {
                
                    if (card.mType == EGameObjType.Soldier || card.mType == EGameObjType.Neutra)
                    {                       
                        PlayAction diePlayAction = DieAction((int)card.mID,  card.mType);
                        PlayActions.Add(diePlayAction);
                        playerInfoList[1].mDeskCards.RemoveAt(i);
                        LibCardObj die_Lib = null;
                        if (card.mPlaceCardTarget == PlaceCardTarget.PT_Self)
                        {
                            die_Lib = INetInterfaceTools.FindCardLibByMid(card.mID, playerInfoList[1].mSoldierCardLib);
                        }
                        else
                        {
                            die_Lib = INetInterfaceTools.FindCardLibByMid(card.mID, playerInfoList[0].mSoldierCardLib);
                        }
                        if (die_Lib != null)
                        {
                            die_Lib.mInLib = 1;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Marks the card with this ID as isSleep 1 on whichever desk holds it. The next
        /// death-skill pass runs its death skill, and ClientCardDie removes it.
        /// </summary>
        public void ClientCardSacrifice(GameCardObj card)
        {
            for (int i = playerInfoList[0].mDeskCards.Count-1; i >= 0; i--)
            {

                GameCardObj deadcard = playerInfoList[0].mDeskCards[i];
                if (deadcard.mID == card.mID)
                {
                    deadcard.isSleep = 1;
                }
                
            }
            for (int i = playerInfoList[1].mDeskCards.Count-1; i >= 0; i--)
            {

                GameCardObj deadcard = playerInfoList[1].mDeskCards[i];
                if (deadcard.mID == card.mID)
                {
                    deadcard.isSleep = 1;
                }

            }
        }
        /// <summary>
        /// Checks both heroes after a resolution step. A hero at zero hp gets a CardGG action,
        /// except that in the stage-0 PvE game player 0's hero is revived at 2000 hp. A hero at
        /// isSleep 2 with hp left is woken with a RemoveSleep action.
        /// </summary>
        public void ClientHeroCardDie()
        {
            GameCardObj carda = playerInfoList[0].mHeroInfo;
            GameCardObj cardb = playerInfoList[1].mHeroInfo;
            // Cleared on every call, whether or not either hero has fallen.
            GameHeartBeat.mInstance.isrun = false;

            if (carda.isSleep == 2 || carda.mHp <= 0)
            {
           
                if (carda.mHp <= 0)
                {
                    carda.mHp = 0;
                    // In the tutorial game, player 0's hero cannot die. It is woken, recorded as
                    // waking, and set to 2000 hp.
                    if (GameLogic.mInstance.StageID == 0 && GameLogic.mInstance.gametype == EGameType.GameType_Pve)
                    {
                        carda.isSleep = 0;
                        PlayAction removeSleepAction = this.removeSleepAction((int)carda.mID,EGameObjType.Hero);
                        PlayActions.Add(removeSleepAction);
                        carda.mHp = 2000;
                    }
                    else
                    {
                       
                    
                        PlayAction heroDieAction = DieAction((int)carda.mID,EGameObjType.Hero);
                        PlayActions.Add(heroDieAction);
                    }
                }
                else
                {
                    carda.isSleep = 0;
                    PlayAction removeSleepAction = this.removeSleepAction((int)carda.mID,EGameObjType.Hero);
                    PlayActions.Add(removeSleepAction);
                }

            }
            // Player 1's hero gets no revive and no hp floor. A fallen hero keeps its negative hp.
            if (cardb.isSleep == 2 || cardb.mHp <= 0)
            {
                                
                if (cardb.mHp <= 0)
                {
                                        
                    PlayAction heroDieAction = DieAction((int)cardb.mID,EGameObjType.Hero);
                    PlayActions.Add(heroDieAction);
                }
                else
                {
       
                    cardb.isSleep = 0;
                    PlayAction removeSleepAction = this.removeSleepAction((int)cardb.mID,EGameObjType.Hero);
                    PlayActions.Add(removeSleepAction);
                }   

            }
        }
        /// <summary>
        /// Runs the acting side's attacks in two passes. The first marks as ready each card whose
        /// effective attack is positive and which is not frozen, recording ReadyAttick. The second
        /// makes each ready card hit the card in the facing slot, or the enemy hero when that slot
        /// is empty, and hit once more when IsCanAtk allows.
        /// </summary>
        public void ClientCardReadyAtk(List<GameCardObj> InitiativeDeskCards,List<GameCardObj> PassiveDeskCards)
        {
            for (int i = 0; i < InitiativeDeskCards.Count; i++)
            {
                GameCardObj atkCard = InitiativeDeskCards[i];
                bool cansilence = false;
                // Effective attack is base attack plus every Strong buff with mContinuetype 0. For
                // example, mAtk 2 with a +3 Strong gives 5. mAtk 0 with no buffs gives 0, and that
                // card does not attack.
                int newAtk = atkCard.mAtk;
                for (int j = 0; j < atkCard.mCarryBuffs.Count; j++)
                {
                    CarryBuff buff = atkCard.mCarryBuffs[j];
                    if (buff.mBuffEffect == EBuffEffect.Be_Strong && buff.mContinuetype == 0)
                    {
                        newAtk += buff.mBuffEffectNum;
                    }
                    // An Ice buff with mContinuetype 0 and a nonzero round count freezes the card.
                    // A -1 (permanent) count also freezes it.
                    if (buff.mBuffEffect == EBuffEffect.Be_Ice && buff.mContinueRound != 0 && buff.mContinuetype == 0)
                    {
                        cansilence = true;
                    }
                }
                if (newAtk > 0 && !cansilence)
                {
                    atkCard.isReady = true;
                    PlayAction action = new PlayAction();
                    action.mtype = atkCard.mType;
                    if (atkCard.mType == EGameObjType.Hero)
                    {
                        GameTool.Log("准备攻击的英雄卡信息");
                        GameTool.Log(atkCard.mID);
                        GameTool.Log(newAtk);
                    }
                    action.mActionType = EActionType.ReadyAttick;
                    action.mSrcAccountID = mCurTurnAccountID;
                    action.mSrcCardID = (int)atkCard.mID;
                    action.mSlotIdx = atkCard.mSlotIdx;
                    PlayActions.Add(action);
                }
            }
            // All ready flags are set before any attack, so cards that die in an earlier attack
            // still attack if they were marked ready.
            for (int i = 0; i < InitiativeDeskCards.Count; i++)
            {
                GameCardObj readyAtkCard = InitiativeDeskCards[i];
                if (readyAtkCard.isReady)
                {
                    int indx1 = playerindx();
                    int indx2 = Mathf.Abs(playerindx() - 1);
                    // The facing slot is the card's slot plus 4 times (defender index minus
                    // attacker index). On player 0's turn, slot 2 faces slot 6. On player 1's
                    // turn, slot 5 faces slot 1.
                    GameCardObj beHurtCard = INetInterfaceTools.FindCardBySlotIndx((byte)(readyAtkCard.mSlotIdx + 4 * (indx2 - indx1)), playerInfoList[indx2].mDeskCards, true);
                    if (beHurtCard != null)
                    {
                        ClientCardAtk(readyAtkCard, beHurtCard);                        
                    }
                    else
                    {
                        ClientCardAtk(readyAtkCard, playerInfoList[indx2].mHeroInfo);                        
                    }
                    if (INetInterfaceTools.IsCanAtk(readyAtkCard))
                    {
                        // The target is looked up again for the second hit, so a defender replaced
                        // or removed by the first hit is not reused.
                        beHurtCard = INetInterfaceTools.FindCardBySlotIndx((byte)(readyAtkCard.mSlotIdx + 4 * (indx2 - indx1)), playerInfoList[indx2].mDeskCards, true);
                        if (beHurtCard != null)
                        {
                            ClientCardAtk(readyAtkCard, beHurtCard);
                        }
                        else
                        {
                            ClientCardAtk(readyAtkCard, playerInfoList[indx2].mHeroInfo);
                        }                       
                    }
                    readyAtkCard.isReady = false;
                }

            }
        }
        /// <summary>
        /// Resolves one hit. The defender strikes back at the attacker first, unless the attacker
        /// has a divine shield or the defender is frozen. Hit-back damage passes through guard
        /// redirection and is floored at zero hp. The attacker's start-of-attack buffs run next,
        /// the Attack action and guard actions are recorded, and ClientCardBeHurt applies the
        /// attacker's damage to the defender.
        /// </summary>
        public void ClientCardAtk(GameCardObj atkCard, GameCardObj behurtCard)
        {
           
            PlayAction action = new PlayAction();
            action.mtype = atkCard.mType;
            action.mActionType = EActionType.Attick;
            action.mSrcAccountID = mCurTurnAccountID;
            action.mSrcCardID = (int)atkCard.mID;
            action.mSlotIdx = atkCard.mSlotIdx;
            action.mDestIDs = new List<int>();
            action.mDestIDs.Add((int)behurtCard.mID);
            
            // This flag ends up meaning that the hit-back should fire the defender's ST_ATK and
            // the attacker's ST_Behurt buffs in ClientCardBeHurt. Shields, freezes, silence or
            // zero hit-back damage clear it.
            bool isAtkCardChangeHp = true;
             
           
            CarryBuff atkCardbuff = INetInterfaceTools.FindBuffByBuffEffect(EBuffEffect.Be_DivineShild, atkCard.mCarryBuffs, 0);
            CarryBuff behurtCardbuff = INetInterfaceTools.FindBuffByBuffEffect(EBuffEffect.Be_Ice, behurtCard.mCarryBuffs, 0);
            
            if (atkCardbuff != null || behurtCardbuff != null)
            {
                isAtkCardChangeHp = false;
            }
            List<PlayAction> InsteadBehurtSkill = null;
            if (isAtkCardChangeHp)
            {    
                // Hit-back damage is the defender's attack plus its Strong buffs with
                // mContinuetype 0, the same sum ClientCardReadyAtk uses for attackers.
                int hurtNum = behurtCard.mAtk;               
                foreach(CarryBuff b in behurtCard.mCarryBuffs)
                {
                    if (b.mBuffEffect == EBuffEffect.Be_Strong && b.mContinuetype == 0)
                    {
                        
                        hurtNum += b.mBuffEffectNum;
                    }
                }
                if (hurtNum <= 0)
                {
                    isAtkCardChangeHp = false;
                }
                InsteadBehurtSkill = ClientInsteadBehurt(hurtNum, atkCard);

                if (InsteadBehurtSkill.Count < 1)
                {
                    // Without guards, the recorded change is floored at the attacker's hp.
                    // Hit-back 5 against hp 3 records -3 and leaves hp 0. Hit-back 2 against hp 3
                    // records -2 and leaves 1.
                    if (atkCard.mHp - hurtNum < 0)
                    {
                        action.mChangeNum = -atkCard.mHp;
                    }
                    else
                    {
                        action.mChangeNum = -hurtNum;
                    }
                    atkCard.mHp -= hurtNum;
                    if (atkCard.mHp < 0)
                    {
                        atkCard.mHp = 0;
                    }
                }
                else
                {
                    // Guard changes are negative, so hurtNum + neweff is what gets through.
                    // Hit-back 5 with 3 absorbed deals 2. Full absorption deals nothing and leaves
                    // the action's change at 0.
                    int neweff = 0;
                    if (InsteadBehurtSkill != null)
                    {
                        foreach (PlayAction act in InsteadBehurtSkill)
                        {
                            neweff += act.mChangeNum;
                        }
                    }
                    if (hurtNum + neweff > 0)
                    {
                        action.mChangeNum = -(hurtNum+neweff);
                        atkCard.mHp -= hurtNum + neweff;
                    }
                }

                // An armed Silence buff with mContinuetype 0 on the attacker stops the hit-back
                // from firing reaction buffs, but the damage has already been applied.
                for(int i=0;i<atkCard.mCarryBuffs.Count;i++)
                {
                    CarryBuff buff=atkCard.mCarryBuffs[i];
                    if(buff.mBuffEffect==EBuffEffect.Be_Silence && buff.mContinuetype==0 && buff.isCanBeTrigger)
                    {
                        isAtkCardChangeHp=false;
                    }
                }
            }
            atkCard.isReady = false;
            // The attacker's ST_StartAtk buffs always run, with the current player's desk as the
            // acting side, even when the hit-back was blocked.
            if (mCurTurnAccountID == playerInfoList[0].mAccountID)
            {                     
                ClientCarryBuff(atkCard, ESkillTriggerTime.ST_StartAtk, playerInfoList[0].mDeskCards, playerInfoList[1].mDeskCards);  
            }
            else
            {
                ClientCarryBuff(atkCard, ESkillTriggerTime.ST_StartAtk, playerInfoList[1].mDeskCards, playerInfoList[0].mDeskCards);
            }                      

            

            PlayActions.Add(action);
            if (InsteadBehurtSkill != null)
            {
                foreach (PlayAction ac in InsteadBehurtSkill)
                {
                    PlayActions.Add(ac);
                }
            }

            // changeNum recomputes the defender's effective attack, so the shield rule below can
            // tell whether a hit-back was actually blocked.
            int changeNum = behurtCard.mAtk;
            foreach (CarryBuff b in behurtCard.mCarryBuffs)
            {
                if (b.mBuffEffect == EBuffEffect.Be_Strong && b.mContinuetype == 0)
                {

                    changeNum += b.mBuffEffectNum;
                }
            }
            // The attacker's shield is used up when it blocked a hit back: the defender's attack
            // was nonzero and the defender was not frozen.
            if ((atkCardbuff != null && changeNum != 0) && behurtCardbuff == null)
            {
                ClientRemoveBuff(atkCardbuff, atkCard);
            }
            // A silenced defender also stops the hit-back reactions.
            if (INetInterfaceTools.FindBuffByBuffEffect(EBuffEffect.Be_Silence, behurtCard.mCarryBuffs, 0)!=null)
            {
                isAtkCardChangeHp = false;
            }
            ClientCardBeHurt(atkCard, behurtCard, isAtkCardChangeHp);
        }

        /// <summary>
        /// Applies the attacker's damage to the defender and fires on-hit buffs. Damage is the
        /// attacker's attack plus its Strong buffs with mContinuetype 0, reduced by guards and
        /// floored at zero hp. A divine shield on the defender absorbs the whole hit and is
        /// removed. Reaction buffs run after that, for the hit-back when isAtkCardChangeHp is set
        /// and for this hit when it was not silenced, and zero-hp cards are then marked for death.
        /// </summary>
        public void ClientCardBeHurt(GameCardObj atkcard, GameCardObj behurtcard, bool isAtkCardChangeHp)
        {
            PlayAction action = new PlayAction();
            action.mtype = behurtcard.mType;
            action.mActionType = EActionType.Behurt;
            action.mSrcCardID = (int)behurtcard.mID;
            action.mSlotIdx = behurtcard.mSlotIdx;            
                bool isBecHurtChangeHp = true;
                CarryBuff behurtCardShild = INetInterfaceTools.FindBuffByBuffEffect(EBuffEffect.Be_DivineShild, behurtcard.mCarryBuffs, 0);
                // With a shield, no Behurt action is recorded and only the shield's RemoveBuff
                // appears.
                if (behurtCardShild == null)
                {
                    int onlyBehurthp = behurtcard.mHp;
                    int behurtallnum = 0;
                    foreach (CarryBuff b in atkcard.mCarryBuffs)
                    {
                        if (b.mBuffEffect == EBuffEffect.Be_Strong && b.mContinuetype == 0)
                        {
                            behurtallnum += b.mBuffEffectNum;
                        }
                    }                        
                    behurtallnum += atkcard.mAtk;                        
                    List<PlayAction> InsteadBehurtSkill = ClientInsteadBehurt(behurtallnum, behurtcard);
                    if (InsteadBehurtSkill.Count < 1)
                    {
                        // A hit that fits records the full damage. With hp 6 and damage 4, the
                        // change is -4 and hp 2. With hp 3, the change is -3 and hp 0.
                        if (behurtcard.mHp - behurtallnum >= 0)
                        {
                            action.mChangeNum = -behurtallnum;
                        }
                        else
                        {
                            if (behurtcard.mHp <= 0)
                            {
                                action.mChangeNum = 0;
                            }
                            else
                            {
                                action.mChangeNum = -behurtcard.mHp;
                            }
                            // On an overkill, the recorded change is always minus the hp before
                            // the hit, even when that hp was already 0 or below.
                            action.mChangeNum = -behurtcard.mHp;
                        }
                        behurtcard.mHp -= behurtallnum;
                        if (behurtcard.mHp < 0)
                        {
                            behurtcard.mHp = 0;
                        }
                        PlayActions.Add(action);
                    }
                    else
                    {
                        // The remainder after guards is applied as in ClientCardAtk. The Behurt
                        // action is recorded even when guards took everything and its change stays
                        // 0.
                        int insteadBehurtNum = 0;
                        foreach (PlayAction pa in InsteadBehurtSkill)
                        {
                            insteadBehurtNum += pa.mChangeNum;
                        }
                        if (behurtallnum + insteadBehurtNum > 0)
                        {
                            action.mChangeNum = -(behurtallnum+insteadBehurtNum);
                            behurtcard.mHp -= behurtallnum + insteadBehurtNum;
                            if (behurtcard.mHp < 0)
                            {
                                behurtcard.mHp = 0;
                            }
                        }
                        PlayActions.Add(action);
                        foreach (PlayAction pa in InsteadBehurtSkill)
                        {
                            PlayActions.Add(pa);
                        }
                    }                                      
                }
                else
                {
                    ClientRemoveBuff(behurtCardShild, behurtcard);
                }
                // An armed Silence buff with mContinuetype 0 on the defender stops this hit from
                // firing reaction buffs. So does any Silence on the attacker, checked just below.
                for (int i = 0; i < behurtcard.mCarryBuffs.Count; i++)
                {
                    CarryBuff buff = behurtcard.mCarryBuffs[i];
                    if (buff.mBuffEffect == EBuffEffect.Be_Silence && buff.mContinuetype == 0 && buff.isCanBeTrigger)
                    {
                        isBecHurtChangeHp = false;
                    }
                }   
            
            
            if (INetInterfaceTools.FindBuffByBuffEffect(EBuffEffect.Be_Silence, atkcard.mCarryBuffs, 0) != null)
            {
                isBecHurtChangeHp = false;
            }
            // Hit-back reactions: the defender's ST_ATK buffs fire only while it is alive, and the
            // attacker's ST_Behurt always fires. Each call gets the owner's desk as the acting
            // side.
            if (isAtkCardChangeHp)
            {
                if (behurtcard.mHp > 0)
                {
                    if (mCurTurnAccountID == playerInfoList[0].mAccountID)
                    {                      
                        ClientCarryBuff(behurtcard, ESkillTriggerTime.ST_ATK, playerInfoList[1].mDeskCards, playerInfoList[0].mDeskCards);
                      
                    }
                    else
                    {                        
                        ClientCarryBuff(behurtcard, ESkillTriggerTime.ST_ATK, playerInfoList[0].mDeskCards, playerInfoList[1].mDeskCards);
                    }
                }
                if (mCurTurnAccountID == playerInfoList[0].mAccountID)
                {
                    ClientCarryBuff(atkcard, ESkillTriggerTime.ST_Behurt, playerInfoList[0].mDeskCards, playerInfoList[1].mDeskCards);
                }
                else
                {
                    ClientCarryBuff(atkcard, ESkillTriggerTime.ST_Behurt, playerInfoList[1].mDeskCards, playerInfoList[0].mDeskCards);
                }
            }
            // Reactions to this hit: the attacker's ST_ATK buffs fire only while it is alive, and
            // the defender's ST_Behurt always fires.
            if (isBecHurtChangeHp )
            {
                if (atkcard.mHp > 0)
                {
                    if (mCurTurnAccountID == playerInfoList[0].mAccountID)
                    {
                        ClientCarryBuff(atkcard, ESkillTriggerTime.ST_ATK, playerInfoList[0].mDeskCards, playerInfoList[1].mDeskCards);
                    }
                    else
                    {
                        ClientCarryBuff(atkcard, ESkillTriggerTime.ST_ATK, playerInfoList[1].mDeskCards, playerInfoList[0].mDeskCards);
                    }                   
                }
                if (mCurTurnAccountID == playerInfoList[0].mAccountID)
                {
                    ClientCarryBuff(behurtcard, ESkillTriggerTime.ST_Behurt, playerInfoList[1].mDeskCards, playerInfoList[0].mDeskCards);
                }
                else
                {
                    ClientCarryBuff(behurtcard, ESkillTriggerTime.ST_Behurt, playerInfoList[0].mDeskCards, playerInfoList[1].mDeskCards);
                }
            }
            // Marks any card that this hit or the reaction buffs dropped to zero hp, so the next
            // death-skill pass picks it up.
            ClientCardSleep();
        }
        
        /// <summary>
        /// Redirects atk points of damage aimed at card to guard cards with the InsteadBehurt buff
        /// on the same side. This happens only when card itself carries that buff. It returns one
        /// ChangeHp action per guard that lost hp, each with a non-positive change, and callers add
        /// the sum of those changes to the damage to get what still reaches card.
        /// </summary>
        public List<PlayAction> ClientInsteadBehurt(int atk, GameCardObj card)
        {
         
            List<PlayAction> actions = new List<PlayAction>();
           
            int atkvavle = atk;
            int numjian = 0;
           
            int indx = card.mSlotIdx;
            // Slots 0 to 3 and 8 count as player 0's side. Every other slot counts as player 1's.
            if (indx < 4 || indx == 8)
            {
                indx = 0;
            }
            else
            {
                indx = 1;
            }
            CarryBuff behurtbuff = INetInterfaceTools.FindBuffByBuffEffect(EBuffEffect.Be_InsteadBehurt, card.mCarryBuffs, 0);
            if (behurtbuff != null)
            {
                GameCardObj carda = INetInterfaceTools.FindCardByBuffEffect(EBuffEffect.Be_InsteadBehurt, playerInfoList[indx].mDeskCards);
                // Guards are searched again after each one, until damage runs out or no guard is
                // found.
                while (carda != null && atkvavle > 0)
                {
                    PlayAction action = new PlayAction();
                    action.mtype = carda.mType;
                    action.mActionType = EActionType.SkillEffect;
                    action.mActionEffect = ESkillEffect.E_ChangeHp;
                    action.mDestIDs = new List<int>();
                    action.mDestIDs.Add((int)carda.mID);
                    CarryBuff dibuff = INetInterfaceTools.FindBuffByBuffEffect(EBuffEffect.Be_DivineShild, carda.mCarryBuffs, 0);
                    // A guard with a divine shield loses the shield and absorbs nothing. The same
                    // damage goes to the next search.
                    if (dibuff != null)
                    {
                        ClientRemoveBuff(dibuff, carda);
                    }
                    else
                    {
                        // Damage 5 against a guard with hp 3 records -3, leaves the guard at 0 and
                        // carries 2 forward. If the next guard found has hp 4, it records -2,
                        // keeps 2 hp, and the remainder drops to -2, which ends the loop. The sum
                        // is -5, so the original target takes nothing.
                        if (carda.mHp > atkvavle)
                        {
                            action.mChangeNum = -atkvavle;
                        }
                        else
                        {
                            action.mChangeNum = -carda.mHp;
                        }
                        actions.Add(action);
                        numjian = carda.mHp;
                        carda.mHp -= atkvavle;
                        if (carda.mHp < 0)
                        {
                            carda.mHp = 0;
                        }
                        atkvavle -= numjian;
                    }
                    carda = null;                 
                    carda = INetInterfaceTools.FindCardByBuffEffect(EBuffEffect.Be_InsteadBehurt, playerInfoList[indx].mDeskCards);
                }
            }
            return actions;
        }

        /// <summary>
        /// Runs every buff on card whose trigger time matches, applying each of its effects with
        /// targets chosen from the two desks given. Cards with mID 0 are skipped. With isSingle
        /// set, only cards in the current player's slot range act: 0 to 3 or 8 on player 0's turn,
        /// anything else on player 1's.
        /// </summary>
        public void ClientCarryBuff(GameCardObj card, ESkillTriggerTime skilltriggertime, List<GameCardObj> InitiativeDeskCards, List<GameCardObj> PassiveDeskCards, bool isSingle = false)
        {
           
            bool canDo = true;
            byte slotindx = card.mSlotIdx;
            // If mCurTurnAccountID matches neither player, canDo stays true and the slot filter
            // lets every card through.
            if (isSingle)
            {
                if (mCurTurnAccountID == playerInfoList[0].mAccountID)
                {

                    if (slotindx > 3 && slotindx != 8)
                    {
                        canDo = false;
                    }
                }
                else
                {
                    if (mCurTurnAccountID == playerInfoList[1].mAccountID)
                    {
                        if (slotindx < 4 || slotindx == 8)
                        {
                            canDo = false;
                        }
                    }
                }
            }         
               
            if (card.mID != 0)
            {
                // Buffs are walked by index while their effects may add or remove buffs on the
                // same card. Changes made during the walk decide which buffs later steps see.
                for (int i = 0; i < card.mCarryBuffs.Count; i++)
                {
                            
                    CarryBuff buff = card.mCarryBuffs[i];
                   
                    if (buff.mTriggertime == skilltriggertime && canDo)
                    {
                        for (int j = 0; j < buff.mEffectID.Count; j++)
                        {
                            SkillAndBuffEffect effect = gameDateMgr.SabEffect(buff.mEffectID[j]);

                            ClientEffectUseType(card, effect, ClientEffectTarget(card, effect, InitiativeDeskCards, PassiveDeskCards));
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Moves every active card on both desks with zero or less hp to isSleep 1 and records a
        /// Sleep action. Cards already at 1 or 2 are skipped, so repeated calls do not record
        /// duplicates.
        /// </summary>
        public void ClientCardSleep()
        {           
            for (int j = 0; j < 2; j++)
            {              
                foreach (GameCardObj cardSleep in playerInfoList[j].mDeskCards)
                {
                    if (cardSleep.mHp <= 0 && cardSleep.isSleep == 0)
                    {
                        PlayAction action = new PlayAction();
                        action.mActionType = EActionType.Sleep;
                        action.mSrcCardID = (int)cardSleep.mID;
                        cardSleep.isSleep = 1;
                        PlayActions.Add(action);
                    }
                }
            }
        }
      
      
        /// <summary>
        /// Handles one wave of deaths. Each card at isSleep 1 moves to 2 and, unless it carries
        /// Silence, fires its ST_Dead skill. isClient becomes true only when no card was at 1, so
        /// the callers' loops always end with one empty pass.
        /// </summary>
        public void ClientCardDieSkill()
        {
            isClient = false;
            int k = 0;
            for (int j = 0; j < 2; j++)
            {
                foreach (GameCardObj card in playerInfoList[j].mDeskCards)
                {
                    if (card.isSleep == 1)
                    {
                        k++;
                        card.isSleep = 2;
                        CarryBuff silencebuff = INetInterfaceTools.FindBuffByBuffEffect(EBuffEffect.Be_Silence, card.mCarryBuffs, 0);
                        if (silencebuff == null)
                        {
                            ClientCardCarrySkill(card, ESkillTriggerTime.ST_Dead);
                        }
                    }                

                }
            }
            // Cards marked 1 by a death skill during this pass, through E_Deadly, leave k above 0,
            // so the caller's loop runs another pass for them.
            if (k == 0)
            {
                isClient = true;
            }
        }
        /// <summary>
        /// Ticks buff durations on both desks at the end of a turn. Frozen or silenced buffs that
        /// started disarmed are re-armed. A buff with 1 round left is removed, one with more loses
        /// a round, and buffs at 0 or -1 (permanent) are left as they are.
        /// </summary>
        public void ClientBuff()
        {
            for (int j = 0; j < 2; j++)
            {
              
                foreach (GameCardObj card in playerInfoList[j].mDeskCards)
                {
                   
                    for (int i = 0; i < card.mCarryBuffs.Count; i++)
                    {
                       
                        CarryBuff buff = card.mCarryBuffs[i];
                        if (buff.mBuffEffect == EBuffEffect.Be_Ice || buff.mBuffEffect == EBuffEffect.Be_Silence)
                        {
                            if (buff.isCanBeTrigger == false)
                            {
                                buff.isCanBeTrigger = true;
                            }
                        }
                        // For example, 3 rounds becomes 2 and 1 round is removed now. The index
                        // steps back because ClientRemoveBuff shortens the list.
                        if (buff.mContinueRound - 1 == 0)
                        {
                            ClientRemoveBuff(buff, card);
                            i--;
                        }
                        else
                        {
                            if (buff.mContinueRound - 1 > 0)
                            {
                                buff.mContinueRound -= 1;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes a used skill or potion from the current player's hand, if curAccountID is that
        /// player. A skill's library entry goes back to the draw pile. A potion loses one charge
        /// and returns only while charges remain. A card with no entry in the other-card library is
        /// removed from the hand and nothing else changes.
        /// </summary>
        public override void ClientCardUsedSkill(long curAccountID, long CardMid)
        {
            
            int indx = playerindx();
            if (curAccountID == playerInfoList[indx].mAccountID)
            {
                GameCardObj card1 = INetInterfaceTools.FindCardBymID((int)CardMid, playerInfoList[indx].mHandCards);
                playerInfoList[indx].mHandCards.Remove(card1);
                LibCardObj otherlib = INetInterfaceTools.FindCardLibByMid(CardMid, playerInfoList[indx].mOtherCardLib);
                if(otherlib!=null)
                {
                    if(card1.mType==EGameObjType.Skill)
                    {
                        playerInfoList[indx].HandOtherCount -= 1;
                        otherlib.mInLib = 1;
                    }
                    else
                    {
                        // Any non-skill card here is treated as a potion. At zero charges,
                        // HandOtherCount is not lowered and the entry stays drawn.
                        otherlib.mDrugCanUseNum-=1;
                        if(otherlib.mDrugCanUseNum>0)
                        {
                            playerInfoList[indx].HandOtherCount -= 1;
                            otherlib.mInLib = 1;
                        }
                    }
                }
            }          
        }
    
        /// <summary>
        /// Turns server drop records into display cards and raises GameEnd with them. Card drops
        /// become neutrals when the card config has no hooked hero and soldiers otherwise, with
        /// attack, hp and cost copied. Material and potion drops carry only IDs and type. Other
        /// drop types are skipped. Each proto ID must exist in the matching static table, because
        /// the dictionary indexers throw on a missing key.
        /// </summary>
        public override void ClientGameOverMgr(List<GlobalDefine.DropItems> DropCards)
        {
            List<GameCardObj> gameoverCards = new List<GameCardObj>();
            GameTool.Log(DropCards.Count);
            foreach (DropItems drop in DropCards)
            {
                switch (drop.mDropType)
                {
                    case EDropType.Card:
                        CardConfigData ca = StaticDataMgr.mInstance.cardConfigDataMa[drop.mProtoID];
                        GameCardObj card = new GameCardObj();
                        card.mID = drop.mID;
                        card.mProtoID = drop.mProtoID;
                        if (ca.mHookHeroID == 0)
                        {
                            card.mType = EGameObjType.Neutra;
                        }
                        else
                        {
                            card.mType = EGameObjType.Soldier;
                        }
                        card.mAtk = ca.mAttack;
                        card.mHp = ca.mHp;
                        card.mExpendmagic = ca.mCost;
                        gameoverCards.Add(card);
                        break;
                    case EDropType.Material:
                        MaterialData mateial = StaticDataMgr.mInstance.materialDataMap[drop.mProtoID];
                        GameCardObj mateialcard = new GameCardObj();
                        mateialcard.mID = drop.mID;
                        mateialcard.mType = EGameObjType.Material;                      
                        mateialcard.mProtoID = mateial.mID;
                        gameoverCards.Add(mateialcard);
                        break;
                    case EDropType.Potion:
                        DrugConfigData durg = StaticDataMgr.mInstance.drugConfigDataMap[drop.mProtoID];
                        GameCardObj kard = new GameCardObj();
                        kard.mID = drop.mID;
                        kard.mProtoID = durg.mID;
                        kard.mType = EGameObjType.Potion;
                        gameoverCards.Add(kard);
                        break;
                }
            }
           OnChangeStage(EGameStage.GameEnd, mCurTurnAccountID, gameoverCards, null);
        }

        /// <summary>
        /// Keeps continuous buffs in step with the board on both desks. mIndx is the player index
        /// ClientTargetTurn checks each buff's trigger turn against. Source buffs (mContinuetype 1)
        /// reapply their effect to the partner slot or a hero when the target lacks it. Received
        /// buffs are removed once their source, found through mTriggerID, is no longer present.
        /// Buffs are walked backward so removals do not skip any.
        /// </summary>
        public void ClientContinueBuff(int mIndx)
        {
            for (int j = 0; j < playerInfoList[0].mDeskCards.Count; j++)
            {
                GameCardObj card = playerInfoList[0].mDeskCards[j];                                              
                for (int i = card.mCarryBuffs.Count-1; i >= 0; i--)
                {
                    CarryBuff buff = card.mCarryBuffs[i];
                    // The third argument is the side that owns the card (0 here, 1 in the second
                    // loop), so trigger-turn rules are judged from the owner's point of view.
                    bool tirgetturn = ClientTargetTurn(buff, mIndx, 0);

                    if (buff.mContinuetype == 1)
                    {
                        foreach (int effID in buff.mEffectID)
                        {
                            SkillAndBuffEffect effect = gameDateMgr.SabEffect(effID);
                            switch (effect.mskillType)
                            {
                                // T_Side aims at the partner slot. From slot 2 that is 3, and from
                                // slot 5 it is 4. The effect is applied only if the card there
                                // does not already hold the carried buff.
                                case ESkillType.T_Side:
                                    int slotdx = card.mSlotIdx;
                                    if (slotdx % 2 == 0)
                                    {
                                        slotdx += 1;
                                    }
                                    else
                                    {
                                        slotdx -= 1;
                                    }

                                    
                                    if (!(ClientTargetCardHavebuff(effect.mCarryBuffID, slotdx, playerInfoList[0].mDeskCards)) && tirgetturn)
                                    {

                                        ClientEffectUseType(card, effect, ClientEffectTarget(card, effect, playerInfoList[0].mDeskCards, playerInfoList[1].mDeskCards));
                                    }
                                   
                                    break;
                                // Seen from player 0's desk, other checks slot 9 on player 1's
                                // desk and self checks slot 8 on player 0's desk before
                                // reapplying.
                                case ESkillType.T_Hero:
                                    if (effect.mSkillTarget == ESkillTarget.other)
                                    {
                                        if (!ClientTargetCardHavebuff(effect.mCarryBuffID, 9, playerInfoList[1].mDeskCards) && tirgetturn)
                                        {
                                           

                                            ClientEffectUseType(card, effect, ClientEffectTarget(card, effect, playerInfoList[0].mDeskCards, playerInfoList[1].mDeskCards));
                                           
                                        }
                                    }
                                    else if (effect.mSkillTarget == ESkillTarget.self)
                                    {
                                        if (!ClientTargetCardHavebuff(effect.mCarryBuffID, 8, playerInfoList[0].mDeskCards) && tirgetturn)
                                        {
                                           

                                            ClientEffectUseType(card, effect, ClientEffectTarget(card, effect, playerInfoList[0].mDeskCards, playerInfoList[1].mDeskCards));
                                            
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // A received buff on a hero stays while any desk card on the chosen side
                        // carries a buff whose ID equals mTriggerID. A false trigger-turn check
                        // also counts as found as soon as any buff is examined, so the buff is
                        // kept. Only buffs with a nonzero mTriggerID are ever removed.
                        if (card.mType == EGameObjType.Hero)
                        {
                            switch (buff.mBuffTarget)
                            {
                                case ESkillTarget.self:
                                    bool oldCardHaveTrigger = false;
                                    foreach (GameCardObj newbuffcard in playerInfoList[0].mDeskCards)
                                    {
                                        foreach (CarryBuff bu in newbuffcard.mCarryBuffs)
                                        {
                                            if (buff.mTriggerID == bu.mBuffID || tirgetturn == false)
                                            {
                                                oldCardHaveTrigger = true;
                                                break;
                                            }
                                        }
                                        if (oldCardHaveTrigger)
                                        {
                                            break;
                                        }
                                    }
                                    if (!oldCardHaveTrigger)
                                    {
                                        if (buff.mTriggerID != 0)
                                        {
                                            ClientRemoveBuff(buff, card);
                                        }
                                    }
                                    break;
                                case ESkillTarget.other:
                                    bool newCardHaveTrigger = false;
                                    foreach (GameCardObj oldbuffcard in playerInfoList[1].mDeskCards)
                                    {
                                        foreach (CarryBuff bu in oldbuffcard.mCarryBuffs)
                                        {
                                            if (buff.mTriggerID == bu.mBuffID || tirgetturn == false)
                                            {
                                                newCardHaveTrigger = true;
                                                break;
                                            }
                                        }
                                        if (newCardHaveTrigger)
                                        {
                                            break;
                                        }
                                    }
                                    if (!newCardHaveTrigger)
                                    {
                                        if (buff.mTriggerID != 0)
                                        {
                                            ClientRemoveBuff(buff, card);
                                        }
                                    }
                                    break;
                            }


                        }
                        else
                        {
                            // A received buff on a non-hero card depends on its partner slot. If
                            // the partner is gone, or no longer has the buff named by mTriggerID,
                            // the buff is removed. This is checked only on turns where the buff's
                            // trigger turn applies.
                            int slotdx2 = card.mSlotIdx;
                            if (slotdx2 % 2 == 0)
                            {
                                slotdx2 += 1;
                            }
                            else
                            {
                                slotdx2 -= 1;
                            }
                            if (buff.mTriggerID != 0 && tirgetturn)
                            {
                                GameCardObj fangguanghou = INetInterfaceTools.FindCardBySlotIndx((byte)slotdx2, playerInfoList[0].mDeskCards, false);
                                if (fangguanghou == null || (fangguanghou != null && INetInterfaceTools.FindBuffByID(buff.mTriggerID, fangguanghou.mCarryBuffs) == null))
                                {
                                    ClientRemoveBuff(buff, card);
                                }
                            }
                        }
                    }
                  
                }
            }
            // Mirrors the player 0 pass for player 1's desk, with the desks swapped as acting and
            // opposing sides. The hero slots also swap: other checks slot 8 on player 0's desk and
            // self checks slot 9 on player 1's.
            for (int j = 0; j < playerInfoList[1].mDeskCards.Count; j++)
            {
                GameCardObj card = playerInfoList[1].mDeskCards[j];              
                for (int i = card.mCarryBuffs.Count-1; i >= 0 ; i--)
                {
                    CarryBuff buff2 = card.mCarryBuffs[i];
                    bool tirgetturn = ClientTargetTurn(buff2, mIndx, 1);
                    if (buff2.mContinuetype == 1)
                    {
                        foreach (int effID in buff2.mEffectID)
                        {
                            SkillAndBuffEffect effect = gameDateMgr.SabEffect(effID);
                            switch (effect.mskillType)
                            {
                                case ESkillType.T_Side:
                                    int slotdx = card.mSlotIdx;
                                    if (slotdx % 2 == 0)
                                    {
                                        slotdx += 1;
                                    }
                                    else
                                    {
                                        slotdx -= 1;
                                    }                                   
                                    if (!(ClientTargetCardHavebuff(effect.mCarryBuffID, slotdx, playerInfoList[1].mDeskCards)) && tirgetturn)
                                    {
                                        ClientEffectUseType(card, effect, ClientEffectTarget(card, effect, playerInfoList[1].mDeskCards, playerInfoList[0].mDeskCards));
                                    }
                            
                                    break;
                                case ESkillType.T_Hero:
                                    if (effect.mSkillTarget == ESkillTarget.other)
                                    {
                                        if (!ClientTargetCardHavebuff(effect.mCarryBuffID, 8, playerInfoList[0].mDeskCards) && tirgetturn)
                                        {
                                            ClientEffectUseType(card, effect, ClientEffectTarget(card, effect, playerInfoList[1].mDeskCards, playerInfoList[0].mDeskCards));
                                        }
                                    }
                                    else if (effect.mSkillTarget == ESkillTarget.self)
                                    {
                                        if (!ClientTargetCardHavebuff(effect.mCarryBuffID, 9, playerInfoList[1].mDeskCards) && tirgetturn)
                                        {
                                            ClientEffectUseType(card, effect, ClientEffectTarget(card, effect, playerInfoList[1].mDeskCards, playerInfoList[0].mDeskCards));
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        if (card.mType == EGameObjType.Hero)
                        {
                            switch (buff2.mBuffTarget)
                            {
                                case ESkillTarget.self:
                                    bool oldCardHaveTrigger = false;
                                    foreach (GameCardObj newbuffcard in playerInfoList[1].mDeskCards)
                                    {
                                        foreach (CarryBuff bu in newbuffcard.mCarryBuffs)
                                        {

                                            // Unlike the player 0 pass, a source buff on a card in
                                            // the hero's own slot does not count here.
                                            if ((buff2.mTriggerID == bu.mBuffID && card.mSlotIdx != newbuffcard.mSlotIdx) || tirgetturn == false)
                                            {
                                                oldCardHaveTrigger = true;
                                                break;
                                            }
                                        }
                                        if (oldCardHaveTrigger)
                                        {
                                            break;
                                        }
                                    }
                                    if (!oldCardHaveTrigger)
                                    {
                                        if (buff2.mTriggerID != 0)
                                        {
                                            ClientRemoveBuff(buff2, card);
                                        }
                                    }
                                    break;
                                case ESkillTarget.other:
                                    bool newCardHaveTrigger = false;
                                    foreach (GameCardObj oldbuffcard in playerInfoList[0].mDeskCards)
                                    {
                                        foreach (CarryBuff bu in oldbuffcard.mCarryBuffs)
                                        {
                                            if ((buff2.mTriggerID == bu.mBuffID && card.mSlotIdx != oldbuffcard.mSlotIdx) || tirgetturn == false)
                                            {
                                                newCardHaveTrigger = true;
                                                break;
                                            }
                                        }
                                        if (newCardHaveTrigger)
                                        {
                                            break;
                                        }
                                    }
                                    if (!newCardHaveTrigger)
                                    {
                                        if (buff2.mTriggerID != 0)
                                        {
                                            ClientRemoveBuff(buff2, card);
                                        }
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            int slotdx2 = card.mSlotIdx;
                            if (slotdx2 % 2 == 0)
                            {
                                slotdx2 += 1;
                            }
                            else
                            {
                                slotdx2 -= 1;
                            }
                            if (buff2.mTriggerID != 0 && tirgetturn)
                            {
                                GameCardObj fangguanghou = INetInterfaceTools.FindCardBySlotIndx((byte)slotdx2, playerInfoList[1].mDeskCards, false);
                                if (fangguanghou == null || (fangguanghou != null && INetInterfaceTools.FindBuffByID(buff2.mTriggerID, fangguanghou.mCarryBuffs) == null))
                                {
                                    ClientRemoveBuff(buff2, card);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies or removes Rage bonuses on desk cards from their owner's hero hp. A card whose
        /// Rage buff triggers on ST_HeroHp gets its first effect's buff while the hero is at half
        /// hp or less, and loses that buff above half.
        /// </summary>
        public void ClientHeroHpChangeBuff()
        {
            for (int j = 0; j < 2; j++)
            {
                for (int m = 0; m < playerInfoList[j].mDeskCards.Count; m++)
                {
                    GameCardObj card = playerInfoList[j].mDeskCards[m];
                    CarryBuff buff = INetInterfaceTools.FindBuffByBuffEffect(EBuffEffect.Be_Rage,card.mCarryBuffs,0);
                    if (buff != null && buff.mTriggertime == ESkillTriggerTime.ST_HeroHp)
                    {
                        SkillAndBuffEffect effect = gameDateMgr.SabEffect(buff.mEffectID[0]);
                        CarryBuff buf2 = INetInterfaceTools.FindBuffByID(effect.mCarryBuffID, card.mCarryBuffs);
                        float hp = playerInfoList[j].mHeroInfo.mHp;
                        float maxHp = playerInfoList[j].mHeroInfo.mInitHp;
                       
                        // The boundary is inclusive. With max 1000, hp 500 gives 0.5 and applies
                        // the bonus, while hp 501 removes it. The bonus is added only once, since
                        // an existing copy is checked first.
                        if (hp / maxHp <= 0.5f)
                        {
                            if (buf2 == null)
                            {
                                List<GameCardObj> targetcards = new List<GameCardObj>();
                                targetcards.Add(card);
                                ClientEffectUseType(card, effect, targetcards);
                            }
                        }
                        else
                        {
                            if (buf2 != null)
                            {
                                ClientRemoveBuff(buf2, card);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reports whether a card in the given slot holds a buff with buffID. Each match counts
        /// only while its cover cap is -1 or above the running count, so a match whose cap is 0
        /// never counts. If no card sits in the slot, the answer is false.
        /// </summary>
        public bool ClientTargetCardHavebuff(int buffID, int slot, List<GameCardObj> cardlist)
        {
            for (int i = 0; i < cardlist.Count; i++)
            {
                if (cardlist[i].mSlotIdx == slot)
                {
                    int cover = 0;
                    foreach (CarryBuff bu in cardlist[i].mCarryBuffs)
                    {
                        if (bu.mBuffID == buffID)
                        {
                            if (bu.mCovercout == -1 || cover < bu.mCovercout)
                            {
                                cover++;
                            }
                        }
                    }
                    if (cover != 0)
                    {
                        return true;
                    }

                }
            }
            return false;
        }
        /// <summary>
        /// Removes a buff with the same ID from card and records a RemoveBuff action. Removing a
        /// Strong buff with mContinuetype 1 also strips every Strong buff with mContinuetype 0 from
        /// the card in the partner slot. Any other buff records the attack change its removal
        /// causes and only the first match is removed.
        /// </summary>
        public void ClientRemoveBuff(CarryBuff buff, GameCardObj card)
        {

            for (int i = 0; i < card.mCarryBuffs.Count; i++)
            {
                CarryBuff buf = card.mCarryBuffs[i];
                if (buf.mBuffID == buff.mBuffID)
                {
                    // Strong with mContinuetype 1 is the source side of a pair bonus. The
                    // partner's received Strong buffs go with it, through recursive calls.
                    if (buff.mBuffEffect == EBuffEffect.Be_Strong && buff.mContinuetype == 1)
                    {
                        PlayAction action = new PlayAction();
                        action.mActionType = EActionType.RemoveBuff;
                        action.mtype = card.mType;
                        action.mSrcCardID = (int)card.mID;
                        action.mSkillOrBuffProtoID = buff.mBuffID;                        
                        PlayActions.Add(action);
                        card.mCarryBuffs.RemoveAt(i);
                        int slotid = card.mSlotIdx;
                        int sledix = 0;
                        List<GameCardObj> cards=null;
                        if (slotid % 2 == 0)
                        {
                            sledix = slotid + 1;
                        }
                        else
                        {
                            sledix = slotid - 1;
                        }
                        // Slots 0 to 3 use player 0's desk, and every other slot, including 8,
                        // uses player 1's.
                        if(slotid>=0 && slotid<=3)
                        {
                            cards=playerInfoList[0].mDeskCards;
                        }
                        else
                        {
                            cards=playerInfoList[1].mDeskCards;
                        }
                            for (int m = 0; m < cards.Count; m++)
                            {
                                for (int s = 0; s < cards[m].mCarryBuffs.Count; s++)
                                {
                                    CarryBuff bb = cards[m].mCarryBuffs[s];
                                    if (cards[m].mSlotIdx == sledix && bb.mContinuetype == 0 && bb.mBuffEffect == EBuffEffect.Be_Strong)
                                    {
                                        ClientRemoveBuff(bb, cards[m]);
                                    }
                                }
                            }
                      
                        
                    }
                    else
                    {

                        PlayAction action = new PlayAction();
                        action.mActionType = EActionType.RemoveBuff;
                        action.mtype = card.mType;
                        action.mSrcCardID = (int)card.mID;
                        action.mSkillOrBuffProtoID = buff.mBuffID;                        
                        // value is base attack plus any negative Strong buffs.
                        int value=card.mAtk;
                        foreach (CarryBuff b in card.mCarryBuffs)
                        {
                            if (b.mBuffEffect == EBuffEffect.Be_Strong && b.mBuffEffectNum < 0)
                            {

                                value += b.mBuffEffectNum;
                            }
                        }
                        
                        // The change is reported only when the result does not exceed initial
                        // attack. With mAtk 2, initial 2 and a +3 buff, -3 + 2 = -1, which is at
                        // most 2, so the action reports -3. When the condition fails, the action
                        // keeps its default change.
                        if ((-buf.mBuffEffectNum+value)<=card.mInitAtk)
                        {
                            action.mChangeNum = -buf.mBuffEffectNum;
                        } 
                        PlayActions.Add(action);
                        card.mCarryBuffs.RemoveAt(i);
                        break;
                    }

                    
                }
            }

        }

        /// <summary>
        /// Stores the PvP reward amount before raising GameEnd, so listeners can read pvpMoney when
        /// they handle the stage change.
        /// </summary>
        public override  void ClientPvpGameOverMgr(int moneyNum)
        {
            pvpMoney = moneyNum;
            OnChangeStage(EGameStage.GameEnd, mCurTurnAccountID, null, null);
        }

        /// <summary>
        /// Decides whether a buff acts on this turn. indx is the index of the player whose turn is
        /// being judged, and accout is the side that owns the card. EBT_Self needs both to be the
        /// same account, EBT_Other needs them to differ, EBT_Both always passes, and EBT_Null and
        /// any other value never pass.
        /// </summary>
        public bool ClientTargetTurn(CarryBuff buff, int indx, int accout)
        {
            bool result = false;
            long curaccoun = playerInfoList[indx].mAccountID;
            switch (buff.mBuffTrigetTurn)
            {
                case EBuffTrigetTurn.EBT_Self:
                    if (curaccoun == playerInfoList[accout].mAccountID)
                    {
                        result = true;
                    }
                    break;
                case EBuffTrigetTurn.EBT_Both:
                    result = true;
                    break;
                case EBuffTrigetTurn.EBT_Other:
                    if (curaccoun != playerInfoList[accout].mAccountID)
                    {
                        result = true;
                    }
                    break;
                case EBuffTrigetTurn.EBT_Null:
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns 0 when player 0 holds the turn and 1 otherwise, including when mCurTurnAccountID
        /// matches neither player.
        /// </summary>
        public int playerindx()
        {
            if (playerInfoList[0].mAccountID == mCurTurnAccountID)
            {
                return 0;
            }
            return 1;
        }

        #region 废弃代码

        /// <summary>
        /// The response handlers in this region all have empty bodies, so the messages passed to
        /// them change nothing.
        /// </summary>
        public override void ClientSendEmjoyResponse()
        {
        }
        public override void ClientReadyResponse(MsgClientGetReadyResponse mMsg)
        {
            
        }
        public override void ClientEndDealResponse(MsgIssueCardOverResponse mMsg)
        {
            
        }
        public override void ClientPlayerPlaceCardResponse(MsgPlaceCardResponse mMsg)
        {
            
        }
        public override void ClientPlayactionEndResponse(MsgPlaceCardOverResponse mMsg)
        {
            
        }
        public override void ClientEndResultResponse(MsgEndOfTurnResponse mMsg)
        {
            
        }
        public override void ClientSettleResultResponse(MsgPlayAnimationOverResponse msg)
        {
            
        }
        public override void ClientPlayerDieResponse(MsgHeroDeadResponse msg)
        {
            
        }
        #endregion
    }
}
