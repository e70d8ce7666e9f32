// Stand-in game server: the turns of a real-time PvP match, answering the steps of the client's
// RealServerNetInterface from the room: the deal over, a card placed (both players get the
// placement), the turn passed with the next cards dealt, and the match's end on a surrender, a
// hero's death or a player leaving. Combat settlement by the real server's rules is not rebuilt:
// a placement carries only the placement itself, an end of turn carries no battle actions, and a
// hero dies only when a client reports it.
using System;
using System.Collections.Generic;
using System.Linq;
using BaseCommon;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using GlobalDefine;

namespace GameServer
{
    public partial class Game
    {
        bool HandleMatch(Session s, Account acc, MsgBase msg)
        {
            Room room = mRooms.Values.FirstOrDefault(r => r.Players.Contains(acc) && r.Turn != null);
            switch (msg)
            {
                case MsgIssueCardOverRequest _:
                    s.Send(new MsgIssueCardOverResponse { mResult = room == null ? MsgIssueCardOverResponse.EResult.GameRoomNotFoundError : MsgIssueCardOverResponse.EResult.Ok });
                    break;
                case MsgPlaceCardRequest m:
                    PlaceCard(s, acc, room, m);
                    break;
                case MsgPlaceCardOverRequest _:
                    s.Send(new MsgPlaceCardOverResponse { mResult = room == null ? MsgPlaceCardOverResponse.EResult.GameRoomNotFoundError : MsgPlaceCardOverResponse.EResult.OK });
                    break;
                case MsgEndOfTurnRequest _:
                    EndTurn(s, acc, room);
                    break;
                case MsgPlayAnimationOverRequest _:
                    MsgPlayAnimationOverResponse next = new MsgPlayAnimationOverResponse { mResult = room == null ? MsgPlayAnimationOverResponse.EResult.SystemError : MsgPlayAnimationOverResponse.EResult.OK };
                    if (room != null)
                    {
                        next.mCurAccountID = room.Turn.Data.mAccountID;
                        next.mGameCardObjs.AddRange(room.Deal);
                    }
                    s.Send(next);
                    break;
                case MsgHeroDeadRequest m:
                    Account dead = room == null ? null : room.Players.FirstOrDefault(p => p.Data.mAccountID == m.mDieAccountID);
                    if (dead == null)
                    {
                        s.Send(new MsgHeroDeadResponse { mResult = MsgHeroDeadResponse.EResult.SystemError });
                        break;
                    }
                    EndMatch(room, room.Players.First(p => p != dead), MsgHeroDeadResponse.EEndState.Normal);
                    break;
                case MsgGiveUpRequest _:
                    if (room != null)
                    {
                        EndMatch(room, room.Players.First(p => p != acc), MsgHeroDeadResponse.EEndState.GiveUp);
                    }
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Deals from the account's own deck, cards not dealt yet this match: soldiers until the
        /// hand holds five, and one skill or potion while it holds fewer than two.
        /// </summary>
        List<PvpPlayerCardList> Deal(Room room, Account acc)
        {
            CDHero hero = acc.Hero(acc.Data.mCurHeroID);
            List<PvpPlayerCardList> hand;
            if (!room.Hands.TryGetValue(acc, out hand))
            {
                room.Hands[acc] = hand = new List<PvpPlayerCardList>();
            }
            Func<IEnumerable<long>, int, IEnumerable<CDItemBase>> draw = (deck, count) => deck.Where(id => acc.Items.ContainsKey(id) && !room.Dealt.Contains(id))
                .Select(id => acc.Items[id]).OrderBy(c => mRandom.Next()).Take(Math.Max(count, 0));
            int soldiers = hand.Count(c => c.mType == EServerGameObjType.Soldier);
            List<PvpPlayerCardList> dealt = draw(hero.mCardList, 5 - soldiers).Concat(draw(hero.mSkillList.Concat(hero.mPotionList), hand.Count - soldiers < 2 ? 1 : 0))
                .Select(card => new PvpPlayerCardList { mID = card.mID, mProtoID = card.mProtoID,
                    mType = card is CDItemPotion ? EServerGameObjType.Potion : card is CDItemSkill ? EServerGameObjType.Skill : EServerGameObjType.Soldier }).ToList();
            hand.AddRange(dealt);
            room.Dealt.UnionWith(dealt.Select(c => c.mID));
            return dealt;
        }

        /// <summary>
        /// The turn owner places a card from its hand: both players get the placement as the play
        /// action the client replays.
        /// </summary>
        void PlaceCard(Session s, Account acc, Room room, MsgPlaceCardRequest m)
        {
            PvpPlayerCardList card = room == null || room.Turn != acc ? null : room.Hands[acc].FirstOrDefault(c => c.mID == m.mCardID);
            if (card == null)
            {
                s.Send(new MsgPlaceCardResponse { mResult = room == null ? MsgPlaceCardResponse.EResult.GameRoomNotFoundError : MsgPlaceCardResponse.EResult.SystemError });
                return;
            }
            room.Hands[acc].Remove(card);
            MsgPlaceCardResponse r = new MsgPlaceCardResponse { mResult = MsgPlaceCardResponse.EResult.OK, mCurAccountID = acc.Data.mAccountID };
            r.mPlayActions.Add(new ServerPlayAction { mtype = card.mType, mActionType = EServerActionType.PlaceCard, mSrcAccountID = acc.Data.mAccountID, mSrcCardID = (int)card.mID, mSlotIdx = m.mSlotIdx });
            foreach (Account player in room.Players.Where(p => p.Online != null))
            {
                player.Online.Send(r);
            }
        }

        /// <summary>
        /// The turn owner ends its turn: both players settle it (for the account that ended it) and
        /// the turn passes to the other, whose cards are dealt for the animation-over answers.
        /// </summary>
        void EndTurn(Session s, Account acc, Room room)
        {
            if (room == null || room.Turn != acc)
            {
                s.Send(new MsgEndOfTurnResponse { mResult = room == null ? MsgEndOfTurnResponse.EResult.GameRoomNotFoundError : MsgEndOfTurnResponse.EResult.SystemError });
                return;
            }
            room.Turn = room.Players.First(p => p != acc);
            room.Deal = Deal(room, room.Turn);
            foreach (Account player in room.Players.Where(p => p.Online != null))
            {
                player.Online.Send(new MsgEndOfTurnResponse { mResult = MsgEndOfTurnResponse.EResult.OK, mCurAccountID = acc.Data.mAccountID });
            }
        }

        /// <summary>
        /// Ends the match: the ladder points move between the two heroes (an Elo step of 32, the
        /// loser's points not below 0), pvp row 2's rewards are paid, and each player still online
        /// (on a leave, the one who stayed) is told the winner and the scores.
        /// </summary>
        void EndMatch(Room room, Account winner, MsgHeroDeadResponse.EEndState state)
        {
            mRooms.Remove(room.Id);
            Account loser = room.Players.First(p => p != winner);
            CDHero won = winner.Hero(winner.Data.mCurHeroID), lost = loser.Hero(loser.Data.mCurHeroID);
            int add = (int)Math.Round(32 / (1 + Math.Pow(10, (won.mLadderPVPPoint - lost.mLadderPVPPoint) / 400.0)));
            int lessen = Math.Min(add, lost.mLadderPVPPoint);
            won.mLadderPVPPoint += add;
            lost.mLadderPVPPoint -= lessen;
            Row pvp = Tables.Find("pvp", 2);
            Grant(winner, EShopItemType.Money, 0, pvp == null ? 0 : pvp.Int(6));
            Grant(winner, EShopItemType.Dollar, 0, pvp == null ? 0 : pvp.Int(7));
            Grant(loser, EShopItemType.Money, 0, pvp == null ? 0 : pvp.Int(8));
            Grant(loser, EShopItemType.Dollar, 0, pvp == null ? 0 : pvp.Int(9));
            MsgHeroDeadResponse end = new MsgHeroDeadResponse
            {
                mWinnerAccountID = winner.Data.mAccountID, mWinnerScore = won.mLadderPVPPoint, mWinnerAddScore = add,
                mLoserAccountID = loser.Data.mAccountID, mLoserScore = lost.mLadderPVPPoint, mLoserLessenScore = -lessen, mEndState = state,
            };
            foreach (Account player in room.Players.Where(p => p.Online != null && (state != MsgHeroDeadResponse.EEndState.OffLine || p == winner)))
            {
                player.Online.Send(end);
            }
        }
    }
}
