using Game;
using UnityEngine;
using Xunit;

namespace CardGame.Tests
{
    public class BattleTests : System.IDisposable
    {
        // Game statics as a fresh process has them: no heroes, stages, chapters or mines of an earlier account.
        public void Dispose()
        {
            HeroMgr.GetInstance().Init();
            StageMgr.GetInstance().allStageInfo.Clear();
            System.Array.Clear(StageMgr.GetInstance().GetChaptersIsActive());
            StageMgr.GetInstance().mSkipTutorialGroupID = 0;
            UIReward.goldenTrigger.Clear();
            UIReward.goldMineStartDateTimeDic.Clear();
        }

        // A new guest account with the first hero (300000) on the chapter 1 map.
        internal void ChapterMap()
        {
            Dispose();
            Play.Boot();
            PlayerMgr.GetInstance().mConnected = false;
            WaitFor(() => PlayerMgr.GetInstance().mConnected);
            Play.Do("wait 1");
            Play.Do("click BtnGuest\nwait 4\nclick heroIcon\nwait 1\nclick BtnConfirm\nwait 1\nclick BtnRandomName\nwait 2\nclick window_ChooseName/BtnConfirm\nwait 4\nclick BtnRecieve\nwait 1");
            // The hub flies to the chapter (Bar.GuideChapterOver).
            GSceneMgr.instance.GoToNextScene("Chapter1");
            Play.Do("wait 4");
        }

        static GamePlayer Local { get { return GameLogic.mInstance.localPlayerinfo; } }

        static bool LocalTurn()
        {
            return GS_Game.mInstance.stages.mCurStage == EGameStage.PlaceCard && GameLogic.mInstance.netInterface.mCurTurnAccountID == Local.mAccountID
                && StagePlaceCard.mInstance.endButton.GetComponent<UnityEngine.UI.Button>().interactable;
        }

        static void WaitFor(System.Func<bool> done)
        {
            for (int i = 0; i < 120 && !done(); i++)
            {
                Play.Do("wait 0.5");
            }
            Assert.True(done());
        }

        // A new player's map is shut but for the guide's copy of the training stage's icon, which opens it.
        internal const string TrainingStage = "click Stage0(Clone)\nwait 1\nclick button_Normal";

        // Wins stage 0, or the stage the commands enter (the enemy hero dies), takes the free prize (and the draws the
        // commands make) and goes back to the map.
        internal static string WinTutorial(string enter = TrainingStage, string draws = "")
        {
            Play.Do(enter + "\nwait 12");
            BtnMgr.mInstance.Win();
            string win = Play.Do("wait 6\nshow\nclick cardpos/CardMaterial(Clone)\nwait 2" + draws);
            Play.Do("click SureBtn\nwait 6");
            return win;
        }

        // Drags a hand card (by index) to a desk slot.
        static void Place(int card, int slot)
        {
            GameObject go = Local.HandCard[card];
            go.name = "Placed";
            Play.Do("drag Placed Slot" + slot + "\nwait 3");
            go.name = "Card";
        }

        static bool Won()
        {
            return GS_Result.mInstance != null && GS_Result.mInstance.pveWinLayer.gameObject.activeSelf;
        }

        static int FreeSlot(GamePlayer side, int from)
        {
            while (side.DeskCard.Exists(c => c.GetComponent<GameCardBase>().mSlotIdx == from))
            {
                from++;
            }
            return from;
        }

