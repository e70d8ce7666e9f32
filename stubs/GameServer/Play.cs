// Stand-in game server: stages, asynchronous PvP and the shops, computed from the account and the data tables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using GlobalDefine;

namespace GameServer
{
    public partial class Game
    {
        readonly Dictionary<Account, MsgToStageRequest> mInStage = new Dictionary<Account, MsgToStageRequest>();

        /// <summary>
        /// The hero's deck, skills, potions and elite cards as instance id to proto id.
        /// </summary>
        static void Side(Account acc, CDHero hero, Dictionary<long, int> cards, Dictionary<long, int> skills, Dictionary<long, int> potions, Dictionary<long, int> elites)
        {
            foreach (Tuple<long[], Dictionary<long, int>> list in new[] { Tuple.Create(hero.mCardList, cards), Tuple.Create(hero.mSkillList, skills), Tuple.Create(hero.mPotionList, potions), Tuple.Create(hero.mEliteCardList, elites) })
            {
                foreach (long id in list.Item1.Where(acc.Items.ContainsKey))
                {
                    list.Item2[id] = acc.Items[id].mProtoID;
                }
            }
        }

        static IEnumerable<int> Numbers(string text)
        {
            foreach (string part in text.Split(new[] { '|', ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int v;
                if (int.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                {
                    yield return v;
                }
            }
        }

        /// <summary>
        /// Sends the stage's two sides (the enemy from the stage's hero and card columns of the
        /// chosen difficulty), then the answer.
        /// </summary>
        void EnterStage(Session s, Account acc, MsgToStageRequest m)
        {
            Row stage = Tables.Find("StageConfig", m.mStageID);
            CDHero hero = acc.Hero(acc.Data.mCurHeroID);
            bool hard = m.mDifficultyLevel == EDifficultyLevel.Two;
            MsgToStageResponse r = new MsgToStageResponse { mStageID = m.mStageID, mResult = MsgToStageResponse.EResult.OK };
            if (hero == null)
            {
                r.mResult = MsgToStageResponse.EResult.InvalidAccount;
            }
            else if (stage == null || m.mStageID >= acc.Stages.Count || acc.Stages[m.mStageID] == EStageState.Lock || (hard && stage.Int(14) == 0))
            {
                r.mResult = MsgToStageResponse.EResult.InvalidStage;
            }
            else if (stage.Int(5) > acc.Data.mAccountLevel)
            {
                r.mResult = MsgToStageResponse.EResult.AccountLevelNotEnough;
            }
            if (r.mResult == MsgToStageResponse.EResult.OK)
            {
                CDStageInfo info = new CDStageInfo { mProtoID = m.mStageID, mAccountID = acc.Data.mAccountID, mHeroID = hero.mID, mHeroProtoID = hero.mProtoID, mHeroLevel = hero.mLevel };
                Side(acc, hero, info.mCardList, info.mSkillList, info.mPotionList, info.mEliteCardList);
                info.mEnemyAccountID = -m.mStageID - 1;
                info.mEnemyHeroID = NextId();
                info.mEnemyHeroProtoID = Numbers(stage.Str(6)).FirstOrDefault();
                info.mEnemyHeroLevel = stage.Int(hard ? 14 : 8);
                foreach (int proto in Numbers(stage.Str(hard ? 15 : 9)).Concat(Numbers(stage.Str(hard ? 16 : 10))))
                {
                    info.mEnemyCardList[NextId()] = proto;
                }
                MsgStageDataNotice n = new MsgStageDataNotice();
                n.FillWith(info);
                s.Send(n);
                mInStage[acc] = m;
            }
            s.Send(r);
        }

        /// <summary>
        /// A won stage is passed, unlocks the next one (or its gold mine) and gives its coins,
        /// diamonds and experience, and offers the prizes to draw: one for each of the win layer's
        /// slots, the difficulty's reward (the one the stage tip shows) and cards of the hero's deck
        /// (the client's own deal when offline).
        /// </summary>
        void ExitStage(Session s, Account acc, MsgExitStageRequest m)
        {
            MsgToStageRequest entered;
            MsgExitStageResponse r = new MsgExitStageResponse { mStageID = m.mStageID };
            if (!mInStage.TryGetValue(acc, out entered) || entered.mStageID != m.mStageID)
            {
                r.mResult = MsgExitStageResponse.EResult.Error;
                s.Send(r);
                return;
            }
            mInStage.Remove(acc);
            Row stage = Tables.Find("StageConfig", m.mStageID);
            bool hard = entered.mDifficultyLevel == EDifficultyLevel.Two;
            if (m.mResult == MsgExitStageRequest.EResult.Success)
            {
                acc.Stages[m.mStageID] = EStageState.Pass;
                Row next = Tables.Get("StageConfig").Where(x => x.Int(1) > m.mStageID && x.Int(1) <= UIRewardGoldenCount).OrderBy(x => x.Int(1)).FirstOrDefault();
                if (next != null && acc.Stages[next.Int(1)] == EStageState.Lock)
                {
                    acc.Stages[next.Int(1)] = EStageState.UnLock;
                }
                // A gold mine's stage opens when the stage its GoldMine row names (column 2) is won.
                foreach (Row mine in Tables.Get("GoldMine").Where(x => x.Int(2) == m.mStageID && acc.Stages[UIRewardGoldenCount + x.Int(1)] == EStageState.Lock))
                {
                    acc.Stages[UIRewardGoldenCount + mine.Int(1)] = EStageState.UnLock;
                }
                if (m.mStageID > UIRewardGoldenCount && !acc.MineStarts.ContainsKey(m.mStageID - UIRewardGoldenCount))
                {
                    acc.MineStarts[m.mStageID - UIRewardGoldenCount] = DateTime.UtcNow.ToBinary();
                }
                int reward = stage.Int(hard ? 18 : 12);
                if (reward != 0)
                {
                    r.mDropItems.Add(new DropItems { mProtoID = reward, mDropType = DropType(ShopType(stage.Int(hard ? 19 : 13))) });
                }
                IEnumerable<int> deck = acc.Hero(acc.Data.mCurHeroID).mCardList.Where(acc.Items.ContainsKey).Select(id => acc.Items[id].mProtoID);
                r.mDropItems.AddRange(deck.Where(p => p != reward).Distinct().OrderBy(p => mRandom.Next()).Take(PrizeSlots - r.mDropItems.Count)
                    .Select(p => new DropItems { mProtoID = p, mDropType = EDropType.Card }));
                mPrizes[acc] = (m.mStageID, r.mDropItems, new List<int>());
                Grant(acc, EShopItemType.Money, 0, AntiAmount(acc, stage.Int(hard ? 29 : 20)));
                Grant(acc, EShopItemType.Dollar, 0, stage.Int(hard ? 30 : 21));
                GainExp(acc, stage.Int(hard ? 31 : 22));
            }
            s.Send(r);
            SendStages(s, acc);
            if (m.mResult == MsgExitStageRequest.EResult.Success)
            {
                SendGoldMines(s, acc);
                TaskEvent(acc, ClearStage);
            }
        }

        // Stage ids above this are gold-mine stages (the client's UIReward.goldenCount).
        const int UIRewardGoldenCount = 50;

        // A stage's or task's reward type is an EDropType (the stage tip and the task screen read it so).
        static EShopItemType ShopType(int dropType)
        {
            switch ((EDropType)dropType)
            {
                case EDropType.Elite:
                    return EShopItemType.Elite;
                case EDropType.Potion:
                    return EShopItemType.Drug;
                case EDropType.Material:
                    return EShopItemType.Material;
                default:
                    return EShopItemType.Card;
            }
        }

        static EDropType DropType(EShopItemType type)
        {
            switch (type)
            {
                case EShopItemType.Elite:
                    return EDropType.Elite;
                case EShopItemType.Drug:
                case EShopItemType.DrugConfig:
                    return EDropType.Potion;
                case EShopItemType.Material:
                case EShopItemType.MaterialConfig:
                    return EDropType.Material;
                default:
                    return EDropType.Card;
            }
        }

        // The win layer's prize slots (PveWinLayer.Cardpos).
        const int PrizeSlots = 5;

        // The prizes offered and those drawn since each account's last won stage.
        readonly Dictionary<Account, (int Stage, List<DropItems> Offered, List<int> Drawn)> mPrizes = new Dictionary<Account, (int, List<DropItems>, List<int>)>();

        /// <summary>
        /// A prize of the last won stage, drawn once each: the first draw is free, each later one
        /// costs 150 diamonds times the draws already made.
        /// </summary>
        void DrawCard(Session s, Account acc, MsgDrawCardsRequest m)
        {
            MsgDrawCardsResponse r = new MsgDrawCardsResponse { mResult = MsgDrawCardsResponse.EResult.Error, mDropItem = new DropItems() };
            (int Stage, List<DropItems> Offered, List<int> Drawn) prizes;
            DropItems prize = mPrizes.TryGetValue(acc, out prizes) && prizes.Stage == m.mStageID && (int)m.mDrawCardsTime == prizes.Drawn.Count + 1
                && !prizes.Drawn.Contains(m.mItemProtoID) ? prizes.Offered.FirstOrDefault(p => p.mProtoID == m.mItemProtoID) : null;
            if (prize != null && Pay(acc, EShopPayType.Dollar, 150 * prizes.Drawn.Count))
            {
                prizes.Drawn.Add(m.mItemProtoID);
                Grant(acc, ShopType((int)prize.mDropType), prize.mProtoID, 1);
                r.mResult = MsgDrawCardsResponse.EResult.OK;
                r.mDropItem = prize;
            }
            else if (prize != null)
            {
                r.mResult = MsgDrawCardsResponse.EResult.AccountDollarNotEnoughError;
            }
            s.Send(r);
        }

        IEnumerable<Account> Opponents(Account acc)
        {
            return mAccounts.Values.Where(a => a != acc && a.Hero(a.Data.mCurHeroID) != null);
        }

        void NormalPvpList(Session s, Account acc)
        {
            MsgNormalPVPListNotice n = new MsgNormalPVPListNotice();
            foreach (Account a in Opponents(acc).OrderBy(a => mRandom.Next()).Take(5))
            {
                CDHero hero = a.Hero(a.Data.mCurHeroID);
                PlyerInfo info = new PlyerInfo();
                info.FillWith(a.Data.mAccountID, hero.mProtoID, hero.mLevel, a.Data.mNickName, hero.mLadderPVPPoint);
                n.mPlayerInfoList.Add(info);
            }
            s.Send(n);
            s.Send(new MsgToNormalPVPResponse { mResult = MsgToNormalPVPResponse.EResult.OK });
        }

        CDPVPPlayerInfo PvpInfo(Account acc)
        {
            CDHero hero = acc.Hero(acc.Data.mCurHeroID);
            CDPVPPlayerInfo info = new CDPVPPlayerInfo { mPVPRank = acc.Data.mCommonTopPVP, mAccountID = acc.Data.mAccountID, mHeroID = hero.mID, mHeroProtoID = hero.mProtoID, mHeroLevel = hero.mLevel };
            Side(acc, hero, info.mCardList, info.mSkillList, info.mPotionList, info.mEliteCardList);
            return info;
        }

        void NormalPvpFight(Session s, Account acc, MsgToPVPFightRequest m)
        {
            Account enemy = Opponents(acc).FirstOrDefault(a => a.Data.mAccountID == m.mPlayerAccountID);
            MsgToPVPFightResponse r = new MsgToPVPFightResponse { mResult = MsgToPVPFightResponse.EResult.OK };
            if (acc.Hero(acc.Data.mCurHeroID) == null)
            {
                r.mResult = MsgToPVPFightResponse.EResult.AccountNotLogin;
            }
            else if (enemy == null)
            {
                r.mResult = MsgToPVPFightResponse.EResult.AccountNotFound;
            }
            else if (acc.Data.mEveryDayPVPNormalTime <= 0)
            {
                r.mResult = MsgToPVPFightResponse.EResult.EveryDayPVPTimeNotEnough;
            }
            else
            {
                acc.Data.mEveryDayPVPNormalTime--;
                SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mEveryDayNormalPVPTime, acc.Data.mEveryDayPVPNormalTime);
                MsgPVPDataNotice n = new MsgPVPDataNotice();
                n.FillWith(PvpInfo(enemy), PvpInfo(acc));
                s.Send(n);
            }
            s.Send(r);
        }

        void NormalPvpFinish(Session s, Account acc, MsgNormalPVPFinishRequest m)
        {
            Row pvp = Tables.Find("pvp", 1);
            bool won = m.mPVPFinishResult == MsgNormalPVPFinishRequest.EPVPFinishResult.Winning;
            int money = pvp == null ? 0 : pvp.Int(won ? 6 : 8);
            s.Send(new MsgNormalPVPFinishResponse { mResult = MsgNormalPVPFinishResponse.EResult.OK, mMoney = money });
            Grant(acc, EShopItemType.Money, 0, money);
            Grant(acc, EShopItemType.Dollar, 0, pvp == null ? 0 : pvp.Int(won ? 7 : 9));
            TaskEvent(acc, PvpBattle);
        }

        void BuyPvpTimes(Session s, Account acc)
        {
            Row pvp = Tables.Find("pvp", 1);
            bool ok = pvp != null && Pay(acc, EShopPayType.Dollar, pvp.Int(5));
            if (ok)
            {
                acc.Data.mEveryDayPVPNormalTime += pvp.Int(4);
            }
            s.Send(new MsgBuyNormalPVPTimeResponse { mResult = ok ? MsgBuyNormalPVPTimeResponse.EResult.OK : MsgBuyNormalPVPTimeResponse.EResult.DollarNotEnough });
            if (ok)
            {
                SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mEveryDayNormalPVPTime, acc.Data.mEveryDayPVPNormalTime);
            }
        }

        static Row Shop(int id, params int[] positions)
        {
            Row row = Tables.Find("Shop", id);
            return row != null && row.Int(8) == 1 && positions.Contains(row.Int(7)) ? row : null;
        }

        /// <summary>
        /// Card packages (rows naming a ShopPackage) are bought into the account's package stock
        /// and opened later; a single good is granted at once and named in the answer (mCardGift).
        /// </summary>
        void BuyCardPackage(Session s, Account acc, MsgStoreRequest m)
        {
            Row shop = Shop(m.mItemPackageID, 1);
            MsgStoreResponse r = new MsgStoreResponse { mItemPackageID = m.mItemPackageID, mResult = MsgStoreResponse.EResult.OK };
            if (shop == null)
            {
                r.mResult = MsgStoreResponse.EResult.ItemPackageIDError;
            }
            else if (acc.Data.mCardStoreDailyBuyNum <= 0)
            {
                r.mResult = MsgStoreResponse.EResult.MoreThanMaxNum;
            }
            else if (!ShopPay(acc, PayType(shop), Price(shop)))
            {
                r.mResult = MsgStoreResponse.EResult.MoneyNotEnough;
            }
            else
            {
                EShopItemType type = (EShopItemType)shop.Int(3);
                if (shop.Int(19) != 0)
                {
                    acc.Data.mShopCardPackage[type] = (acc.Data.mShopCardPackage.ContainsKey(type) ? acc.Data.mShopCardPackage[type] : 0) + Math.Max(1, shop.Int(20));
                }
                else
                {
                    List<ShopItem> got = new List<ShopItem> { r.mCardGift };
                    Grant(acc, type, shop.Int(4), Math.Max(1, shop.Int(22)), got);
                    r.mCardGift = got.Last();
                }
                SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mCardStoreDailyBuyNum, --acc.Data.mCardStoreDailyBuyNum);
            }
            if (shop != null)
            {
                r.mPayType = PayType(shop);
            }
            foreach (KeyValuePair<EShopItemType, int> p in acc.Data.mShopCardPackage)
            {
                r.mAccountHaveStoreCardPackageList.Add(p.Key, p.Value);
            }
            s.Send(r);
        }

