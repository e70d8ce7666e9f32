/*
 * Simulates the server's handling of a place-card request against local player data. placeAtion
 * finds the card in the acting player's hand, checks the target slot, and moves the card from the
 * hand to a desk or back to its card library. It returns a PlayAction describing the result.
 * BackAction builds the rejection, PlaceCard performs the hand-to-desk move, and handcard keeps
 * the last card looked up. The slot rules treat 0 to 3 as player 0's desk and 4 to 7 as player
 * 1's.
 */
using System.Collections.Generic;
using GlobalDefine;

namespace Game
{
    public class VirtualServerCard
    {

        public int localplayerIndx = 0;
        public int enemyplayerIndx = 1; 
        public GameCardObj handcard;
        public GameDateMgr gameDateMgr;
        public VirtualServerCard()
        {

        }
        public PlayAction placeAtion(long mCurTurnAccountID, GameCardObj controlCardInfo,PlayerInfo[] playerInfoList)
        {
           
            PlayAction action = new PlayAction();
            // An account that matches neither player falls back to index 0.
            int plyerindx = 0;
            if (mCurTurnAccountID == playerInfoList[0].mAccountID)
            {
                plyerindx = localplayerIndx;
            }
            else if (mCurTurnAccountID == playerInfoList[1].mAccountID)
            {
                plyerindx = enemyplayerIndx;
            }
            handcard = new GameCardObj();
            handcard = INetInterfaceTools.FindCardBymID((int)controlCardInfo.mID, playerInfoList[plyerindx].mHandCards);
            action.mtype = controlCardInfo.mType;
            action.mActionType = EActionType.PlaceCard;
            action.mSrcAccountID = playerInfoList[plyerindx].mAccountID;
            action.mSrcCardID = (int)controlCardInfo.mID;
            switch (controlCardInfo.mType)
            {
                case EGameObjType.Soldier:
                case EGameObjType.Neutra:
                   
                    // A slot already taken on either desk rejects the play with a Back action. If
                    // the card was not found in hand, the PlaceCard action is returned unchanged
                    // and without a slot.
                    if (INetInterfaceTools.FindCardBySlotIndx(
                            controlCardInfo.mSlotIdx,
                            playerInfoList[0].mDeskCards,false)
                            != null
                            ||
                         INetInterfaceTools.FindCardBySlotIndx(
                            controlCardInfo.mSlotIdx,
                            playerInfoList[1].mDeskCards, false)
                            != null)
                    {
                        if (handcard!= null)
                        {
                            action =BackAction(handcard.mID);
                        }
                    }
                    else if(mCurTurnAccountID ==playerInfoList[0].mAccountID)//自己的牌桌
                    {
                        // On player 0's turn, a PT_Self card must use slots 0 to 3 on player 0's
                        // desk, and any other target must use 4 to 7 on player 1's desk. Example:
                        // a non-self card at slot 5 is placed, while at slot 2 it is sent back.
                        if(handcard.mPlaceCardTarget == PlaceCardTarget.PT_Self)
                        {
                            if (controlCardInfo.mSlotIdx > 3)
                            {
                                action = BackAction(handcard.mID);
                            }
                            else
                            {
                                action.mSlotIdx = controlCardInfo.mSlotIdx;
                                PlaceCard(handcard, controlCardInfo.mSlotIdx, playerInfoList[0], playerInfoList[0]);
                            }
                        }
                        else if (controlCardInfo.mSlotIdx < 4 || controlCardInfo.mSlotIdx >= 8)
                        {
                            action = BackAction(handcard.mID);
                        }
                        else
                        {
                            action.mSlotIdx = controlCardInfo.mSlotIdx;
                            PlaceCard(handcard, controlCardInfo.mSlotIdx, playerInfoList[0], playerInfoList[1]);
                        }
                    }
                    else//对方的牌桌
                    {
                        // On player 1's turn the ranges swap. PT_Self cards need slots 4 to 7 and
                        // land on player 1's desk, and other cards need 0 to 3 and land on player
                        // 0's desk.
                        if (handcard.mPlaceCardTarget == PlaceCardTarget.PT_Self)
                        {
                            if (controlCardInfo.mSlotIdx < 4 || controlCardInfo.mSlotIdx >= 8)
                            {
                                action = BackAction(handcard.mID);
                            }
                            else
                            {
                                action.mSlotIdx = controlCardInfo.mSlotIdx;
                                PlaceCard(handcard, controlCardInfo.mSlotIdx, playerInfoList[1], playerInfoList[1]);
                            }
                        }
                        else if (controlCardInfo.mSlotIdx > 3)
                        {
                            action = BackAction(handcard.mID);
                        }
                        else
                        {
                            action.mSlotIdx = controlCardInfo.mSlotIdx;
                            PlaceCard(handcard, controlCardInfo.mSlotIdx, playerInfoList[1], playerInfoList[0]);
                        }
                    }
                    break;
                case EGameObjType.Skill:
                case EGameObjType.Potion:
                    
                    // Skill and potion cards go back to the card library instead of a desk. A
                    // skill is always marked as in the library, but a potion only while uses
                    // remain: 2 uses drop to 1 and it returns, while 1 drops to 0 and mInLib is
                    // left as it was.
                    handcard.mSlotIdx = controlCardInfo.mSlotIdx;
                    var lib= INetInterfaceTools.FindCardLibByMid(handcard.mID, playerInfoList[plyerindx].mOtherCardLib);
                    if(controlCardInfo.mType ==EGameObjType.Skill)
                    {
                        lib.mInLib =1;
                    }
                    else if(controlCardInfo.mType ==EGameObjType.Potion)
                    {
                        lib.mDrugCanUseNum--;
                        if(lib.mDrugCanUseNum>0)
                        {
                            lib.mInLib = 1;
                        }
                    }
                    playerInfoList[plyerindx].mHandCards.Remove(handcard);
                    // These cards lower HandOtherCount, while desk placements lower
                    // HandSoldierCount in PlaceCard.
                    playerInfoList[plyerindx].HandOtherCount--;
                    break;
            }

            return action;
        }
        /// <summary>
        /// The Back action carries only the action type and card ID. Account, object type and slot
        /// keep their defaults.
        /// </summary>
        public  PlayAction BackAction(long mID)
        {
 

            var action = new PlayAction
            {
                mActionType = EActionType.Back,
            };
            action.mSrcCardID = (int)mID;
            return action;
        }
        /// <summary>
        /// hplayerinfo loses the card from its hand and its soldier count drops by one.
        /// dplayerinfo, which may be the other player, gains the card on its desk at the new slot.
        /// </summary>
        public void PlaceCard(GameCardObj card, byte indx,
            PlayerInfo hplayerinfo, PlayerInfo dplayerinfo)
        {
            card.mSlotIdx = indx;
            hplayerinfo.mHandCards.Remove(card);
            hplayerinfo.HandSoldierCount--;

            dplayerinfo.mDeskCards.Add(card);
           
        }



    }
}