        [Fact]
        public void TutorialStageDealsItsScriptAndRunsTheGuideToAWin()
        {
            ChapterMap();
            Play.Do(TrainingStage + "\nwait 12");
            ToturialMgr guide = ToturialMgr.mInstance;
            // Turn 1: the hand is locked under the card guide; a tap lights the scripted card.
            Assert.Equal("Event_CardDesc", guide.mCurToturial.mStartEvent);
            Assert.Equal(100001, Local.HandCard[4].GetComponent<GameCardBase>().mProtoID);
            Assert.False(Local.HandCard[0].GetComponent<BoxCollider>().enabled);
            Play.Do("click mToturialScreenBack\nwait 1");
            Place(4, 0);
            Assert.Equal("Event_HaveNoCanCard", guide.mCurToturial.mStartEvent);
            Play.Do("click endButton");
            WaitFor(LocalTurn);
            // Turn 3: the scripted spy goes to the enemy side, then a tap frees the whole hand.
            Assert.Equal("Event_SypCard", guide.mCurToturial.mStartEvent);
            Assert.Equal(100002, Local.HandCard[4].GetComponent<GameCardBase>().mProtoID);
            Place(4, FreeSlot(GameLogic.mInstance.enemyPlayerinfo, 4));
            Assert.Equal(2, Local.crystalNum);
            Play.Do("click mToturialScreenBack\nwait 2");
            Assert.Equal("Event_FightingDone", guide.mCurToturial.mStartEvent);
            Assert.Equal(0, guide.mTouchType);
            Assert.True(Local.HandCard.TrueForAll(c => c.GetComponent<BoxCollider>().enabled));
            // Then the player fights on until the enemy hero falls (spies, which go to the enemy's side, stay in hand).
            for (int turn = 0; turn < 30 && !Won(); turn++)
            {
                for (int k = 0, card; k < 4 && FreeSlot(Local, 0) < 4 && (card = Local.HandCard.FindIndex(c => c.GetComponent<GameCardBase>().mExpendmagic <= Local.crystalNum
                    && c.GetComponent<GameCardBase>().cardType == EGameObjType.Soldier && !c.GetComponent<GameCardBase>().isSpy)) >= 0; k++)
                {
                    Place(card, FreeSlot(Local, 0));
                }
                Play.Do("click endButton\nwait 2");
                WaitFor(() => LocalTurn() || Won());
            }
            Assert.True(Won());
            Assert.Equal(3, StageMgr.GetInstance().mSkipTutorialGroupID);
        }

        [Fact]
        public void ChapterStageEntersBattleWithHandsDealtAndCrystalsShown()
        {
            ChapterMap();
            string map = Play.Do("show");
            Assert.Contains("Toturial/mDialogText: Tap the first stage to begin your training.", map);
            Assert.Contains("tap: Stage0(Clone) BtnNextChapter", map);
            Assert.Contains("mTipText(Clone)Child0: " + StrMgr.Get(842), Play.Do("click BtnNextChapter\nshow"));
            string tip = Play.Do("click Stage0(Clone)\nwait 1\nshow");
            Assert.Contains("mStageTip/title: Stage 0:Training ground", tip);
            Assert.Contains("mStageTip/num_Normal: 100", tip);
            string battle = Play.Do("click button_Normal\nwait 12\nshow");
            Assert.Equal(GSceneID.Game, GSceneMgr.instance.GetCurSceneID());
            Assert.Equal(EGameType.GameType_Pve, GameLogic.mInstance.gametype);
            Assert.Equal(5, Local.HandCard.Count);
            Assert.Contains("localPlayer/costBg/mCostText: 1", battle);
            Assert.Contains("tap: Desk Slot0", battle);
        }

