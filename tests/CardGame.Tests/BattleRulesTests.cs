/*
 * Runs battle rules through a fresh LocalSimulationNetInterface without the UI. Battle enters the
 * training stage from a new account's chapter map and rewrites the stage notice's decks. It then
 * puts a new net interface on GameLogic and starts it with ClientReadyRequest. Each test then
 * calls that interface's rule methods directly and checks the two PlayerInfo entries, index 0 for
 * the player and 1 for the enemy. Place needs Battle to have run first, and `ends` records every
 * game end the interface reports.
 */
using System.Collections.Generic;
using ClientNetMsg.DataDef;
using Game;
using Xunit;

namespace CardGame.Tests
{
    // The battle rules run by the program's own LocalSimulationNetInterface on its own player data,
    // set up from the stage notice as GameLogic/GameDateMgr set it up, inside an entered PvE battle.
    public class BattleRulesTests : System.IDisposable
    {
        /// <summary>
        /// Filled by the OnChangeStage handler set in Battle with the account passed for each
        /// GameEnd stage; the last test expects exactly one entry, the loser's.
        /// </summary>
        readonly List<long> ends = new List<long>();
        /// <summary>
        /// Shared helper: ChapterMap boots the account and map, and its Dispose resets the hero,
        /// stage, chapter and reward statics.
        /// </summary>
        readonly BattleTests battle = new BattleTests();

        /// <summary>
        /// Resets game statics so a later test does not see this test's account or stage progress.
        /// </summary>
        public void Dispose()
        {
            battle.Dispose();
        }

        // Followers 100001.. of hero 300000: `mine` for the player, `theirs` for the enemy.
        LocalSimulationNetInterface Battle(int stage, int mine, int theirs)
        {
            // Starts each battle from a new guest account, so the stage progress checked later
            // begins empty.
            battle.ChapterMap();
            // The wait lets the stage notice arrive before its card lists are replaced below.
            Play.Do(BattleTests.TrainingStage + "\nwait 12");
            CDStageInfo info = ServerDataHandler.instance.stageDataNotice.mCDStageInfo;
            // Keys are card ids 7000001.. for the player and 8000001.. for the enemy; values are
            // the follower protos.
            info.mCardList = Deck(7000000, mine);
            info.mEnemyCardList = Deck(8000000, theirs);
            // With the skill and potion lists of both sides emptied, the decks hold only the
            // followers set above.
            info.mSkillList.Clear();
            info.mPotionList.Clear();
            info.mEnemySkillList.Clear();
            info.mEnemyPotionList.Clear();
            GameLogic.mInstance.StageID = stage;
            GameLogic.mInstance.isConPlay = false;
            // Replaces the interface the battle was entered with, so later calls and callbacks go
            // through this one.
            LocalSimulationNetInterface net = new LocalSimulationNetInterface();
            GameLogic.mInstance.netInterface = net;
            // No-op handlers, so these calls have nothing to forward to.
            net.OnPlayerEnter = delegate { };
            net.OnPlayAction = delegate { };
            net.OnChangeStage = (s, acc, cards, actions) => { if (s == EGameStage.GameEnd) ends.Add(acc); };
            // Starts the battle on the new interface and fills its playerInfoList.
            net.ClientReadyRequest();
            return net;
        }

        /// <summary>
        /// Deck(7000000, 3) gives {7000001: 100001, 7000002: 100002, 7000003: 100003}; a count of 0
        /// gives an empty deck.
        /// </summary>
        static Dictionary<long, int> Deck(long id, int count)
        {
            Dictionary<long, int> deck = new Dictionary<long, int>();
            for (int i = 1; i <= count; i++)
            {
                deck[id + i] = 100000 + i;
            }
            return deck;
        }

        /// <summary>
        /// Counts library entries still flagged as in the library, which dealing clears.
        /// </summary>
        static int InLib(PlayerInfo p)
        {
            return p.mSoldierCardLib.FindAll(l => l.mInLib == 1).Count;
        }

