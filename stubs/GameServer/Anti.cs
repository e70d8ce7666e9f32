// Stand-in game server: anti-addiction. An unverified or under-18 account's rewards are halved after
// 3 hours of play in a day and zeroed after 5 (mFangChenMi); "play [NAME] H" adds hours played (Game.Command).
using System;
using System.Collections.Generic;
using ClientNetMsg;
using GlobalDefine;

namespace GameServer
{
    public partial class Game
    {
        readonly Dictionary<Account, double> mHoursPlayed = new Dictionary<Account, double>();
        readonly Dictionary<Account, DateTime> mPlayingSince = new Dictionary<Account, DateTime>();

        /// <summary>
        /// Recomputes the account's state from today's hours (kept plus this session's) and tells the
        /// player when it changes.
        /// </summary>
        void Anti(Account acc, double addHours = 0)
        {
            DateTime now = DateTime.UtcNow, since;
            double hours;
            mHoursPlayed.TryGetValue(acc, out hours);
            hours = mPlayingSince.TryGetValue(acc, out since) && since.Date == now.Date ? hours + (now - since).TotalHours : 0;
            mHoursPlayed[acc] = hours + addHours;
            mPlayingSince[acc] = now;
            EIdentityIDState id = acc.Data.mIdentityIDState;
            EFangChenMi state = id != EIdentityIDState.NoID && id != EIdentityIDState.LessThan18 ? EFangChenMi.Normal
                : mHoursPlayed[acc] >= 5 ? EFangChenMi.Zero : mHoursPlayed[acc] >= 3 ? EFangChenMi.Half : EFangChenMi.Normal;
            if (state != acc.Data.mFangChenMi)
            {
                acc.Data.mFangChenMi = state;
                MsgAccountMemberUpdateNotice n = new MsgAccountMemberUpdateNotice();
                n.SetValue(MsgAccountMemberUpdateNotice.EMember.mFangChenMi, (int)state);
                acc.Online?.Send(n);
            }
        }

        /// <summary>
        /// An amount as the client shows it under the account's state (AntiSystem.GetCurAntiNum):
        /// whole, half rounded up, or none.
        /// </summary>
        static int AntiAmount(Account acc, int amount)
        {
            return acc.Data.mFangChenMi == EFangChenMi.Zero ? 0 : acc.Data.mFangChenMi == EFangChenMi.Half ? (amount + 1) / 2 : amount;
        }
    }
}
