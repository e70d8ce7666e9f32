/*
 * Starts a match: OnActive marks the given account as current on EnjoyMgr and in SrcAccountID,
 * runs ChooseIsFirst to compare it with the local and enemy accounts, and sets GameHeartBeat
 * running. In instant PvP it also schedules CloseTip one second later.
 */
using Game;
using ClientNetMsg;
using System.Collections.Generic;
using UnityEngine;
using StaticData;

namespace Game
{
    public class StageGameStart : StageBase
    {

        private long SrcAccountID;
        void Start()
        {

        }

        void Update()
        {

        }

        public override void OnActive(long mAccountID, List<GameCardObj> gameCards = null, List<PlayAction> playactions = null)
        {
            Debug.Log("OnActive:" + this.GetType().Name);

            EnjoyMgr.mInstance.mCurAccount = mAccountID;
            SrcAccountID = mAccountID;

            ChooseIsFirst();
            if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
            {
                // Invoke finds CloseTip by its name string, so renaming the method without
                // changing this string stops the call.
                Invoke("CloseTip", 1);
            
            }

            GameHeartBeat.mInstance.isrun = true;

        }

        public override void OnDiactive()
        {
            if (GameLogic.mInstance.gametype != EGameType.GameType_InstantPvP)
            {

            }
        }

        public void CloseTip()
        {
            
        }

        public void ChooseIsFirst()
        {
           
            if (SrcAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                
            }
            else if (SrcAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
            {
                
            }
        }
    }
}
