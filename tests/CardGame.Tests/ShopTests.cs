/*
 * Scripted shop tests that check purchases, their prices and their limits against the account held
 * by the local player. Shop boots a new player and opens the market, Buy taps a good, confirms its
 * consume tip and returns both screen dumps, and Logged captures what the game writes to standard
 * error during a script. Play.Gm grants diamonds or coins by account name, so each test starts
 * from the name Shop returns. Payment tests then complete an order on the server side with
 * GameServer.Program.Game.Paid.
 */
using System;
using System.IO;
using System.Linq;
using ClientNetMsg.DataDef;
using GlobalDefine;
using UnityEngine;
using Xunit;

namespace CardGame.Tests
{
    public class ShopTests
    {
        static CDAccount Account
        {
            get { return PlayerMgr.GetInstance().mLocalPlayer.GetAccount(); }
        }

        // A new player on the Bar hub (a channel build logs in through its SDK), the shop open on its
        // Diamond tab; returns the account name.
        static string Shop(string channel = null)
        {
            // A null channel boots the default build with no arguments; otherwise the channel is
            // passed as a launch argument.
            Play.Boot(channel == null ? new string[0] : new[] { "--channel", channel });
            // Besides login and hero creation, the script dismisses the extra tips shown to a new
            // player (BtnClose, BtnAntiConfirm, BtnSure) before tapping Market.
            Play.Do("wait 6\nclick BtnClose\nwait 1\nclick " + (channel == null ? "BtnGuest" : "BtnSdkLogin") + "\nwait 6\nclick heroIcon\nclick BtnConfirm"
                + "\nclick BtnRandomName\nwait 1\nclick BtnConfirm\nwait 3\nclick BtnAntiConfirm\nwait 1\nclick BtnSure\nwait 1\nclick Market\nwait 1");
            Assert.Equal(UIID.MARKET, MenuMgr.instance.GetCurSubSysID());
            return Account.mAccountName;
        }

        // Taps a good (the Nth on the tab), confirms the price the consume tip asks and returns the
        // screens of both (a tip floats for a second).
        static string Buy(int tab, int nth = 1)
        {
            // The #nth suffix picks the nth good on the tab. The first show captures the consume
            // tip with its price, and the second, 0.3 seconds after confirming, catches the
            // floating result tip.
            string screens = Play.Do("wait 1\nclick mContent" + tab + "/ShopItem(Clone)/Goods#" + nth + "\nwait 1\nshow\nclick consumeTip/BtnSure\nwait 0.3\nshow");
            Play.Do("wait 1");
            return screens;
        }

        // The lines the game logs while the commands run.
        static string[] Logged(string commands)
        {
            // Standard error is swapped for a buffer. The finally block restores it even if the
            // script throws, so later tests still write to the real stream.
            TextWriter err = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                Play.Do(commands);
            }
            finally
            {
                Console.SetError(err);
            }
            // Splits on '\n' only, so a line may keep a trailing '\r'; callers match with
            // Contains.
            return log.ToString().Split('\n');
        }

        [Fact]
        public void CoinPackTakesItsDiamondsAndGivesItsCoins()
        {
            string name = Shop();
            long money = Account.mMoney;
            Play.Do("click mTabButtons1\nwait 1");
            string screens = Buy(1);
            // With no diamonds, the tip still asks 10 diamonds for the first coin pack. Tip 1340
            // follows, and no coins are given.
            Assert.Contains("consumeTipChild1Child0: " + StrMgr.Get(885) + " 10 " + StrMgr.Get(870), screens);
            Assert.Contains(StrMgr.Get(1340), screens);
            Assert.Equal(money, Account.mMoney);

            // Granting 15 diamonds and buying again leaves 15 - 10 = 5 diamonds and adds 1000
            // coins.
            Play.Gm("dollar " + name + " 15");
            Buy(1);
            Assert.Equal(5, Account.mDollar);
            Assert.Equal(money + 1000, Account.mMoney);

            // A single good of the card tab (a material) comes at once, not as a pack in the bag.
            Play.Do("click mTabButtons2\nwait 1");
            // The fourth good on the card tab is material 400001, which goes straight into the
            // items, so the card-package bag stays empty.
            Buy(2, 4);
            Assert.Equal(1, ItemMgr.GetInstance().GetCDMaterialByStaticID(400001).mMaterialCount);
            Assert.Empty(Account.mShopCardPackage);
        }

