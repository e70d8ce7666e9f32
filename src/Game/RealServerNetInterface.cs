/*
 * Client side of the real-time PvP protocol. Request methods send messages through
 * ServerDataHandler, and the numbered response handlers update the current turn holder and drive
 * the match by raising OnChangeStage and OnPlayAction. The ready response assigns account IDs and
 * leads into dealing, which rebuilds player info and schedules the turn-start stages. Place,
 * end-of-turn and settle responses convert server play actions into PlayAction lists. A hero-death
 * response that arrives before the game state is Game is parked in ServerDataHandler and replayed
 * by the next ready request.
 */
using System.Collections.Generic;
using GlobalDefine;

namespace Game
{
    public class RealServerNetInterface : INetInterface
    {
        /// <summary>
        /// Fixed positions in playerInfoList: InitPlayerInfo puts the local player at 0 and the
        /// enemy at 1.
        /// </summary>
        private int localplayerIndx = 0;
        private int enemyplayerIndx = 1;
        private long nextID = 1;
        public int RoomID;
        /// <summary>
        /// While this is true, the place-over, end-of-turn and animation-over requests are not
        /// sent.
        /// </summary>
        private bool isdie = false;
        public RealServerNetInterface()
        {   
            
        }
        /// <summary>
        /// Returns the current value and then increments it, so the first ID handed out is 1.
        /// </summary>
        public long GetNextID()
        {
            return nextID++;
        }
        //发送
        public override void ClientReadyRequest(long LocalAccountID = 0, long enemyAccountID = 0)
        {
             // Each ready request replaces the GameDateMgr, so data from an earlier match is gone
             // before anything else runs.
             gameDateMgr = new GameDateMgr();
             if (GameLogic.mInstance.isConPlay)
             {
                 // With no parked death response, the client asks the server to get ready and
                 // shows the enemy loading screen. With one, it switches to the Game state first,
                 // so the replayed ClientPlayerDieResponse ends the game instead of parking the
                 // message again.
                 if (ServerDataHandler.instance.HeroDeadResponse == null)
                 {
                     ClientNetMsg.MsgClientGetReadyRequest request = new ClientNetMsg.MsgClientGetReadyRequest();
                     ServerDataHandler.instance.SendMsg(request, false, true, true);
                     EnemyLoading.mInstance.ShowLoad();
                 }
                 else
                 {
                     GS_Game.mInstance.gameState = EGameState.Game;

                     // The local account is set to the winner's ID before the replay, so the
                     // replay scores the local player with the winner values.
                     GameLogic.mInstance.localPlayerinfo.mAccountID = ServerDataHandler.instance.HeroDeadResponse.mWinnerAccountID;
                     ClientPlayerDieResponse(ServerDataHandler.instance.HeroDeadResponse);
                 }
             
            }
        }
        public override void ClientEndDeal(long curAccountID)
        {
            ClientNetMsg.MsgIssueCardOverRequest request = new ClientNetMsg.MsgIssueCardOverRequest();
            ServerDataHandler.instance.SendMsg(request, false, true, true);
            GameTool.Log("To complete the licensing");
           
        }
        public override void ClientPlayerPlaceCard(long curAccountID, GameCardObj controlCardInfo)
        {
          
            ClientNetMsg.MsgPlaceCardRequest request = new ClientNetMsg.MsgPlaceCardRequest();
            request.mCardID = controlCardInfo.mID;
            request.mSlotIdx = controlCardInfo.mSlotIdx;
            request.mCardType = (EServerGameObjType)controlCardInfo.mType;
            ServerDataHandler.instance.SendMsg(request, true, true, true);
          
        }
        public override void ClientPlayactionEnd()
        {
           
            ClientNetMsg.MsgPlaceCardOverRequest request = new ClientNetMsg.MsgPlaceCardOverRequest();
            if (!isdie)
            {
                ServerDataHandler.instance.SendMsg(request, false, true, true);
            }
            
            
        }
        public override void ClientEndTurn(long curAccountID)
        {
          
            ClientNetMsg.MsgEndOfTurnRequest request = new ClientNetMsg.MsgEndOfTurnRequest();
            if (!isdie)
            {
                ServerDataHandler.instance.SendMsg(request, false, true, true);
            }
        }
        public override void ClientSettleResult(long curAccountID)
        {
           
            ClientNetMsg.MsgPlayAnimationOverRequest request = new ClientNetMsg.MsgPlayAnimationOverRequest();
            if (!isdie)
            {
                ServerDataHandler.instance.SendMsg(request, false, true, true);
            }
        }
        public override void ClientPlayerDie(long CardID)
        {
            GameHeartBeat.mInstance.isrun = false;
            long dieuid = 0;
            // Only the local hero's server ID marks the local player as dead. Any other card ID is
            // reported as the enemy's death.
            if (CardID == GameLogic.mInstance.localPlayerinfo.HeroCard.GetComponent<GameCardBase>().serverID)
            {
                dieuid = GameLogic.mInstance.localPlayerinfo.mAccountID;
            }
            else
            {
                dieuid = GameLogic.mInstance.enemyPlayerinfo.mAccountID;
            }

            ClientNetMsg.MsgHeroDeadRequest request = new ClientNetMsg.MsgHeroDeadRequest();
            request.mDieAccountID = dieuid;
            ServerDataHandler.instance.SendMsg(request, false, true, true);
           
        }
        public override void ClientSendEmjoy()
        {
        }
        public override void ClientCardUsedSkill(long curAccountID, long CardMid)
        {
          
          
        }
        public override void ClientCardDie()
        {
          
        }
        //end
        public override void ClientGameOverMgr(List<DropItems> DropCard)
        {
        }
        public override void ClientReadyResponse(ClientNetMsg.MsgClientGetReadyResponse mMsg)//1
        {


            EnemyLoading.mInstance.hide();
            // The turn holder is stored before dealing because DealCard stamps every dealt card
            // with mCurTurnAccountID.
            mFirstTurnAccountID = mMsg.mCurTurnAccountID;
            mCurTurnAccountID = mMsg.mCurTurnAccountID;
            gameDateMgr.mCurAccoutID = mMsg.mCurTurnAccountID;
            ClientNetMsg.MsgEnterRTPVPGameRoomResponse enterRTPvpresponse = ServerDataHandler.instance.EnterRTPVPGameRoomResponse;
            // The enter-room response's mCurAccountID identifies this client. The matching room
            // player becomes the local account, and every other player becomes the enemy.
            foreach (var player in ServerDataHandler.instance.EnterRTPVPGameRoomResponse.mServerPlayerResponse)
            {
          
                if (player.mAccoutID == ServerDataHandler.instance.EnterRTPVPGameRoomResponse.mCurAccountID)
                {
                    GameLogic.mInstance.localPlayerinfo.mAccountID = player.mAccoutID;
                }
                else
                {
                    GameLogic.mInstance.enemyPlayerinfo.mAccountID = player.mAccoutID;
                }

            }
           
            if (OnChangeStage != null)
            {
               
                OnChangeStage(
                             EGameStage.GameStart,
                             mCurTurnAccountID);
            }

            GameLogic.mInstance.ChangestageToDealCard(mMsg);
           
        }
        public override void ChangeStageToDealCard(ClientNetMsg.MsgClientGetReadyResponse mMsg)//2
        {
            // InitPlayerInfo must run first because it fills playerInfoList, which the turn check
            // below reads.
            InitPlayerInfo();
            float time = 0;
            List<GameCardObj> dealcard = DealCard(mMsg.mGameCardObjs);

            // On a local first turn, StartTurnAndDealCard is raised after 2 seconds. On an enemy
            // first turn, EnemyTurn is raised after 1 second and StartTurnAndDealCard after 2.
            // Nothing is scheduled while isConPlay is false.
            if (mMsg.mCurTurnAccountID == playerInfoList[localplayerIndx].mAccountID)
            {
                if (GameLogic.mInstance.isConPlay)
                {
                    GameLogic.mInstance.Schedule(2f, o =>
                    {
                        OnChangeStage(EGameStage.StartTurnAndDealCard,mCurTurnAccountID,dealcard);
                    }, null);
                }
            }
            else
            {
                if (GameLogic.mInstance.isConPlay)
                {
                    GameLogic.mInstance.Schedule(1, o =>
                    {
                        OnChangeStage(EGameStage.EnemyTurn, mCurTurnAccountID);
                    }, null);
                    GameLogic.mInstance.Schedule(2f, o =>
                    {
                        OnChangeStage(EGameStage.StartTurnAndDealCard, mCurTurnAccountID, dealcard);
                    }, null);
                }
            }
           

        }
        public override void ClientEndDealResponse(ClientNetMsg.MsgIssueCardOverResponse mMsg)//3
        {
            GameTool.Log("To complete the licensing");
            // Moves to PlaceCard for the turn holder stored earlier. The response's own fields are
            // not read.
            OnChangeStage(
                          EGameStage.PlaceCard,
                          mCurTurnAccountID);// to PlaceCard
        }
        public override void ClientPlayerPlaceCardResponse(ClientNetMsg.MsgPlaceCardResponse mMsg)//4
        {
            // The turn holder is updated before conversion because playactions stamps summoned
            // cards with mCurTurnAccountID.
            mCurTurnAccountID = mMsg.mCurAccountID;

            OnPlayAction(playactions(mMsg.mPlayActions));
        }
        public override void ClientPlayactionEndResponse(ClientNetMsg.MsgPlaceCardOverResponse mMsg)//5
        {
          
          
            // After the server answers the place-over request, the board accepts touches again.
            StagePlaceCard.mInstance.CardCanTouch();
        }
        public override void ClientEndResultResponse(ClientNetMsg.MsgEndOfTurnResponse mMsg)//6
        {
            
            // At end of turn, the converted play actions go to the SettleResult stage rather than
            // to OnPlayAction.
            mCurTurnAccountID = mMsg.mCurAccountID;
            OnChangeStage(
                              EGameStage.SettleResult,
                              mCurTurnAccountID,
                              null,
                               playactions(mMsg.mPlayActions));


        }
        public override void ClientSettleResultResponse(ClientNetMsg.MsgPlayAnimationOverResponse msg)//7
        {
            mCurTurnAccountID = msg.mCurAccountID;
            List<GameCardObj> dealcard = DealCard(msg.mGameCardObjs);
            // Scheduling matches the first deal, except that the local player's turn starts with a
            // delay of 0 instead of 2 seconds. The enemy's turn still gets EnemyTurn at 1 second
            // and the deal at 2.
            if (msg.mCurAccountID == playerInfoList[localplayerIndx].mAccountID)
            {
                if (GameLogic.mInstance.isConPlay)
                {
                    GameLogic.mInstance.Schedule(0, o =>
                    {
                        OnChangeStage(EGameStage.StartTurnAndDealCard,
                          mCurTurnAccountID, dealcard);
                    }, null);
                }
            }
            else
            {
                if (GameLogic.mInstance.isConPlay)
                {
                    GameLogic.mInstance.Schedule(1, o =>
                    {
                        OnChangeStage(EGameStage.EnemyTurn, mCurTurnAccountID);
                    }, null);

                    GameLogic.mInstance.Schedule(2, o =>
                    {
                        OnChangeStage(
                          EGameStage.StartTurnAndDealCard,
                          mCurTurnAccountID, dealcard);
                    }, null);
                }
            }

        }
        public override void ClientPlayerDieResponse(ClientNetMsg.MsgHeroDeadResponse msg)//9
        {
            GameHeartBeat.mInstance.isrun = false;
            // A death message outside the Game state is stored for ClientReadyRequest to replay.
            // Inside that state the match ends here.
            if(GS_Game.mInstance.gameState == EGameState.Game)
            {
                
                // Clearing isConPlay stops the ready request and the deal and settle handlers from
                // scheduling any further stage changes.
                GameLogic.mInstance.isConPlay = false;
                GameTool.Log("本地玩家账号" + GameLogic.mInstance.localPlayerinfo.mAccountID);
                GameTool.Log("对方" + GameLogic.mInstance.enemyPlayerinfo.mAccountID);
                GameTool.Log("胜利玩家家账号" + msg.mWinnerAccountID);

                // If the local account ID is still 0, it is set to the winner's ID, so the local
                // player is then scored as the winner.
                if (GameLogic.mInstance.localPlayerinfo.mAccountID == 0)
                {
                    GameLogic.mInstance.localPlayerinfo.mAccountID = msg.mWinnerAccountID;
                }
                // Example: with winner 1001 and local account 1001, the player gets mWinnerScore
                // and mWinnerAddScore. Any other local ID gets the loser's score and
                // mLoserLessenScore.
                if (GameLogic.mInstance.localPlayerinfo.mAccountID == msg.mWinnerAccountID)
                {
                    gameDateMgr.playerScore = msg.mWinnerScore;
                    gameDateMgr.ChangeScroe = msg.mWinnerAddScore;
                }
                else
                {
                    gameDateMgr.playerScore = msg.mLoserScore;
                    gameDateMgr.ChangeScroe = msg.mLoserLessenScore;
                }
                OnChangeStage(
                                   EGameStage.GameEnd,
                                   msg.mWinnerAccountID);
                // The GameEnd stage change runs before the ShowResult event, and the event
                // receives the whole message.
                EventMgr.FireEvent("ShowResult", msg);
            }
            else
            {
                ServerDataHandler.instance.HeroDeadResponse = msg;
            }
           
        }
        public override void ClientSendEmjoyResponse()
        {
        }
        //process
        public void InitPlayerInfo()
        {
            // Instant PvP always has two players, and their info objects come from the current
            // GameDateMgr.
            int playnum = 2;
            gameDateMgr.InitPlayerInfo(EGameType.GameType_InstantPvP);
            playerInfoList[localplayerIndx] = gameDateMgr.LocalPlayerInfo;
            playerInfoList[enemyplayerIndx] = gameDateMgr.EnemyPlayerInfo;
            OnPlayerEnter(
                    playnum,
                    playerInfoList[localplayerIndx],
                    playerInfoList[enemyplayerIndx]);
        }
        /// <summary>
        /// Each server card becomes a GameCardObj owned by the current turn holder, so
        /// mCurTurnAccountID must be set before this is called. An empty input gives an empty list.
        /// </summary>
        public List<GameCardObj> DealCard(List<PvpPlayerCardList> mGameCardObjs)
        {
            List<GameCardObj> gamecardobjlist = new List<GameCardObj>();

            foreach (var p in mGameCardObjs)
            {
                gamecardobjlist.Add(gameDateMgr.CardObj(mCurTurnAccountID,
                p.mID, p.mProtoID, 0, (EGameObjType)p.mType));
            }
            return gamecardobjlist;
        }
        /// <summary>
        /// Copies each server action field by field, casting its type, action and effect to client
        /// enums, each destination ID to int, the slot to byte and the change amount to int.
        /// </summary>
        public List<PlayAction> playactions(List<ServerPlayAction> mPlayActions)
        {
            List<PlayAction> playactions = new List<PlayAction>();

            foreach (var p in mPlayActions)
            {
                var playac = new PlayAction();

                playac.mtype = (EGameObjType)p.mtype;
                playac.mActionType = (EActionType)p.mActionType;
                playac.mActionEffect = (ESkillEffect)p.mActionEffect;
                playac.mSrcAccountID = p.mSrcAccountID;
                playac.mSrcCardID = p.mSrcCardID;

                playac.mDestIDs = new List<int>();
                foreach (var dd in p.mDestIDs)
                {
                    playac.mDestIDs.Add((int)dd);
                }
                //顺带牌的ID
                playac.mSkillOrBuffProtoID = p.mSkillOrBuffProtoID;
                playac.mSlotIdx = (byte)p.mSlotIdx;
                playac.mChangeNum = (int)p.mChangeNum;
                //placecardAfterfaction
                playac.SummonCard = new List<GameCardObj>();
         
                foreach (var q in p.SummonCard)
                {
                    // Each summoned card is built with the current turn holder as owner, and the
                    // server's slot is then copied onto it.
                    GameCardObj SummonCards = gameDateMgr.CardObj(mCurTurnAccountID,
                        q.mID,
                        q.mProtoID,
                        0,
                        (EGameObjType)q.mType);
                    SummonCards.mSlotIdx = q.mSlotIdx;
                    playac.SummonCard.Add(SummonCards);
                }
                playactions.Add(playac);
               
            }
            return playactions;
        }

        public override void ClientPvpGameOverMgr(int moneyNum)
        {
           
        }
    }
}