        [Fact]
        public void WinShowsPrizesAndDropsReachTheAccountThenTurnsAreFoughtOnTheNextStage()
        {
            ChapterMap();
            ClientNetMsg.DataDef.CDAccount account = PlayerMgr.GetInstance().mLocalPlayer.GetAccount();
            long money = account.mMoney;
            GameServer.Program.Game.Command("dollar " + account.mAccountName + " 150", null);
            // Five prizes: the stage's reward and cards of the deck; the first draw is free, the second costs 150 diamonds,
            // and a third, short of diamonds, offers to buy some.
            string win = WinTutorial(draws: "\nclick cardpos/CardSoldier(Clone)\nwait 2\nclick cardpos/CardSoldier(Clone)#4\nwait 2\nshow");
            Assert.Contains("Not enough diamonds. Buy some?", win);
            Assert.Contains("pveWinLayer/Cardpos4/cardpos/", win);
            Assert.Contains("cardpos/CardMaterial(Clone)", win);
            Assert.Contains("pveWinLayer/Cardpos0/costtext: 300", win);
            Assert.Equal(0, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mDollar);
            Assert.Equal(GlobalDefine.EStageState.Pass, StageMgr.GetInstance().allStageInfo[0]);
            Assert.Equal(money + 100, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney);
            Assert.Equal(GSceneID.Chapter1, GSceneMgr.instance.GetCurSceneID());

            // Stage 1: a card is paid from the crystals and a dearer one can't be placed; the robot
            // answers and the cards fight.
            Play.Do("click Stage0\nwait 1\nclick button_Normal\nwait 10");
            WaitFor(LocalTurn);
            int crystals = Local.crystalNum;
            GameObject dear = Local.HandCard.Find(c => c.GetComponent<GameCardBase>().mExpendmagic > crystals);
            int hand = Local.HandCard.Count;
            dear.name = "Dear";
            Play.Do("drag Dear Slot0\nwait 2");
            Assert.Equal(hand, Local.HandCard.Count);
            // Let go between the slots: the card is put back in the hand too.
            Play.Do("drag Dear Desk\nwait 1");
            Assert.Null(HandCardTouchMgr.mInstance.willPlacecard);
            Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), dear.transform.localScale);
            PlayerInfo[] players = GameLogic.mInstance.netInterface.playerInfoList;
            int hp = players[0].mHeroInfo.mHp + players[1].mHeroInfo.mHp;
            // (the deal is random: a hand that has no cheap card for some turns may lose the game to the robot's desk)
            System.Func<bool> over = () => GS_Game.mInstance.stages.mCurStage == EGameStage.GameEnd;
            // (not the spy, the second follower, whose play gives a crystal back)
            GameObject cheap = null;
            while (!over() && (cheap = Local.HandCard.Find(c => c.GetComponent<GameCardBase>().mExpendmagic <= Local.crystalNum && c.GetComponent<GameCardBase>().mProtoID % 100 != 2)) == null)
            {
                Play.Do("click endButton\nwait 2");
                WaitFor(() => LocalTurn() || over());
            }
            if (cheap != null)
            {
                crystals = Local.crystalNum;
                int cost = cheap.GetComponent<GameCardBase>().mExpendmagic;
                cheap.name = "Cheap";
                Play.Do("drag Cheap Slot1\nwait 3");
                Assert.Equal(crystals - cost, Local.crystalNum);
                Assert.Contains(cheap, Local.DeskCard);
            }
            // (the robot's desk holds its hero; the cards it places may die in the fights)
            int robotDesk = players[1].mDeskCards.Count;
            for (int turn = 0; turn < 3 && !over(); turn++)
            {
                Play.Do("click endButton\nwait 2");
                WaitFor(() => LocalTurn() || over());
                robotDesk = System.Math.Max(robotDesk, players[1].mDeskCards.Count);
            }
            Assert.True(robotDesk > 1);
            Assert.True(players[0].mHeroInfo.mHp + players[1].mHeroInfo.mHp < hp);
        }

        [Fact]
        public void BattleMenuTogglesSoundAndSurrenderLosesBackToTheMap()
        {
            ChapterMap();
            Play.Do(TrainingStage + "\nwait 12");
            string menu = Play.Do("click MenuBtn\nwait 1\nshow");
            Assert.Contains("BtnSurrender", menu);
            bool sound = CryptoPrefs.GetBool("MusicEffectIsOn", false);
            Play.Do("click " + (sound ? "GameAudioOn" : "GameAudioOff") + "\nwait 1");
            Assert.Equal(!sound, CryptoPrefs.GetBool("MusicEffectIsOn", false));
            string lost = Play.Do("click BtnSurrender\nwait 4\nshow");
            Assert.True(GS_Result.mInstance.pveFailLayer.gameObject.activeSelf);
            Assert.Contains(" BtnBack", lost);
            Assert.Equal(GlobalDefine.EStageState.UnLock, StageMgr.GetInstance().allStageInfo[0]);
            Play.Do("click pveFailLayer/BtnBack\nwait 6");
            Assert.Equal(GSceneID.Chapter1, GSceneMgr.instance.GetCurSceneID());
        }
    }
}
