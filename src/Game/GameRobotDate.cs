/*
 * Builds fresh card objects for the AI search so that planned moves never touch the live board
 * cards. GameCardClone rebuilds a card from its account, ids, type and slot through
 * GameDateMgr.CardObj instead of copying its fields, and CardListClone, placeCardClone and
 * CardClone all route through it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Game{
	public class GameRobotDate{
		/// <summary>
		/// This is read when the object is constructed, so GameLogic and its netInterface must
		/// already exist.
		/// </summary>
		public GameDateMgr gameDate=GameLogic.mInstance.netInterface.gameDateMgr;
		public GameRobotDate(){

		}

		public GameCardObj GameCardClone(long mAccountID,long mID,int mProtoID,EGameObjType mCardType,byte mslotx){

			GameCardObj cloneCard = null;
			// Heroes take their current and initial hp from playerInfoList entry 0 when the
			// account is the local player, and from entry 1 otherwise. Other types keep whatever
			// CardObj gives them.
			if (mCardType == EGameObjType.E_Hero) {
				cloneCard = gameDate.CardObj (mAccountID, mID, mProtoID, 1, mCardType);
				if (mAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID) {
					cloneCard.mHp = GameLogic.mInstance.netInterface.playerInfoList [0].mHeroInfo.mHp;
					cloneCard.mInitHp = GameLogic.mInstance.netInterface.playerInfoList [0].mHeroInfo.mInitHp;
				} else {
					cloneCard.mInitHp  = GameLogic.mInstance.netInterface.playerInfoList [1].mHeroInfo.mInitHp;
					cloneCard.mHp =  GameLogic.mInstance.netInterface.playerInfoList [1].mHeroInfo.mHp;
				}
			} else {
				cloneCard = gameDate.CardObj (mAccountID, mID, mProtoID, 0, mCardType);
			}
			cloneCard.mSlotIdx = mslotx;
			return cloneCard;
		}

		public List<GameCardObj> CardListClone(long mAccountID,List<GameCardObj> Cards){
			List<GameCardObj> mCardLIst= new List<GameCardObj> ();
			for (int i = 0; i < Cards.Count; i++) {
				GameCardObj mCard = GameCardClone( mAccountID, Cards [i].mID, Cards [i].mProtoID, Cards [i].mType, Cards [i].mSlotIdx);
				mCardLIst.Add (mCard);
			}
			return mCardLIst;
		}

		public List<CardPlan> placeCardClone(List<CardPlan> placeCard){
			List<CardPlan> Cardlist = new List<CardPlan> ();
			for (int i = 0; i < placeCard.Count; i++) {
				// Each card is rebuilt under the enemy account and keeps its plan slot. isClient
				// is not carried over and starts false.
				CardPlan cardplan = new CardPlan (CardClone (GameLogic.mInstance.enemyPlayerinfo.mAccountID, placeCard [i].card), placeCard [i].mSlot);
				Cardlist.Add (cardplan);
			}
			return Cardlist;
		}
		public  GameCardObj CardClone(long mAccountID,GameCardObj card){
			return GameCardClone (mAccountID, card.mID, card.mProtoID, card.mType, card.mSlotIdx );
		}
	}
}
