// Stand-in game server: answers to the player's requests after login, computed from the account and the data tables.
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
        bool HandlePlayer(Session s, Account acc, MsgBase msg)
        {
            switch (msg)
            {
                case MsgGetRandomNickNameRequest _:
                    RandomNames(s);
                    break;
                case MsgSetNickNameAndFirstHeroRequest m:
                    SetNickName(s, acc, m);
                    break;
                case MsgUpdateGuideStateRequest m:
                    acc.Data.mCurGuideIndex = m.mGuideGroupID;
                    break;
                case MsgExitGameRequest _:
                    Console.WriteLine(s.Name + " exits the game");
                    break;
                case MsgNewChangeOldRequest m:
                    foreach (long id in m.mCardList.Where(acc.Items.ContainsKey))
                    {
                        if (acc.Items[id] is CDItemCard card)
                        {
                            card.mIsNew = false;
                        }
                        else if (acc.Items[id] is CDItemPotion potion)
                        {
                            potion.mIsNew = false;
                        }
                    }
                    break;
                case MsgChooseHeroRequest m:
                    ChooseHero(s, acc, m);
                    break;
                case MsgChooseHeroEliteCardsRequest m:
                    ChooseElites(s, acc, m);
                    break;
                case MsgSetPotionRequest m:
                    SetPotions(s, acc, m);
                    break;
                case MsgChangeHeroSkillCardRequest m:
                    ChangeSkill(s, acc, m);
                    break;
                case MsgChangePetRequest m:
                    ChangePet(s, acc, m);
                    break;
                case MsgGetTaskRewardRequest m:
                    TaskReward(s, acc, m);
                    break;
                case MsgMailOprRequest m:
                    MailOperation(s, acc, m);
                    break;
                case MsgDailyLoginItemRequest m:
                    DailyLogin(s, acc, m);
                    break;
                case MsgOnlineBonusRequest m:
                    OnlineBonus(s, acc, m);
                    break;
                case MsgCollectGoldMineRequest m:
                    CollectGoldMine(s, acc, m);
                    break;
                case MsgGetActivityItmeRequese m:
                    ActivityReward(s, acc, m);
                    break;
                case MsgPaymentRequest m:
                    Payment(s, acc, m);
                    break;
                case MsgChannelGiftCodeRequest m:
                    GiftCode(s, acc, m);
                    break;
                case MsgToStageRequest m:
                    EnterStage(s, acc, m);
                    break;
                case MsgExitStageRequest m:
                    ExitStage(s, acc, m);
                    break;
                case MsgDrawCardsRequest m:
                    DrawCard(s, acc, m);
                    break;
                case MsgStoreRequest m:
                    BuyCardPackage(s, acc, m);
                    break;
                case MsgOpenShopCardPackageRequest m:
                    OpenCardPackage(s, acc, m);
                    break;
                case MsgShoppingGoldStoreRequest m:
                    BuyGold(s, acc, m);
                    break;
                case MsgShoppingRandomStoreRequest m:
                    BuyRandomGoods(s, acc, m);
                    break;
                case MsgRefreshRandomStoreRequest m:
                    RefreshRandomStore(s, acc, m);
                    break;
                case MsgShoppingContributionStoreRequest m:
                    BuyContributionGoods(s, acc, m);
                    break;
                case MsgUpgradeItemRequest m:
                    UpgradeItem(s, acc, m);
                    break;
                case MsgSkillCardUpgradeOrDeblockingRequest m:
                    UpgradeSkill(s, acc, m);
                    break;
                case MsgMetallurgyRequest m:
                    Metallurgy(s, acc, m);
                    break;
                case MsgToNormalPVPRequest _:
                    NormalPvpList(s, acc);
                    break;
                case MsgToPVPFightRequest m:
                    NormalPvpFight(s, acc, m);
                    break;
                case MsgNormalPVPFinishRequest m:
                    NormalPvpFinish(s, acc, m);
                    break;
                case MsgBuyNormalPVPTimeRequest _:
                    BuyPvpTimes(s, acc);
                    break;
                case MsgSeekEnemyRequest _:
                    SeekEnemy(s, acc);
                    break;
                case MsgCancelEnemyRequest _:
                    CancelSeek(s);
                    break;
                case MsgEnterRTPVPGameRoomRequest m:
                    EnterRoom(s, acc, m);
                    break;
                case MsgClientGetReadyRequest _:
                    GetReady(s, acc);
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Adds a reward to the account and tells the client: currencies by a member update, cards,
        /// potions and materials by an item notice.
        /// </summary>
        void Grant(Account acc, EShopItemType type, int protoId, int count, List<ShopItem> got = null)
        {
            if (count == 0)
            {
                return;
            }
            MsgAccountMemberUpdateNotice update = new MsgAccountMemberUpdateNotice();
            List<CDItemBase> items = new List<CDItemBase>();
            switch (type)
            {
                case EShopItemType.Money:
                case EShopItemType.MailMoney:
                    acc.Data.mMoney += count;
                    update.SetValue(MsgAccountMemberUpdateNotice.EMember.mMoney, acc.Data.mMoney);
                    break;
                case EShopItemType.Dollar:
                case EShopItemType.MailDollar:
                    acc.Data.mDollar += count;
                    update.SetValue(MsgAccountMemberUpdateNotice.EMember.mDollar, acc.Data.mDollar);
                    break;
                case EShopItemType.Card:
                case EShopItemType.Elite:
                case EShopItemType.ShopFollower:
                    for (int i = 0; i < count; i++)
                    {
                        items.Add(acc.GrantCard(protoId, NextId));
                    }
                    items = items.Distinct().ToList();
                    break;
                case EShopItemType.Drug:
                case EShopItemType.DrugConfig:
                    for (int i = 0; i < count; i++)
                    {
                        CDItemPotion potion = new CDItemPotion { mID = NextId(), mType = (byte)EItemType.Potion, mProtoID = protoId, mCount = 1 };
                        acc.Items.Add(potion.mID, potion);
                        items.Add(potion);
                    }
                    break;
                case EShopItemType.Material:
                case EShopItemType.MaterialConfig:
                    CDItemMaterial material = acc.Items.Values.OfType<CDItemMaterial>().FirstOrDefault(x => x.mProtoID == protoId);
                    if (material == null)
                    {
                        material = new CDItemMaterial { mID = NextId(), mType = (byte)EItemType.Material, mProtoID = protoId, mMaterialCount = 0 };
                        acc.Items.Add(material.mID, material);
                    }
                    material.mMaterialCount += count;
                    material.mCount = material.mMaterialCount;
                    items.Add(material);
                    break;
                default:
                    Console.WriteLine("No reward rule for " + type);
                    return;
            }
            if (got != null)
            {
                got.Add(new ShopItem { mItemProtoID = protoId, mItemType = type });
            }
            if (acc.Online != null)
            {
                if (update.mDataDic.Count > 0)
                {
                    acc.Online.Send(update);
                }
                if (items.Count > 0)
                {
                    SendItems(acc.Online, items, EDataOpration.Add);
                }
            }
        }

        /// <summary>
        /// Takes a price in money or diamonds; false when the account has too little.
        /// </summary>
        bool Pay(Account acc, EShopPayType type, int price)
        {
            if (price < 0 || (type == EShopPayType.Menoy ? acc.Data.mMoney : acc.Data.mDollar) < price)
            {
                return false;
            }
            Grant(acc, type == EShopPayType.Menoy ? EShopItemType.Money : EShopItemType.Dollar, 0, -price);
            return true;
        }

        static EShopPayType PayType(Row shop)
        {
            return shop.Int(13) > 0 ? EShopPayType.Dollar : EShopPayType.Menoy;
        }

        static int Price(Row shop)
        {
            return shop.Int(13) > 0 ? shop.Int(13) : shop.Int(12);
        }

        static void SendMember(Account acc, MsgAccountMemberUpdateNotice.EMember member, object value)
        {
            MsgAccountMemberUpdateNotice n = new MsgAccountMemberUpdateNotice();
            n.SetValue(member, value);
            acc.Online?.Send(n);
        }

        void ChooseHero(Session s, Account acc, MsgChooseHeroRequest m)
        {
            bool ok = acc.Hero(m.mHeroID) != null;
            if (ok)
            {
                acc.Data.mCurHeroID = m.mHeroID;
            }
            s.Send(new MsgChooseHeroResponse { mResult = ok ? MsgChooseHeroResponse.EResult.OK : MsgChooseHeroResponse.EResult.HeroIDError });
            if (ok)
            {
                SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mCurHeroID, acc.Data.mCurHeroID);
            }
        }

        bool Owns<T>(Account acc, long id) where T : CDItemBase
        {
            return id == -1 || (acc.Items.ContainsKey(id) && acc.Items[id] is T);
        }

        void ChooseElites(Session s, Account acc, MsgChooseHeroEliteCardsRequest m)
        {
            CDHero hero = acc.Hero(acc.Data.mCurHeroID);
            MsgChooseHeroEliteCardsResponse r = new MsgChooseHeroEliteCardsResponse { mResult = MsgChooseHeroEliteCardsResponse.EResult.OK };
            List<long> ids = m.mCardIDList.Where(id => id != -1).ToList();
            if (hero == null)
            {
                r.mResult = MsgChooseHeroEliteCardsResponse.EResult.AccountNotLogin;
            }
            else if (!m.mCardIDList.All(id => Owns<CDItemCard>(acc, id) && (id == -1 || IsUniversal(acc.Items[id].mProtoID))) || ids.Distinct().Count() != ids.Count)
            {
                r.mResult = MsgChooseHeroEliteCardsResponse.EResult.EliteCardIDError;
            }
            else
            {
                Array.Copy(m.mCardIDList, hero.mEliteCardList, hero.mEliteCardList.Length);
                r.mHeroID = hero.mID;
                r.mEliteCardList = (long[])hero.mEliteCardList.Clone();
            }
            s.Send(r);
        }

        static bool IsUniversal(int cardProto)
        {
            Row card = Tables.Find("CardConfig", cardProto);
            return card != null && card.Int(2) == 0;
        }

        void SetPotions(Session s, Account acc, MsgSetPotionRequest m)
        {
            CDHero hero = acc.Hero(m.mHeroID);
            MsgSetPotionResponse r = new MsgSetPotionResponse { mResult = MsgSetPotionResponse.EResult.OK };
            List<long> ids = m.mPotions.Where(id => id != -1).ToList();
            if (hero == null)
            {
                r.mResult = MsgSetPotionResponse.EResult.HeroNotExist;
            }
            else if (!m.mPotions.All(id => Owns<CDItemPotion>(acc, id)) || ids.Distinct().Count() != ids.Count)
            {
                r.mResult = MsgSetPotionResponse.EResult.InvalidItem;
            }
            else
            {
                Array.Copy(m.mPotions, hero.mPotionList, hero.mPotionList.Length);
                SendHeroUpdate(s, hero);
            }
            s.Send(r);
        }

        void ChangeSkill(Session s, Account acc, MsgChangeHeroSkillCardRequest m)
        {
            CDHero hero = acc.Hero(acc.Data.mCurHeroID);
            MsgChangeHeroSkillCardResponse r = new MsgChangeHeroSkillCardResponse { mResult = MsgChangeHeroSkillCardResponse.EResult.OK };
            if (hero == null || !hero.mSkillCardList.Contains(m.mSkillID) || !Owns<CDItemSkill>(acc, m.mSkillID))
            {
                r.mResult = MsgChangeHeroSkillCardResponse.EResult.InvalidSkill;
            }
            else if (m.mLocation == MsgChangeHeroSkillCardRequest.ELocation.Delete)
            {
                hero.mSkillList = hero.mSkillList.Select(id => id == m.mSkillID ? -1 : id).ToArray();
            }
            else if (hero.mSkillList.Contains(m.mSkillID))
            {
                r.mResult = MsgChangeHeroSkillCardResponse.EResult.SkillCardRepeatError;
            }
            else
            {
                hero.mSkillList[(int)m.mLocation] = m.mSkillID;
            }
            if (hero != null)
            {
                r.mHeroID = hero.mID;
                r.mHeroSkillCardList = (long[])hero.mSkillList.Clone();
            }
            s.Send(r);
        }

        void ChangePet(Session s, Account acc, MsgChangePetRequest m)
        {
            CDHero hero = acc.Hero(m.mHeroID);
            MsgChangePetResponse r = new MsgChangePetResponse { mResult = MsgChangePetResponse.EResult.OK, mHeroID = m.mHeroID };
            if (hero == null)
            {
                r.mResult = MsgChangePetResponse.EResult.InvalidHero;
            }
            else if (!Owns<CDItemPet>(acc, m.mPetID))
            {
                r.mResult = MsgChangePetResponse.EResult.InvalidPet;
            }
            else
            {
                hero.mCurPetID = m.mPetID;
                r.mHeroCurPetID = m.mPetID;
            }
            s.Send(r);
        }

        /// <summary>
        /// A finished task's reward is granted once; the task then ends (a loop task starts again)
        /// and unlocks its followers; the answer follows the new task states.
        /// </summary>
        void TaskReward(Session s, Account acc, MsgGetTaskRewardRequest m)
        {
            Row task = Tables.Find("TaskConfig", m.mTaskID);
            bool ok = task != null && m.mTaskID < acc.Data.mTaskList.Length && acc.Data.mTaskList[m.mTaskID] == (byte)ETaskState.NotGained;
            if (!ok)
            {
                s.Send(new MsgGetTaskRewardResponse { mResult = MsgGetTaskRewardResponse.EResult.TaskStateError });
                return;
            }
            acc.Data.mTaskList[m.mTaskID] = (byte)ETaskState.Finish;
            Grant(acc, EShopItemType.Money, 0, AntiAmount(acc, task.Int(7)));
            Grant(acc, EShopItemType.Dollar, 0, AntiAmount(acc, task.Int(8)));
            foreach (int[] reward in new[] { new[] { 10, 11, 23 }, new[] { 24, 25, 26 }, new[] { 27, 28, 29 } })
            {
                if (task.Int(reward[0]) != 0 && task.Int(reward[2]) > 0)
                {
                    Grant(acc, ShopType(task.Int(reward[1])), task.Int(reward[0]), AntiAmount(acc, task.Int(reward[2])));
                }
            }
            if (task.Int(6) == (int)ETaskType.Loop)
            {
                acc.Data.mTaskList[m.mTaskID] = (byte)ETaskState.Activated;
                acc.TaskCounts.Remove(m.mTaskID);
            }
            acc.UnlockTasks();
            TaskEvent(acc, 0);
            s.Send(new MsgGetTaskRewardResponse { mResult = MsgGetTaskRewardResponse.EResult.OK });
        }

        void MailOperation(Session s, Account acc, MsgMailOprRequest m)
        {
            List<CDMail> mails = acc.Mails.Where(x => m.mOperation == MsgMailOprRequest.EOperation.TakeAll || m.mOperation == MsgMailOprRequest.EOperation.DeleteAllTaken || x.ID == m.mMailID).ToList();
            MsgMailOprResponse r = new MsgMailOprResponse { mOperation = (MsgMailOprResponse.EOperation)m.mOperation, mResult = MsgMailOprResponse.EResult.Success };
            List<CDMail> changed = new List<CDMail>();
            List<CDMail> removed = new List<CDMail>();
            foreach (CDMail mail in mails)
            {
                switch (m.mOperation)
                {
                    case MsgMailOprRequest.EOperation.Read:
                        if (mail.mState == CDMail.EState.Unread)
                        {
                            mail.mState = mail.mItemList.Count > 0 ? CDMail.EState.ReadButNotTakeAward : CDMail.EState.AlreadyTakeAward;
                            changed.Add(mail);
                        }
                        break;
                    case MsgMailOprRequest.EOperation.TakeAward:
                    case MsgMailOprRequest.EOperation.TakeAll:
                        if (mail.mState != CDMail.EState.AlreadyTakeAward)
                        {
                            mail.mItemList.ForEach(i => Grant(acc, MailShopType(i.mItemType), i.mItemProtoID, i.mItemCount));
                            mail.mState = CDMail.EState.AlreadyTakeAward;
                            changed.Add(mail);
                        }
                        break;
                    case MsgMailOprRequest.EOperation.DeleteAllTaken:
                        if (mail.mState == CDMail.EState.AlreadyTakeAward)
                        {
                            removed.Add(mail);
                        }
                        break;
                }
            }
            if (mails.Count == 0)
            {
                r.mResult = MsgMailOprResponse.EResult.Failed;
            }
            removed.ForEach(x => acc.Mails.Remove(x));
            if (changed.Count > 0)
            {
                SendMails(s, changed, EDataOpration.Update);
            }
            if (removed.Count > 0)
            {
                SendMails(s, removed, EDataOpration.Remove);
            }
            s.Send(r);
        }

        /// <summary>
        /// The seven days with today's reward, which the login grants once.
        /// </summary>
        void SendDailyLogin(Session s, Account acc)
        {
            MsgDailyLoginNotice n = new MsgDailyLoginNotice();
            n.mDayOfWeek = (acc.LoginDays - 1) % 7 + 1;
            List<Row> days = Tables.Get("DailyLogin");
            if (n.mDayOfWeek <= days.Count && acc.DailyTaken.Add(days[n.mDayOfWeek - 1].Int(1)))
            {
                Grant(acc, (EShopItemType)days[n.mDayOfWeek - 1].Int(4), days[n.mDayOfWeek - 1].Int(5), days[n.mDayOfWeek - 1].Int(7));
            }
            int key = 1;
            foreach (Row day in Tables.Get("DailyLogin"))
            {
                n.mDailyLoginItemList.Add(key++, new CDDailyLoginItem { mID = day.Int(1), mItemType = (EShopItemType)day.Int(4), mItemID = day.Int(5), mItemCount = day.Int(7), mIsGet = acc.DailyTaken.Contains(day.Int(1)) });
            }
            s.Send(n);
        }

        /// <summary>
        /// Today's reward of the seven-day cycle, once.
        /// </summary>
        void DailyLogin(Session s, Account acc, MsgDailyLoginItemRequest m)
        {
            List<Row> days = Tables.Get("DailyLogin");
            int today = (acc.LoginDays - 1) % 7 + 1;
            Row day = m.mDailyLoginIndex == today && today <= days.Count ? days[today - 1] : null;
            bool ok = day != null && acc.DailyTaken.Add(day.Int(1));
            s.Send(new MsgDailyLoginItemResponse { mResult = ok ? MsgDailyLoginItemResponse.EResult.OK : MsgDailyLoginItemResponse.EResult.Failed, mDailyLoginIndex = m.mDailyLoginIndex });
            if (ok)
            {
                Grant(acc, (EShopItemType)day.Int(4), day.Int(5), day.Int(7));
            }
        }

        void SendGoldMines(Session s, Account acc)
        {
            MsgCollectGoldMineNotice n = new MsgCollectGoldMineNotice();
            foreach (KeyValuePair<int, long> mine in acc.MineStarts)
            {
                n.mStartCollectGoldMineTime.Add(UIRewardGoldenCount + mine.Key, mine.Value);
            }
            s.Send(n);
        }

        /// <summary>
        /// A mine won by passing its stage (50 + id) yields its hourly output (as the client shows
        /// it under anti-addiction) for each whole hour since the last collection, up to its
        /// maximum hours.
        /// </summary>
        void CollectGoldMine(Session s, Account acc, MsgCollectGoldMineRequest m)
        {
            Row mine = Tables.Find("GoldMine", m.mGoldMineID);
            long start;
            bool ok = mine != null && acc.MineStarts.TryGetValue(m.mGoldMineID, out start);
            s.Send(new MsgCollectGoldMineResponse { mResult = ok ? MsgCollectGoldMineResponse.EResult.OK : MsgCollectGoldMineResponse.EResult.Error });
            if (!ok)
            {
                return;
            }
            int hours = (int)Math.Min((DateTime.UtcNow - DateTime.FromBinary(acc.MineStarts[m.mGoldMineID])).TotalHours, mine.Int(13));
            acc.MineStarts[m.mGoldMineID] = DateTime.UtcNow.ToBinary();
            // Output types are the client's ESpecialReward codes; of these an account holds gold, as coins.
            if (mine.Int(4) == (int)ESpecialReward.Gold)
            {
                Grant(acc, EShopItemType.Money, 0, hours * AntiAmount(acc, mine.Int(7)));
            }
            if (mine.Int(9) == (int)ESpecialReward.Gold)
            {
                Grant(acc, EShopItemType.Money, 0, hours * AntiAmount(acc, mine.Int(12)));
            }
            SendGoldMines(s, acc);
            TaskEvent(acc, CollectMine);
        }

        void SendActivities(Session s, Account acc)
        {
            MsgActivityNotice n = new MsgActivityNotice();
            foreach (Row row in Tables.Get("Activity"))
            {
                if (!n.mActivityList.ContainsKey(row.Int(2)))
                {
                    n.mActivityList[row.Int(2)] = new List<CDActivity>();
                }
                n.mActivityList[row.Int(2)].Add(new CDActivity { mID = row.Int(1), mGroupID = row.Int(2), mState = acc.Activities[row.Int(1)] });
            }
            s.Send(n);
        }

        void ActivityReward(Session s, Account acc, MsgGetActivityItmeRequese m)
        {
            Row row = Tables.Find("Activity", m.mActivityID);
            MsgGetActivityItemResponse.EResult result = row == null ? MsgGetActivityItemResponse.EResult.NotFoundActivityID
                : acc.Activities[m.mActivityID] == EActivityState.Finish ? MsgGetActivityItemResponse.EResult.OK : MsgGetActivityItemResponse.EResult.Failed;
            if (result == MsgGetActivityItemResponse.EResult.OK)
            {
                Grant(acc, EShopItemType.Money, 0, row.Int(11));
                Grant(acc, EShopItemType.Dollar, 0, row.Int(12));
                for (int col = 13; col + 2 <= 33; col += 3)
                {
                    if (row.Int(col) != 0 && row.Int(col + 2) > 0)
                    {
                        Grant(acc, (EShopItemType)row.Int(col + 1), row.Int(col), row.Int(col + 2));
                    }
                }
                acc.Activities[m.mActivityID] = EActivityState.Gained;
                SendActivities(s, acc);
            }
            s.Send(new MsgGetActivityItemResponse { mResult = result });
        }

        // The gift codes the console issued ("gift CODE N"), each worth its coins.
        readonly Dictionary<string, int> mGiftCodes = new Dictionary<string, int>();

        /// <summary>
        /// A known code gives its coins once per account.
        /// </summary>
        void GiftCode(Session s, Account acc, MsgChannelGiftCodeRequest m)
        {
            int coins;
            bool ok = mGiftCodes.TryGetValue(m.mCode, out coins) && acc.GiftCodes.Add(m.mCode);
            s.Send(new MsgChannelGiftCodeResponse { mResult = ok ? MsgChannelGiftCodeResponse.EResult.Success : MsgChannelGiftCodeResponse.EResult.CodeError });
            if (ok)
            {
                Grant(acc, EShopItemType.Money, 0, coins);
            }
        }

        void SendPay(Session s, Account acc)
        {
            MsgPayNotice n = new MsgPayNotice();
            foreach (KeyValuePair<int, bool> pay in acc.FirstBuys)
            {
                n.mPayDic.Add(pay.Key, new CDIsFirstBuyDollar { mID = pay.Key, mIsBuy = pay.Value });
            }
            s.Send(n);
        }

        // Each account's order waiting for the payment service: the Pay row and the order id.
        readonly Dictionary<Account, Tuple<Row, string>> mOrders = new Dictionary<Account, Tuple<Row, string>>();

        /// <summary>
        /// A purchase gets an order id; the diamonds come only when the payment service confirms
        /// the order (Paid), which the stand-in payment service never does on its own.
        /// </summary>
        void Payment(Session s, Account acc, MsgPaymentRequest m)
        {
            Row pay = Tables.Find("Pay", m.mPayID);
            MsgPaymentResponse r = new MsgPaymentResponse { mResult = pay == null ? MsgPaymentResponse.EResult.PayIDError : MsgPaymentResponse.EResult.RequestOrderSuccess };
            if (pay != null)
            {
                r.mOrderID = acc.Data.mAccountID + "-" + NextId();
                r.mRMB = pay.Int(5);
                mOrders[acc] = Tuple.Create(pay, r.mOrderID);
            }
            s.Send(r);
        }

        /// <summary>
        /// For tests only: the payment service reports the account's last order paid. The pack's
        /// diamonds come with the first-purchase bonus the Diamond tab shows (sendNum) the first
        /// time, the spending counts for the recharge activity, and the first payment unlocks the
        /// heroes not chosen at start.
        /// Returns the order id, or null when the account has no order waiting.
        /// </summary>
        public string Paid(string accountName)
        {
            lock (this)
            {
                Account acc = Find(accountName);
                Tuple<Row, string> order;
                if (acc == null || !mOrders.TryGetValue(acc, out order))
                {
                    return null;
                }
                mOrders.Remove(acc);
                Row pay = order.Item1;
                bool first = !acc.FirstBuys[pay.Int(1)];
                int dollar = pay.Int(7) + (first ? pay.Int(12) : 0);
                acc.FirstBuys[pay.Int(1)] = true;
                if (acc.Online != null)
                {
                    SendPay(acc.Online, acc);
                }
                Grant(acc, EShopItemType.Dollar, 0, dollar);
                acc.Online?.Send(new MsgPaymentResponse { mResult = MsgPaymentResponse.EResult.Success, mOrderID = order.Item2, mRMB = pay.Int(5), mDollar = dollar });
                if (acc.Data.mPaymentDollar == 0)
                {
                    foreach (Row hero in Tables.Get("HeroConfig").Where(h => h.Int(10) != (int)EHeroChoose.Choose && acc.Heroes.All(x => x.mProtoID != h.Int(1))))
                    {
                        CDHero added = acc.NewHero(hero.Int(1), NextId);
                        acc.Heroes.Add(added);
                        MsgHeroDataNotice n = new MsgHeroDataNotice();
                        n.FillWith(false);
                        n.AddHeroDataAndOpr(added, EDataOpration.Add);
                        acc.Online?.Send(n);
                        if (acc.Online != null)
                        {
                            SendItems(acc.Online, added.mCardList.Concat(added.mSkillCardList).Where(acc.Items.ContainsKey).Select(id => acc.Items[id]).ToList(), EDataOpration.Add);
                        }
                    }
                }
                acc.Data.mPaymentDollar += dollar;
                acc.Data.mEveryActivePaymentRMB += pay.Int(5);
                SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mPaymentDollar, acc.Data.mPaymentDollar);
                SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mEveryActivePaymentRMB, acc.Data.mEveryActivePaymentRMB);
                foreach (Row activity in Tables.Get("Activity").Where(a => a.Int(5) == 1 && a.Int(6) <= acc.Data.mEveryActivePaymentRMB && acc.Activities[a.Int(1)] == EActivityState.Activated))
                {
                    acc.Activities[activity.Int(1)] = EActivityState.Finish;
                }
                if (acc.Online != null)
                {
                    SendActivities(acc.Online, acc);
                }
                return order.Item2;
            }
        }
    }
}