        /// <summary>
        /// Opens packages of a type: each draws four items by the package table's chances, plus the
        /// package's sure item.
        /// </summary>
        void OpenCardPackage(Session s, Account acc, MsgOpenShopCardPackageRequest m)
        {
            MsgOpenShopCardPackageResponse r = new MsgOpenShopCardPackageResponse { mResult = MsgOpenShopCardPackageResponse.EResult.Success };
            Row shop = Tables.Get("Shop").FirstOrDefault(x => x.Int(7) == 1 && x.Int(3) == (int)m.mPackageType);
            Row package = shop == null ? null : Tables.Find("ShopPackage", shop.Int(19));
            int have;
            acc.Data.mShopCardPackage.TryGetValue(m.mPackageType, out have);
            if (package == null)
            {
                r.mResult = MsgOpenShopCardPackageResponse.EResult.PackageTypeError;
            }
            else if (m.mCount <= 0 || have < m.mCount)
            {
                r.mResult = MsgOpenShopCardPackageResponse.EResult.PackageCountNotEnough;
            }
            else
            {
                acc.Data.mShopCardPackage[m.mPackageType] = have - m.mCount;
                for (int n = 0; n < m.mCount; n++)
                {
                    for (int d = 0; d < PackDraws; d++)
                    {
                        double roll = mRandom.NextDouble() * Enumerable.Range(0, 11).Sum(i => Chance(package, i));
                        for (int i = 0; i < 11; i++)
                        {
                            roll -= Chance(package, i);
                            if (roll < 0 && package.Int(3 + i * 3) != 0)
                            {
                                Grant(acc, (EShopItemType)package.Int(4 + i * 3), package.Int(3 + i * 3), 1, r.mCardList);
                                break;
                            }
                        }
                    }
                    if (package.Int(37) != 0)
                    {
                        Grant(acc, (EShopItemType)package.Int(38), package.Int(37), 1, r.mCardList);
                    }
                }
            }
            foreach (KeyValuePair<EShopItemType, int> p in acc.Data.mShopCardPackage)
            {
                r.mAccountHaveStoreCardPackageList.Add(p.Key, p.Value);
            }
            s.Send(r);
        }

