// Stand-in game server: real-time PvP up to the match: two searching players are paired into a room,
// enter it and get ready; the match's turns are in RealTime.cs.
using System.Collections.Generic;
using System.Linq;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using GlobalDefine;

namespace GameServer
{
    public partial class Game
    {
        class Room
        {
            public int Id;
            public Account[] Players;
            public readonly HashSet<Account> Ready = new HashSet<Account>();
            public Account Turn;
            public List<PvpPlayerCardList> Deal;
            public readonly Dictionary<Account, List<PvpPlayerCardList>> Hands = new Dictionary<Account, List<PvpPlayerCardList>>();
            public readonly HashSet<long> Dealt = new HashSet<long>();
        }

        readonly List<Session> mSeeking = new List<Session>();
        readonly Dictionary<int, Room> mRooms = new Dictionary<int, Room>();

        /// <summary>
        /// A searcher waits until another player searches; the two then share a new room and each
        /// is told the other, and a match of the day is used up.
        /// </summary>
        void SeekEnemy(Session s, Account acc)
        {
            if (acc.Hero(acc.Data.mCurHeroID) == null || acc.Data.mEveryDayPVPRTTime <= 0)
            {
                s.Send(new MsgRTPVPCreateGameRoomNotice { mResult = acc.Data.mCurHeroID == 0 ? MsgRTPVPCreateGameRoomNotice.EResult.AccountNotLogin
                    : MsgRTPVPCreateGameRoomNotice.EResult.EveryDayPVPRTTimeNotEnough });
                return;
            }
            Session other = mSeeking.FirstOrDefault(o => o.Account != acc && o.Account.Online == o);
            if (other == null)
            {
                if (!mSeeking.Contains(s))
                {
                    mSeeking.Add(s);
                }
                return;
            }
            mSeeking.Remove(other);
            foreach (Room old in mRooms.Values.Where(r => r.Players.Contains(acc) || r.Players.Contains(other.Account)).ToList())
            {
                mRooms.Remove(old.Id);
            }
            Room room = new Room { Id = (int)NextId(), Players = new[] { other.Account, acc } };
            mRooms[room.Id] = room;
            foreach (Session side in new[] { other, s })
            {
                side.Account.Data.mEveryDayPVPRTTime--;
                Account enemy = room.Players.First(a => a != side.Account);
                CDHero hero = enemy.Hero(enemy.Data.mCurHeroID);
                side.Send(new MsgRTPVPCreateGameRoomNotice
                {
                    mGameRoomID = room.Id, mResult = MsgRTPVPCreateGameRoomNotice.EResult.Success, mEnemyAccountID = enemy.Data.mAccountID,
                    mEnemyHeroProtoID = hero.mProtoID, mEnemyNickName = enemy.Data.mNickName, mEnemySocre = hero.mLadderPVPPoint, mEnemyHeroLevel = hero.mLevel,
                    mEnemyRankings = mAccounts.Values.Count(a => a.Hero(a.Data.mCurHeroID) != null && a.Hero(a.Data.mCurHeroID).mLadderPVPPoint > hero.mLadderPVPPoint) + 1,
                });
            }
        }

        void CancelSeek(Session s)
        {
            bool waiting = mSeeking.Remove(s);
            s.Send(new MsgCancelEnemyResponse { mResult = waiting ? MsgCancelEnemyResponse.EResult.OK : MsgCancelEnemyResponse.EResult.Failed });
        }

        void EnterRoom(Session s, Account acc, MsgEnterRTPVPGameRoomRequest m)
        {
            Room room;
            MsgEnterRTPVPGameRoomResponse r = new MsgEnterRTPVPGameRoomResponse { mGameRoomID = m.mGameRoomID, mCurAccountID = acc.Data.mAccountID };
            if (!mRooms.TryGetValue(m.mGameRoomID, out room) || !room.Players.Contains(acc))
            {
                r.mResult = MsgEnterRTPVPGameRoomResponse.EResult.SystemError;
                room = new Room { Players = new[] { acc, acc } };
            }
            for (int i = 0; i < 2; i++)
            {
                CDHero hero = room.Players[i].Hero(room.Players[i].Data.mCurHeroID);
                r.mServerPlayerResponse[i] = new ServerPlayerResponse
                {
                    mAccoutID = room.Players[i].Data.mAccountID, mHeroID = hero.mID, mHeroProtoID = hero.mProtoID,
                    mHeroLevel = hero.mLevel, mAccountNickName = room.Players[i].Data.mNickName,
                };
            }
            s.Send(r);
        }

        /// <summary>
        /// Once both players of the room are ready, each is told who moves first (the one who
        /// searched first) and that player's opening hand (see Deal).
        /// </summary>
        void GetReady(Session s, Account acc)
        {
            Room room = mRooms.Values.FirstOrDefault(r => r.Players.Contains(acc));
            if (room == null)
            {
                s.Send(new MsgClientGetReadyResponse { mResult = MsgClientGetReadyResponse.EResult.SystemError });
                return;
            }
            room.Ready.Add(acc);
            if (room.Ready.Count < 2)
            {
                return;
            }
            room.Turn = room.Players[0];
            MsgClientGetReadyResponse ready = new MsgClientGetReadyResponse { mResult = MsgClientGetReadyResponse.EResult.OK, mCurTurnAccountID = room.Turn.Data.mAccountID };
            ready.mGameCardObjs.AddRange(Deal(room, room.Turn));
            foreach (Account player in room.Players.Where(p => p.Online != null))
            {
                player.Online.Send(ready);
            }
        }

        void LeavePvp(Session s)
        {
            mSeeking.Remove(s);
            foreach (Room room in mRooms.Values.Where(r => r.Players.Contains(s.Account)).ToList())
            {
                EndMatch(room, room.Players.First(p => p != s.Account), MsgHeroDeadResponse.EEndState.OffLine);
            }
        }
    }
}