        [Fact]
        public void CardPacksLandInTheBagUpToTheDailyLimitShown()
        {
            string name = Shop();
            Play.Gm("dollar " + name + " 600");
            // A new account sees 5 as today's remaining pack purchases.
            Assert.Contains("mCardShopBuyTime: " + StrMgr.Get(1363) + "<color=#FFF800FF>5</color>", Play.Do("click mTabButtons2\nwait 1\nshow"));
            Buy(2, 5);
            // One pack costs 100 diamonds, taking 600 down to 500, and the remaining count falls
            // to 4.
            Assert.Equal(500, Account.mDollar);
            Assert.Equal(1, Account.mShopCardPackage[EShopItemType.ZhouxinglongPackage]);
            Assert.Contains("<color=#FFF800FF>4</color>", Play.Do("show"));
            for (int i = 0; i < 4; i++)
            {
                Buy(2, 5);
            }
            Assert.Equal(5, Account.mShopCardPackage[EShopItemType.ZhouxinglongPackage]);
            // After five packs the 600 diamonds are down to 100. A sixth tap shows tip 1355 and
            // charges nothing.
            Assert.Contains(StrMgr.Get(1355), Play.Do("click mContent2/ShopItem(Clone)/Goods#5\nshow"));
            Assert.Equal(100, Account.mDollar);
            string bag = Play.Do("wait 1\nclick MARKET/BtnBack\nwait 1\nclick BtnMenuList\nwait 1\nclick BtnBag\nwait 2\nshow");
            Assert.Contains("Package(Clone)/num: 5", bag);
            Assert.Contains("Package(Clone)/packageName: " + StaticDataMgr.mInstance.ShopPackageDataMap[(int)EShopItemType.ZhouxinglongPackage].mName, bag);
        }

        [Fact]
        public void RandomShopRefreshesFreeWhenDueElseForDiamondsAndSellsAGoodOnce()
        {
            string name = Shop();
            string shop = Play.Do("click mTabButtons3\nwait 1\nshow");
            // The countdown must be a minutes:seconds value under 40 minutes.
            Assert.Matches("mRandomShopTime: <color=#FFED00FF>[0-3][0-9]:[0-5][0-9]</color>", shop);
            Assert.Equal(0, Account.mRandomStoreRefreshNum);
            Assert.NotEqual(0L, Account.mLastManuallyRefreshStoreTime);
            // The first manual refresh is priced at 50; tapped with no diamonds it shows tip 792.
            Assert.Contains("mButton_FreshChild0: 50", shop);
            Assert.Contains(StrMgr.Get(792), Play.Do("wait 1\nclick mButton_Fresh\nwait 0.3\nshow"));

            Play.Gm("dollar " + name + " 260");
            Play.Gm("money " + name + " 300");
            Play.Do("wait 1\nclick mButton_Fresh\nwait 1");
            // A paid refresh takes 50 of the 260 diamonds, leaving 210, and the next refresh is
            // priced at 100.
            Assert.Equal(210, Account.mDollar);
            Assert.Contains("mButton_FreshChild0: 100", Play.Do("show"));

            ShopItem good = StoreMgr.GetInstance().GetRandomItems()[0];
            ShopConfigData data = StaticDataMgr.mInstance.shopConfigDataMap[good.mItemProtoID];
            long money = Account.mMoney;
            Buy(3);
            // A random good is charged its discount prices in both diamonds and coins, read from
            // its configuration.
            Assert.Equal(210 - data.discount_diamond, Account.mDollar);
            Assert.Equal(money - data.discount_coin, Account.mMoney);
            ShopItems slot = MenuMgr.instance.systemUIs[(int)UIID.MARKET].GetComponent<UIShop>().mContent[3].GetChild(0).GetChild(2).GetComponent<ShopItems>();
            // The bought slot shows its lock, and tapping it again opens no consume tip, so each
            // good sells only once.
            Assert.True(slot.mLockObj.activeSelf);
            Play.Do("click mContent3/ShopItem(Clone)/Goods\nwait 1");
            Assert.False(ShowTip.mInstance.consumeTip.activeSelf);
        }

        [Fact]
        public void AutomaticRefreshIsAskedOncePerCountdown()
        {
            Shop();
            Play.Do("click mTabButtons3\nwait 1\nclick MARKET/BtnBack\nwait 1");
            // The device clock runs ahead of the server's: the countdown ends before the server's half hour.
            Account.mLastManuallyRefreshStoreTime = DateTime.UtcNow.AddHours(-1).ToBinary();
            // Exactly one refresh request may be sent in three seconds; a repeated request would
            // produce a second matching log line.
            Assert.Single(Logged("click Market\nwait 3"), l => l.Contains("SendMsg========RefreshRandomStoreRequest"));
        }