        // A pack holds five cards (the bag shows them five to a pack): four drawn by chance and its sure item.
        const int PackDraws = 4;

        static double Chance(Row package, int slot)
        {
            double v;
            return double.TryParse(package.Str(5 + slot * 3), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        /// <summary>
        /// Takes a good's price; diamonds spent in the shops earn contribution at the rate
        /// GlobalValue.DollarConvertContribution.
        /// </summary>
        bool ShopPay(Account acc, EShopPayType type, int price)
        {
            if (!Pay(acc, type, price))
            {
                return false;
            }
            if (type == EShopPayType.Dollar && price > 0)
            {
                acc.Data.mContributionValue += price * GlobalValue.DollarConvertContribution;
                SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mContributionValue, (double)acc.Data.mContributionValue);
            }
            return true;
        }

        void BuyGold(Session s, Account acc, MsgShoppingGoldStoreRequest m)
        {
            Row shop = Shop(m.mItemPackageID, 5);
            MsgShoppingGoldStoreResponse r = new MsgShoppingGoldStoreResponse { mResult = MsgShoppingGoldStoreResponse.EResult.OK };
            if (shop == null)
            {
                r.mResult = MsgShoppingGoldStoreResponse.EResult.ItemPackageIDError;
            }
            else if (!ShopPay(acc, PayType(shop), Price(shop)))
            {
                r.mResult = MsgShoppingGoldStoreResponse.EResult.MoneyNotEnough;
            }
            s.Send(r);
            if (r.mResult == MsgShoppingGoldStoreResponse.EResult.OK)
            {
                Grant(acc, (EShopItemType)shop.Int(3), shop.Int(4), Math.Max(1, shop.Int(20)));
            }
        }

        void NewRandomStore(Account acc)
        {
            List<Row> goods = Tables.Get("Shop").Where(x => x.Int(8) == 1 && (x.Int(7) == 2 || x.Int(7) == 3)).ToList();
            acc.Data.mRandomStoreItems.Clear();
            for (int i = 0; i < 6 && goods.Count > 0; i++)
            {
                Row row = goods[mRandom.Next(goods.Count)];
                acc.Data.mRandomStoreItems.Add(new ShopItem { mItemProtoID = row.Int(1), mItemType = (EShopItemType)row.Int(3) });
            }
        }

        void SendRandomStore(Session s, Account acc)
        {
            if (acc.Data.mRandomStoreItems.Count == 0)
            {
                NewRandomStore(acc);
            }
            MsgRandomStoreNotice n = new MsgRandomStoreNotice();
            n.mItemList.AddRange(acc.Data.mRandomStoreItems);
            s.Send(n);
        }

        /// <summary>
        /// A free refresh once the half hour after the last refresh has begun (as the client counts
        /// it), a paid one at any time for 50 diamonds doubled by each paid refresh of the day. Each
        /// stamps the refresh time the client counts from; the new goods come before the answer.
        /// </summary>
        void RefreshRandomStore(Session s, Account acc, MsgRefreshRandomStoreRequest m)
        {
            DateTime last = DateTime.FromBinary(acc.Data.mLastManuallyRefreshStoreTime);
            MsgRefreshRandomStoreResponse r = new MsgRefreshRandomStoreResponse { mResult = MsgRefreshRandomStoreResponse.EResult.OK };
            if (!m.mManuallyRefreshStore && DateTime.UtcNow < last.AddMinutes(last.Minute < 30 ? 30 - last.Minute : 60 - last.Minute))
            {
                r.mResult = MsgRefreshRandomStoreResponse.EResult.RefreshTimeNotEnough;
            }
            else if (m.mManuallyRefreshStore && !ShopPay(acc, EShopPayType.Dollar, GlobalValue.RefreshRandomStoreDollar << acc.Data.mRandomStoreRefreshNum))
            {
                r.mResult = MsgRefreshRandomStoreResponse.EResult.MoneyNotEnough;
            }
            else
            {
                if (m.mManuallyRefreshStore)
                {
                    SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mRandomStoreRefreshNum, ++acc.Data.mRandomStoreRefreshNum);
                }
                acc.Data.mLastManuallyRefreshStoreTime = DateTime.UtcNow.ToBinary();
                SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mLastManuallyRefreshStoreTime, acc.Data.mLastManuallyRefreshStoreTime);
                NewRandomStore(acc);
                SendRandomStore(s, acc);
            }
            s.Send(r);
        }