        // Plays follower `proto` of side 0 or 1 from its hand (put there if not dealt) to a desk slot.
        static GameCardObj Place(LocalSimulationNetInterface net, int side, int proto, byte slot)
        {
            PlayerInfo p = net.playerInfoList[side];
            GameCardObj card = p.mHandCards.Find(c => c.mProtoID == proto);
            // An undealt follower is taken from the library: its flag is cleared and a card object
            // is built into the hand. The proto must be in that side's deck.
            if (card == null)
            {
                LibCardObj lib = p.mSoldierCardLib.Find(l => l.mProtoID == proto);
                lib.mInLib = 0;
                p.mHandCards.Add(card = net.gameDateMgr.CardObj(p.mAccountID, lib.mID, proto, 0, EGameObjType.Soldier));
            }
            // The place request is made on that side's turn.
            net.mCurTurnAccountID = p.mAccountID;
            // The request carries only id, type and slot; the interface finds the rest itself.
            net.ClientPlayerPlaceCard(p.mAccountID, new GameCardObj { mID = card.mID, mType = EGameObjType.Soldier, mSlotIdx = slot });
            Assert.Contains(card, p.mDeskCards);
            return card;
        }

        [Fact]
        public void DealFillsHandsToFiveFromTheLibraryAndAShortLibraryDealsWhatItHas()
        {
            // Ten followers for the player, only three for the enemy.
            LocalSimulationNetInterface net = Battle(1, 10, 3);
            PlayerInfo me = net.playerInfoList[0], them = net.playerInfoList[1];
            foreach (PlayerInfo p in net.playerInfoList)
            {
                net.mCurTurnAccountID = p.mAccountID;
                net.DealCard();
                net.ClientEndDeal(p.mAccountID);
            }
            // 10 cards: five to the hand, five left in the library; the enemy's three all go to
            // the hand, leaving none.
            Assert.Equal(5, me.mHandCards.Count);
            Assert.Equal(5, InLib(me));
            Assert.Equal(3, them.mHandCards.Count);
            Assert.Equal(0, InLib(them));
            // (not the spy, 100002, which goes to the enemy's side)
            Place(net, 0, me.mHandCards.Find(c => c.mProtoID != 100002).mProtoID, 0);
            // Placing one card leaves four; the next deal draws a single card back up to five, and
            // the library drops to four.
            Assert.Equal(4, me.mHandCards.Count);
            net.DealCard();
            Assert.Equal(5, me.mHandCards.Count);
            Assert.Equal(4, InLib(me));
        }

        [Fact]
        public void TurnsRaiseCrystalsToFiveAndCardsHitForTheirAttackAndTakeItsCounterDamage()
        {
            LocalSimulationNetInterface net = Battle(1, 10, 10);
            // Each start-turn stage below should give min(turn, 5) crystals: 1, 2, 3, 4, 5, 5.
            GameLogic.mInstance.LocalPlayerCost = 0;
            for (int turn = 1; turn <= 6; turn++)
            {
                GS_Game.mInstance.stages.SetStage(EGameStage.StartTurnAndDealCard, net.playerInfoList[0].mAccountID, new List<GameCardObj>(), new List<PlayAction>());
                Assert.Equal(System.Math.Min(turn, 5), GameLogic.mInstance.localPlayerinfo.crystalNum);
            }
            GameCardObj hero = net.playerInfoList[1].mHeroInfo;
            int hp = hero.mHp;
            GameCardObj theirs = Place(net, 1, 100006, 4);
            GameCardObj mine = Place(net, 0, 100004, 0);
            // The lancer deals 1 to the enemy hero on play, then strikes it (nothing faces slot 1).
            Place(net, 0, 100003, 1);
            Assert.Equal(hp - 1, hero.mHp);
            net.ResultAction(net.playerInfoList[0].mDeskCards, net.playerInfoList[1].mDeskCards);
            // The enemy's 100006 loses 2 from its 5 hp, mine loses 3 of its 4 in return, and the
            // hero takes 2 beyond the lancer's first point.
            Assert.Equal(5 - 2, theirs.mHp);
            Assert.Equal(4 - 3, mine.mHp);
            Assert.Equal(hp - 1 - 2, hero.mHp);
        }

