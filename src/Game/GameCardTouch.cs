/*
 * Works out which desk slots a selected card may be played on, and lights those slots. ChooseSlot
 * reads the card's placement rule (target side, target kind, needed card count) from static config
 * by the card's proto ID. It starts from every slot in GameLogic's desk list and removes each slot
 * that fails the rule. The tests use slot indices, which account took the first turn in
 * InstantPvP, and the desk cards of the local and enemy players. AddEffect then puts a highlight
 * object on each slot still in the list, unless the card costs more crystals than the local player
 * has. SelectThisCard runs ChooseSlot then AddEffect; UnselectThisCard sets the card back to
 * OnHand and hides the highlights.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Sits on a card object next to a GameCardBase. Its placement fields, cardslot and SoltEffect
    /// persist between selections, and each selection overwrites them.
    /// </summary>
    public class GameCardTouch : MonoBehaviour
    {
        //the type of card
        public EGameObjType CardType;

        //the type of card touched
        [HideInInspector]
        public CardTouchState TouchState = CardTouchState.CantChoose;

        //the number of needed card
        private int PlaceCardNeedNum;

        [HideInInspector]
        private Vector3 CardPos;

        /// <summary>
        /// GamePlayer.RemoveHandCard sets this to false on the card it takes out of HandCard or
        /// othercard.
        /// </summary>
        [HideInInspector]
        public bool isCanTouch;

        [HideInInspector]
        public bool isCanChoose;

        public GameObject Cardeffect;

        public bool isInit;

        //the target used to play the card can place
        [HideInInspector]
        public PlaceTarget placetarget;

        //what type the target have
        [HideInInspector]
        public PlaceTargetType placetype;

        //the list of slots can place
        [HideInInspector]
        public List<GameObject> cardslot = new List<GameObject>();

        //the effect of lighting the slot
        [HideInInspector]
        public List<GameObject> SoltEffect = new List<GameObject>();

        [HideInInspector]
        public bool iscanPrize = true;

        public void InitCardPos()
        {
        }

        public void UpDateCardPos()
        {
        }

        //when card is touched
        public void SelectThisCard()
        {

            // ChooseSlot must run first, because AddEffect lights whatever cardslot holds at that
            // moment. In the other order, the slots from the previous selection would be lit.
            // Selecting does not change TouchState.
            ChooseSlot();
            AddEffect();
        }

        //when card is not touched
        public void UnselectThisCard()
        {
            // This is the only place in this class that sets TouchState.
            TouchState = CardTouchState.OnHand;
            // Hides and drops the highlights; cardslot keeps the slots from the last ChooseSlot.
            RemoveEffect();
        }

        //find all the slots can place
        public void ChooseSlot()
        {
            // A new list is built on each call, so slots removed by an earlier selection come
            // back. The filters below only ever remove entries. They walk the list from the end,
            // so RemoveAt never shifts an index still to be visited. Any placetarget/placetype
            // pair with no filter keeps the full desk list: PT_Null, PT_Both with anything but
            // PC_HaveCard, and any value that reaches a default branch.
            cardslot = new List<GameObject>();

            //initiate the slots home
            for(int i=0;i< GameLogic.mInstance.deskIndx.Length; i++)
            {
                // Every test below identifies a slot by its DeskSlot.mSlotIdx, not by its position
                // in deskIndx.
                cardslot.Add(GameLogic.mInstance.deskIndx[i]);
            }

            //to see what kind of card the card is then to see what kind of target the card need
            switch (CardType)
            {
                // The switch uses this component's CardType field, while AddEffect checks
                // GameCardBase.cardType instead. Neutra and Soldier both read cardConfigDataMa,
                // keyed by the GameCardBase proto ID. A type not listed here leaves placetarget,
                // placetype and PlaceCardNeedNum at whatever the previous call, or the field
                // defaults, set.
                case EGameObjType.Neutra:
                    CardConfigData b = StaticDataMgr.mInstance.cardConfigDataMa[this.gameObject.GetComponent<GameCardBase>().mProtoID];
                    placetarget = (PlaceTarget)b.NPlaceTarget;
                    placetype = (PlaceTargetType)b.mPlaceCardType;
                    PlaceCardNeedNum = b.mPlaceCardNeedNum;
                    break;
                // Potion cards take their rule from drugConfigDataMap; they are also the only type
                // AddEffect exempts from the crystal check.
                case EGameObjType.Potion:
                    DrugConfigData d = StaticDataMgr.mInstance.drugConfigDataMap[this.gameObject.GetComponent<GameCardBase>().mProtoID];
                    placetarget = (PlaceTarget)d.NPlaceTarget;
                    placetype = (PlaceTargetType)d.mPlaceCardType;
                    PlaceCardNeedNum = d.mPlaceCardNeedNum;
                    break;
                // Skill cards read skillCardDataMap with the same proto ID key.
                case EGameObjType.Skill:
                    SkillCardData a = StaticDataMgr.mInstance.skillCardDataMap[this.gameObject.GetComponent<GameCardBase>().mProtoID];
                    placetarget = (PlaceTarget)a.NPlaceTarget;
                    placetype = (PlaceTargetType)a.mPlaceCardType;
                    PlaceCardNeedNum = a.mPlaceCardNeedNum;
                    break;
                case EGameObjType.Soldier:
                    CardConfigData c = StaticDataMgr.mInstance.cardConfigDataMa[this.gameObject.GetComponent<GameCardBase>().mProtoID];
                    placetarget = (PlaceTarget)c.NPlaceTarget;
                    placetype = (PlaceTargetType)c.mPlaceCardType;
                    PlaceCardNeedNum = c.mPlaceCardNeedNum;
                    break;
                default:
                    break;
            }

            // Three index ranges recur below: 0 to 3, 4 to 7, and 8 and 9, which AddEffect
            // enlarges as hero slots. In InstantPvP the branch depends on whether the local
            // account took the first turn. Outside InstantPvP, most of the cases below apply the
            // same test as the first-turn branch.
            switch (placetarget)
            {
                case PlaceTarget.PT_Self:

                    switch (placetype)
                    {
                        // A slot stays only when one of the local player's desk cards sits on it
                        // and the slot is not 8 or 9. The flag starts true and a match sets it
                        // false; a slot whose flag is still true is removed. All three branches
                        // run the same test. Example: local cards on slots 2 and 8 leave only slot
                        // 2.
                        case PlaceTargetType.PC_HaveCard:
                            
                            for (int i = cardslot.Count - 1; i >= 0; i--)
                            {
                                bool TmpIsCanPlace = true;
                                byte TmpSlotId = cardslot[i].GetComponent<DeskSlot>().mSlotIdx;

                                if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                                {
                                    
                                    if (GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                    {
                                        foreach (GameObject item in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                        {
                                            if(item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId
                                                &&(TmpSlotId != 8&&TmpSlotId!=9))
                                            {
                                                TmpIsCanPlace = false;
                                                break;
                                            }
                                        }
                                        
                                    }
                                    else
                                    {
                                        foreach (GameObject item in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                        {
                                            if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId
                                                && (TmpSlotId != 9 && TmpSlotId != 8))
                                            {
                                                TmpIsCanPlace = false;
                                                break;
                                            }
                                        }
                                        
                                    }
                                }
                                else
                                {
                                    foreach (GameObject item in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                    {
                                        if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId
                                            &&(TmpSlotId != 8&&TmpSlotId!=9))
                                        {
                                            TmpIsCanPlace = false;
                                            break;
                                        }
                                    }
                                }

                                if (TmpIsCanPlace)
                                {
                                    // A flag still true means no local card matched this slot, so
                                    // the card cannot target it.
                                    cardslot.RemoveAt(i);
                                }
                            }
                            break;
                        // Keeps empty slots on the local side. In InstantPvP the first-turn player
                        // keeps 0 to 3 and the other player keeps 4 to 7. In both cases a slot is
                        // dropped if any local desk card sits on it. Only the local player's cards
                        // are checked here, so a slot that holds only an enemy card passes the
                        // occupancy test.
                        case PlaceTargetType.PC_NoCard:
                            for (int i = cardslot.Count - 1; i >= 0; i--)
                            {                                
                                byte TmpSlotId = cardslot[i].GetComponent<DeskSlot>().mSlotIdx;
                                if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                                {
                                    if (GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                    {
                                        
                                        // The range test removes the slot and continues, so an
                                        // out-of-range slot is removed once and never reaches the
                                        // occupancy loop.
                                        if (TmpSlotId < 8 && TmpSlotId >= 4 
                                            || TmpSlotId >= 8)
                                        {
                                            cardslot.RemoveAt(i);
                                            continue;
                                        }
                                       
                                        foreach (GameObject item in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                        {
                                            if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId)
                                            {
                                                cardslot.RemoveAt(i);
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        
                                        // The second player's range test drops 0 to 3 and both 8
                                        // and 9, leaving 4 to 7.
                                        if (TmpSlotId < 4 && TmpSlotId >= 0
                                            || TmpSlotId >= 8)
                                        {
                                            cardslot.RemoveAt(i);
                                            continue;
                                        }
                                        
                                        foreach (GameObject item in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                        {
                                            if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId )
                                            {
                                                cardslot.RemoveAt(i);
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Outside InstantPvP the range test drops 4 to 7 and indices
                                    // above 8. Slot 8 is not excluded by it, unlike the first-turn
                                    // branch.
                                    if (TmpSlotId < 8 && TmpSlotId >= 4
                                            || TmpSlotId > 8)
                                    {
                                        cardslot.RemoveAt(i);
                                    }
                                   

                                    foreach (GameObject item in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                    {
                                        if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId)
                                        {
                                            cardslot.RemoveAt(i);
                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                        // The count check runs before any slot filtering. With PlaceCardNeedNum 2,
                        // the local player needs at least 3 desk cards (3 - 1 = 2, and 2 >= 2).
                        // With fewer, cardslot is cleared and nothing gets highlighted. When the
                        // check passes, each slot is filtered by a side range and then by local
                        // occupancy.
                        case PlaceTargetType.PC_CardNum:
                            if (GameLogic.mInstance.localPlayerinfo.DeskCard.Count - 1 >= PlaceCardNeedNum)
                            {
                                for (int i = cardslot.Count - 1; i >= 0; i--)
                                {
                                    byte TmpSlotId = cardslot[i].GetComponent<DeskSlot>().mSlotIdx;
                                    if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                                    {
                                        if (GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                        {
                                            
                                            // The first-turn and non-PvP range tests drop 4 to 7
                                            // and indices above 8, leaving 0 to 3 and 8 as
                                            // candidates.
                                            if (TmpSlotId < 8 && TmpSlotId >= 4 
                                                || TmpSlotId > 8)
                                            {
                                                cardslot.RemoveAt(i);
                                            }                                                                                        
                                            foreach (GameObject item in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                            {
                                                if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId )
                                                {
                                                    cardslot.RemoveAt(i);
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            
                                            // The second player's range test drops 0 to 3 and slot
                                            // 8, leaving 4 to 7 and 9 as candidates.
                                            if (TmpSlotId < 4 && TmpSlotId >= 0
                                                || TmpSlotId == 8)
                                            {
                                                cardslot.RemoveAt(i);
                                            }
                                            foreach (GameObject item in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                            {
                                                if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId)
                                                {
                                                    cardslot.RemoveAt(i);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        
                                        if (TmpSlotId < 8 && TmpSlotId >= 4
                                                || TmpSlotId > 8)
                                        {
                                            cardslot.RemoveAt(i);
                                        }
                                        foreach (GameObject item in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                        {
                                            if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId)
                                            {
                                                cardslot.RemoveAt(i);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                cardslot.Clear();
                            }
                            break;
                        // Keeps slots that already hold a card of either player. The exception is
                        // slot 8 for the first-turn player and outside InstantPvP, or slot 9 for
                        // the second InstantPvP player, which is always dropped. Example outside
                        // InstantPvP: an enemy card on slot 5 and a local card on slot 8 leave
                        // slot 5 only.
                        case PlaceTargetType.PC_NoHero:

                            for (int i = cardslot.Count - 1; i >= 0; i--)
                            {
                                byte TmpSlotId = cardslot[i].GetComponent<DeskSlot>().mSlotIdx;
                                if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                                {
                                    
                                    if (GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                    {
                                        if (TmpSlotId == 8)
                                        {
                                            cardslot.RemoveAt(i);
                                            continue;
                                        }
                                        // Starts true and turns false when a local or enemy card
                                        // is on the slot; it stays true only for an empty slot,
                                        // which is then removed. Both lists are scanned in full,
                                        // with no break.
                                        bool NotAllowPlayHeroCard = true;
                                        foreach (GameObject item in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                        {
                                            if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId)
                                            {
                                                NotAllowPlayHeroCard = false;
                                            }
                                        }
                                        foreach (GameObject item in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                                        {
                                            if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId)
                                            {
                                                NotAllowPlayHeroCard = false;
                                            }
                                        }
                                        if (NotAllowPlayHeroCard)
                                        {
                                            cardslot.RemoveAt(i);
                                        }
                                    }
                                    else
                                    {
                                        if (TmpSlotId == 9)
                                        {
                                            cardslot.RemoveAt(i);
                                            continue;
                                        }
                                        bool NotAllowPlayHeroCard = true;
                                        foreach (GameObject item in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                        {
                                            if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId)
                                            {
                                                NotAllowPlayHeroCard = false;
                                            }
                                        }
                                        foreach (GameObject item in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                                        {
                                            if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId)
                                            {
                                                NotAllowPlayHeroCard = false;
                                            }
                                        }
                                        if (NotAllowPlayHeroCard)
                                        {
                                            cardslot.RemoveAt(i);
                                        }
                                    }
                                }
                                else
                                {
                                    if (TmpSlotId == 8)
                                    {
                                        cardslot.RemoveAt(i);
                                        continue;
                                    }
                                    bool NotAllowPlayHeroCard = true;
                                    foreach (GameObject item in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                    {
                                        if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId)
                                        {
                                            NotAllowPlayHeroCard = false;
                                        }
                                    }
                                    foreach (GameObject item in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                                    {
                                        if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId)
                                        {
                                            NotAllowPlayHeroCard = false;
                                        }
                                    }
                                    if (NotAllowPlayHeroCard)
                                    {
                                        cardslot.RemoveAt(i);
                                    }
                                }

                            }
                            break;
                        // Occupancy is ignored here; only the side range decides. The first-turn
                        // player and non-PvP keep 0 to 3 and 8. The second InstantPvP player keeps
                        // 4 to 7 and 9.
                        case PlaceTargetType.PC_Null:

                            for (int i = cardslot.Count - 1; i >= 0; i--)
                            {
                                byte TmpSlotId = cardslot[i].GetComponent<DeskSlot>().mSlotIdx;

                                if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                                {
                                    if (GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                    {

                                        if (TmpSlotId < 8 && TmpSlotId >= 4
                                            || TmpSlotId > 8)
                                        {
                                            cardslot.RemoveAt(i);
                                        }
                                    }
                                    else
                                    {
                                        if (TmpSlotId < 4 && TmpSlotId >= 0
                                            || TmpSlotId == 8)
                                        {
                                            cardslot.RemoveAt(i);
                                        }
                                    }
                                }
                                else
                                {
                                    if (TmpSlotId < 8 && TmpSlotId >= 4
                                            || TmpSlotId > 8)
                                    {
                                        cardslot.RemoveAt(i);
                                    }
                                }
                            }
                            break;
                        // Leaves at most one slot. That is 8 for the first-turn player and outside
                        // InstantPvP, and 9 for the second InstantPvP player.
                        case PlaceTargetType.PC_HeroCard:

                            for (int i = cardslot.Count - 1; i >= 0; i--)
                            {
                                bool TmpIsCanPlace = true;
                                byte TmpSlotId = cardslot[i].GetComponent<DeskSlot>().mSlotIdx;

                                if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                                {

                                    if (GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                    {
                                        if (TmpSlotId != 8)
                                        {
                                            TmpIsCanPlace = false;
                                        }
                                    }
                                    else
                                    {
                                        if (TmpSlotId != 9)
                                        {
                                            TmpIsCanPlace = false;
                                        }
                                    }
                                }
                                else
                                {
                                    if (TmpSlotId != 8)
                                    {
                                        TmpIsCanPlace = false;
                                    }
                                }

                                if (!TmpIsCanPlace)
                                {
                                    cardslot.RemoveAt(i);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case PlaceTarget.PT_Other:
                    
                    switch (placetype)
                    {
                        // Same shape as the self case, but tested against the enemy's desk cards:
                        // a slot stays only if an enemy card sits on it. In InstantPvP, slots 8
                        // and 9 are always dropped. Outside InstantPvP only 9 is dropped, so an
                        // enemy card on slot 8 keeps that slot.
                        case PlaceTargetType.PC_HaveCard:

                            for (int i = cardslot.Count - 1; i >= 0; i--)
                            {
                                byte TmpSlotId = cardslot[i].GetComponent<DeskSlot>().mSlotIdx;
                                bool TmpIsCanPlace = true;

                                if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                                {
                                    if (GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                    {
                                        foreach (GameObject item in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                                        {
                                            if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId
                                               && (TmpSlotId != 9 && TmpSlotId != 8))
                                            {
                                                TmpIsCanPlace = false;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        foreach (GameObject item in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                                        {
                                            if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId
                                               && (TmpSlotId != 8 && TmpSlotId != 9))
                                            {
                                                TmpIsCanPlace = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (GameObject item in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                                    {
                                        if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId
                                           && TmpSlotId != 9)
                                        {
                                            TmpIsCanPlace = false;
                                            break;
                                        }
                                    }
                                }

                                if (TmpIsCanPlace)
                                {
                                    cardslot.RemoveAt(i);
                                }
                            }
                            break;
                        // Keeps slots on the listed ranges that hold no enemy card. The first-turn
                        // InstantPvP player keeps 4 to 7 and 9, the second player keeps 0 to 3,
                        // and non-PvP keeps 4 to 7. The flag marks a slot as placeable, so false
                        // means the slot is removed.
                        case PlaceTargetType.PC_NoCard:

                            for (int i = cardslot.Count - 1; i >= 0; i--)
                            {
                                bool TmpIsCanPlace = true;
                                byte TmpSlotId = cardslot[i].GetComponent<DeskSlot>().mSlotIdx;
                                if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                                {
                                    if (GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                    {
                                        if (TmpSlotId < 4
                                            || TmpSlotId == 8)
                                        {
                                            TmpIsCanPlace = false;
                                        }
                                    }
                                    else
                                    {
                                        if (TmpSlotId >= 4 && TmpSlotId < 8
                                            || (TmpSlotId == 8 || TmpSlotId == 9) )
                                        {
                                            TmpIsCanPlace = false;
                                        }
                                    }
                                }
                                else
                                {
                                    if (TmpSlotId < 4
                                            || TmpSlotId == 8
                                            || TmpSlotId == 9)
                                    {
                                        TmpIsCanPlace = false;
                                    }
                                }

                                // The enemy-card loop runs for every slot, whatever the range test
                                // decided. It can only clear the flag, never set it back.
                                foreach (GameObject item in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                                {
                                    if (item.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId)
                                    {
                                        TmpIsCanPlace = false;
                                    }
                                }

                                if (!TmpIsCanPlace)
                                {
                                    cardslot.RemoveAt(i);
                                }
                            }
                            break;
                        // All three branches keep slots 0 to 3 and 8. PlaceCardNeedNum and desk
                        // occupancy are not consulted in this case.
                        case PlaceTargetType.PC_CardNum:

                            for (int i = cardslot.Count - 1; i >= 0; i--)
                            {
                                byte TmpSlotId = cardslot[i].GetComponent<DeskSlot>().mSlotIdx;
                                if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                                {
                                    if (GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                    {
                                        if (TmpSlotId > 3 && TmpSlotId != 8)
                                        {
                                            cardslot.RemoveAt(i);
                                        }
                                    }
                                    else
                                    {
                                        if (TmpSlotId > 3 && TmpSlotId < 8
                                            || TmpSlotId > 8)
                                        {
                                            cardslot.RemoveAt(i);
                                        }
                                    }
                                }
                                else
                                {
                                    if (TmpSlotId > 3 && TmpSlotId != 8)
                                    {
                                        cardslot.RemoveAt(i);
                                    }
                                }
                            }
                            break;
                        // Same filter as PC_CardNum above: slots 0 to 3 and 8 remain in every
                        // branch, with no occupancy check.
                        case PlaceTargetType.PC_Null:

                            for (int i = cardslot.Count - 1; i >= 0; i--)
                            {
                                byte TmpSlotId = cardslot[i].GetComponent<DeskSlot>().mSlotIdx;
                                if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                                {
                                    if (GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                    {
                                        if (TmpSlotId > 3 && TmpSlotId != 8)
                                        {
                                            cardslot.RemoveAt(i);
                                        }
                                    }
                                    else
                                    {
                                        if (TmpSlotId > 3 && TmpSlotId < 8
                                           || TmpSlotId > 8)
                                        {
                                            cardslot.RemoveAt(i);
                                        }
                                    }
                                }
                                else
                                {
                                    if (TmpSlotId > 3 && TmpSlotId != 8)
                                    {
                                        cardslot.RemoveAt(i);
                                    }
                                }
                            }
                            break;
                        // Keeps a single slot: 9 for the first-turn player and outside InstantPvP,
                        // 8 for the second InstantPvP player.
                        case PlaceTargetType.PC_HeroCard:

                            for (int i = cardslot.Count - 1; i >= 0; i--)
                            {
                                byte TmpSlotId = cardslot[i].GetComponent<DeskSlot>().mSlotIdx;
                                if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
                                {
                                    if (GameLogic.mInstance.netInterface.mFirstTurnAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                                    {
                                        if (TmpSlotId != 9)
                                        {
                                            cardslot.RemoveAt(i);
                                        }
                                    }
                                    else
                                    {
                                        if (TmpSlotId != 8)
                                        {
                                            cardslot.RemoveAt(i);
                                        }
                                    }
                                }
                                else
                                {
                                    if (TmpSlotId != 9)
                                    {
                                        cardslot.RemoveAt(i);
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case PlaceTarget.PT_Both:

                    switch (placetype)
                    {
                        // The candidates are 0 to 3 and 8, whatever the game type. A candidate
                        // stays only when a local card is on it and an enemy card sits exactly
                        // four indices higher. Example: a local card on slot 2 and an enemy card
                        // on slot 6 keep slot 2; with slot 6 empty, slot 2 is removed.
                        case PlaceTargetType.PC_HaveCard:

                            for (int i = cardslot.Count - 1; i >= 0; i--)
                            {
                                byte TmpSlotId = cardslot[i].GetComponent<DeskSlot>().mSlotIdx;
                                if (TmpSlotId > 3 && TmpSlotId < 8
                                    || TmpSlotId > 8)
                                {
                                    cardslot.RemoveAt(i);
                                }
                                else
                                {
                                    bool TmpIsCanPlace = true;
                                    foreach (GameObject self in GameLogic.mInstance.localPlayerinfo.DeskCard)
                                    {
                                        if (self.GetComponent<GameCardBase>().mSlotIdx == TmpSlotId)
                                        {
                                            foreach (GameObject other in GameLogic.mInstance.enemyPlayerinfo.DeskCard)
                                            {
                                                // Pairs each local slot with the enemy slot four
                                                // above it, the same offset that separates the 0 to
                                                // 3 and 4 to 7 ranges.
                                                if (other.GetComponent<GameCardBase>().mSlotIdx - 4 == TmpSlotId)
                                                {
                                                    TmpIsCanPlace = false;
                                                }
                                            }
                                        }
                                    }
                                    if (TmpIsCanPlace)
                                    {
                                        cardslot.RemoveAt(i);
                                    }
                                }
                            }
                            break;
                        // No filter, so every desk slot stays in cardslot.
                        case PlaceTargetType.PC_HeroCard:

                            break;
                        default:
                            break;
                    }
                    break;
                // PT_Null also applies no filter; the full desk list is kept.
                case PlaceTarget.PT_Null:
                    break;
                default:
                    break;
            }

        }

        //remove the highlight of slot
        public void RemoveEffect()
        {
            // Effect objects are only deactivated and dropped from the list, not destroyed.
            // Walking backwards lets RemoveAt run inside the loop without skipping entries.
            if (SoltEffect.Count > 0)
            {
                for (int i = SoltEffect.Count - 1; i >= 0; i--)
                {
                    SoltEffect[i].SetActive(false);
                    SoltEffect.RemoveAt(i);
                }
            }
            SoltEffect.Clear();
        }

        //add the highlight of slot
        public void AddEffect()
        {
            // Clearing first stops highlights from an earlier selection piling up on slots that no
            // longer qualify.
            RemoveEffect();

            // A non-potion card whose mExpendmagic exceeds the local crystalNum loses all its
            // slots, so nothing lights up. Example: cost 5 with 4 crystals clears cardslot, while
            // cost 4 with 4 crystals keeps it. The cleared list stays empty until the next
            // ChooseSlot.
            if (gameObject.GetComponent<GameCardBase>().cardType != EGameObjType.Potion)
            {
                if (gameObject.GetComponent<GameCardBase>().mExpendmagic > GameLogic.mInstance.localPlayerinfo.crystalNum)
                {
                    cardslot.Clear();
                }
            }

            if (cardslot != null)
            {
                foreach (GameObject go in cardslot)     //add the highlight of slot
                {
                    // Fetches one highlight object per remaining slot from PrestrainEffect by
                    // name. It is parented to the slot and reset to the slot's local origin, with
                    // zero rotation and unit scale.
                    GameObject E = PrestrainEffect.mInstance.OriginalEffects("kapaidaiji");
                    E.transform.SetParent(go.transform);
                    E.transform.localPosition = new Vector3(0, 0, 0);
                    E.transform.localEulerAngles = new Vector3(0, 0, 0);
                    E.transform.localScale = new Vector3(1,1,1);
                    if (go.GetComponent<DeskSlot>().mSlotIdx == 8 || go.GetComponent<DeskSlot>().mSlotIdx == 9)//special highlight of hero slot
                    {
                        E.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                    }
                    // Recorded so that RemoveEffect can hide it on the next selection or on
                    // unselect.
                    SoltEffect.Add(E);
                }
            }
        }
    }
}
