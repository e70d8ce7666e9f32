/*
 * Ends a match once play reaches its final stage, choosing the ending by the current game type.
 * PvE (and the null type) and ordinary PvP wait one second and then hand off to GameLogic's
 * GameOver or PVPGameEnd. Instant PvP only records the account and waits for a "ShowResult" event,
 * which ShowInstantpvpResult turns into either a normal ending through ShowInstantPvP or a give-up
 * or offline tip. The event handler is registered on each activation and removed when the
 * component is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientNetMsg;

namespace Game
{
    public class StageGameEnd : StageBase
    {

        /// <summary>
        /// Set on activation for PvE and instant PvP only; in ordinary PvP it keeps whatever value
        /// it had. The offline branch of ShowInstantpvpResult reports this account rather than one
        /// taken from the response.
        /// </summary>
        public long SrcAccountID;
        public GameObject gameTip;

        void Start()
        {

        }

        void Update()
        {

        }

        void OnDestroy()
        {
            EventMgr.RemoveEventHandler("ShowResult", ShowInstantpvpResult);
        }

        public override void OnActive(long mAccountID, List<GameCardObj> gameCards, List<PlayAction> playactions)
        {

            EnjoyMgr.mInstance.mCurAccount = mAccountID;

            // EventMgr keeps one copy of the handler; OnDestroy removes it with this stage.
            EventMgr.AddEventHandler("ShowResult", ShowInstantpvpResult);

            GameTool.Log("OnActive:" + this.GetType().Name);

            GameTool.Log(GameLogic.mInstance.gametype);

            // GameType_Null takes the same path as PvE; a game type not listed in these branches
            // starts no ending here.
            if (GameLogic.mInstance.gametype == EGameType.GameType_Pve || GameLogic.mInstance.gametype == EGameType.GameType_Null)
            {
                SrcAccountID = mAccountID;
                // The coroutine receives the account and cards as parameters, so the ending uses
                // the values passed to this activation.
                StartCoroutine(ShowWinner(mAccountID, gameCards));
            }
            else if (GameLogic.mInstance.gametype == EGameType.GameType_Pvp)
            {
                StartCoroutine(ShowPvpWiner());
            }
            else if (GameLogic.mInstance.gametype == EGameType.GameType_InstantPvP)
            {
                // Instant PvP ends only when the "ShowResult" event reaches ShowInstantpvpResult.
                SrcAccountID = mAccountID;
            }
        
        }

        public override void OnDiactive()
        {

        }
        public IEnumerator ShowWinner(long SrcAccountID, List<GameCardObj> cards)
        {
            yield return new WaitForSeconds(1);
            GameLogic.mInstance.GameOver(SrcAccountID, cards);
        }

        public IEnumerator ShowPvpWiner()
        {
            yield return new WaitForSeconds(1);
            // pvpMoney is read after the one-second wait, so the value it holds at that moment is
            // the one passed on.
            int value = GameLogic.mInstance.netInterface.pvpMoney;
            GameLogic.mInstance.PVPGameEnd(value);
        }

        public void ShowInstantpvpResult(object args)
        {
            // args must be a MsgHeroDeadResponse; the explicit cast throws for any other type.
            ClientNetMsg.MsgHeroDeadResponse response = (ClientNetMsg.MsgHeroDeadResponse)args;

            switch (response.mEndState)
            {
                case ClientNetMsg.MsgHeroDeadResponse.EEndState.Normal:
                    ShowInstantPvP(response.mWinnerAccountID);
                    break;
                case ClientNetMsg.MsgHeroDeadResponse.EEndState.GiveUp:
                    // When the local player is the named winner, the give-up tip is shown instead
                    // of the normal ending; when anyone else is named winner, the normal ending
                    // runs for them.
                    if (response.mWinnerAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
                    {
                        MsgReceive.instance.ShowPvpTip(ETipType.GiveUp, response.mWinnerAccountID);
                    }
                    else
                    {
                        ShowInstantPvP(response.mWinnerAccountID);
                    }
                    break;
                case ClientNetMsg.MsgHeroDeadResponse.EEndState.OffLine:
                    // End states not listed in this switch do nothing.
                    MsgReceive.instance.ShowPvpTip(ETipType.OffLine, SrcAccountID);
                    break;
            }
          
        }

        public void ShowInstantPvP(long mID)
        {
            // The stored hero-dead response is cleared before the game-end call.
            if (ServerDataHandler.instance.HeroDeadResponse != null)
            {
                ServerDataHandler.instance.HeroDeadResponse = null;
            }

            GameLogic.mInstance.InstantPvPGameEnd(mID);
        }

    }
}
