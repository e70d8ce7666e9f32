/*
 * Scores one candidate placement plan for the robot by simulating it on copies of the desks.
 * Calculation resets the shared GameRobotScore, places the plan's cards, triggers their place
 * skills, lets every robot card attack through ClientCardReadAtk, ClientCardAtk and
 * ClientCardBeHurt, and then ClientScore compares the copies with GameRobot's snapshots by card
 * ID. The two cloned desk lists and RobotSkill are shared by these steps and rebuilt at the start
 * of each Calculation. Because robotdate is read from GameRobot.mInstance when the object is
 * built, the robot must already have started work.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Game
{
    public class GameRobotCalculation
    {
        private List<GameCardObj> AiDeskCard;
        private List<GameCardObj> PlayerDeskCard;
        /// <summary>
        /// Read when the instance is constructed, so it is the robotDate of the turn in progress.
        /// </summary>
        private GameRobotDate robotdate = GameRobot.mInstance.robotDate;
        /// <summary>
        /// 技能分
        /// </summary>
        private GameRobotSkill RobotSkill;
        /// <summary>
        /// Added to the GameRobotScore total at the end of Calculation; this instance is passed to
        /// every skill call.
        /// </summary>
        public int skillscore = 0;


        /// <summary>
        /// 模拟出牌
        /// </summary>
        /// <param name="PlanCards"></param>
        /// <returns></returns>
        public float Calculation(List<CardPlan> PlanCards)
        {
            GameRobotScore.mInstance.initplanScore();
            AiDeskCard = robotdate.CardListClone(GameLogic.mInstance.enemyPlayerinfo.mAccountID,GameRobot.mInstance.AIDeskCard);
             PlayerDeskCard =  robotdate.CardListClone(GameLogic.mInstance.localPlayerinfo.mAccountID, GameRobot.mInstance.PlayerDeskCard);
            //技能分克隆
            RobotSkill = new GameRobotSkill(AiDeskCard, PlayerDeskCard);
            //遍历方案中的牌
            for (int i = 0; i < PlanCards.Count; i++)
            {
                GameCardObj mcard = PlanCards[i].card;
                // This writes the plan slot into the plan's own card object, not into a clone.
                mcard.mSlotIdx = PlanCards[i].mSlot;
                // Only Soldier and Neutral cards join a desk. PT_Other places them on the player's
                // side, any other target on the robot's side. Every card, including those not
                // placed, still triggers its place skills.
                if (mcard.mType == EGameObjType.Soldier || mcard.mType == EGameObjType.Neutra) //小兵、中立牌入卡牌集群
                {
                    if (mcard.mPlaceCardTarget == PlaceCardTarget.PT_Other)
                    {
                        PlayerDeskCard.Add(mcard);
                    }
                    else
                    {
                        AiDeskCard.Add(mcard);
                    }
                }
                //如果有进入技能
                RobotSkill.ClientCarCarrySkill(mcard, ESkillTriggerTime.ST_Place,this);

            }
            //所有卡牌行动
            ClientCardReadAtk();
            //计算分
            ClientScore();
            return GameRobotScore.mInstance.Score() + skillscore;
        }
        #region 卡牌极集群攻击
        /// <summary>
        /// 卡牌极集群攻击
        /// </summary>
        public void ClientCardReadAtk()
        {
            RobotSkill.ClientContinueBuff(this);
            for (int i = 0; i < AiDeskCard.Count; i++)
            {
                GameCardObj mAtker = AiDeskCard[i];
                bool IsHaveIceBuff = false;
                // Effective attack is base attack plus every Strong buff of continue type 0. An
                // attack of 2 with a +1 Strong buff gives 3.
                int Atk = mAtker.mAtk;
                for (int j = 0; j < mAtker.mCarryBuffs.Count; j++)
                {
                    CarryBuff mCarryBuff = mAtker.mCarryBuffs[j];
                    if (mCarryBuff.mBuffEffect == EBuffEffect.Be_Strong && mCarryBuff.mContinuetype == 0)
                    {
                        Atk += mCarryBuff.mBuffEffectNum;
                    }
                    if (mCarryBuff.mBuffEffect == EBuffEffect.Be_Ice && mCarryBuff.mContinueRound != 0 && mCarryBuff.mContinuetype == 0)
                    {
                        IsHaveIceBuff = true;
                    }
                }
                if (Atk > 0 && !IsHaveIceBuff)
                {
                    // A hero attacker strikes every hero on the player's desk.
                    if (mAtker.mType == EGameObjType.Hero)
                    {
                        foreach (GameCardObj card in PlayerDeskCard)
                        {
                            if (card.mType == EGameObjType.Hero)
                            {
                                ClientCardAtk(mAtker, card);
                            }
                        }
                    }
                    else
                    {
                        GameCardObj mCard = null;
                        for (int j = 0; j < PlayerDeskCard.Count; j++)
                        {
                            GameCardObj mDeskCard = PlayerDeskCard[j];
                            // A non-hero attacks the player card whose slot is 4 lower than its
                            // own; robot slot 5 faces player slot 1. If several match, the last
                            // one wins. With no live card there, it strikes the player's heroes
                            // instead.
                            if (mDeskCard.mSlotIdx + 4 == mAtker.mSlotIdx)
                            {
                                mCard = mDeskCard;
                            }
                        }
                        if (mCard != null && mCard.mHp > 0)
                        {
                            ClientCardAtk(mAtker, mCard);
                        }
                        else
                        {
                            foreach (GameCardObj card in PlayerDeskCard)
                            {
                                if (card.mType == EGameObjType.Hero)
                                {
                                    ClientCardAtk(mAtker, card);
                                }
                            }
                        }
                    }

                    //前面攻击一次后把所有能攻击的单位攻击
                    bool IsHaveSileBuff = false;
                    bool Isplusatk = false;
                    foreach (CarryBuff cb in mAtker.mCarryBuffs)
                    {
                        if (cb.mBuffEffect == EBuffEffect.Be_ContinuousAtk && cb.mContinuetype == 0)
                        {
                            Isplusatk = true;
                        }
                        if (cb.mBuffEffect == EBuffEffect.Be_Silence && cb.mContinuetype == 0)
                        {
                            IsHaveSileBuff = true;
                        }
                    }
                    if (Isplusatk && !IsHaveSileBuff && mAtker.mHp > 0)
                    {
                        if (mAtker.mType == EGameObjType.Hero)
                        {
                            foreach (GameCardObj card in PlayerDeskCard)
                            {
                                UnityEngine.Debug.Log(card.mHp);
                                if (card.mType == EGameObjType.Hero)
                                {
                                    ClientCardAtk(mAtker, card);
                                }
                            }
                        }
                        else
                        {
                            GameCardObj mCard = null;
                            for (int j = 0; j < PlayerDeskCard.Count; j++)
                            {
                                GameCardObj mDeskCard = PlayerDeskCard[j];
                                if (mDeskCard.mSlotIdx + 4 == mAtker.mSlotIdx)
                                {
                                    mCard = mDeskCard;
                                }
                            }
                            if (mCard != null && mCard.mHp > 0)
                            {
                                ClientCardAtk(mAtker, mCard);
                            }
                            else
                            {
                                foreach (GameCardObj card in PlayerDeskCard)
                                {
                                    if (card.mType == EGameObjType.Hero)
                                    {
                                        ClientCardAtk(mAtker, card);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region 卡牌单独攻击
        /// <summary>
        /// 卡牌攻击方法
        /// </summary>
        /// <param name="atkCard"></param>
        /// <param name="behurtCard"></param>
        public void ClientCardAtk(GameCardObj atkCard, GameCardObj behurtCard)
        {
            bool IsChangeHp = true;
            int DivineBuffId = 0;
            CarryBuff DivineBuff = null;
            for (int i = 0; i < atkCard.mCarryBuffs.Count; i++)
            {
                // A divine shield on the attacker blocks its counter-damage and ends the scan, so
                // buffs listed after it are not checked.
                if (atkCard.mCarryBuffs[i].mBuffEffect == EBuffEffect.Be_DivineShild)
                {
                    IsChangeHp = false;
                    DivineBuffId = atkCard.mCarryBuffs[i].mBuffID;
                    DivineBuff = atkCard.mCarryBuffs[i];
                    break;
                }
                // HpSteal and DoubleHit buffs found before any shield each trigger a buff
                // resolution before damage is dealt.
                if (atkCard.mCarryBuffs[i].mBuffEffect == EBuffEffect.Be_HpSteal
                || atkCard.mCarryBuffs[i].mBuffEffect == EBuffEffect.Be_DoubleHit)
                {
                    RobotSkill.ClientCarryBuff(atkCard,behurtCard,this);
                }
            }
            for (int i = 0; i < behurtCard.mCarryBuffs.Count; i++)
            {
                if (behurtCard.mCarryBuffs[i].mBuffEffect == EBuffEffect.Be_Ice
                    && behurtCard.mCarryBuffs[i].mContinuetype == 0
                    )
                {
                    IsChangeHp = false;
                }
            }//冰冻
            if (IsChangeHp)
            {
                // The attacker loses the defender's attack plus the defender's Strong buffs. A
                // defender with 3 attack and a +2 Strong buff takes 5 HP from the attacker.
                int Atk = 0;
                foreach (CarryBuff cb in behurtCard.mCarryBuffs)
                {
                    if (cb.mBuffEffect == EBuffEffect.Be_Strong && cb.mContinuetype == 0)
                    {
                        Atk += cb.mBuffEffectNum;
                    }
                }
                Atk += behurtCard.mAtk;
                atkCard.mHp -= Atk;
                for (int i = 0; i < atkCard.mCarryBuffs.Count; i++)
                {
                    CarryBuff buff = atkCard.mCarryBuffs[i];
                    // Silence is checked after the damage is taken, so it changes only the flag
                    // passed on, not the HP already lost.
                    if (buff.mBuffEffect == EBuffEffect.Be_Silence 
                        && buff.mContinuetype == 0
                         && buff.isCanBeTrigger == true)
                    {
                        IsChangeHp = false;
                    }
                }
            }

            ClientCardBeHurt(atkCard, behurtCard, IsChangeHp);
        }
        #endregion
        #region 卡牌被攻击

        /// <summary>
        /// 卡牌被攻击
        /// </summary>
        /// <param name="atkcard"></param>
        /// <param name="behurtcard"></param>
        public void ClientCardBeHurt(GameCardObj atkcard, GameCardObj behurtcard, bool isAtkCardChangeHp)
        {
            bool IsChangeHp = true;
            int DivineBuffId = 0;
            CarryBuff DivineBuff = null;
            for (int i = 0; i < behurtcard.mCarryBuffs.Count; i++)
            {
                
                if (behurtcard.mCarryBuffs[i].mBuffEffect == EBuffEffect.Be_DivineShild)
                {
                    DivineBuffId = behurtcard.mCarryBuffs[i].mBuffID;
                    DivineBuff = behurtcard.mCarryBuffs[i];
                    IsChangeHp = false;
                    break;
                }
            }

            if (IsChangeHp)
            {
                int BeHurtHp = behurtcard.mHp;
                int Atk = 0;
                foreach (CarryBuff cb in atkcard.mCarryBuffs)
                {
                    if (cb.mBuffEffect == EBuffEffect.Be_Strong && cb.mContinuetype == 0)
                    {
                        Atk += cb.mBuffEffectNum;
                    }
                }
                Atk += atkcard.mAtk;
                // Damage is taken only from a defender that is still alive; one already at 0 or
                // below is set to exactly 0. A defender with 4 HP hit for 3 is left at 1.
                if (behurtcard.mHp > 0)
                {
                    behurtcard.mHp -= Atk;
                }
                else
                {
                    behurtcard.mHp = 0;
                }
            }
            //偷取生命值
            if (isAtkCardChangeHp && behurtcard.mType != EGameObjType.Hero)
            {
                RobotSkill.ClientCarryBuff(atkcard, behurtcard, this);
            }

            foreach (CarryBuff buff in behurtcard.mCarryBuffs)
            {
                if (buff.mBuffEffect == EBuffEffect.Be_Silence 
                    && buff.mContinuetype == 0
                    && buff.isCanBeTrigger == true)
                {
                    IsChangeHp = false;
                }
            } //沉默
            // IsChangeHp is false here on a divine shield as well, so a shielded defender does not
            // resolve its own buffs against the attacker.
            if (IsChangeHp)
            {
                RobotSkill.ClientCarryBuff(behurtcard, atkcard, this);
            }
        }
        #endregion
        #region 计算分数
        /// <summary>
        /// 计算分数
        /// </summary>
        public void ClientScore()
        {
            //计算场上的PlayerCard情况
            int playernum = 0;
            for (int i = 0; i < PlayerDeskCard.Count; i++)
            {
                GameCardObj mcard = PlayerDeskCard[i];
                for (int j = 0; j < GameRobot.mInstance.PlayerDeskCard.Count; j++)
                {
                    GameCardObj mtatus = GameRobot.mInstance.PlayerDeskCard[j];
                    if (mcard.mID == mtatus.mID)
                    {
                        if (mcard.mType == EGameObjType.Hero)
                        {
                            if (mcard.mHp != mtatus.mHp)
                            {
                                // A changed player hero scores a death at 0 HP or below. Otherwise
                                // it counts toward playernum and adds the damage taken: snapshot
                                // 30, simulated 25 gives 5.
                                if (mcard.mHp <= 0)
                                {
                                    GameRobotScore.mInstance.UpdateScore(GameRobotAddScoreType.PlayerHeroDie, 1);
                                }
                                else
                                {
                                    playernum++;
                                    int change = mtatus.mHp - mcard.mHp;
                                    GameRobotScore.mInstance.UpdateScore(GameRobotAddScoreType.PlayerHeroHp, change);
                                }
                            }
                        }
                        else
                        {
                            if (mcard.mHp != mtatus.mHp)
                            {
                                if (mcard.mHp <= 0)
                                {
                                    GameRobotScore.mInstance.UpdateScore(GameRobotAddScoreType.PlayerfollowDie, 1);
                                }
                                else
                                {
                                    int change = mtatus.mHp - mcard.mHp;
                                    GameRobotScore.mInstance.UpdateScore(GameRobotAddScoreType.PlayerFollowHp, change);
                                }
                            }
                        }
                    }
                }
            }
            // playernum counts only the player heroes that survive with changed HP, not every card
            // on the desk.
            GameRobotScore.mInstance.UpdateScore(GameRobotAddScoreType.playerDeskCardNum, playernum);
            //计算场上的AiCard情况
            int Aiplayernum = 0;
            for (int i = 0; i < AiDeskCard.Count; i++)
            {
                GameCardObj mcard = AiDeskCard[i];
                for (int j = 0; j < GameRobot.mInstance.AIDeskCard.Count; j++)
                {
                    GameCardObj mtatus = GameRobot.mInstance.AIDeskCard[j];
                    if (mcard.mID == mtatus.mID)
                    {
                        if (mcard.mType == EGameObjType.Hero)
                        {
                            if (mcard.mHp != mtatus.mHp)
                            {
                                if (mcard.mHp <= 0)
                                {
                                    GameRobotScore.mInstance.UpdateScore(GameRobotAddScoreType.AiHeroDie, 1);
                                }
                                else
                                {
                                    Aiplayernum++;
                                    // For robot heroes the difference is taken the other way,
                                    // simulated minus snapshot: 25 against 30 gives -5. Robot
                                    // followers use snapshot minus simulated, as the player's
                                    // cards do.
                                    int change = mcard.mHp - mtatus.mHp;
                                    GameRobotScore.mInstance.UpdateScore(GameRobotAddScoreType.AiHeroHp, change);
                                }
                            }
                        }
                        else
                        {
                            if (mcard.mHp != mtatus.mHp)
                            {
                                if (mcard.mHp <= 0)
                                {
                                    GameRobotScore.mInstance.UpdateScore(GameRobotAddScoreType.AiFollowDie, 1);
                                }
                                else
                                {
                                    int change = mtatus.mHp - mcard.mHp;
                                    GameRobotScore.mInstance.UpdateScore(GameRobotAddScoreType.AiFollowHp, change);
                                }
                            }
                        }
                    }
                }
            }
            // Robot heroes that survive with changed HP, counted like playernum.
            GameRobotScore.mInstance.UpdateScore(GameRobotAddScoreType.AIDeskCardNum, Aiplayernum);
        }

        #endregion
    }
}
