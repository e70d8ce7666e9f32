/*
 * Tests drive the hub through Play.Do scripts of taps, drags, key presses and waits, then check
 * the game's managers and the text a show command returns. Each test starts from Hub, which resets
 * the shared static managers, boots the game and makes a fresh guest account. Items, money and
 * points are granted with Play.Gm commands that carry the account name Hub returns. Each grant is
 * made before the screen that uses it is opened, or that screen is closed and opened again after
 * the grant. The last test starts from BattleTests' chapter map instead and reuses its stage win.
 */
using System;
using System.Linq;
using ClientNetMsg.DataDef;
using Xunit;

namespace CardGame.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose after it, so the statics are
    /// reset after every test as well as inside Hub before it.
    /// </summary>
    public class HubTests : IDisposable
    {
        // Game statics as a fresh process has them: no heroes, items or stages of an earlier account.
        public void Dispose()
        {
            HeroMgr.GetInstance().Init();
            StageMgr.GetInstance().allStageInfo.Clear();
            // The one-argument Array.Clear sets every element to its default, so no chapter is
            // left marked active.
            Array.Clear(StageMgr.GetInstance().GetChaptersIsActive());
        }

        // A new guest with the first hero on the Bar hub, the daily reward taken; returns its account name.
        static string Hub()
        {
            // A throwaway instance is enough, since everything Dispose resets is static and shared
            // by all tests.
            new HubTests().Dispose();
            Play.Boot();
            Play.Do("wait 6\nclick BtnGuest\nwait 6\nclick heroIcon\nclick BtnConfirm\nclick BtnRandomName\nwait 1\nclick BtnConfirm\nwait 3\nclick BtnAntiConfirm");
            // The daily login reward is closed by calling its handler directly, then a short wait
            // lets the hub settle.
            DevelopEngine.MonoSingleton<UIDailyLoginReward>.Instance.ClickSureBtn();
            Play.Do("wait 1");
            // Play.Gm commands name the account they act on, so each test passes this name into
            // its grants.
            return PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mAccountName;
        }

        /// <summary>
        /// The sub-screen currently open over the hub; UIID.EMPTY means none, as after escape.
        /// </summary>
        static UIID Sub { get { return MenuMgr.instance.GetCurSubSysID(); } }

        [Fact]
        public void BarObjectsOpenTheirScreensAndAChapterIsFlownTo()
        {
            Hub();
            // Each hub object must open its own screen, and escape must close it back to EMPTY
            // before the next object is tapped. A screen left open would therefore fail the next
            // object's check.
            foreach (var (spot, screen) in new[] { ("Panda", UIID.HERO), ("Books", UIID.Elite), ("SkillBook", UIID.SKILL), ("Pot", UIID.DRUG), ("Market", UIID.MARKET) })
            {
                Play.Do("click " + spot + "\nwait 1");
                Assert.Equal(screen, Sub);
                Play.Do("key escape\nwait 1");
                Assert.Equal(UIID.EMPTY, Sub);
            }
            Play.Do("click button_AllSettings\nwait 1");
            Assert.True(BarUI.Bar.instance.allSetIsOpen);
            // The first tap closes the settings opened just above; BtnBubble then shows the
            // buttons that lead to the task screen.
            Play.Do("click button_AllSettings\nclick BtnBubble\nwait 1\nclick BtnTask\nwait 1");
            Assert.Equal(UIID.TASK, Sub);
            // Task leaves the camera on the bubble: the next tap closes it, the one after opens it again.
            Play.Do("key escape\nwait 1\nclick BtnBubble\nwait 1\nclick BtnBubble\nwait 1\nclick BtnEmail\nwait 1");
            Assert.Equal(UIID.EMAIL, Sub);
            // Tapping Chapter1 on the hub changes the scene to the first chapter after the wait.
            Play.Do("key escape\nwait 1\nclick Chapter1\nwait 4");
            Assert.Equal(GSceneID.Chapter1, GSceneMgr.instance.GetCurSceneID());
        }

        [Fact]
        public void HeroIsChosenAndTheLockedOneOnlyOffersItsPaidFirstBuy()
        {
            Hub();
            // The account's current hero is stored as the hero's own id (mID), so it is looked up
            // from its static id 300001 for the comparison.
            Play.Do("click Panda\nwait 1\nclick heroPrefabShalin(Clone)\nwait 2");
            Assert.Equal(HeroMgr.GetInstance().GetCDHeroByStaticID(300001).mID, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID);
            // Hero 300002 is not owned: its tap only opens the first-buy window. BtnBuy then leads
            // to the market without granting the hero, so HeroMgr still has no hero with that
            // static id.
            Play.Do("click heroPrefabStan(Clone)\nwait 1");
            Assert.True(FirstBuy.instance.window_FirstBuy.activeSelf);
            Play.Do("click BtnBuy\nwait 3");
            Assert.Equal(UIID.MARKET, Sub);
            Assert.Null(HeroMgr.GetInstance().GetCDHeroByStaticID(300002));
        }

        [Fact]
        public void FollowerIsUpgradedOnlyWithItsCopiesAndMoney()
        {
            string name = Hub();
            Play.Do("click Panda\nwait 1\nclick BtnFollowers\nwait 2\nclick contentChild0/Follower(Clone)\nwait 2");
            // With no copies and no money the upgrade shows string 856 instead of upgrading.
            Assert.Contains(StrMgr.Get(856), Play.Do("click mButton_Upgrade\nshow"));
            // Two copies of follower 100001 and 150 money are granted; money is read after the
            // grant, so the check below measures only the upgrade's cost.
            Play.Gm("copies " + name + " 100001 2");
            Play.Gm("money " + name + " 150");
            long money = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney;
            // The detail and the follower list are closed and reopened, so the upgrade runs on a
            // screen opened after the grants.
            Play.Do("click CARDDETAIL/BtnBack\nwait 1\nclick Followers/BtnBack\nwait 1\nclick BtnFollowers\nwait 2\nclick contentChild0/Follower(Clone)\nwait 2\nclick mButton_Upgrade\nwait 2");
            // The follower becomes 100011 with its copy count back at 0, and 150 - 100 = 50 money
            // is left.
            Assert.Contains(ItemMgr.GetInstance().cdItemCards.Values, c => c.mProtoID == 100011 && c.mMaterialCardCount == 0);
            Assert.Equal(money - 100, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney);
        }
        [Fact]
        public void PotionIsComposedFromMaterialsEquippedAndBrokenDownFromItsDetail()
        {
            string name = Hub();
            // Two of each of the three materials are granted; composing takes them, so the
            // detail's first counter then reads 0/2.
            foreach (int material in new[] { 400001, 400002, 400003 })
            {
                Play.Gm("material " + name + " " + material + " 2");
            }
            Play.Do("click Pot\nwait 2\nclick BtnCompose\nwait 2\nclick DrugCard(Clone)\nwait 1\nclick mButton_Compose\nwait 2");
            Assert.Contains("mNumPercent1: 0/2", Play.Do("show"));
            Play.Do("click mDetailItems/BtnBack\nclick mCompose/BtnBack\nwait 1\nclick Pot\nwait 2");
            // Assert.Single fails unless composing made exactly one potion.
            CDItemPotion potion = Assert.Single(ItemMgr.GetInstance().GetPotions());
            Assert.Equal(200001, potion.mProtoID);
            // Dragging owned potion 0 onto the equip desk stores its id in the hero's first potion
            // slot and shows it as EquipDrugCard_1.
            string shown = Play.Do("drag OwnDrugCard_0 prefab_Equip(Clone)/Desk\nwait 2\nshow");
            Assert.Equal(potion.mID, HeroMgr.GetInstance().GetCurHero().mPotionList[0]);
            Assert.Contains("EquipDrugCard_1", shown);
            // Breaking it down from its detail removes the potion, sets the slot back to -1
            // (empty) and opens a tip listing what was got. Confirming that tip must close it.
            shown = Play.Do("click OwnDrugCard_0\nwait 2\nclick mButton_Dicompose\nwait 1\nclick BtnSure\nwait 2\nshow");
            Assert.Empty(ItemMgr.GetInstance().GetPotions());
            Assert.Equal(-1, HeroMgr.GetInstance().GetCurHero().mPotionList[0]);
            Assert.DoesNotContain("EquipDrugCard_1", shown);
            Assert.Contains("mConfirmTip/mConfirmTipChild1: You got:", shown);
            Assert.DoesNotContain("You got:", Play.Do("click mConfirmTip/BtnConfirm\nwait 1\nshow"));
        }
        [Fact]
        public void SkillIsUpgradedWithItsPointsAndBoundToTheHero()
        {
            string name = Hub();
            // Three points are granted; the two upgrades below spend two, which leaves 1.
            Play.Gm("points " + name + " 3");
            // The hero owns its four branches' base skills; branch 1's next skill is learnt from its base.
            Assert.Equal(4, HeroMgr.GetInstance().GetCurHeroOwnSkills().Count);
            Play.Do("click SkillBook\nwait 2\nclick Skill1_1\nwait 1\nclick mButton_Upgrade\nwait 2\nclick mButton_Upgrade\nwait 2\nclick mButton_Equip\nwait 2");
            // Integer division by 10 keeps ids 500010 to 500019, branch 1's range. Single requires
            // one skill of it to remain, and its id must be 500012.
            CDItemSkill skill = Assert.Single(HeroMgr.GetInstance().GetCurHeroOwnSkills(), s => s.mProtoID / 10 == 50001);
            Assert.Equal(500012, skill.mProtoID);
            Assert.Equal(1, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mSkillPoints);
            // Equipping puts the skill in the hero's first skill slot and lights its mIsEquip
            // marker in the tree.
            Assert.Equal(skill.mID, HeroMgr.GetInstance().GetCurHero().mSkillList[0]);
            Assert.True(UISkill.Instance.mContent_SkillTree.Find("Branch1/Skill1_1").GetComponent<SkillItems>().mIsEquip.activeSelf);
        }
        [Fact]
        public void EliteIsPutOnASlotAndTakenOffFilteredByCostAndSeen()
        {
            string name = Hub();
            Play.Gm("elite " + name + " 100903 1");
            Play.Do("click Books\nwait 2");
            CDItemCard elite = Assert.Single(ItemMgr.GetInstance().GetOwnUniCards());
            // A newly granted elite stays flagged new until its detail is opened at the end of the
            // test.
            Assert.True(elite.mIsNew);
            Play.Do("drag EliteCard(Clone) prefab_EliteCard_Equip(Clone)/Desk\nwait 2");
            // Dropping the card on an equip slot's desk stores its id in the hero's first elite
            // slot.
            Assert.Equal(elite.mID, HeroMgr.GetInstance().GetCurHero().mEliteCardList[0]);
            Assert.Contains("content_Equip/prefab_EliteCard_Equip(Clone)/cardPos/EliteCard(Clone)/TextCardName: Fire Mage", Play.Do("show"));
            Play.Do("drag content_Equip/prefab_EliteCard_Equip(Clone)/cardPos/EliteCard(Clone) prefab_EliteCard_Own(Clone)/Desk\nwait 2");
            // Dragging it back onto the owned list empties the slot to -1.
            Assert.Equal(-1, HeroMgr.GetInstance().GetCurHero().mEliteCardList[0]);
            // The cost filter keeps Shadow in the list and drops Iron Wall.
            string shown = Play.Do("click BtnCost3\nwait 1\nshow");
            Assert.Contains("Shadow", shown);
            Assert.DoesNotContain("Iron Wall", shown);
            // (a top-quality card: the next values and the cost are hidden with their captions)
            shown = Play.Do("click EliteCard(Clone)\nwait 1\nshow");
            Assert.DoesNotContain(StrMgr.Get(850), shown);
            Assert.DoesNotContain(StrMgr.Get(244), shown);
            Assert.True(MenuMgr.instance.GetCardDetailUIEnable());
            // Opening the detail clears the new flag and hides the card's new marker in the owned
            // list.
            Assert.False(elite.mIsNew);
            Assert.False(UIElite.Instance.content_Own.GetComponentInChildren<EliteItems>().newCard.activeSelf);
        }
        [Fact]
        public void CardPackIsOpenedItsFiveCardsFlippedAndAnotherOpened()
        {
            string name = Hub();
            // Two packs are granted: one is opened by the drag, the other by BuyAnother.
            Play.Gm("pack " + name + " " + (int)GlobalDefine.EShopItemType.ZhouxinglongPackage + " 2");
            int cards = ItemMgr.GetInstance().cdItemCards.Count;
            // The pack's cards are copies of the hero's followers, counted toward their upgrades.
            Func<int> copies = () => ItemMgr.GetInstance().cdItemCards.Values.Sum(c => c.mMaterialCardCount);
            Play.Do("click BtnMenuList\nwait 1\nclick BtnBag\nwait 2\ndrag Package(Clone) cardPos\nwait 3");
            Assert.Equal(5, copies());
            // The number of card items is unchanged, so the five copies went to followers already
            // held rather than to new cards.
            Assert.Equal(cards, ItemMgr.GetInstance().cdItemCards.Count);
            // The five cards are flipped one by one before another pack can be opened.
            for (int i = 0; i < 5; i++)
            {
                Play.Do("click Place" + i + "/FollowerCard(Clone)\nwait 1");
            }
            // The second pack adds five more copies (5 + 5 = 10) and leaves none of this pack type
            // on the account.
            Play.Do("click mButton_BuyAnother\nwait 3");
            Assert.Equal(10, copies());
            Assert.Equal(0, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mShopCardPackage[GlobalDefine.EShopItemType.ZhouxinglongPackage]);
        }
        [Fact]
        public void ChapterMapLeadsBackToTheHubWhoseViewTurnsUnderADragOnceAStageIsWon()
        {
            // The hub's view only turns under a drag once a stage is won, so the test starts from
            // BattleTests' chapter map and wins the training stage there.
            new BattleTests().ChapterMap();
            BattleTests.WinTutorial();
            Play.Do("click BtnBack\nwait 4");
            // Back on the hub the daily login reward opens first; it and the account upgrade tip
            // are closed before the drag.
            Assert.Equal(UIID.DAILYLOGINREWARD, Sub);
            Play.Do("click BtnSure\nwait 2\nclick mAccountUpgradeTip/BtnClose\nwait 1");
            UnityEngine.Transform view = FirstGoToMap.mInstance.transform;
            // The yaw is read before the drag from Chapter5 to Panda and must be larger after it.
            float yaw = view.eulerAngles.y;
            Play.Do("drag Chapter5 Panda\nwait 1");
            Assert.True(view.eulerAngles.y > yaw);
        }
    }
}
