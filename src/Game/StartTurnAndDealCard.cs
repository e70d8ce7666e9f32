/*
 * Starts a turn and deals its cards. OnActive raises the active side's crystal cost by one, capped
 * at MaxCost, gives that side that many crystals through InitStalNum and shows its turn banner.
 * DealCard then waits, hides both banners, moves each dealt card into the active player's hand
 * with short pauses, and reports the deal finished through the network interface.
 */
using System.Collections;
using System.Collections.Generic;
using ClientNetMsg;
using UnityEngine;

namespace Game
{
    public class StartTurnAndDealCard : StageBase
    {

        private long SrcAccountID;
        public GameObject PlayRcords;

        public GameObject YouTurn;
        public GameObject EnemyTurn;

        public int MaxCost = 5;



        public override void OnActive(long mAccountID, List<GameCardObj> gameCards, List<PlayAction> playactions)
        {
            GameTool.Log("OnActive:" + this.GetType().Name);
            GameTool.Log("mConLevel:   " + GameLogic.mInstance.mConLevel);
            SrcAccountID = mAccountID;
            PlayRcords.SetActive(true);

            EnjoyMgr.mInstance.mCurAccount = mAccountID;

            GameTool.Log(SrcAccountID);
            GameTool.Log(GameLogic.mInstance.localPlayerinfo.mAccountID);
            GameTool.Log(GameLogic.mInstance.enemyPlayerinfo.mAccountID);

            if (SrcAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                GameTool.Log("自己回合");
                // Example: a cost of 5 with MaxCost 5 becomes 6 here and is clamped back to 5, so
                // both the stored cost and the crystals given stay at 5.
                GameLogic.mInstance.LocalPlayerCost++;
                int localcost = GameLogic.mInstance.LocalPlayerCost;

                if (localcost > MaxCost)
                {
                    localcost = MaxCost;
                    GameLogic.mInstance.LocalPlayerCost = MaxCost;
                }

                GameLogic.mInstance.localPlayerinfo.InitStalNum(localcost);

                // If the local player's turn comes while both costs are 0, both become 1; on the
                // enemy's next turn its cost rises to 2.
                if (GameLogic.mInstance.EnemyPlayerCost == 0)
                {
                    GameLogic.mInstance.EnemyPlayerCost++;
                }

                

                YouTurn.GetComponent<ShowGameTurn>().ShowTurn();


            }
            else if (SrcAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
            {



                GameTool.Log("敌人回合");

                GameLogic.mInstance.EnemyPlayerCost++;

                int localcost = GameLogic.mInstance.EnemyPlayerCost;

                if (localcost > MaxCost)
                {
                    localcost = MaxCost;
                    GameLogic.mInstance.EnemyPlayerCost = MaxCost;
                }

                GameLogic.mInstance.enemyPlayerinfo.InitStalNum(localcost);

                if (GameLogic.mInstance.LocalPlayerCost == 0)
                {
                    GameLogic.mInstance.LocalPlayerCost++;
                }

               

                EnemyTurn.GetComponent<ShowGameTurn>().ShowTurn();
            }

            GameTool.Log("Start Deal card Animation!");
            StartCoroutine(DealCard(gameCards));
        }

        public override void OnDiactive()
        {

        }

        IEnumerator DealCard(List<GameCardObj> gamecards)
        {
            //显示回合表现动画
            yield return new WaitForSeconds(0.5f);
            yield return new WaitForSeconds(0.5f);


            EnemyTurn.GetComponent<ShowGameTurn>().HideTurn();
            YouTurn.GetComponent<ShowGameTurn>().HideTurn();

            // gameCards must not be null. Each card adds 0.2 s, plus 0.3 s once mConLevel is above
            // 2: three cards take 1.0 + 0.6 + 0.5 = 2.1 s before that and 1.0 + 1.5 + 0.5 = 3.0 s
            // after.
            foreach (GameCardObj cardinfo in gamecards)
            {
                GameObject card = GameCardBox.mInstance.Licensing(SrcAccountID, cardinfo);


                yield return new WaitForSeconds(0.2f);
                GameCardBox.mInstance.CardAddPlayerHand(SrcAccountID, card);

                // mConLevel rises each time StagePlaceCard activates, so deals skip the extra
                // pause until it passes 2.
                if (GameLogic.mInstance.mConLevel > 2)
                {
                    yield return new WaitForSeconds(0.3f);
                }
            }

            GameTool.Log("Deal cards are complete");
            yield return new WaitForSeconds(0.5f);

            // The end-deal message always carries the local account, whichever side was dealt to.
            GameLogic.mInstance.netInterface.ClientEndDeal(GameLogic.mInstance.localPlayerinfo.mAccountID);
        }
    }
}