        [Fact]
        public void ContributionShopSellsForTheContributionDiamondsEarned()
        {
            string name = Shop();
            // The contribution tab offers exactly the enabled goods configured for position 4.
            Assert.Equal(StaticDataMgr.mInstance.shopConfigDataMap.Values.Count(s => s.mPos == 4 && s.mEnable == 1), StoreMgr.GetInstance().GetContributeItems().Count);
            Play.Do("click mTabButtons4\nwait 1");
            // With no contribution yet, tapping a good shows tip 1356 with its price of 50.
            Assert.Contains(StrMgr.Get(1356) + "50", Play.Do("wait 1\nclick mContent4/ShopItem(Clone)/Goods\nshow"));

            Play.Gm("dollar " + name + " 10");
            Play.Do("wait 1\nclick mTabButtons1\nwait 1");
            Buy(1);
            // Spending 10 diamonds on the coin pack earns 10 × DollarConvertContribution
            // contribution, which the tab shows as 200.
            Assert.Equal(10 * GlobalValue.DollarConvertContribution, Account.mContributionValue);
            Assert.Contains("mConValueTxt: 200", Play.Do("click mTabButtons4\nwait 1\nshow"));
            // Buying the good takes 50 of the 200 and delivers potion 200002.
            Assert.Contains("mConValueTxt: 150", Play.Do("click mContent4/ShopItem(Clone)/Goods\nwait 1\nshow"));
            Assert.Contains(ItemMgr.GetInstance().GetPotions(), p => p.mProtoID == 200002);
        }

        [Fact]
        public void DiamondsForMoneyComeOnlyWhenTheOrderIsPaidAndTheFirstUnlocksTheThirdHero()
        {
            string name = Shop("Youyi");
            string pack = StaticDataMgr.mInstance.PayConfigDataMap[1].mName;
            Assert.Contains("Goods/itemName: " + pack + "\r\\n" + StrMgr.Get(1365), Play.Do("show"));
            // Tapping a money pack only starts the channel SDK's charge. No diamonds or hero
            // arrive before the order is paid.
            Assert.Contains(Logged("click mContent0/ShopItem(Clone)/Goods\nwait 2"), l => l.Contains("channel SDK: ChargeMoney"));
            Assert.False(GameObject.Find("TopTipAndEffect").transform.Find("delay(Clone)").gameObject.activeSelf);
            Assert.Equal(0, Account.mDollar);
            Assert.Null(HeroMgr.GetInstance().GetCDHeroByStaticID(300002));

            // Paid returns non-null only while an order is open; the second call at the end
            // returns null, so an order is delivered once.
            Assert.NotNull(GameServer.Program.Game.Paid(name));
            string screen = Play.Do("wait 0.5\nshow");
            // After payment the pack name is followed directly by a newline, without the suffix
            // shown before.
            Assert.Contains("Goods/itemName: " + pack + "\n", screen);
            // The first paid order gives 60 diamonds and hero 300002, and shows tip 1002.
            Assert.Equal(60, Account.mDollar);
            Assert.NotNull(HeroMgr.GetInstance().GetCDHeroByStaticID(300002));
            Assert.Contains(StrMgr.Get(1002), screen);
            Assert.Null(GameServer.Program.Game.Paid(name));
        }

        [Fact]
        public void RechargeActivityShowsItsGiftsAndClaimsTheTierReached()
        {
            string name = Shop("Youyi");
            Play.Do("click mContent0/ShopItem(Clone)/Goods\nwait 2");
            // Pays the order started on the line above, so the account has 60 diamonds before the
            // activity opens.
            GameServer.Program.Game.Paid(name);
            Play.Do("wait 1\nclick MARKET/BtnBack\nwait 1");
            long money = Account.mMoney;
            string screen = Play.Do("click mButton_Activity\nwait 1\nshow");
            // The activity screen shows the amount bought (6) and the gift counts of its tiers.
            Assert.Contains("mAlreadyBuy: 6", screen);
            Assert.Contains("GiftIcon(Clone)/mNum: x1000", screen);
            Assert.Contains("GiftIcon(Clone)/mNum: x5000", screen);
            // The first tier's card opens its detail, which its Confirm closes.
            Assert.Contains("Activity/mCardDetail/mAtkLabel/mAtk: 3", Play.Do("click GiftIcon(Clone)#3\nwait 1\nshow"));
            Assert.DoesNotContain("EliteCard(Clone)", Play.Do("click mCardDetail/BtnConfirm\nwait 1\nshow"));
            Play.Do("click BtnGet\nwait 1");
            // Claiming the tier reached adds 1000 coins, 50 diamonds (60 becomes 110) and elite
            // card 100904.
            Assert.Equal(money + 1000, Account.mMoney);
            Assert.Equal(110, Account.mDollar);
            Assert.Contains(ItemMgr.GetInstance().cdItemEliteCards.Values, c => c.mProtoID == 100904);
            // Once the tier is claimed, its Get button is gone.
            Assert.DoesNotContain("BtnGet", Play.Do("show"));
        }
    }
}
