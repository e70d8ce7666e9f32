/*
 * Covers mail, tasks, daily login, the reward centre, gift codes and announcements. Each test
 * boots a client and runs Hub, a fixed command batch that registers a fresh account, logs it in
 * and creates its player. Money reads the local account's coins. Gm sends a debug command over the
 * client's own connection and lets a second of game time pass. Checks compare screen dumps and
 * manager singletons against coin changes.
 */
using System.Linq;
using ClientNetMsg;
using UnityEngine;
using Xunit;

namespace CardGame.Tests
{
    public class MailTests : System.IDisposable
    {
        public void Dispose()
        {
            // Teardown is delegated to a throwaway BattleTests instance, so both classes share one
            // cleanup.
            new BattleTests().Dispose();
        }

        // A new account each time: register, log in, create the player (the daily reward then opens).
        static string Hub
        {
            get
            {
                string name = "m" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
                // The waits are fixed, not polled: 6 seconds to connect, 2 after registering, 6
                // after login before the hero screen, 1 for the random name and 3 after confirming
                // the player.
                return "wait 6\nclick BtnAccount\nclick BtnRegister\ntype scene_CreateAccount/account " + name
                    + "\ntype scene_CreateAccount/password secret1\ntype scene_CreateAccount/passwordConfirm secret1\nclick scene_CreateAccount/BtnConfirm\nwait 2"
                    + "\nclick scene_AccountMange/BtnLogin\nwait 6\nclick heroIcon\nclick BtnConfirm\nclick BtnRandomName\nwait 1\nclick BtnConfirm\nwait 3";
            }
        }

        static long Money
        {
            get { return PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney; }
        }

        static void Gm(string command)
        {
            // Unlike Play.Gm, which calls the server console, this goes out as a MsgDebugCmd
            // through NetMgr, the client's own connection.
            MsgDebugCmd msg = new MsgDebugCmd();
            msg.FillWith(command);
            NetMgr.mInstance.SendMsg(msg);
            Play.Do("wait 1");
        }

        [Fact]
        public void WelcomeMailIsReadTakenOnceAndDeleted()
        {
            Play.Boot();
            Play.Do(Hub);
            Assert.True(FreshEmailandTaskTip.instance.redTip4Email.activeSelf);
            Assert.Contains("EmailRow(Clone)/info: Welcome", Play.Do("click BtnEmail\nwait 1\nshow"));
            // Opening the welcome mail shows its x1000 coin attachment.
            Assert.Contains("x1000", Play.Do("click EmailRow(Clone)\nwait 1\nshow"));
            long before = Money;
            Play.Do("click mButton_GetAll\nwait 1\nclick BtnGetAll\nwait 1");
            // Taking all attachments adds exactly 1000 coins and clears the mail red dot.
            Assert.Equal(before + 1000, Money);
            Assert.False(FreshEmailandTaskTip.instance.redTip4Email.activeSelf);
            // Deleting read mail removes the welcome row and leaves the "No mail" placeholder.
            string after = Play.Do("click BtnDeleteRead\nwait 1\nshow");
            Assert.DoesNotContain("info: Welcome", after);
            Assert.Contains("mNoMails: No mail", after);
        }

        static TaskItems Card(string info)
        {
            // Searches only active TaskItems (the false argument excludes inactive ones) and takes
            // the first card with this text; First throws if none matches.
            return MenuMgr.instance.systemUIs[(int)UIID.TASK].GetComponentsInChildren<TaskItems>(false).First(t => t.mTaskInfo.text == info);
        }

        [Fact]
        public void LoginTaskIsClaimedOnceAndGoToOpensItsTarget()
        {
            Play.Boot();
            Play.Do(Hub);
            Assert.True(TaskTipMgr.instance.taskTip.activeSelf);
            string list = Play.Do("click BtnTask\nwait 1\nshow");
            Assert.Contains("mTaskInfo: Log in", list);
            Assert.Contains("mTaskPercent: 1/1", list);
            long before = Money;
            Card("Log in").mButton.onClick.Invoke();
            Play.Do("wait 2");
            // Claiming the login task pays 20 and drops the counter to 0/1; the second claim pays
            // nothing.
            Assert.Equal(before + 20, Money);
            Assert.Equal("0/1", Card("Log in").mTaskPercent.text);
            Card("Log in").mButton.onClick.Invoke();
            Play.Do("wait 2");
            Assert.Equal(before + 20, Money);

            // Go-to buttons navigate: the PvP task opens the PVP screen, and the stage task loads
            // the Chapter1 scene after 6 seconds.
            Card("Play one PvP battle today").mButton.onClick.Invoke();
            Assert.Equal(UIID.PVP, MenuMgr.instance.GetCurSubSysID());
            Play.Do("click BtnTask\nwait 1");
            Card("Clear stage 1").mButton.onClick.Invoke();
            Play.Do("wait 6");
            Assert.Equal(GSceneID.Chapter1, GSceneMgr.instance.GetCurSceneID());
        }

        [Fact]
        public void DailyLoginGrantsTodayAndMarksIt()
        {
            Play.Boot();
            Play.Do(Hub);
            Assert.Equal(UIID.DAILYLOGINREWARD, MenuMgr.instance.GetCurSubSysID());
            // Day 1 is marked taken on login and day 2 is not yet.
            Assert.True(DailyLoginRewardMgr.GetInstance().GetRewardDic()[1].mIsGet);
            Assert.False(DailyLoginRewardMgr.GetInstance().GetRewardDic()[2].mIsGet);
            NewDReward[] tiles = MenuMgr.instance.systemUIs[(int)UIID.DAILYLOGINREWARD].GetComponentsInChildren<NewDReward>(false);
            Assert.Equal(7, tiles.Length);
            Assert.True(tiles[0].isGet.activeSelf && tiles[0].isToday.activeSelf);
            Assert.False(tiles[1].isGet.activeSelf || tiles[1].isToday.activeSelf);
            // A new account holds exactly 1000 coins at this point.
            Assert.Equal(1000, Money);
        }