        [Fact]
        public void DivineShieldBlocksOneCounterHitThenEndsAndTheHealerHealsItsHeroOnDeath()
        {
            LocalSimulationNetInterface net = Battle(1, 10, 10);
            PlayerInfo me = net.playerInfoList[0], them = net.playerInfoList[1];
            GameCardObj guard = Place(net, 0, 100005, 0);
            // Buff 1 comes with the guard on play and still holds after the enemy's healer is
            // placed.
            Assert.Contains(guard.mCarryBuffs, b => b.mBuffID == 1);
            GameCardObj healer = Place(net, 1, 100007, 4);
            Assert.Contains(guard.mCarryBuffs, b => b.mBuffID == 1);
            // Takes 5 off the enemy hero and keeps the lowered value, so the healer's 2 on death
            // can be seen.
            int hp = them.mHeroInfo.mHp -= 5;
            net.mCurTurnAccountID = me.mAccountID;
            net.ResultAction(me.mDeskCards, them.mDeskCards);
            // First fight: the guard keeps its 4 hp while the healer drops from 5 to 2, and buff 1
            // is gone.
            Assert.Equal(4, guard.mHp);
            Assert.Equal(5 - 3, healer.mHp);
            Assert.DoesNotContain(guard.mCarryBuffs, b => b.mBuffID == 1);
            // Second fight: both cards die, and the healer's death raises its hero by 2.
            net.ResultAction(me.mDeskCards, them.mDeskCards);
            Assert.DoesNotContain(guard, me.mDeskCards);
            Assert.DoesNotContain(healer, them.mDeskCards);
            Assert.Equal(hp + 2, them.mHeroInfo.mHp);
        }

        [Fact]
        public void CardsThatEffectsAddOrDropAreCountedInTheirOwnHandCounterSoTheDealRefills()
        {
            LocalSimulationNetInterface net = Battle(1, 10, 10);
            PlayerInfo me = net.playerInfoList[0];
            net.mCurTurnAccountID = me.mAccountID;
            net.DealCard();
            // A skill card put in the other library so that ClientAddcCard with Card_Other has one
            // to add.
            me.mOtherCardLib.Add(new LibCardObj(9000001, 500011, EGameObjType.Skill));
            SkillAndBuffEffect effect = new SkillAndBuffEffect { mSkillTarget = ESkillTarget.self, mControlCardNum = 1 };
            effect.mControlCardType.Add(ControlCardType.Card_Other);
            net.ClientAddcCard(effect);
            // Added card: five followers plus one other in hand.
            Assert.Equal(5, me.HandSoldierCount);
            Assert.Equal(1, me.HandOtherCount);
            effect.mControlCardType[0] = ControlCardType.Card_Normal;
            net.ClientDropCard(effect);
            Assert.Equal(4, me.HandSoldierCount);
            // Hand reaches six: the deal fills the follower count back to five and leaves the
            // other card out of it.
            net.DealCard();
            Assert.Equal(6, me.mHandCards.Count);
            effect.mControlCardType[0] = ControlCardType.Card_Other;
            net.ClientDropCard(effect);
            Assert.Equal(0, me.HandOtherCount);
        }

