/*
 * Holds one candidate sequence of card placements together with its score.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
namespace Game{
	public class PlaceCardPlan{
		public float score;
		public List<CardPlan> cards;
		public bool iscanuse = true;
		public PlaceCardPlan(List<CardPlan> cardplans){
			// Keeps the caller's list itself, not a copy.
			cards = cardplans;
			GameRobotCalculation calulation = new GameRobotCalculation ();
			score=calulation.Calculation (cards);

			// A score below -100000 marks the plan unusable; exactly -100000 stays usable.
			if (score < -100000) {
				iscanuse = false;
			}

		}
	}
	public class CardPlan{
		public bool isClient;
		public GameCardObj card = new GameCardObj();
		/// <summary>
		/// 13 is only a field default; the constructor always overwrites it.
		/// </summary>
		public byte mSlot =13;
		public CardPlan(GameCardObj mCard, byte Slot){
			card = mCard;
			mSlot = Slot;
		}
	}
}
