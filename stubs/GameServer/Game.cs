// Stand-in game server: the accounts and the login, account and player-creation answers.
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
        const int ProtoVersion = 5;
        static readonly string[] Syllables = { "ka", "ri", "mo", "ze", "lu", "ta", "ni", "vo", "sa", "ek", "ju", "ro", "fi", "den", "gar", "mel" };

        readonly Dictionary<string, Account> mAccounts = new Dictionary<string, Account>();
        readonly Random mRandom = new Random();
        long mLastId = 10000;

        long NextId()
        {
            return ++mLastId;
        }

        public void Handle(Session s, MsgBase msg)
        {
            switch (msg)
            {
                case MsgHearBeatPing _:
                    s.Heartbeats++;
                    return;
                case MsgGameServerHeartBeatRequest _:
                    return;
                case MsgDebugCmd m:
                    Console.WriteLine(s.Name + " GM: " + m.mStrCmd);
                    Console.WriteLine(Command(m.mStrCmd, s.Account));
                    return;
                case MsgCheckcodeRequest m:
                    CheckCode(s, m);
                    return;
                case MsgCreateAccountRequest m:
                    CreateAccount(s, m);
                    return;
                case MsgLoginRequest m:
                    Login(s, m);
                    return;
                case MsgQuickLoginRequest m:
                    QuickLogin(s, m);
                    return;
                case MsgChangePswRequest m:
                    ChangePassword(s, m);
                    return;
                case MsgBindUDIDAccountRequest m:
                    BindUdid(s, m);
                    return;
                case MsgIdentityBindingRequest m:
                    BindIdentity(s, m);
                    return;
            }
            if (s.Account == null)
            {
                Console.WriteLine(s.Name + ": " + msg.GetType().Name + " before login, dropped");
                return;
            }
            if (!HandlePlayer(s, s.Account, msg) && !HandleMatch(s, s.Account, msg))
            {
                Console.WriteLine(s.Name + ": " + msg.GetType().Name + " (" + msg.mMsgCode + ") has no answer");
            }
        }

        public void Leave(Session s)
        {
            LeavePvp(s);
            if (s.Account != null && s.Account.Online == s)
            {
                s.Account.OnlineBefore = OnlineMinutes(s.Account);
                s.Account.Online = null;
                Console.WriteLine(s.Name + " left");
            }
        }

        /// <summary>
        /// The notice a connection gets before anyone logs in on it.
        /// </summary>
        public void Greet(Session s, int port)
        {
            MsgAnnouncementNotice n = new MsgAnnouncementNotice();
            n.mType = MsgAnnouncementNotice.EType.NoLoginNotice;
            n.mTitle = "Notice";
            n.mContent = "Welcome! This server (port " + port + ") is open.";
            s.Send(n);
        }

        void CheckCode(Session s, MsgCheckcodeRequest m)
        {
            int code = mRandom.Next(100000, 1000000);
            s.CheckCodes[m.mUsage] = code;
            MsgCheckcodeResponse r = new MsgCheckcodeResponse();
            r.FillWith(code, (ECheckcodeType)m.mUsage);
            s.Send(r);
        }

        /// <summary>
        /// A check code is good once, for the usage it was asked for.
        /// </summary>
        bool TakeCheckCode(Session s, ECheckcodeType usage, int code)
        {
            int expected;
            bool ok = s.CheckCodes.TryGetValue((byte)usage, out expected) && expected == code;
            s.CheckCodes.Remove((byte)usage);
            return ok;
        }

        static bool ValidName(string text)
        {
            return text.Length >= 3 && text.Length <= 16;
        }

        Account Find(string name)
        {
            Account acc;
            return mAccounts.TryGetValue(name, out acc) ? acc : null;
        }

        void CreateAccount(Session s, MsgCreateAccountRequest m)
        {
            MsgCreateAccountResponse r = new MsgCreateAccountResponse();
            MsgCreateAccountResponse.EResult result = MsgCreateAccountResponse.EResult.OK;
            if (!TakeCheckCode(s, ECheckcodeType.CreateAccount, m.mCheckcode))
            {
                result = MsgCreateAccountResponse.EResult.InvalidCheckCode;
            }
            else if (m.mNetMsgProtoVer != ProtoVersion)
            {
                result = MsgCreateAccountResponse.EResult.NetMsgProtoVerError;
            }
            else if (!ValidName(m.mName) || !ValidName(m.mPassword) || m.mName == m.mPassword)
            {
                result = MsgCreateAccountResponse.EResult.IlligalAccountError;
            }
            else if (Find(m.mName) != null)
            {
                result = MsgCreateAccountResponse.EResult.AccountExistError;
            }
            long id = 0;
            if (result == MsgCreateAccountResponse.EResult.OK)
            {
                Account acc = new Account(NextId(), m.mName, (EAccountSrcType)m.mAccountType, NextId);
                acc.Password = m.mPassword;
                acc.SetIdentity(m.mIdentityCardNum.ToString());
                mAccounts.Add(m.mName, acc);
                id = acc.Data.mAccountID;
                Console.WriteLine(s.Name + ": created account " + m.mName + " (ID number " + m.mIdentityCardNum + ")");
            }
            r.FillWith((byte)result, id, (EAccountSrcType)m.mAccountType);
            s.Send(r);
        }

        void Login(Session s, MsgLoginRequest m)
        {
            MsgLoginResponse.EResult result = MsgLoginResponse.EResult.OK;
            Account acc = null;
            if (!TakeCheckCode(s, ECheckcodeType.Login, m.mCheckcode))
            {
                result = MsgLoginResponse.EResult.InvalidCheckCodeError;
            }
            else if (m.mNetMsgProtoVer != ProtoVersion)
            {
                result = MsgLoginResponse.EResult.NetMsgProtoVerError;
            }
            else if ((EAccountSrcType)m.mAccountType != EAccountSrcType.Local)
            {
                // A channel login names the channel's user; the channel vouches for it.
                string name = m.mAccountType + ":" + (m.mUid.Length > 0 ? m.mUid : m.mSid);
                acc = Find(name) ?? Add(new Account(NextId(), name, (EAccountSrcType)m.mAccountType, NextId));
            }
            else if (m.mName.Length == 0 || m.mPassword.Length == 0)
            {
                result = MsgLoginResponse.EResult.EmptyAccountOrPwdError;
            }
            else if ((acc = Find(m.mName)) == null)
            {
                result = MsgLoginResponse.EResult.AccountNotExistError;
            }
            else if (acc.Password != m.mPassword)
            {
                result = MsgLoginResponse.EResult.PwdNotMatchError;
            }
            MsgLoginResponse r = new MsgLoginResponse();
            r.FillWith(m.mName, result == MsgLoginResponse.EResult.OK ? acc.Data.mAccountID : 0, (EAccountSrcType)m.mAccountType, (byte)result);
            s.Send(r);
            Console.WriteLine(s.Name + ": login " + m.mName + " -> " + result);
            if (result == MsgLoginResponse.EResult.OK)
            {
                EnterGame(s, acc);
            }
        }

        Account Add(Account acc)
        {
            mAccounts.Add(acc.Data.mAccountName, acc);
            return acc;
        }

        /// <summary>
        /// The device account is made on its first quick login and named after the device.
        /// </summary>
        void QuickLogin(Session s, MsgQuickLoginRequest m)
        {
            MsgQuickLoginResponse.EResult result = MsgQuickLoginResponse.EResult.OK;
            string device = m.mUDID.Split('|')[0];
            Account acc = mAccounts.Values.FirstOrDefault(a => a.Udid == device);
            if (!TakeCheckCode(s, ECheckcodeType.QuickLogin, m.mCheckcode))
            {
                result = MsgQuickLoginResponse.EResult.InvalidCheckCodeError;
            }
            else if (m.mNetMsgProtoVer != ProtoVersion)
            {
                result = MsgQuickLoginResponse.EResult.NetMsgProtoVerError;
            }
            else if (device.Length == 0)
            {
                result = MsgQuickLoginResponse.EResult.IlligalAccountOrPswError;
            }
            else if (acc == null)
            {
                acc = Add(new Account(NextId(), "guest" + (mLastId + 1), EAccountSrcType.UDID, NextId));
                acc.Udid = device;
                acc.Password = m.mPassword;
                Console.WriteLine(s.Name + ": created guest account " + acc.Data.mAccountName);
            }
            else if (acc.Password != m.mPassword)
            {
                result = MsgQuickLoginResponse.EResult.PwdNotMatchError;
            }
            MsgQuickLoginResponse r = new MsgQuickLoginResponse();
            r.mUDID = m.mUDID;
            r.mAccountType = (byte)EAccountSrcType.UDID;
            r.mAccountID = result == MsgQuickLoginResponse.EResult.OK ? acc.Data.mAccountID : 0;
            r.mResult = (byte)result;
            s.Send(r);
            Console.WriteLine(s.Name + ": quick login -> " + result);
            if (result == MsgQuickLoginResponse.EResult.OK)
            {
                EnterGame(s, acc);
            }
        }

        void ChangePassword(Session s, MsgChangePswRequest m)
        {
            MsgChangePswResponse r = new MsgChangePswResponse();
            Account acc = Find(m.mName);
            if (!TakeCheckCode(s, ECheckcodeType.ChangePsw, m.mCheckcode))
            {
                r.mResult = MsgChangePswResponse.EResult.InvalidCheckCode;
            }
            else if (acc == null)
            {
                r.mResult = MsgChangePswResponse.EResult.AccountNotExistError;
            }
            else if (acc.Password != m.mOldPassword)
            {
                r.mResult = MsgChangePswResponse.EResult.OldPswError;
            }
            else if (!ValidName(m.mNewPassword) || m.mNewPassword == m.mName)
            {
                r.mResult = MsgChangePswResponse.EResult.NewPswFormateError;
            }
            else
            {
                acc.Password = m.mNewPassword;
            }
            s.Send(r);
        }

        /// <summary>
        /// Gives the device's guest account a name and password; the device then no longer logs
        /// in to it as a guest.
        /// </summary>
        void BindUdid(Session s, MsgBindUDIDAccountRequest m)
        {
            MsgBindUDIDAccountResponse r = new MsgBindUDIDAccountResponse();
            Account acc = mAccounts.Values.FirstOrDefault(a => a.Udid.Length > 0 && a.Udid == m.mUDID);
            if (!TakeCheckCode(s, ECheckcodeType.BindAccount, m.mCheckcode))
            {
                r.mResult = MsgBindUDIDAccountResponse.EResult.InvalidCheckCode;
            }
            else if (acc == null)
            {
                r.mResult = MsgBindUDIDAccountResponse.EResult.UDIDAccountNotExistError;
            }
            else if (!ValidName(m.mName) || !ValidName(m.mPassword) || m.mName == m.mPassword)
            {
                r.mResult = MsgBindUDIDAccountResponse.EResult.IlligalAccountOrPswError;
            }
            else if (Find(m.mName) != null)
            {
                r.mResult = MsgBindUDIDAccountResponse.EResult.NewAccountExistError;
            }
            else
            {
                mAccounts.Remove(acc.Data.mAccountName);
                acc.Data.mAccountName = m.mName;
                acc.Data.mAccountType = (byte)EAccountSrcType.Local;
                acc.Password = m.mPassword;
                acc.Udid = string.Empty;
                mAccounts.Add(m.mName, acc);
                r.mAccountID = acc.Data.mAccountID;
            }
            s.Send(r);
        }

        void BindIdentity(Session s, MsgIdentityBindingRequest m)
        {
            MsgIdentityBindingResponse r = new MsgIdentityBindingResponse();
            Account acc = Find(m.mAccountName);
            EIdentityIDState before = acc != null ? acc.Data.mIdentityIDState : EIdentityIDState.NoID;
            if (acc != null && acc.Password == m.mPassWord)
            {
                acc.SetIdentity(m.mIDNum);
            }
            r.mResult = acc != null && acc.Data.mIdentityIDState != before ? MsgIdentityBindingResponse.EResult.OK : MsgIdentityBindingResponse.EResult.Failed;
            s.Send(r);
            if (r.mResult == MsgIdentityBindingResponse.EResult.OK && acc.Online != null)
            {
                MsgAccountMemberUpdateNotice n = new MsgAccountMemberUpdateNotice();
                n.SetValue(MsgAccountMemberUpdateNotice.EMember.mIdentityIDState, (int)acc.Data.mIdentityIDState);
                acc.Online.Send(n);
            }
        }

        /// <summary>
        /// Pushes the account's data in the order the client expects, ending with LoginFinishNotice.
        /// </summary>
        void EnterGame(Session s, Account acc)
        {
            if (acc.Online != null && acc.Online != s)
            {
                Kick(acc.Online, MsgKickOffByServerNotice.EReason.AnotherLogin);
            }
            s.Account = acc;
            acc.Online = s;
            Anti(acc);
            if (acc.LastLoginDay != DateTime.UtcNow.Date)
            {
                acc.LastLoginDay = DateTime.UtcNow.Date;
                Row normal = Tables.Find("pvp", 1);
                Row instant = Tables.Find("pvp", 2);
                acc.Data.mEveryDayPVPNormalTime = normal != null ? normal.Int(4) : 0;
                acc.Data.mEveryDayPVPRTTime = instant != null ? instant.Int(4) : 0;
                acc.Data.mCardStoreDailyBuyNum = GlobalValue.CardStoreDailyBuyMaxNum;
                acc.Data.mRandomStoreDailyBuyNum = GlobalValue.RandomStoreDailyBuyMaxNum;
                acc.Data.mConStoreDailyBuyNum = GlobalValue.ConStoreDailyBuyMaxNum;
                acc.Data.mRandomStoreRefreshNum = 0;
                if (acc.LoginDays++ % 7 == 0)
                {
                    acc.DailyTaken.Clear();
                }
            }

            MsgGetSystemTimeNotice time = new MsgGetSystemTimeNotice();
            time.mSystemTime = DateTime.UtcNow.ToBinary();
            s.Send(time);
            SendStages(s, acc);
            MsgAccountDataNotice account = new MsgAccountDataNotice();
            account.FillWith(acc.Data);
            s.Send(account);
            SendHeroes(s, acc.Heroes);
            SendItems(s, acc.Items.Values.ToList(), EDataOpration.Add, true);
            MsgUniCardGroupDataNotice groups = new MsgUniCardGroupDataNotice();
            groups.FillWith(true);
            s.Send(groups);
            MsgFunctionSwitchNotice switches = new MsgFunctionSwitchNotice();
            foreach (EFunctionSwitch f in Enum.GetValues(typeof(EFunctionSwitch)))
            {
                switches.mFunctionSwitchList[f] = true;
            }
            s.Send(switches);
            SendTasks(s, acc);
            TaskEvent(acc, Logins);
            SendMails(s, acc.Mails, EDataOpration.Add, true);
            SendRandomStore(s, acc);
            SendPay(s, acc);
            SendDailyLogin(s, acc);
            acc.OnlineSince = DateTime.UtcNow;
            SendOnlineBonus(s, acc);
            SendGoldMines(s, acc);
            SendActivities(s, acc);
            SendRankings(s);
            SendLoginNotice(s);
            s.Send(new MsgLoginFinishNotice());
        }

        void SendHeroes(Session s, List<CDHero> heroes)
        {
            s.SendSplit(heroes, (batch, first, last) =>
            {
                MsgHeroDataNotice n = new MsgHeroDataNotice();
                n.FillWith(first);
                batch.ForEach(h => n.AddHeroDataAndOpr(h, EDataOpration.Add));
                return n;
            });
        }

        void SendItems(Session s, List<CDItemBase> items, EDataOpration opr, bool clean = false)
        {
            s.SendSplit(items, (batch, first, last) =>
            {
                MsgItemDataNotice n = new MsgItemDataNotice();
                n.FillWith(clean && first);
                batch.ForEach(i => n.AddItemDataAndOpr(i, opr));
                return n;
            });
        }

        void SendStages(Session s, Account acc)
        {
            s.SendSplit(acc.Stages, (batch, first, last) =>
            {
                MsgStageStatusNotice n = new MsgStageStatusNotice();
                n.mStageStatus.AddRange(batch);
                n.mNeedClear = first;
                n.mIsOver = last;
                return n;
            });
        }

        void SendTasks(Session s, Account acc)
        {
            MsgTaskDataNotice n = new MsgTaskDataNotice();
            n.FillWith((byte[])acc.Data.mTaskList.Clone());
            s.Send(n);
        }

        void SendMails(Session s, List<CDMail> mails, EDataOpration opr, bool clean = false)
        {
            s.SendSplit(mails, (batch, first, last) =>
            {
                MsgMailListNotice n = new MsgMailListNotice();
                n.FillWith(clean && first);
                batch.ForEach(m => n.AddMailDataAndOpr(m, opr));
                return n;
            });
        }

        /// <summary>
        /// Hero levels of every named player, highest first, one ranking each.
        /// </summary>
        void SendRankings(Session s)
        {
            List<Tuple<Account, CDHero>> heroes = mAccounts.Values.Where(a => a.Data.mCurHeroID != 0 && a.Hero(a.Data.mCurHeroID) != null)
                .Select(a => Tuple.Create(a, a.Hero(a.Data.mCurHeroID))).ToList();
            List<CDHeroLevelRankings> levels = heroes.OrderByDescending(t => t.Item2.mLevel).ThenByDescending(t => t.Item2.mExp)
                .Select((t, i) => new CDHeroLevelRankings { mRanking = i + 1, mAccountNickName = t.Item1.Data.mNickName, mHeroProtoID = t.Item2.mProtoID, mHeroLevel = t.Item2.mLevel }).ToList();
            s.SendSplit(levels, (batch, first, last) =>
            {
                MsgHeroLevelPositionChangedNotice n = new MsgHeroLevelPositionChangedNotice();
                n.mHeroLevelList.AddRange(batch);
                n.mIsOver = last;
                return n;
            });
            List<CDRTPvpRankings> ladder = heroes.OrderByDescending(t => t.Item2.mLadderPVPPoint)
                .Select((t, i) => new CDRTPvpRankings { mRanking = i + 1, mAccountNickName = t.Item1.Data.mNickName, mHeroProtoID = t.Item2.mProtoID, mHeroScore = t.Item2.mLadderPVPPoint, mHeroLevel = t.Item2.mLevel }).ToList();
            s.SendSplit(ladder, (batch, first, last) =>
            {
                MsgRTPvpRankingsNotice n = new MsgRTPvpRankingsNotice();
                n.mRTPvpRankings.AddRange(batch);
                n.mIsOver = last;
                return n;
            });
        }

        void RandomNames(Session s)
        {
            MsgGetRandomNickNameResponse r = new MsgGetRandomNickNameResponse();
            List<string> names = new List<string>();
            while (names.Count < 10)
            {
                string name = string.Concat(Enumerable.Range(0, mRandom.Next(2, 4)).Select(i => Syllables[mRandom.Next(Syllables.Length)]));
                name = char.ToUpper(name[0]) + name.Substring(1);
                if (name.Length >= 3 && name.Length <= 8 && !names.Contains(name) && !mAccounts.Values.Any(a => a.Data.mNickName == name))
                {
                    names.Add(name);
                }
            }
            r.FillWith(MsgGetRandomNickNameResponse.EResult.OK, names);
            s.Send(r);
        }

        void SetNickName(Session s, Account acc, MsgSetNickNameAndFirstHeroRequest m)
        {
            MsgSetNickNameAndFirstHeroResponse.EResult result = MsgSetNickNameAndFirstHeroResponse.EResult.OK;
            string nick = m.mNickName.Trim();
            if (acc.Data.mCurHeroID != 0)
            {
                result = MsgSetNickNameAndFirstHeroResponse.EResult.InvalidRequest;
            }
            else if (nick.Length < 3 || nick.Length > 8)
            {
                result = MsgSetNickNameAndFirstHeroResponse.EResult.InvalidNicNameError;
            }
            else if (mAccounts.Values.Any(a => a != acc && a.Data.mNickName == nick))
            {
                result = MsgSetNickNameAndFirstHeroResponse.EResult.NickNameInUseError;
            }
            else if (acc.Hero(m.mHeroID) == null)
            {
                result = MsgSetNickNameAndFirstHeroResponse.EResult.InvalidHeroID;
            }
            MsgSetNickNameAndFirstHeroResponse r = new MsgSetNickNameAndFirstHeroResponse();
            r.FillWith(result, nick);
            if (result == MsgSetNickNameAndFirstHeroResponse.EResult.OK)
            {
                acc.Data.mNickName = nick;
                acc.Data.mCurHeroID = m.mHeroID;
            }
            s.Send(r);
            if (result == MsgSetNickNameAndFirstHeroResponse.EResult.OK)
            {
                MsgAccountMemberUpdateNotice n = new MsgAccountMemberUpdateNotice();
                n.SetValue(MsgAccountMemberUpdateNotice.EMember.mCurHeroID, acc.Data.mCurHeroID);
                s.Send(n);
            }
        }

        void Kick(Session s, MsgKickOffByServerNotice.EReason reason)
        {
            MsgKickOffByServerNotice n = new MsgKickOffByServerNotice();
            n.FillWith(reason);
            s.Send(n);
            // The client reads no more once its peer is closed: close a moment after the notice.
            System.Threading.Tasks.Task.Delay(1000).ContinueWith(t => s.Close());
        }

        /// <summary>
        /// Server console and GM tool commands; from the GM tool the player's own account is the
        /// default target.
        /// </summary>
        public string Command(string line, Account self)
        {
            string[] args = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (args.Length == 0)
            {
                return string.Empty;
            }
            if (args[0] == "announce" || args[0] == "notice")
            {
                return Announce(args[0], line.Trim().Substring(args[0].Length).Trim());
            }
            if (args[0] == "list")
            {
                return string.Join("\n", mAccounts.Values.Select(a => a.Data.mAccountName + " id " + a.Data.mAccountID + " nick '" + a.Data.mNickName + "' money "
                    + a.Data.mMoney + " dollar " + a.Data.mDollar + (a.Online != null ? " online, heartbeats " + a.Online.Heartbeats : "")));
            }
            if (args[0] == "gift")
            {
                int coins;
                if (args.Length != 3 || !int.TryParse(args[2], out coins))
                {
                    return "usage: gift CODE N";
                }
                mGiftCodes[args[1]] = coins;
                return "gift code " + args[1] + ": " + coins + " coins";
            }
            bool named = args.Length > (args[0] == "money" || args[0] == "dollar" || args[0] == "points" || args[0] == "play" ? 2 : args[0] == "material" || args[0] == "copies" ? 3 : 1);
            Account acc = named ? Find(args[1]) : self;
            if (acc == null)
            {
                return "no such account";
            }
            switch (args[0])
            {
                case "kick":
                case "drop":
                    if (acc.Online == null)
                    {
                        return acc.Data.mAccountName + " is offline";
                    }
                    if (args[0] == "kick")
                    {
                        Kick(acc.Online, MsgKickOffByServerNotice.EReason.ServerShutingdown);
                    }
                    else
                    {
                        acc.Online.Close();
                    }
                    return acc.Data.mAccountName + " disconnected";
                case "play":
                    double hours;
                    if (!double.TryParse(args[args.Length - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out hours))
                    {
                        return "usage: play NAME HOURS";
                    }
                    Anti(acc, hours);
                    // The hours count as time online for the online bonuses, and the mines produce over them.
                    acc.OnlineBefore += hours * 60;
                    foreach (int mine in acc.MineStarts.Keys.ToList())
                    {
                        acc.MineStarts[mine] = DateTime.FromBinary(acc.MineStarts[mine]).AddHours(-hours).ToBinary();
                    }
                    if (acc.Online != null)
                    {
                        SendGoldMines(acc.Online, acc);
                    }
                    return acc.Data.mAccountName + ": anti-addiction " + acc.Data.mFangChenMi;
                case "money":
                case "dollar":
                    int amount;
                    if (!int.TryParse(args[args.Length - 1], out amount))
                    {
                        return "usage: " + args[0] + " NAME N";
                    }
                    Grant(acc, args[0] == "money" ? EShopItemType.Money : EShopItemType.Dollar, 0, amount);
                    return acc.Data.mAccountName + ": money " + acc.Data.mMoney + ", dollar " + acc.Data.mDollar;
            }
            return HubCommand(args, acc);
        }
    }
}
