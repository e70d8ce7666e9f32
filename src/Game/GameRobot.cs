/*
 * Plays the enemy side's turn. GameRobotStartWork resets the search state and starts a worker
 * thread that clones the hands and desks, then runs the plan computation. Candidate plans come in
 * through Add while isStart is true. Update waits for isEnd or a 3-second limit, then
 * SortPlanScore picks the best usable plan and PlaceCard plays its first card or ends the turn
 * through the two callbacks. Other classes reach this object through the static mInstance and read
 * its cloned card lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;
namespace Game
{
    public class GameRobot : MonoBehaviour
    {

        public static GameRobot mInstance;

        /// <summary>
        /// Timer for the "sikao" animation. It is reset to 0 when work starts and set to 5 when the
        /// turn ends.
        /// </summary>
        private float ActionInd = 5;

        /// <summary>
        /// Both callbacks receive the enemy player's account ID, since the robot always plays that
        /// side.
        /// </summary>
        public Action<long> ClientEndTurn;

        public Action<long, GameCardObj> ClientPlayerPlaceCard;

       public List<GameCardObj> HandCards;

       public List<GameCardObj> PlayerDeskCard;

       public List<GameCardObj> AIDeskCard;
       public int EnemyCryNums;

       public GameRobotDate robotDate;

       /// <summary>
       /// Set to true to make Update pick a plan before the 3-second limit.
       /// </summary>
       public bool isEnd = false;

       public  List<PlaceCardPlan> AllPlacePlan;

       private PlaceCardPlan WillPlacePlan;

       public bool isStart = false;

       /// <summary>
       /// Seconds since thinking started; at more than 3 the plan is chosen anyway.
       /// </summary>
       public float ers = 0;
       private Thread t1;
       void Awake()
       {
           mInstance = this;
       }

        /// <summary>
        /// 机器人思考
        /// </summary>
       public void GameRobotStartWork()
       {
           ActionInd = 0;
           isStart = true;
           ers = 0;
           GameTool.Log("Game Robot Start Work");
            WillPlacePlan = null;
            robotDate = new GameRobotDate();
            isEnd = false;
            AllPlacePlan = new List<PlaceCardPlan>();
            if (t1 != null)
            {
                t1 = null;
            }
            t1 = new Thread(new ThreadStart(InitRobot));
            t1.Start();
       }
        /// <summary>
        /// 计算方案
        /// </summary>
       public void InitRobot()
       {
               //机器数据克隆
               HandCards = robotDate.CardListClone(GameLogic.mInstance.enemyPlayerinfo.mAccountID, GameLogic.mInstance.netInterface.playerInfoList[1].mHandCards);
               // Snapshots taken on the worker thread. Index 1 of playerInfoList is read as the
               // enemy's hand and desk and index 0 as the local player's desk.
               // GameRobotCalculation later clones these lists again for each simulation.
               PlayerDeskCard = robotDate.CardListClone(GameLogic.mInstance.localPlayerinfo.mAccountID, GameLogic.mInstance.netInterface.playerInfoList[0].mDeskCards);
               AIDeskCard = robotDate.CardListClone(GameLogic.mInstance.enemyPlayerinfo.mAccountID, GameLogic.mInstance.netInterface.playerInfoList[1].mDeskCards);
               GameRobotCenter mGamerobotCenter = new GameRobotCenter();
               mGamerobotCenter.computePlaceCardPlan();
       }


       /// <summary>
       /// Each frame while thinking, the plan is chosen either at more than 3 seconds or as soon as
       /// isEnd is set. Until then the NPC plays its thinking animation each time ActionInd passes
       /// 2 seconds.
       /// </summary>
       void Update()
       {
           if (isStart == true)
           {
               ers += Time.deltaTime;
               if (ers > 3f)
               {
                   isStart = false;
                   ers = 0;
                   SortPlanScore();
               }
               else
               {

                    if (isEnd == true)
                    {
                        isEnd = false;
                        SortPlanScore();

                    }

                   else
                    {
                        ActionInd += Time.deltaTime;


                        if (ActionInd > 2f && ActionInd != 5f)
                        {
                            ActionInd = 0;
                            GameLogic.mInstance.NPC.GetComponent<GameNpc>().NpcPlay("sikao");
                        }
                    }
               }
           }
       }
        /// <summary>
        /// Plans arriving after the choice has cleared isStart are dropped.
        /// </summary>
        public void Add(PlaceCardPlan plan)
        {

            if (isStart == true)
            {
                AllPlacePlan.Add(plan);
            }
        }

        /// <summary>
        /// Keeps the usable plan with the highest score; on a tie the earlier plan stays. With no
        /// usable plan, WillPlacePlan stays as GameRobotStartWork left it.
        /// </summary>
        public void SortPlanScore()
        {
            isStart = false;
            for (int i = 0; i < AllPlacePlan.Count; i++)
            {
                
                if (AllPlacePlan[i].iscanuse == true)
                {

                    if (WillPlacePlan == null)
                    {

                        WillPlacePlan = AllPlacePlan[i];
                    }
                    else
                    {
                        if (AllPlacePlan[i].score > WillPlacePlan.score)
                        {
                            WillPlacePlan = AllPlacePlan[i];
                        }
                    }
                    
                }
                
            }
            PlaceCard();
        }
        /// <summary>
        /// 出牌执行
        /// </summary>
        public void PlaceCard()
        {
            if (WillPlacePlan == null || WillPlacePlan.cards.Count <= 0 || WillPlacePlan.score <= 0)
            {
                ActionInd = 5;
                ClientEndTurn(GameLogic.mInstance.enemyPlayerinfo.mAccountID);
            }
            else
            {
                GameCardObj mCard = WillPlacePlan.cards[0].card;
                mCard.mSlotIdx = WillPlacePlan.cards[0].mSlot;
                // A card that needs an occupied target ends the turn when its slot is empty,
                // instead of being placed.
                if (mCard.mPlaceCardType == PlaceCardTargetType.PC_HaveCard)
                {
                    if (!isnull(mCard.mSlotIdx))
                    {
                        ActionInd = 5;
                        ClientEndTurn(GameLogic.mInstance.enemyPlayerinfo.mAccountID);

                    }
                    else
                    {
                        WillPlacePlan.cards.RemoveAt(0);
                        ClientPlayerPlaceCard(GameLogic.mInstance.enemyPlayerinfo.mAccountID, mCard);
                    }

                }
                else
                {
                    WillPlacePlan.cards.RemoveAt(0);
                    ClientPlayerPlaceCard(GameLogic.mInstance.enemyPlayerinfo.mAccountID, mCard);
                }


            }
        }

        /// <summary>
        /// 目标位置是否有卡牌
        /// </summary>
        /// <param name="slot"></param>
        /// <returns></returns>
        public bool isnull(byte slot)
        {
            GameObject isnullObj1 = null;
            GameObject isnullObj2 = null;

            isnullObj1 = GameLogic.mInstance.localPlayerinfo.DeskCard.Find((GameObject cardobj) =>
            {
                return cardobj.GetComponent<GameCardBase>().mSlotIdx == slot;
            });
            isnullObj2 = GameLogic.mInstance.enemyPlayerinfo.DeskCard.Find((GameObject cardobj) =>
            {
                return cardobj.GetComponent<GameCardBase>().mSlotIdx == slot;
            });
          

            if (isnullObj1 == null && isnullObj2 == null)
            {

                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