        [Fact]
        public void RewardCentreShowsMinesBonusesAndTakesAGiftCodeOnce()
        {
            Play.Boot();
            Play.Do(Hub);
            Assert.Contains("speedNum1: 100 / hour", Play.Do("click BtnMenuList\nclick BtnReward\nwait 1\nshow"));
            Assert.Equal(UIID.Reward, MenuMgr.instance.GetCurSubSysID());
            Assert.Contains("mTitle: Online 5 minutes", Play.Do("click BtnOnline\nwait 1\nshow"));
            Assert.Equal(0, UIReward.Instance.mCanGetGoldenReward);
            string code = "g" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            // A fresh code registered on the server for 300 coins, so reruns never find it already
            // used.
            Gm("gift " + code + " 300");
            long money = Money;
            Assert.Contains("Gift received", Play.Do("click BtnGift\ntype mGiftCode " + code + "\nclick BtnGetGift\nwait 0.3\nshow"));
            Assert.Equal(money + 300, Money);
            // "wait 2" lets the success tip pass. The same code is then refused and the balance
            // stays at +300.
            Assert.Contains("Wrong gift code", Play.Do("wait 2\ntype mGiftCode " + code + "\nclick BtnGetGift\nwait 0.3\nshow"));
            Assert.Equal(money + 300, Money);
        }

        [Fact]
        public void GoldMineOpenedByItsStageIsWonThenCollectedFromTheRewardCentre()
        {
            new BattleTests().ChapterMap();
            BattleTests.WinTutorial();
            // Stage 51 starts locked before stage 1 is cleared.
            Assert.Equal(GlobalDefine.EStageState.Lock, StageMgr.GetInstance().allStageInfo[51]);
            BattleTests.WinTutorial("click Stage0\nwait 1\nclick button_Normal");
            // Stage 1's task pops up on the map; the mine's tip shows its output an hour.
            Assert.Contains("taskTip/taskTitle: Task: Main Clear stage 1", Play.Do("show"));
            string tip = Play.Do("click BtnRecieve\nwait 2\nclick Stage10\nwait 1\nshow");
            Assert.Contains("button_Battle", tip);
            Assert.Contains("mGoldenStageTip/Row0/speed_1: 100/hour", tip);
            BattleTests.WinTutorial("click button_Battle");
            // Winning the mine stage registers key 51 in goldenTrigger, with output starting at 0.
            Assert.True(UIReward.goldenTrigger.ContainsKey(51));
            Assert.Contains("mGoldenStageTip/Row1/chanliang_1: 0", Play.Do("click Stage10\nwait 1\nshow"));
            Play.Do("click BtnBack\nwait 4\nclick BtnSure\nwait 2\nclick mAccountUpgradeTip/BtnClose\nwait 1");
            // 3.5 hours later the copper mine holds 3 whole hours of 100 coins, halved by anti-addiction.
            Gm("play 3.5");
            long money = Money;
            Assert.Contains("mPrefab_Golden(Clone)/outPutNum1: 150", Play.Do("click BtnMenuList\nclick BtnReward\nwait 1\nshow"));
            Play.Do("click get\nwait 1");
            // Collecting pays exactly the shown 150, and the row no longer shows that amount.
            Assert.Equal(money + 150, Money);
            Assert.DoesNotContain("outPutNum1: 150", Play.Do("show"));
        }

        [Fact]
        public void OnlineBonusIsClaimedOnceEnoughMinutesOnline()
        {
            // onlineMinutes is static and would survive from an earlier test in this process, so
            // it is reset before boot.
            ServerDataHandler.onlineMinutes = 0;
            Play.Boot();
            Play.Do(Hub);
            long money = Money;
            Play.Do("click BtnSure\nwait 1\nclick BtnMenuList\nclick BtnReward\nwait 1\nclick BtnOnline\nwait 1\nclick mButton\nwait 1");
            // Claiming before the time is reached pays nothing.
            Assert.Equal(money, Money);
            // Six minutes online for the server; the open screen counts the client's five up from 0.
            Gm("play 0.1");
            Assert.Contains("mOnlineTime: Online for <color=#30EF92FF>5</color> minutes", Play.Do("wait 300\nshow"));
            Play.Do("click mButton\nwait 1\nclick mButton\nwait 1");
            // Two clicks on mButton pay 200 only once.
            Assert.Equal(money + 200, Money);
        }

        [Fact]
        public void ServerAnnouncementScrollsOnTheBanner()
        {
            Play.Boot();
            Play.Do(Hub);
            Gm("announce Double gold this weekend");
            Assert.Contains("Announce/mText: Double gold this weekend", Play.Do("wait 1\nshow"));
        }

        [Fact]
        public void NewPlayerSeesTheLoginNotice()
        {
            Play.Boot();
            // The lock is held around each console command on the shared Game object.
            lock (GameServer.Program.Game)
            {
                GameServer.Program.Game.Command("notice Beta weekend: all shops open", null);
            }
            try
            {
                Assert.Contains(": Beta weekend: all shops open", Play.Do(Hub + "\nshow"));
            }
            finally
            {
                lock (GameServer.Program.Game)
                {
                    // The finally clears the notice with an empty "notice" command, so later tests
                    // don't see it even when the assertion fails.
                    GameServer.Program.Game.Command("notice", null);
                }
            }
        }
    }
}
