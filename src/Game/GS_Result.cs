using UnityEngine;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// The Result state object: shows the end-of-match layer for the game type.
    /// </summary>
    public class GS_Result : GameState
    {
        public static GS_Result mInstance;
        public PveWinLayer pveWinLayer;
        public PveFailLayer pveFailLayer;
        public PvpResultLayer pvpResultLayer;

        void Awake()
        {
            mInstance = this;
            gameState = EGameState.Result;
        }

        /// <summary>
        /// loserAccountID is the owner of the hero that died.
        /// </summary>
        public void ShowWinner(long loserAccountID, List<GameCardObj> cards)
        {
            if (loserAccountID != GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                pveWinLayer.gameObject.SetActive(true);
                pveWinLayer.ShowGameResult(loserAccountID, cards);
            }
            else
            {
                pveFailLayer.gameObject.SetActive(true);
                pveFailLayer.ShowGameResult();
            }
        }

        /// <summary>
        /// The net interface's current account is the loser's; the reward comes from the pvp table.
        /// </summary>
        public void ShowPVPWinner(int money)
        {
            long local = GameLogic.mInstance.localPlayerinfo.mAccountID;
            ShowInstantPvPWinner(GameLogic.mInstance.netInterface.mCurTurnAccountID == local ? GameLogic.mInstance.enemyPlayerinfo.mAccountID : local);
        }

        public void ShowInstantPvPWinner(long winnerAccountID)
        {
            pvpResultLayer.gameObject.SetActive(true);
            pvpResultLayer.ShowGameResult(winnerAccountID);
        }
    }
}
