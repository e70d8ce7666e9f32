/*
 * Plays the settlement of a turn: OnActive marks the account as current, stops the end button's
 * effect in instant PvP, and passes any received actions to CardActionAndEffect with the flag set
 * to true.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    public class StageSettleResult : StageBase
    {



        private long SrcAccountID;
        private List<GameObject> BeAttackCards;
        public GameObject endButton;
        private IEnumerator resultanmial;
        public CardActionAndEffect cardeffect;
        public override void OnActive(long mAccountID, List<GameCardObj> gameCards, List<PlayAction> playactions)
        {
            EnjoyMgr.mInstance.mCurAccount = mAccountID;
            GameTool.Log("OnActive:" + this.GetType().Name);
            SrcAccountID = mAccountID;

            if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
            {
                endButton.GetComponent<BtnEffect>().BtnEffectStop();
            }


            // A null action list plays nothing; an empty list still reaches playCardAction.
            if (playactions != null)
            {
                GameTool.Log("Action num is" + playactions.Count);

                cardeffect.playCardAction(mAccountID, playactions, true);


            }
        }

        public override void OnDiactive()
        {

        }
    }
}
