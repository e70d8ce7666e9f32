/*
 * Simulates card skills, effects and buffs on two shared desk lists, changing card hp and buff
 * lists in place and writing skillscore into the GameRobotCalculation passed in. A skill enters
 * through ClientCarCarrySkill or ClientUseSkill, and each of its effect ids goes through
 * ClientEffectTarget to pick cards and then ClientEffectUseType to apply them. ClientEffectUseType
 * drops dead targets, changes hp in ClientPromptEffect, then adds buffs in ClientAddBuff.
 * ClientContinueBuff replays action-type buffs across both desks, and ClientCarryBuff applies an
 * acting card's buffs against one target. Skill, effect and buff data come from the gameDateMgr
 * read once when the object is built.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;
namespace Game
{
	public class GameRobotSkill  
	{
		/// <summary>
		/// The constructor stores the caller's list references rather than copies, so every hp and
		/// buff change made here shows in the caller's desk lists.
		/// </summary>
		private List<GameCardObj> AiDeskCard;
		private List<GameCardObj> PlayerDeskCard;
		/// <summary>
		/// Read in the field initializer, which runs before the constructor body, so
		/// GameLogic.mInstance and its netInterface must already exist when this object is created.
		/// </summary>
		private GameDateMgr gameDateMgr=GameLogic.mInstance.netInterface.gameDateMgr;
		public GameRobotSkill(List<GameCardObj> mAiDeskCard,List<GameCardObj> mPlayerDeskCard)
		{
			AiDeskCard = mAiDeskCard;
			PlayerDeskCard = mPlayerDeskCard;
		}


		/// <summary>
		/// Sets skillscore to 100 before anything else, so the score is reset even when the trigger
		/// time does not match and no skill runs; only TS_Null and TS_HeroHp do anything.
		/// </summary>
		public void ClientCarCarrySkill(GameCardObj card,ESkillTriggerTime triggertime,GameRobotCalculation calculation)
		{
			calculation.skillscore=100;
			if (card.mTriggerTime==triggertime)
			{
				switch (card.mSkillTrigger)
				{
				case SkillTrigger.TS_Null:
					// With no trigger condition, the first carried skill is looked up again in
					// gameDateMgr by its id and used.
					ClientUseSkill(card,gameDateMgr.carrySkill(card.carrySkills[0].mSkillID),calculation);
					break;
				case SkillTrigger.TS_HeroHp:
					
					// Hp comes from playerInfoList entry 1, not from the card, so this trigger
					// follows that player's hero.
					float mInitHp=GameLogic.mInstance.netInterface.playerInfoList[1].mHeroInfo.mInitHp;
					float mHp=GameLogic.mInstance.netInterface.playerInfoList[1].mHeroInfo.mHp;
					// mTriggerNum holds percent thresholds paired by index with carrySkills, so
					// carrySkills needs at least as many entries. Example: hp 30 of 100 gives 0.3;
					// with thresholds 50 and 20, index 0 matches and fires; on the next call skill
					// 0 is blocked and 0.3 <= 0.2 fails, so nothing fires.
					for (int i = 0; i < card.mTriggerNum.Count; i++)
					{
						if (mHp/mInitHp<=card.mTriggerNum[i]/100f)
						{
							if (card.carrySkills[i].isCanBeUse)
							{
								// Re-enabling every skill and then blocking only the one firing
								// stops the same threshold from firing twice in a row while
								// leaving the others free; the break lets at most one skill fire
								// per call.
								foreach(var item in card.carrySkills)
								{
									item.isCanBeUse=true;
								}
								card.carrySkills[i].isCanBeUse=false;
								ClientUseSkill(card,card.carrySkills[i],calculation);
								break;
							}
						}
					}
					break;
				} 
			}
		}

		/// <summary>
		/// AI cards are passed as the initiative side and player cards as the passive side.
		/// </summary>
		public void ClientUseSkill(GameCardObj card,CarrySkill carryskill,GameRobotCalculation calculation)
		{
			ClientEffectAndTarget(card,carryskill,AiDeskCard,PlayerDeskCard,calculation);		
		}

		public void ClientEffectAndTarget(GameCardObj card,CarrySkill skill,List<GameCardObj> initiativeCards,List<GameCardObj> passiveCards,GameRobotCalculation calculation)
		{
			// Each effect id is looked up twice, once to pick targets and once to apply; id 0
			// marks an empty entry and is skipped. Effects run in list order, so a later effect
			// sees hp and buffs already changed by earlier ones.
			for (int i = 0; i < skill.mEffectId.Count; i++) 
			{
				if (skill.mEffectId[i]!=0)
				{
					ClientEffectUseType(card,gameDateMgr.SabEffect(skill.mEffectId[i]),ClientEffectTarget(card,gameDateMgr.SabEffect(skill.mEffectId[i]),initiativeCards,passiveCards),calculation);
				}
			}

		}

		/// <summary>
		/// Returns a new list on each call; initiativeCards are the acting card's side and
		/// passiveCards the other. mSkillTarget picks the side and mskillType the rule; any pair
		/// not handled below gives an empty list. Cards with zero hp are still picked here and are
		/// dropped later by ClientEffectUseType.
		/// </summary>
		public List<GameCardObj> ClientEffectTarget(GameCardObj card,SkillAndBuffEffect effect,List<GameCardObj> initiativeCards,List<GameCardObj> passiveCards)
		{
			List<GameCardObj> mtargetCards = new List<GameCardObj> ();
			switch (effect.mSkillTarget) 
			{
			case ESkillTarget.self:
				switch (effect.mskillType) 
				{
				case ESkillType.T_Teams:
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						if (initiativeCards[i].mType == EGameObjType.Soldier || initiativeCards[i].mType == EGameObjType.Neutra) 
						{
							mtargetCards.Add (initiativeCards[i]);
						}
					}
					break;
				case ESkillType.T_AllCard:
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						mtargetCards.Add (initiativeCards [i]);
					}
					break;
				case ESkillType.T_One:
					// Takes at most the first card in the acting card's slot on each side, so up
					// to two cards, the initiative one first.
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						if (card.mSlotIdx == initiativeCards[i].mSlotIdx) 
						{
							mtargetCards.Add (initiativeCards [i]);
							break;
						}
					}
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						if (card.mSlotIdx == passiveCards[i].mSlotIdx) 
						{
							mtargetCards.Add (passiveCards [i]);
							break;
						}
					}
					break;
				case ESkillType.T_Follows:
					// The Hero check is on the acting card, not on the target: a Hero acting card
					// selects nothing, any other type selects every card sharing its slot on both
					// sides.
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						if (card.mSlotIdx == initiativeCards[i].mSlotIdx && card.mType !=EGameObjType.Hero) 
						{
							mtargetCards.Add (initiativeCards [i]);
						}
					}
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						if (card.mSlotIdx == passiveCards[i].mSlotIdx && card.mType !=EGameObjType.Hero) 
						{
							mtargetCards.Add (passiveCards [i]);
						}
					}
					break;
				case ESkillType.T_Hero:
					// Both branches pick the same cards: every Hero on the initiative side,
					// whatever the acting card's type.
					if (card.mType == EGameObjType.Soldier || card.mType == EGameObjType.Neutra)
					{
						for (int i = 0; i < initiativeCards.Count; i++) 
						{
							if (initiativeCards[i].mType == EGameObjType.Hero) 
							{
								mtargetCards.Add (initiativeCards [i]);
							}
						}
					}
					else
					{
						for (int i = 0; i < initiativeCards.Count; i++) 
						{
							if (initiativeCards [i].mType == EGameObjType.Hero) 
							{
								mtargetCards.Add (initiativeCards [i]);
							}
						}
					}
					break;
				case ESkillType.T_Player:
					// Matches by mID, so the acting card and any other initiative card with the
					// same mID are picked; T_CardSelf below uses the same rule.
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						if (initiativeCards [i].mID == card.mID) 
						{
							mtargetCards.Add (initiativeCards [i]);
						}
					}
					break;
				case ESkillType.T_Half:
					// Slots come in even/odd pairs: an even slot pairs with the next one and an
					// odd slot with the one before, e.g. 2 pairs with 3 and 5 pairs with 4.
					byte slothalf=card.mSlotIdx;
					byte slot=0;
					slothalf=(byte)(slothalf%2);
					if (slothalf==0) 
					{
						slot=(byte)(card.mSlotIdx+1);
					}
					else if(slothalf==1) 
					{
						slot=(byte)(card.mSlotIdx-1);
					}
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						// A card in either card.mSlotIdx or the paired slot is added.
						if (initiativeCards[i].mSlotIdx == card.mSlotIdx || initiativeCards[i].mSlotIdx == slot) 
						{
							mtargetCards.Add (initiativeCards[i]);
						}
					}
					break;
				case ESkillType.T_CardNum:
					// Takes the first mSkillTargetNum cards in list order that are not Heroes and
					// do not share the acting card's mID; a count of zero or less selects none.
					// Example: count 2 over Hero, A, B, C gives A and B.
					int num=effect.mSkillTargetNum;
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						if (num>0&&initiativeCards[i].mType != EGameObjType.Hero && initiativeCards[i].mID!=card.mID) 
						{
							num=num-1;
							mtargetCards.Add (initiativeCards[i]);
						}
					}
					break;
				case ESkillType.T_Side:
					// Only the paired slot is picked, not the acting card's own slot, e.g. a card
					// in slot 4 targets slot 5.
					byte side=card.mSlotIdx;
					byte slotside=0;
					side=(byte)(side%2);
					if (side==0) 
					{
						slotside=(byte)(card.mSlotIdx+1);
					}
					else if(side==1) 
					{
						slotside=(byte)(card.mSlotIdx-1);
					}
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						if (initiativeCards[i].mSlotIdx==slotside) 
						{
							mtargetCards.Add (initiativeCards[i]);
						}
					}
					break;
				case ESkillType.T_CardSelf:
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						if (initiativeCards[i].mID==card.mID) 
						{
							mtargetCards.Add (initiativeCards[i]);
						}
					}
					break;
				}
				break;
			case ESkillTarget.other:
				switch (effect.mskillType) 
				{
				case ESkillType.T_Teams:
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						if (passiveCards[i].mType == EGameObjType.Soldier || passiveCards[i].mType == EGameObjType.Neutra) 
						{
							mtargetCards.Add (passiveCards [i]);
						}
					}
					break;
				case ESkillType.T_AllCard:
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						mtargetCards.Add (passiveCards [i]);
					}
					break;
				case ESkillType.T_One:
					// Mirror of the self case: the passive card in the same slot comes first in
					// the list, then the initiative one.
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						if (card.mSlotIdx == passiveCards[i].mSlotIdx) 
						{
							mtargetCards.Add (passiveCards [i]);
							break;
						}
					}
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						if (card.mSlotIdx == initiativeCards[i].mSlotIdx) 
						{
							mtargetCards.Add (initiativeCards [i]);
							break;
						}
					}
					break;
				case ESkillType.T_Follows:
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						if (card.mSlotIdx == passiveCards[i].mSlotIdx && card.mType !=EGameObjType.Hero) 
						{
							mtargetCards.Add (passiveCards [i]);
						}
					}
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						if (card.mSlotIdx == initiativeCards[i].mSlotIdx && card.mType !=EGameObjType.Hero) 
						{
							mtargetCards.Add (initiativeCards [i]);
						}
					}
					break;
				case ESkillType.T_Hero:
					if (card.mType == EGameObjType.Soldier || card.mType == EGameObjType.Neutra)
					{
						for (int i = 0; i < passiveCards.Count; i++) 
						{
							if (passiveCards[i].mType == EGameObjType.Hero) 
							{
								mtargetCards.Add (passiveCards [i]);
							}
						}
					}
					else
					{
						for (int i = 0; i < passiveCards.Count; i++) 
						{
							if (passiveCards [i].mType == EGameObjType.Hero) 
							{
								mtargetCards.Add (passiveCards [i]);
							}
						}
					}
					break;
				case ESkillType.T_Target:
					int havecar=0;
					// Picks an awake passive card (isSleep 0) whose slot is 4 below the acting
					// card's, e.g. slot 5 targets slot 1; an acting card in slots 0 to 3 can never
					// match this way. When nothing matches, every passive Hero is targeted
					// instead.
					int index=card.mSlotIdx;
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						if (passiveCards[i].mSlotIdx+4==index&&passiveCards[i].isSleep==0) 
						{
							GameTool.Log("目标的位置 "+passiveCards[i].mSlotIdx);
							mtargetCards.Add (passiveCards [i]);
							havecar++;
						}
					}
					if (havecar==0)
					{
						for (int i = 0; i < passiveCards.Count; i++) 
						{
							if (passiveCards [i].mType == EGameObjType.Hero) 
							{
								mtargetCards.Add (passiveCards [i]);
							}
						}
					}
					break;
				case ESkillType.T_Player:
					// The check is on the acting card: a Hero selects every passive card, any
					// other type selects none.
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						if (card.mType == EGameObjType.Hero)
						{
							mtargetCards.Add (passiveCards [i]);
						}
					}
					break;
				case ESkillType.T_Half:
					byte slothalf=card.mSlotIdx;
					byte slot=0;
					slothalf=(byte)(slothalf%2);
					if (slothalf==0) 
					{
						slot=(byte)(card.mSlotIdx+1);
					}
					else if(slothalf==1) 
					{
						slot=(byte)(card.mSlotIdx-1);
					}
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						if (passiveCards[i].mSlotIdx == card.mSlotIdx && passiveCards[i].mSlotIdx == slot) 
						{
							mtargetCards.Add (passiveCards[i]);
						}
					}
					break;
				case ESkillType.T_CardNum:
					// Same count rule as the self case, applied to the passive side.
					int num=effect.mSkillTargetNum;
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						if (num>0&&passiveCards[i].mType !=EGameObjType.Hero && passiveCards[i].mID!=card.mID) 
						{
							num=num-1;
							mtargetCards.Add (passiveCards[i]);
						}
					}
					break;
				case ESkillType.T_Side:
					byte side=card.mSlotIdx;
					byte slotside=0;
					side=(byte)(side%2);
					if (side==0) 
					{
						slotside=(byte)(card.mSlotIdx+1);
					}
					else if(side==1) 
					{
						slotside=(byte)(card.mSlotIdx-1);
					}
					// The paired slot is shifted by 4 into the other range: a pair below 4 selects
					// passive slot pair+4, otherwise pair-4. Example: slot 0 pairs with 1 and
					// targets passive slot 5; slot 6 pairs with 7 and targets slot 3.
					if (slotside<4)
					{
						for (int i = 0; i < passiveCards.Count; i++) 
						{
							if (passiveCards[i].mSlotIdx-4==slotside) 
							{
								mtargetCards.Add (passiveCards[i]);
							}
						}
					}
					else
					{
						for (int i = 0; i < passiveCards.Count; i++) 
						{
							if (passiveCards[i].mSlotIdx+4==slotside) 
							{
								mtargetCards.Add (passiveCards[i]);
							}
						}
					}
					break;
				}
				break;
			// Only Hero, AllCard and Teams are handled for both sides; T_AllCard lists passive
			// cards first, the other two list initiative cards first.
			case ESkillTarget.both:
				switch (effect.mskillType) 
				{
				case ESkillType.T_Hero:
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						if (initiativeCards[i].mType == EGameObjType.Hero) 
						{
							mtargetCards.Add (initiativeCards [i]);
						}
					}
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						if (passiveCards[i].mType == EGameObjType.Hero) 
						{
							mtargetCards.Add (passiveCards [i]);
						}
					}
					break;
				case ESkillType.T_AllCard:
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						mtargetCards.Add (passiveCards [i]);
					}
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						mtargetCards.Add (initiativeCards [i]);
					}
					break;
				case ESkillType.T_Teams:
					for (int i = 0; i < initiativeCards.Count; i++) 
					{
						if (initiativeCards[i].mType == EGameObjType.Soldier || initiativeCards[i].mType == EGameObjType.Neutra) 
						{
							mtargetCards.Add (initiativeCards[i]);
						}
					}
					for (int i = 0; i < passiveCards.Count; i++) 
					{
						if (passiveCards[i].mType == EGameObjType.Soldier || passiveCards[i].mType == EGameObjType.Neutra) 
						{
							mtargetCards.Add (passiveCards [i]);
						}
					}
					break;
				}
				break;
			}
			return mtargetCards;
		}

		/// <summary>
		/// Removes cards with hp of 0 or less from targetcards itself, walking backward so RemoveAt
		/// does not shift entries not yet visited. Each caller in this file passes a freshly built
		/// list, so the desk lists keep their dead cards.
		/// </summary>
		public void ClientEffectUseType(GameCardObj card,SkillAndBuffEffect effect,List<GameCardObj> targetcards,GameRobotCalculation calculation)
		{
			for (int i = targetcards.Count-1; i >=0; i--)
			{
				if (targetcards[i].mHp<=0)
				{
					targetcards.RemoveAt(i);
				}
			}
			// Hp changes before any buff is added, so a shield added by this same effect does not
			// block this effect's own damage.
			ClientPromptEffect (card, effect, targetcards,calculation);
			switch (effect.mUseType) 
			{
			case SkillUseType.UT_Addbuff:
				// Buff id 0 means no buff; UT_Summon changes nothing here.
				if (effect.mCarryBuffID!=0)
				{
					CarryBuff buff=gameDateMgr.carryBuff(effect.mCarryBuffID);
					ClientAddBuff(card,buff,targetcards,calculation);
				}
				break;
			case SkillUseType.UT_Summon:
				break;
			}
		}

		public void ClientPromptEffect(GameCardObj card,SkillAndBuffEffect effect,List<GameCardObj> targetcards,GameRobotCalculation calculation)
		{
			// Only E_ChangeHp changes anything: a positive amount heals up to mInitHp and a
			// negative one damages down to 0. Example: hp 7 of 10 healed by 5 ends at 10; hp 3 hit
			// by -5 ends at 0. An amount of 0 does nothing.
			switch (effect.mSkillEffect)
			{
			case ESkillEffect.E_Buff:
				break;
			case ESkillEffect.E_ChangeHp:	
				int hurtnum=0;
				for (int i = targetcards.Count-1; i >=0; i--)
				{
					GameCardObj targetcard=targetcards[i];
						int num=effect.mSkillEffectNum;
						int mHp=targetcard.mHp;
						int initHp=targetcard.mInitHp;
						if (num>0)
						{
							if ((num+mHp)>=initHp)
							{
								targetcard.mHp=initHp;
								hurtnum++;
							}
							else
							{
								targetcard.mHp+=num;
								hurtnum++;
							}
						}
						else if(num<0)
						{
							// A Be_DivineShild buff on the target cancels the whole hit, but only
							// when mSpecialEffect is E_Null; any other special effect ignores the
							// shield. The shield buff is not removed here.
							bool isprodivinsh=true;
							if (effect.mSpecialEffect==ESpecialEffect.E_Null)
							{
								for (int j = 0; j < targetcard.mCarryBuffs.Count; j++)
								{
									CarryBuff buff=targetcard.mCarryBuffs[j];
									if (buff.mBuffEffect==EBuffEffect.Be_DivineShild)
									{
										isprodivinsh=false;
									}
								}
							}

							if (isprodivinsh)
							{
							if ((num+mHp)<0)
							{
								targetcard.mHp=0;	
								hurtnum++;
							}
							else
							{
								targetcard.mHp+=num;
								hurtnum++;
							}
						}
				}
			}
					break;
			}
		}

		/// <summary>
		/// Adds the one buff object passed in to each target; CarryBuff is a class, so all targets
		/// share it and a later change to it shows on every card. Most kinds skip a target that
		/// already holds a buff with the same mBuffEffect; a kind or continue type not handled
		/// leaves targets unchanged.
		/// </summary>
		public void ClientAddBuff(GameCardObj card,CarryBuff buff,List<GameCardObj> targetcards,GameRobotCalculation calculation)
		{
			switch (buff.mBuffEffect)
			{

			// ContinuousAtk, DivineShild, DoubleHit and HpSteal are added only with the CT_Round
			// continue type; any other continue type adds nothing.
			case EBuffEffect.Be_ContinuousAtk:
				if (buff.mContinuetype==EBuffContinueType.CT_Round)
				{
					for (int i = 0; i < targetcards.Count; i++)
					{
						GameCardObj targetcard=targetcards[i];
						bool isalready=false;
						foreach(CarryBuff buffe in targetcard.mCarryBuffs)
						{
							if(buffe.mBuffEffect==buff.mBuffEffect)
							{
								isalready=true;
							}
						}
						if(isalready==false)
						{
							targetcard.mCarryBuffs.Add(buff);
						}
					}
				}
				break;

			case EBuffEffect.Be_DivineShild:
				if (buff.mContinuetype==EBuffContinueType.CT_Round)
				{
					for (int i = 0; i < targetcards.Count; i++)
					{
						GameCardObj targetcard=targetcards[i];
						bool isalready=false;
						foreach(CarryBuff buffe in targetcard.mCarryBuffs)
						{
							if(buffe.mBuffEffect==buff.mBuffEffect)
							{
								isalready=true;
							}
						}
						if(isalready==false)
						{
							targetcard.mCarryBuffs.Add(buff);
						}
					}
				}
				break;

			case EBuffEffect.Be_DoubleHit:
				if (buff.mContinuetype==EBuffContinueType.CT_Round)
				{
					for (int i = 0; i < targetcards.Count; i++)
					{
						GameCardObj targetcard=targetcards[i];
						bool isalready=false;
						foreach(CarryBuff buffe in targetcard.mCarryBuffs)
						{
							if(buffe.mBuffEffect==buff.mBuffEffect)
							{
								isalready=true;
							}
						}
						if(isalready==false)
						{
							targetcard.mCarryBuffs.Add(buff);
						}
					}
				}
				break;

			case EBuffEffect.Be_Ice:
				if (buff.mContinuetype==EBuffContinueType.CT_Action)
				{
					for (int i = 0; i < targetcards.Count; i++)
					{
						GameCardObj targetcard=targetcards[i];
						bool isalready=false;
						foreach(CarryBuff buffe in targetcard.mCarryBuffs)
						{
							if(buffe.mBuffEffect==buff.mBuffEffect)
							{
								isalready=true;
							}
						}
						if(isalready==false)
						{
							// isCanBeTrigger is cleared on the shared buff object before it is
							// added.
							buff.isCanBeTrigger=false;
							targetcard.mCarryBuffs.Add(buff);
						}
					}
				}
				else
				{
					for (int i = 0; i < targetcards.Count; i++)
					{
						GameCardObj targetcard=targetcards[i];
						bool isalready=false;
						foreach(CarryBuff buffe in targetcard.mCarryBuffs)
						{
							// A new non-action Ice buff with rounds above 0 extends the existing
							// one instead of being added, e.g. 2 existing plus 3 new gives 5; with
							// 0 or -1 rounds nothing matches, so the new buff is added beside the
							// old one.
							if(buffe.mBuffEffect==buff.mBuffEffect&&buff.mContinueRound>0)
							{
								isalready=true;
								if (buff.mContinueRound!=-1)
								{
									buffe.mContinueRound+=buff.mContinueRound;
								}
							}
						}
						if(isalready==false)
						{targetcard.mCarryBuffs.Add(buff);}
					}
				}
				break;
			case EBuffEffect.Be_Null:break;
			case EBuffEffect.Be_Silence:
				if (buff.mContinuetype==EBuffContinueType.CT_Action)
				{
					for (int i = 0; i < targetcards.Count; i++)
					{
						GameCardObj targetcard=targetcards[i];
						bool isalready=false;
						foreach(CarryBuff buffe in targetcard.mCarryBuffs)
						{
							if(buffe.mBuffEffect==buff.mBuffEffect)
							{
								isalready=true;
							}
						}
						if(isalready==false)
						{
							buff.isCanBeTrigger=false;
							targetcard.mCarryBuffs.Add(buff);
						}
					}
				}
				else
				{
					for (int i = 0; i < targetcards.Count; i++)
					{
						GameCardObj targetcard=targetcards[i];
						bool isalready=false;
						foreach(CarryBuff buffe in targetcard.mCarryBuffs)
						{
							if(buffe.mBuffEffect==buff.mBuffEffect)
							{
								// Non-action Silence counts as present only when the new buff has
								// rounds above 0 or exactly -1; with 0 rounds it is added even if
								// a Silence buff is already there. Rounds are never extended here.
								if (buff.mContinueRound>0||buff.mContinueRound==-1)
								{
									isalready=true;
								}
							}
						}
						if(isalready==false)
						{
							targetcard.mCarryBuffs.Add(buff);
						}
					}
				}
				break;
			case EBuffEffect.Be_Strong:
				if (buff.mContinuetype==EBuffContinueType.CT_Action)
				{
					for (int i = 0; i < targetcards.Count; i++)
					{
						GameCardObj targetcard=targetcards[i];
						bool isalready=false;
						foreach(CarryBuff buffe in targetcard.mCarryBuffs)
						{
							if(buffe.mBuffEffect==buff.mBuffEffect)
							{
								isalready=true;
							}
						}
						if(isalready==false)
						{
							targetcard.mCarryBuffs.Add(buff);
						}
					}
				}
				else
				{
					for (int i = 0; i < targetcards.Count; i++)
					{
						bool isalready=false;
						// Non-action Strong dedupes by mBuffID rather than by effect kind; a
						// repeat sets skillscore to -100000, replacing the 100 set in
						// ClientCarCarrySkill, so reapplying a buff the target already holds
						// scores far below other outcomes.
						foreach(CarryBuff add in targetcards[i].mCarryBuffs)
						{
							if(add.mBuffID==buff.mBuffID)
							{
								isalready=true;
							}
						}
						if(isalready==false)
						{
							targetcards[i].mCarryBuffs.Add(buff);
						}
						else
						{
								calculation.skillscore=-100000;
						}
					}
				}
				break;
			case EBuffEffect.Be_HpSteal:
				
				if(buff.mContinuetype==EBuffContinueType.CT_Round)
					{
						for (int i = 0; i < targetcards.Count; i++)
						{
						   	GameCardObj targetcard=targetcards[i];
						    bool isalready=false;
						       foreach(CarryBuff buffe in targetcard.mCarryBuffs)
						       {
							      if(buffe.mBuffEffect==buff.mBuffEffect)
						            {
							         isalready=true;
						              }
						          }
						   if(isalready==false)
						    {
							targetcard.mCarryBuffs.Add(buff);
						   }
					   }
						
					}
				break;
			}
		}

		/// <summary>
		/// Replays action-type buffs across the AI desk and then the player desk, with each card's
		/// own desk as the initiative side. Buffs are visited last to first, so buffs appended
		/// while effects run sit above the index and are not replayed in this pass.
		/// </summary>
		public void ClientContinueBuff(GameRobotCalculation calculation)
		{

			for (int i = 0; i< AiDeskCard.Count; i++)
			{
				GameCardObj card=AiDeskCard[i];
				for (int j=	card.mCarryBuffs.Count-1;j>=0;j--)
				{
					CarryBuff buff = card.mCarryBuffs[j];
					if (buff.mContinuetype ==EBuffContinueType.CT_Action)
					{
						List<int> buffeffects=buff.mEffectID;
						foreach(int effectid in buffeffects)
						{
							SkillAndBuffEffect effect=gameDateMgr.SabEffect(effectid);
							switch (effect.mskillType)
							{
							case ESkillType.T_Side:
								// The effect is applied only when ClientTargetCardHavebuff reports
								// that the card in the paired slot on the same desk does not hold
								// the effect's buff.
								int slot=card.mSlotIdx;
								if (slot%2==0)
								{
									slot=slot+1;
								}
								else
								{
									slot=slot-1;
								}
								if (!ClientTargetCardHavebuff(effect.mCarryBuffID,slot,AiDeskCard))
								{
									ClientEffectUseType(card,effect,ClientEffectTarget(card,effect,AiDeskCard,PlayerDeskCard),calculation);
								}
								break;
							case ESkillType.T_Hero:
								if (effect.mSkillTarget==ESkillTarget.other) 
								{
									// Heroes are checked at fixed slots: slot 9 on the player desk
									// for other and slot 8 on the AI desk for self; the player
									// loop below uses the same slots from the other side.
									if (!ClientTargetCardHavebuff(effect.mCarryBuffID,9,PlayerDeskCard))
									{
										ClientEffectUseType(card,effect,ClientEffectTarget(card,effect,AiDeskCard,PlayerDeskCard),calculation);
									}
								}
								else if(effect.mSkillTarget==ESkillTarget.self) 
								{
									if (!ClientTargetCardHavebuff(effect.mCarryBuffID,8,AiDeskCard))
									{
										ClientEffectUseType(card,effect,ClientEffectTarget(card,effect,AiDeskCard,PlayerDeskCard),calculation);
									}
								}
								break;
							}
						}
						continue;
					}
					else
					{
						if (card.mType==EGameObjType.Hero)
						{
							switch (buff.mBuffTarget) 
							{
							case ESkillTarget.self:
								bool trigger=false;
								foreach(GameCardObj scard in AiDeskCard)
								{
									foreach(CarryBuff sbuff in scard.mCarryBuffs)
									{
										if (buff.mTriggerID==sbuff.mBuffID) 
										{
											trigger=true;
											break;
										}
									}
									if (trigger)
									{
										break;
									}
								}
								if (!trigger&&buff.mTriggerID!=0)
								{
								}
								break;
							case ESkillTarget.other:
								bool trigger1=false;
								foreach(GameCardObj scard in PlayerDeskCard)
								{
									foreach(CarryBuff sbuff in scard.mCarryBuffs)
									{
										if (buff.mTriggerID==sbuff.mBuffID) 
										{
											trigger1=true;
											break;
										}
									}
									if (trigger1)
									{
										break;
									}
								}
								if (!trigger1&&buff.mTriggerID!=0)
								{
								}
								break;
							}
						}
						else
						{
							int slot1=card.mSlotIdx;
							if (slot1%2==0)
							{
								slot1=slot1+1;
							}
							else
							{
								slot1=slot1-1;
							}
							if (buff.mTriggerID!=0)
							{
								GameCardObj scard=INetInterfaceTools.FindCardBySlotIndx((byte)slot1,AiDeskCard,false);
								if (scard!=null&&scard!=null&&INetInterfaceTools.FindBuffByID(buff.mTriggerID,scard.mCarryBuffs)==null)
								{
								}
							}
						}
					}

				}
			}
			// Same pass for player cards, with the player desk as the initiative side.
			for (int i = 0; i< PlayerDeskCard.Count; i++)
			{
				GameCardObj card=PlayerDeskCard[i];
				for (int j=	card.mCarryBuffs.Count-1;j>=0;j--)
				{
					CarryBuff buff = card.mCarryBuffs[j];
					if (buff.mContinuetype ==EBuffContinueType.CT_Action)
					{
						List<int> buffeffects=buff.mEffectID;
						foreach(int effectid in buffeffects)
						{
							SkillAndBuffEffect effect=gameDateMgr.SabEffect(effectid);
							switch (effect.mskillType)
							{
							case ESkillType.T_Side:
								int slot=card.mSlotIdx;
								if (slot%2==0)
								{
									slot=slot+1;
								}
								else
								{
									slot=slot-1;
								}
								if (!ClientTargetCardHavebuff(effect.mCarryBuffID,slot,PlayerDeskCard))
								{
									ClientEffectUseType(card,effect,ClientEffectTarget(card,effect,PlayerDeskCard,AiDeskCard),calculation);
								}
								break;
							case ESkillType.T_Hero:
								if (effect.mSkillTarget==ESkillTarget.other) 
								{
									if (!ClientTargetCardHavebuff(effect.mCarryBuffID,8,AiDeskCard))
									{
										ClientEffectUseType(card,effect,ClientEffectTarget(card,effect,PlayerDeskCard,AiDeskCard),calculation);
									}
								}
								else if(effect.mSkillTarget==ESkillTarget.self) 
								{
									if (!ClientTargetCardHavebuff(effect.mCarryBuffID,9,PlayerDeskCard))
									{
										ClientEffectUseType(card,effect,ClientEffectTarget(card,effect,PlayerDeskCard,AiDeskCard),calculation);
									}
								}
								break;
							}
						}
						continue;
					}
					else
					{
						if (card.mType==EGameObjType.Hero)
						{
							switch (buff.mBuffTarget) 
							{
							case ESkillTarget.self:
								bool trigger=false;
								foreach(GameCardObj scard in PlayerDeskCard)
								{
									foreach(CarryBuff sbuff in scard.mCarryBuffs)
									{
										if (buff.mTriggerID==sbuff.mBuffID && card.mSlotIdx!=scard.mSlotIdx) 
										{
											trigger=true;
											break;
										}
									}
									if (trigger)
									{
										break;
									}
								}
								if (!trigger&&buff.mTriggerID!=0)
								{
								}
								break;
							case ESkillTarget.other:
								bool trigger1=false;
								foreach(GameCardObj scard in AiDeskCard)
								{
									foreach(CarryBuff sbuff in scard.mCarryBuffs)
									{
										if (buff.mTriggerID==sbuff.mBuffID && card.mSlotIdx!=scard.mSlotIdx) 
										{
											trigger1=true;
											break;
										}
									}
									if (trigger1)
									{
										break;
									}
								}
								if (!trigger1&&buff.mTriggerID!=0)
								{
								}
								break;
							}
						}
						else
						{
							int slot1=card.mSlotIdx;
							if (slot1%2==0)
							{
								slot1=slot1+1;
							}
							else
							{
								slot1=slot1-1;
							}
							if (buff.mTriggerID!=0)
							{
								GameCardObj scard=INetInterfaceTools.FindCardBySlotIndx((byte)slot1,PlayerDeskCard,false);
								if (scard!=null&&scard!=null&&INetInterfaceTools.FindBuffByID(buff.mTriggerID,scard.mCarryBuffs)==null)
								{
								}
							}
						}
					}
					
				}
			}
		}

		/// <summary>
		/// Applies the buffs carried by card for an action against targetcard: action-type Ice and
		/// Silence hit targetcard alone, HpSteal effects go to card itself, and DoubleHit picks
		/// targets again through ClientEffectTarget. Count is read on each pass, so a buff appended
		/// to card during the loop is processed as well.
		/// </summary>
		public void ClientCarryBuff(GameCardObj card,GameCardObj targetcard,GameRobotCalculation calculation)
		{
			for (int i = 0; i < card.mCarryBuffs.Count; i++)
			{
				CarryBuff buff=card.mCarryBuffs[i];
				if (buff.mBuffEffect==EBuffEffect.Be_Ice||buff.mBuffEffect==EBuffEffect.Be_Silence  )
				{
					if (buff.mContinuetype==EBuffContinueType.CT_Action)
					{
						List<GameCardObj> list=new List<GameCardObj>();
						list.Add(targetcard);
						for (int j = 0; j < buff.mEffectID.Count; j++)
						{
							if (buff.mEffectID[j]!=0)
							{
								SkillAndBuffEffect effect=gameDateMgr.SabEffect(buff.mEffectID[j]);
								ClientEffectUseType(card,effect,list,calculation);
							}
						}
					}
				}
				else if (buff.mBuffEffect==EBuffEffect.Be_HpSteal)
				{
					List<GameCardObj> list=new List<GameCardObj>();
					list.Add(card);
					for (int j = 0; j < buff.mEffectID.Count; j++)
					{
						if (buff.mEffectID[j]!=0)
						{
							SkillAndBuffEffect effect=gameDateMgr.SabEffect(buff.mEffectID[j]);
							ClientEffectUseType(card,effect,list,calculation);
						}
					}
				}
				else if (buff.mBuffEffect==EBuffEffect.Be_DoubleHit)
				{
					for (int j = 0; j < buff.mEffectID.Count; j++)
					{
						if (buff.mEffectID[j]!=0)
						{
							SkillAndBuffEffect effect=gameDateMgr.SabEffect(buff.mEffectID[j]);
							int index=card.mSlotIdx;
							// A slot below 4 makes the player desk the initiative side, otherwise
							// the AI desk.
							if (index<4)
							{
								ClientEffectUseType(card,effect,ClientEffectTarget(card,effect,PlayerDeskCard,AiDeskCard),calculation);
							}
							else
							{
								ClientEffectUseType(card,effect,ClientEffectTarget(card,effect,AiDeskCard,PlayerDeskCard),calculation);
							}
						}
					}
				}
			}
		}
			
		/// <summary>
		/// Checks every card in the slot, not just the first; a matching buff counts only if its
		/// mCovercout is -1 or greater than the count so far, so a lone match with mCovercout 0
		/// reads as absent. An empty list or an empty slot gives false.
		/// </summary>
		public bool ClientTargetCardHavebuff(int buffID,int slot,List<GameCardObj> cardlist)
		{
			for (int i = 0; i < cardlist.Count; i++)
			{
				if (cardlist[i].mSlotIdx==slot)
				{
					GameCardObj targetcard=cardlist[i];
					int harebuffcount=0;
					foreach(CarryBuff mbuff in targetcard.mCarryBuffs)
					{
							if(mbuff.mBuffID==buffID)
							{
								if (mbuff.mCovercout==-1||harebuffcount<mbuff.mCovercout) 
								{
									harebuffcount++;
								}
							}
					}
					if (harebuffcount!=0)
					{
						return true;
					}
				}
			}
			return false;	
		}
	}
}
