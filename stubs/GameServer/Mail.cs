// Stand-in game server: mail, task progress, online bonuses and announcements, kept per account.
using System;
using System.Collections.Generic;
using System.Linq;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using GlobalDefine;

namespace GameServer
{
    public partial class Game
    {
        const int WelcomeMoney = 1000, WelcomeDollar = 20;
        static long mLastMailId;
        MsgAnnouncementNotice mLoginNotice;

        /// <summary>
        /// The mail a new account finds, with a starting award; a mail's id is its send time.
        /// </summary>
        public static CDMail WelcomeMail()
        {
            CDMail mail = new CDMail { mType = CDMail.EType.System, mTitle = "Welcome", mContent = "Welcome, commander! Take this award to start your journey." };
            mail.mSendTime = mLastMailId = Math.Max(mLastMailId + 1, DateTime.UtcNow.ToBinary());
            mail.mItemList.Add(new CDMail.CDMailItem { mItemType = EMailItemType.Money, mItemCount = WelcomeMoney });
            mail.mItemList.Add(new CDMail.CDMailItem { mItemType = EMailItemType.Dollar, mItemCount = WelcomeDollar });
            return mail;
        }

        static EShopItemType MailShopType(EMailItemType type)
        {
            switch (type)
            {
                case EMailItemType.Card:
                    return EShopItemType.Card;
                case EMailItemType.Potion:
                    return EShopItemType.Drug;
                case EMailItemType.Material:
                    return EShopItemType.Material;
                case EMailItemType.Money:
                    return EShopItemType.Money;
                case EMailItemType.Dollar:
                    return EShopItemType.Dollar;
            }
            return EShopItemType.nullType;
        }

        // Task conditions of TaskConfig (columns 12, 13): 2 passes stage VALUE; the others count
        // the player's actions: 9 normal PvP battles, 13 logins, 14 gold-mine collections.
        const int ClearStage = 2, PvpBattle = 9, Logins = 13, CollectMine = 14;

        static int Need(Row task)
        {
            return task.Int(12) == ClearStage ? 1 : Math.Max(1, task.Int(13));
        }

        static int Done(Account acc, Row task)
        {
            int stage = task.Int(13);
            if (task.Int(12) == ClearStage)
            {
                return stage < acc.Stages.Count && acc.Stages[stage] == EStageState.Pass ? 1 : 0;
            }
            int count;
            return Math.Min(acc.TaskCounts.TryGetValue(task.Int(1), out count) ? count : 0, Need(task));
        }

        static IEnumerable<Row> TasksIn(Account acc, params ETaskState[] states)
        {
            return Tables.Get("TaskConfig").Where(t => t.Int(1) < acc.Data.mTaskList.Length && states.Contains((ETaskState)acc.Data.mTaskList[t.Int(1)]));
        }

        /// <summary>
        /// Counts an action of the player for each active task of that condition, finishes the
        /// tasks whose progress is full and tells the client.
        /// </summary>
        void TaskEvent(Account acc, int condition)
        {
            foreach (Row task in TasksIn(acc, ETaskState.Activated).Where(t => t.Int(12) == condition && condition != ClearStage))
            {
                int count;
                acc.TaskCounts.TryGetValue(task.Int(1), out count);
                acc.TaskCounts[task.Int(1)] = count + 1;
            }
            MsgTaskDataNotice n = new MsgTaskDataNotice();
            foreach (Row task in TasksIn(acc, ETaskState.Activated).Where(t => Done(acc, t) >= Need(t)).ToList())
            {
                acc.Data.mTaskList[task.Int(1)] = (byte)ETaskState.NotGained;
                n.mNewFinishTaskList.Add(task.Int(1));
            }
            if (acc.Online == null)
            {
                return;
            }
            n.FillWith((byte[])acc.Data.mTaskList.Clone());
            acc.Online.Send(n);
            MsgTaskCompletedProgressNotice progress = new MsgTaskCompletedProgressNotice();
            foreach (Row task in TasksIn(acc, ETaskState.Activated, ETaskState.NotGained).OrderBy(t => t.Int(18)))
            {
                progress.mTaskCompletedProgress.Add(task.Int(1), Done(acc, task) + "/" + Need(task));
                progress.mTaskCompletedProgressSquence.Add(task.Int(1));
            }
            acc.Online.Send(progress);
        }

        /// <summary>
        /// The online bonuses (OnlineBonus table: id, minutes online, reward type, item, count),
        /// keyed 1..N as the client reads them; minutes count today's time online.
        /// </summary>
        void SendOnlineBonus(Session s, Account acc, bool create = true)
        {
            MsgOnlineBonusNotice n = new MsgOnlineBonusNotice { mTimeSpan = create ? OnlineMinutes(acc) : 1, mNeedCreate = create };
            int key = 1;
            foreach (Row row in Tables.Get("OnlineBonus"))
            {
                n.mOnlineBonusList.Add(key++, new CDOnlineBonus { mID = row.Int(1), mOnlineTime = row.Int(2), mItemType = (EShopItemType)row.Int(3), mItemID = row.Int(4), mItemCount = row.Int(5), mIsGet = acc.OnlineTaken.Contains(row.Int(1)) });
            }
            s.Send(n);
        }

        static double OnlineMinutes(Account acc)
        {
            if (acc.OnlineDay != DateTime.UtcNow.Date)
            {
                acc.OnlineDay = DateTime.UtcNow.Date;
                acc.OnlineBefore = 0;
                acc.OnlineTaken.Clear();
            }
            return acc.OnlineBefore + (DateTime.UtcNow - acc.OnlineSince).TotalMinutes;
        }

        /// <summary>
        /// A bonus is granted once a day, when the player has been online long enough.
        /// </summary>
        void OnlineBonus(Session s, Account acc, MsgOnlineBonusRequest m)
        {
            Row row = Tables.Find("OnlineBonus", m.mID);
            bool ok = row != null && OnlineMinutes(acc) >= row.Int(2) && acc.OnlineTaken.Add(m.mID);
            if (ok)
            {
                Grant(acc, (EShopItemType)row.Int(3), row.Int(4), row.Int(5));
                SendOnlineBonus(s, acc, false);
            }
            s.Send(new MsgOnlineBonusResponse { mResult = ok ? MsgOnlineBonusResponse.EResult.OK : MsgOnlineBonusResponse.EResult.Error });
        }

        /// <summary>
        /// Console/GM: "announce TEXT" scrolls TEXT on every online player's banner; "notice TEXT"
        /// is the notice each later login gets (shown to new players).
        /// </summary>
        string Announce(string kind, string text)
        {
            MsgAnnouncementNotice n = new MsgAnnouncementNotice { mTitle = "Notice", mContent = text, mDisplayCount = 1 };
            if (kind == "notice")
            {
                n.mType = MsgAnnouncementNotice.EType.LoginNotice;
                mLoginNotice = text.Length > 0 ? n : null;
                return "login notice " + (text.Length > 0 ? "set" : "cleared");
            }
            n.mType = MsgAnnouncementNotice.EType.PlainString;
            List<Account> online = mAccounts.Values.Where(a => a.Online != null).ToList();
            online.ForEach(a => a.Online.Send(n));
            return "announced to " + online.Count + " player(s)";
        }

        void SendLoginNotice(Session s)
        {
            if (mLoginNotice != null)
            {
                s.Send(mLoginNotice);
            }
        }
    }
}