        void BuyRandomGoods(Session s, Account acc, MsgShoppingRandomStoreRequest m)
        {
            List<ShopItem> items = acc.Data.mRandomStoreItems;
            ShopItem item = m.mItemIndex >= 0 && m.mItemIndex < items.Count && items[m.mItemIndex].mItemProtoID == m.mItemProtoID ? items[m.mItemIndex] : null;
            Row shop = Tables.Find("Shop", m.mItemProtoID);
            MsgShoppingRandomStoreResponse r = new MsgShoppingRandomStoreResponse { mItemProtoID = m.mItemProtoID, mItemIndex = m.mItemIndex, mResult = MsgShoppingRandomStoreResponse.EResult.OK };
            if (item == null || item.mAlreadyBuy || shop == null)
            {
                r.mResult = MsgShoppingRandomStoreResponse.EResult.ItemIDError;
            }
            else if (!ShopPay(acc, PayType(shop), Price(shop)))
            {
                r.mResult = MsgShoppingRandomStoreResponse.EResult.MoneyNotEnough;
            }
            else
            {
                item.mAlreadyBuy = true;
                acc.Data.mRandomStoreDailyBuyNum = Math.Max(0, acc.Data.mRandomStoreDailyBuyNum - 1);
                SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mRandomStoreDailyBuyNum, acc.Data.mRandomStoreDailyBuyNum);
                Grant(acc, (EShopItemType)shop.Int(3), shop.Int(4), Math.Max(1, shop.Int(22)), r.mCardList);
            }
            if (shop != null)
            {
                r.mPayType = PayType(shop);
            }
            s.Send(r);
        }

        void BuyContributionGoods(Session s, Account acc, MsgShoppingContributionStoreRequest m)
        {
            Row shop = Shop(m.mItemPackageID, 4);
            int cost = shop == null ? 0 : shop.Int(18) * m.mItemCount;
            MsgShoppingContributionStoreResponse r = new MsgShoppingContributionStoreResponse { mItemPackageID = m.mItemPackageID, mItemCount = m.mItemCount, mResult = MsgShoppingContributionStoreResponse.EResult.OK };
            if (shop == null || m.mItemCount <= 0)
            {
                r.mResult = MsgShoppingContributionStoreResponse.EResult.ItemPackageIDError;
            }
            else if (acc.Data.mContributionValue < cost)
            {
                r.mResult = MsgShoppingContributionStoreResponse.EResult.ContributionValueNotEnough;
            }
            else if (!ShopPay(acc, PayType(shop), Price(shop) * m.mItemCount))
            {
                r.mResult = MsgShoppingContributionStoreResponse.EResult.MoneyNotEnough;
            }
            else
            {
                acc.Data.mContributionValue -= cost;
                acc.Data.mConStoreDailyBuyNum = Math.Max(0, acc.Data.mConStoreDailyBuyNum - 1);
                SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mConStoreDailyBuyNum, acc.Data.mConStoreDailyBuyNum);
                SendMember(acc, MsgAccountMemberUpdateNotice.EMember.mContributionValue, (double)acc.Data.mContributionValue);
                Grant(acc, (EShopItemType)shop.Int(3), shop.Int(4), Math.Max(1, shop.Int(22)) * m.mItemCount, r.mCardList);
            }
            s.Send(r);
        }

        /// <summary>
        /// A card becomes the next quality of the same card line, for the coins its row asks
        /// ("materials;coins").
        /// </summary>
        void UpgradeItem(Session s, Account acc, MsgUpgradeItemRequest m)
        {
            CDItemBase item;
            acc.Items.TryGetValue(m.mItemID, out item);
            Row card = item is CDItemCard ? Tables.Find("CardConfig", item.mProtoID) : null;
            Row next = card == null ? null : Tables.Get("CardConfig").FirstOrDefault(x => x.Int(10) == card.Int(10) && x.Int(2) == card.Int(2) && x.Int(6) == card.Int(6) + 1);
            int coins = card == null ? 0 : Numbers(card.Str(15)).LastOrDefault();
            int copies = card == null ? 0 : Numbers(card.Str(14)).LastOrDefault();
            MsgUpgradeItemResponse r = new MsgUpgradeItemResponse { mResult = MsgUpgradeItemResponse.EResult.OK };
            if (next == null || card.Int(6) >= card.Int(12))
            {
                r.mResult = MsgUpgradeItemResponse.EResult.InvalidItem;
            }
            else if (((CDItemCard)item).mMaterialCardCount < copies)
            {
                r.mResult = MsgUpgradeItemResponse.EResult.NotEnoughMaterial;
            }
            else if (!Pay(acc, EShopPayType.Menoy, coins))
            {
                r.mResult = MsgUpgradeItemResponse.EResult.NotEnoughMoney;
            }
            else
            {
                item.mProtoID = next.Int(1);
                ((CDItemCard)item).mMaterialCardCount -= copies;
                SendItems(s, new List<CDItemBase> { item }, EDataOpration.Update);
            }
            s.Send(r);
        }
    }
}
