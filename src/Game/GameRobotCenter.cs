/*
 * Enumerates every sequence of card plays the AI side can afford this turn and hands each one to
 * GameRobot for storage. computePlaceCardPlan sets up the slot index lists, the crystal budget and
 * the cloning helper, then starts ComputePlan with an empty plan and sets GameRobot's isEnd flag
 * once the whole search returns. ComputePlan searches depth-first: for each affordable hand card
 * and each legal slot it copies the current plan, appends the card, records the result as a scored
 * PlaceCardPlan and recurses on a further copy. ThisslotIndxNull decides whether a slot is taken,
 * checking both the real board and the cards already planned.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

namespace Game{
	public class GameRobotCenter{
		/// <summary>
		/// Player-side slots 0 to 3 plus hero slot 8; PT_Other cards are placed here.
		/// </summary>
		private List<byte> localdeskIndx;
		/// <summary>
		/// AI-side slots 4 to 7 plus hero slot 9; PT_Self cards are placed here.
		/// </summary>
		private List<byte> enemydeskIndx;
		private GameRobotDate robotdate;
		public GameRobotCenter(){
		}

		/// <summary>
		/// Must run before ComputePlan, which reads the index lists, robotdate and EnemyCryNums set
		/// here.
		/// </summary>
		public void computePlaceCardPlan(){


			localdeskIndx = new List<byte>();
			enemydeskIndx = new List<byte>();
			for (int i = 0; i < 4; i++) {
				localdeskIndx.Add((byte)i);
				enemydeskIndx.Add((byte)(i+4));
			}
			localdeskIndx.Add (8);
			enemydeskIndx.Add (9);
			GameRobot.mInstance.EnemyCryNums = GameLogic.mInstance.enemyPlayerinfo.crystalNum;

			robotdate = GameRobot.mInstance.robotDate;

			List<CardPlan> cardlist = new List<CardPlan> ();
			ComputePlan (cardlist);

			GameRobot.mInstance.isEnd = true;
		}

		/// <summary>
		/// Plancard is the sequence built so far. A hand card whose mID is already in it is
		/// skipped, so the recursion depth never exceeds the hand size. The same cards played in a
		/// different order still produce separate plans. Nothing is done unless GameRobot.isStart
		/// is set.
		/// </summary>
		public void ComputePlan(List<CardPlan> Plancard){
			if (!GameRobot.mInstance.isStart) return;

			for (int i = 0; i < GameRobot.mInstance.HandCards.Count; i++) {
				GameCardObj cloneCard = robotdate.CardClone (GameLogic.mInstance.enemyPlayerinfo.mAccountID, GameRobot.mInstance.HandCards [i]);
				bool isContinue = true;
				for (int j = 0; j < Plancard.Count; j++) {
					if (cloneCard.mID == Plancard [j].card.mID) {
						isContinue = false;
					}
				}
				if (isContinue) {
					// Remaining budget is the start crystals, minus each planned card's cost, plus
					// any E_Spy refunds. Example: 5 crystals and one planned card costing 3 whose
					// first skill has an E_Spy effect of 2 leave 4, so a 4-cost card still fits.
					int cryNums = GameRobot.mInstance.EnemyCryNums;
					for (int j = 0; j < Plancard.Count; j++) {
						cryNums -= Plancard [j].card.mExpendmagic;
						bool spyCounted = false;
						// Only the first carried skill is read; a card without skills refunds nothing.
						foreach (int skillID in Plancard[j].card.carrySkills.Take(1).SelectMany(s => s.mEffectId)) {
							SkillAndBuffEffect skilleffect = robotdate.gameDate.SabEffect (skillID);
							if (skilleffect.mSkillEffect == ESkillEffect.E_Spy) {
								// isClient marks that a planned card's E_Spy refund was counted;
								// spyCounted keeps one planned card from being refunded twice here.
								if (!spyCounted) {
									spyCounted = true;
									Plancard [j].isClient = true;
									cryNums += skilleffect.mSkillEffectNum;
								}
							}

						}

					}
					// PT_Self checks the AI board and AIDeskCard, and PT_Other checks the player
					// board and PlayerDeskCard. PT_Both adds no plan.
					if (cloneCard.mExpendmagic <= cryNums) {
						switch (cloneCard.mPlaceCardTarget) {
						case PlaceCardTarget.PT_Self:
							switch (cloneCard.mPlaceCardType) {
							// The slot needs a live card. Hero slot 9 is excluded here and is
							// handled by PC_HeroCard.
							case PlaceCardTargetType.PC_HaveCard:
								for (int j = 0; j < enemydeskIndx.Count; j++) {
									// A fresh copy for each slot keeps sibling branches from
									// sharing the appended card.
									List<CardPlan> cardlist1 = robotdate.placeCardClone (Plancard);
									if (enemydeskIndx [j] != 9) {
										if (!ThisslotIndxNull (GameRobot.mInstance.AIDeskCard, cardlist1, enemydeskIndx [j])) {
											CardPlan cardplan = new CardPlan (cloneCard, enemydeskIndx [j]);
											cardlist1.Add (cardplan);
											PlaceCardPlan plancarplan = new PlaceCardPlan (cardlist1);
											GameRobot.mInstance.Add (plancarplan);
											// The stored plan keeps cardlist1, so the recursion
											// works on its own copy and cannot alter the recorded
											// plan's list.
											List<CardPlan> cardlist2 = robotdate.placeCardClone (cardlist1);
											ComputePlan (cardlist2);
										}
									}
								}
								break;
							case PlaceCardTargetType.PC_HeroCard:
								List<CardPlan> herolist = robotdate.placeCardClone(Plancard);
								if (!ThisslotIndxNull (GameRobot.mInstance.AIDeskCard, herolist, 9)) {
									CardPlan cardplan = new CardPlan (cloneCard, 9);
									herolist.Add (cardplan);
									PlaceCardPlan plancarplan = new PlaceCardPlan (herolist);
									GameRobot.mInstance.Add (plancarplan);
									List<CardPlan> cardlist3 = robotdate.placeCardClone (herolist);
									ComputePlan (cardlist3);
								}
								break;
							// Only free slots qualify. enemydeskIndx includes 9, so an empty hero
							// slot is offered as well.
							case PlaceCardTargetType.PC_NoCard:
								for (int j = 0; j < enemydeskIndx.Count; j++) {
									List<CardPlan> cardlist3 = robotdate.placeCardClone (Plancard);
									if (ThisslotIndxNull (GameRobot.mInstance.AIDeskCard, cardlist3, enemydeskIndx [j])) {
										CardPlan cardplan = new CardPlan (cloneCard, enemydeskIndx [j]);
										cardlist3.Add (cardplan);
										PlaceCardPlan plancarplan = new PlaceCardPlan (cardlist3);
										GameRobot.mInstance.Add (plancarplan);
										List<CardPlan> cardlist4 = robotdate.placeCardClone (cardlist3);
										ComputePlan (cardlist4);
									}
								}
								break;

							}
							break;
						case PlaceCardTarget.PT_Other:
							switch (cloneCard.mPlaceCardType) {
							// Mirrors the PT_Self branch against the player's board, with hero
							// slot 8 excluded.
							case PlaceCardTargetType.PC_HaveCard:
								for (int j = 0; j < localdeskIndx.Count; j++) {
									List<CardPlan> cardlist1 = robotdate.placeCardClone (Plancard);
									if (localdeskIndx [j] != 8) {
										if (!ThisslotIndxNull (GameRobot.mInstance.PlayerDeskCard, cardlist1, localdeskIndx [j])) {
											CardPlan cardplan = new CardPlan (cloneCard, localdeskIndx [j]);
											cardlist1.Add (cardplan);
											PlaceCardPlan plancarplan = new PlaceCardPlan (cardlist1);
											GameRobot.mInstance.Add (plancarplan);
											List<CardPlan> cardlist2 = robotdate.placeCardClone (cardlist1);
											ComputePlan (cardlist2);
										}
									}
								}
								break;
							case PlaceCardTargetType.PC_HeroCard:
								List<CardPlan> herolist = robotdate.placeCardClone(Plancard);
								if (!ThisslotIndxNull (GameRobot.mInstance.PlayerDeskCard, herolist, 8)) {
									CardPlan cardplan = new CardPlan (cloneCard, 8);
									herolist.Add (cardplan);
									PlaceCardPlan plancarplan = new PlaceCardPlan (herolist);
									GameRobot.mInstance.Add (plancarplan);
									List<CardPlan> cardlist3 = robotdate.placeCardClone (herolist);
									ComputePlan (cardlist3);
								}
								break;
							case PlaceCardTargetType.PC_NoCard:
								for (int j = 0; j < localdeskIndx.Count; j++) {
									List<CardPlan> cardlist3 = robotdate.placeCardClone (Plancard);
									if (ThisslotIndxNull (GameRobot.mInstance.PlayerDeskCard, cardlist3, localdeskIndx [j])) {
										CardPlan cardplan = new CardPlan (cloneCard, localdeskIndx [j]);
										cardlist3.Add (cardplan);
										PlaceCardPlan plancarplan = new PlaceCardPlan (cardlist3);
										GameRobot.mInstance.Add (plancarplan);
										List<CardPlan> cardlist4 = robotdate.placeCardClone (cardlist3);
										ComputePlan (cardlist4);
									}
								}
								break;

							}
							break;
						case PlaceCardTarget.PT_Both:
							switch (cloneCard.mPlaceCardType) {
							case PlaceCardTargetType.PC_HeroCard:
								break;
							}
							break;
						}
					}
				}
			}

		}

		/// <summary>
		/// Returns true when neither the board nor the plan has a card with mHp above 0 at mslot.
		/// Cards at 0 hp or lower leave the slot free, and empty lists give true.
		/// </summary>
		public bool ThisslotIndxNull(List<GameCardObj> DeskCard,List<CardPlan> planCard,byte mslot){
			bool isytrue =  true;
			for (int i = 0; i < DeskCard.Count; i++) {
				if(DeskCard [i].mSlotIdx==mslot&&DeskCard [i].mHp>0){
					isytrue = false;
				}
			}
			for (int i = 0; i < planCard.Count; i++) {
				if(planCard [i].mSlot==mslot&&planCard [i].card.mHp>0){
					isytrue = false;
				}
			}
			return isytrue;
		}


	}
}