        [Fact]
        public void BuffsCountDownPastAnExpiredOneAndActOnlyOnTheTurnsTheyName()
        {
            LocalSimulationNetInterface net = Battle(1, 10, 10);
            PlayerInfo me = net.playerInfoList[0], them = net.playerInfoList[1];
            GameCardObj card = Place(net, 0, 100004, 0);
            CarryBuff ending = new CarryBuff { mBuffID = 90, mContinueRound = 1 }, lasting = new CarryBuff { mBuffID = 91, mContinueRound = 3 };
            card.mCarryBuffs.AddRange(new[] { ending, lasting });
            // The one-round buff is removed and the three-round buff drops to 2.
            net.ClientBuff();
            Assert.DoesNotContain(ending, card.mCarryBuffs);
            Assert.Equal(2, lasting.mContinueRound);

            CarryBuff other = new CarryBuff { mBuffTrigetTurn = EBuffTrigetTurn.EBT_Other };
            // EBT_Other acts only when the two side arguments differ: 0 and 0 gives false, 1 and 0
            // true.
            Assert.False(net.ClientTargetTurn(other, 0, 0));
            Assert.True(net.ClientTargetTurn(other, 1, 0));

            // My hero's (slot 8) round-start buff deals 3 to the other hero on my turn, and nothing on theirs.
            CarryBuff strike = new CarryBuff { mTriggertime = ESkillTriggerTime.ST_RoundStart, mEffectID = new List<int> { 4 } };
            me.mHeroInfo.mCarryBuffs.Add(strike);
            int hp = them.mHeroInfo.mHp, mine = me.mHeroInfo.mHp;
            net.mCurTurnAccountID = them.mAccountID;
            // On the enemy's turn the buff does nothing, so both heroes keep their hp.
            net.ClientCarryBuff(me.mHeroInfo, ESkillTriggerTime.ST_RoundStart, me.mDeskCards, them.mDeskCards, true);
            Assert.Equal(new[] { hp, mine }, new[] { them.mHeroInfo.mHp, me.mHeroInfo.mHp });
            net.mCurTurnAccountID = me.mAccountID;
            net.ClientCarryBuff(me.mHeroInfo, ESkillTriggerTime.ST_RoundStart, me.mDeskCards, them.mDeskCards, true);
            // On the player's turn effect 4 deals 3 to the enemy hero.
            Assert.Equal(hp - 3, them.mHeroInfo.mHp);
        }

        [Fact]
        public void AGuardTakesPartOfAHitAndTheRestIsShownAsDamage()
        {
            LocalSimulationNetInterface net = Battle(1, 10, 10);
            PlayerInfo me = net.playerInfoList[0], them = net.playerInfoList[1];
            GameCardObj monk = Place(net, 1, 100006, 4);
            GameCardObj guard = Place(net, 1, 100001, 5);
            monk.mCarryBuffs.Add(new CarryBuff { mBuffEffect = EBuffEffect.Be_InsteadBehurt });
            // The guard's substitute buff has a continue type of 1 and no effects, and only 1 hp
            // to take a hit with.
            guard.mCarryBuffs.Add(new CarryBuff { mBuffEffect = EBuffEffect.Be_InsteadBehurt, mContinuetype = 1, mEffectID = new List<int>() });
            guard.mHp = 1;
            Place(net, 0, 100004, 0);
            List<PlayAction> actions = net.ResultAction(me.mDeskCards, them.mDeskCards);
            Assert.Equal(5 - 1, monk.mHp);
            // The monk in front goes from 5 to 4, and its Behurt action shows the change as −1.
            Assert.Equal(-1, actions.Find(a => a.mActionType == EActionType.Behurt && a.mSrcCardID == monk.mID).mChangeNum);
        }

        [Fact]
        public void AHeroStruckToZeroDiesAndItsDeathEndsTheGameWithItsOwnerTheLoser()
        {
            // Stage 0, so its result is stored at allStageInfo[0].
            LocalSimulationNetInterface net = Battle(0, 10, 10);
            PlayerInfo me = net.playerInfoList[0], them = net.playerInfoList[1];
            Place(net, 0, 100004, 0);
            // Two hp, so the strike of the card in slot 0 brings the hero to exactly 0.
            them.mHeroInfo.mHp = 2;
            List<PlayAction> actions = net.ResultAction(me.mDeskCards, them.mDeskCards);
            Assert.Equal(0, them.mHeroInfo.mHp);
            Assert.Contains(actions, a => a.mActionType == EActionType.CardGG && a.mtype == EGameObjType.Hero && a.mSrcCardID == them.mHeroInfo.mID);
            // The CardGG action alone does not end the game; the die call and the wait lead to the
            // GameEnd stage.
            net.ClientPlayerDie(them.mHeroInfo.mID);
            Play.Do("wait 3");
            Assert.Equal(new List<long> { them.mAccountID }, ends);
            Assert.Equal(GlobalDefine.EStageState.Pass, StageMgr.GetInstance().allStageInfo[0]);
        }
    }
}
