// Stand-in game server: one player's account as the server keeps it in memory, in the client's own data classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using GlobalDefine;

namespace GameServer
{
    public class Account
    {
        public readonly CDAccount Data = new CDAccount();
        public string Password = string.Empty;
        public string Udid = string.Empty;
        public readonly List<CDHero> Heroes = new List<CDHero>();
        public readonly Dictionary<long, CDItemBase> Items = new Dictionary<long, CDItemBase>();
        public readonly List<EStageState> Stages = new List<EStageState>();
        public readonly List<CDMail> Mails = new List<CDMail>();
        public readonly Dictionary<int, bool> FirstBuys = new Dictionary<int, bool>();
        public readonly Dictionary<int, long> MineStarts = new Dictionary<int, long>();
        public readonly Dictionary<int, EActivityState> Activities = new Dictionary<int, EActivityState>();
        public readonly HashSet<int> DailyTaken = new HashSet<int>();
        public readonly Dictionary<int, int> TaskCounts = new Dictionary<int, int>();
        public readonly HashSet<int> OnlineTaken = new HashSet<int>();
        public readonly HashSet<string> GiftCodes = new HashSet<string>();
        public DateTime OnlineDay, OnlineSince;
        public double OnlineBefore;
        public int LoginDays;
        public DateTime LastLoginDay;
        public Session Online;

        public Account(long id, string name, EAccountSrcType type, Func<long> nextId)
        {
            Data.mAccountID = id;
            Data.mAccountName = name;
            Data.mAccountType = (byte)type;
            foreach (Row hero in Tables.Get("HeroConfig").Where(r => r.Int(10) == (int)EHeroChoose.Choose))
            {
                Heroes.Add(NewHero(hero.Int(1), nextId));
            }
            List<Row> stages = Tables.Get("StageConfig");
            int count = stages.Select(r => r.Int(1) + 1).Concat(Tables.Get("GoldMine").Select(r => r.Int(1) + 51)).DefaultIfEmpty(0).Max();
            for (int i = 0; i < count; i++)
            {
                Stages.Add(EStageState.Lock);
            }
            if (stages.Count > 0)
            {
                Stages[stages.Min(r => r.Int(1))] = EStageState.UnLock;
            }
            foreach (Row pay in Tables.Get("Pay"))
            {
                FirstBuys[pay.Int(1)] = false;
            }
            foreach (Row activity in Tables.Get("Activity"))
            {
                Activities[activity.Int(1)] = EActivityState.Activated;
            }
            UnlockTasks();
            Mails.Add(Game.WelcomeMail());
        }

        /// <summary>
        /// A hero of level 1 with a deck of the lowest-quality soldier cards hooked to it, one
        /// instance per deck slot, owning the base skill (number 200) of each of its skill branches.
        /// </summary>
        public CDHero NewHero(int protoId, Func<long> nextId)
        {
            CDHero hero = new CDHero();
            hero.mID = nextId();
            hero.mProtoID = protoId;
            List<Row> cards = Tables.Get("CardConfig").Where(r => r.Int(2) == protoId).ToList();
            if (cards.Count > 0)
            {
                int lowest = cards.Min(r => r.Int(6));
                cards = cards.Where(r => r.Int(6) == lowest).ToList();
                for (int i = 0; i < hero.mCardList.Length; i++)
                {
                    hero.mCardList[i] = AddCard(cards[i % cards.Count].Int(1), nextId).mID;
                }
            }
            foreach (Row skill in Tables.Get("SkillCard").Where(r => r.Int(2) == protoId && r.Int(11) == 200))
            {
                AddSkill(hero, skill.Int(1), nextId);
            }
            return hero;
        }

        /// <summary>
        /// A skill card owned by the account, in the hero's first free skill slot.
        /// </summary>
        public CDItemSkill AddSkill(CDHero hero, int protoId, Func<long> nextId)
        {
            CDItemSkill skill = new CDItemSkill { mID = nextId(), mType = (byte)EItemType.Skill, mProtoID = protoId, mCount = 1 };
            Items.Add(skill.mID, skill);
            hero.mSkillCardList[Array.IndexOf(hero.mSkillCardList, -1L)] = skill.mID;
            return skill;
        }

        public CDItemCard AddCard(int protoId, Func<long> nextId)
        {
            CDItemCard card = new CDItemCard();
            card.mID = nextId();
            card.mType = (byte)EItemType.Card;
            card.mProtoID = protoId;
            card.mCount = 1;
            Items.Add(card.mID, card);
            return card;
        }

        /// <summary>
        /// A granted card: another copy of a card the account owns (the same CardConfig cardID,
        /// the card its upgrade material names) counts toward that card's upgrade; any other is a
        /// new card.
        /// </summary>
        public CDItemCard GrantCard(int protoId, Func<long> nextId)
        {
            int line = Tables.Find("CardConfig", protoId)?.Int(10) ?? protoId;
            CDItemCard card = Items.Values.OfType<CDItemCard>().FirstOrDefault(c => (Tables.Find("CardConfig", c.mProtoID)?.Int(10) ?? c.mProtoID) == line);
            if (card != null)
            {
                card.mMaterialCardCount++;
                return card;
            }
            card = AddCard(protoId, nextId);
            card.mIsNew = true;
            return card;
        }

        public CDHero Hero(long id)
        {
            return Heroes.FirstOrDefault(h => h.mID == id);
        }

        /// <summary>
        /// Activates each task whose account level is reached and whose unlocking tasks (those
        /// naming it in their unlockTaskID, "a|b" or "0") are all finished.
        /// </summary>
        public void UnlockTasks()
        {
            foreach (Row task in Tables.Get("TaskConfig"))
            {
                int id = task.Int(1);
                if (id < 0 || id >= Data.mTaskList.Length || Data.mTaskList[id] != (byte)ETaskState.Nonactivated || task.Int(5) > Data.mAccountLevel)
                {
                    continue;
                }
                if (Tables.Get("TaskConfig").All(pre => !pre.Ints(4).Contains(id) || (pre.Int(1) < Data.mTaskList.Length && Data.mTaskList[pre.Int(1)] == (byte)ETaskState.Finish)))
                {
                    Data.mTaskList[id] = (byte)ETaskState.Activated;
                }
            }
        }

        /// <summary>
        /// An 18-digit ID number carries the birth date at digits 7-14; over 18 years is adult.
        /// </summary>
        public void SetIdentity(string idNum)
        {
            DateTime birth;
            if (idNum.Length != 18 || !DateTime.TryParseExact(idNum.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birth))
            {
                return;
            }
            DateTime today = DateTime.UtcNow.Date;
            int age = today.Year - birth.Year - (today < birth.AddYears(today.Year - birth.Year) ? 1 : 0);
            Data.mIdentityIDState = age > 18 ? EIdentityIDState.MoreThan18 : EIdentityIDState.LessThan18;
        }
    }
}
