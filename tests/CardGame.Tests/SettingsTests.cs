/*
 * Scripted end-to-end tests of settings, back-key handling, the GM tool, channel logins,
 * anti-addiction limits and account level-up. Each test boots the game with Play.Boot, drives it
 * with newline-separated Play.Do commands (wait, click, type, key, show), and then checks either
 * the returned screen text or state on the game's singletons. The Hub script is the shared route
 * from the login screen to a new player on the hub. SdkHub reuses it for channel builds, and
 * BackKeyExitsThroughTheSdk ends the channel tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace CardGame.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Taps Guest, picks a hero, confirms, rolls a random name and confirms again, with waits
        /// for screens to load.
        /// </summary>
        const string Hub = "wait 6\nclick BtnGuest\nwait 6\nclick heroIcon\nclick BtnConfirm\nclick BtnRandomName\nwait 1\nclick BtnConfirm\nwait 3";
        // The channel build's login through its SDK, then the new player on the hub.
        static void SdkHub()
        {
            // IndexOf finds the newline before the second "wait 6", because the first one has no
            // newline in front of it. The result is therefore "wait 6\nclick BtnSdkLogin\nwait
            // 6\nclick heroIcon..." with only the Guest tap replaced.
            Play.Do("wait 6\nclick BtnSdkLogin" + Hub.Substring(Hub.IndexOf("\nwait 6")));
        }

        // The back key, pressed until the channel SDK's exit quits the game (sub screens close first).
        static void BackKeyExitsThroughTheSdk()
        {
            // Presses the back key at most four times and stops as soon as a quit is requested, so
            // leftover sub screens can close first without letting the loop run forever.
            for (int i = 0; i < 4 && !Application.quitRequested; i++)
            {
                Play.Do("key escape\nwait 1");
            }
            Assert.True(Application.quitRequested);
        }

        /// <summary>
        /// Starts with a newline so it can be appended straight after Hub. It opens the settings
        /// panel and then its volume page.
        /// </summary>
        const string SetMenu = "\nclick button_AllSettings\nclick button_Setting\nwait 1\nclick uiRoot/BtnVolume";

        [Fact]
        public void SettingsAreKeptAcrossStartsAndQuitAsksFirst()
        {
            // The prefs path is unique for each run, so no earlier run's saved settings leak in.
            // The same path is booted twice below to prove the settings persist.
            string prefs = Path.Combine(Path.GetTempPath(), "cardgame-settings-" + Guid.NewGuid().ToString("N"));
            Play.Boot("--prefs", prefs);
            // Sets the volume slider to 0.3 and toggles music effects, which start on; the check
            // on MusicEffectIsOn after the restart expects them off.
            Play.Do(Hub + SetMenu + "\ntype VolumeBar 0.3\nclick uiRoot/BtnMusicEffect");
            // The third argument is decimal precision, so float rounding of the 0.3 volume still
            // passes.
            Assert.Equal(0.3f, BgmCtrl.instance.GetBmgAS().volume, 3);
            string ask = Play.Do("wait 7\nclick button_AllSettings\nclick group_LR/BtnQuit\nshow");
            Assert.Contains("allSettings/quitConfirm/quitConfirmChild0: Quit the game?", ask);
            // Asking to quit only shows the confirm dialog; the game must not quit until Confirm
            // is tapped.
            Assert.False(Application.quitRequested);
            Play.Do("click quitConfirm/BtnConfirm");
            Assert.True(Application.quitRequested);
            // Reboots against the same prefs file, so the volume and toggle read below can only
            // come from the previous session's saves.
            Play.Boot("--prefs", prefs);
            string screen = Play.Do(Hub + SetMenu + "\nshow");
            Assert.Contains("VolumeBar: <0.3>", screen);
            // The default is true, so a missing key fails the assertion just as an unsaved toggle
            // would.
            Assert.False(CryptoPrefs.GetBool("MusicEffectIsOn", true));
        }

        [Fact]
        public void MenuListOpensTheSoundScreen()
        {
            Play.Boot();
            // Reaches the sound screen through the menu list rather than the settings panel. It
            // turns off the first sound toggle and sets the sound value to 0.25 before dumping the
            // screen.
            string screen = Play.Do(Hub + "\nclick UIMenuList\nclick BtnSound\nwait 1\nclick mObj_SoundEffect0\ntype mSoundValue 0.25\nshow");
            Assert.Equal(UIID.Sound, MenuMgr.instance.GetCurSubSysID());
            Assert.Contains("Sound/mSoundValue: <0.25>", screen);
            Assert.Contains("mObj_SoundEffect1", screen);
            Assert.False(CryptoPrefs.GetBool("MusicEffectIsOn", true));
            // The default of 0 means the assertion passes only if 0.25 was actually written under
            // AudioVol.
            Assert.Equal(0.25f, CryptoPrefs.GetFloat("AudioVol", 0), 3);
            Play.Do("click Sound/BtnBack");
            Assert.False(MenuMgr.instance.UIIsActive(UIID.Sound));
        }

        [Fact]
        public void BackKeyClosesTheSubScreenElseAsksToQuit()
        {
            Play.Boot();
            // The first back key on the sound screen must close it rather than ask to quit.
            Play.Do(Hub + "\nclick UIMenuList\nclick BtnSound\nwait 1\nkey escape\nwait 1");
            Assert.False(MenuMgr.instance.UIIsActive(UIID.Sound));
            // Closes any remaining sub screens, at most three, so the next back key lands on the
            // bare hub.
            for (int i = 0; i < 3 && MenuMgr.instance.IsSubUIExist(); i++)
            {
                Play.Do("key escape\nwait 1");
            }
            Assert.DoesNotContain("Quit the game?", Play.Do("show"));
            // With no sub screen open, the back key shows the quit tip instead of closing
            // anything.
            Assert.Contains("Gametip/tiptext: Quit the game?", Play.Do("key escape\nshow"));
            // Cancel dismisses the tip without quitting; a second back key reopens it, and its
            // quit button ends the game.
            Play.Do("click Gametip/BtnCancel\nkey escape\nclick mButton_QuitGame");
            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void GmToolSendsFreeTextTheServerActsOn()
        {
            Play.Boot();
            Play.Do(Hub + "\nclick BtnHomePage\nwait 1\nclick BtnGMTool\nwait 1");
            Assert.Equal(UIID.GMTOOL, MenuMgr.instance.GetCurSysId());
            ClientNetMsg.DataDef.CDAccount account = PlayerMgr.GetInstance().mLocalPlayer.GetAccount();
            long money = account.mMoney;
            // The command line is free text sent to the server. The same account object read
            // before must show 500 more coins, so the reply has to update that instance in place.
            Play.Do("type mCmdInput money 500\nclick BtnSure\nwait 1");
            Assert.Equal(money + 500, account.mMoney);
            Play.Do("click GMTOOL/BtnBack\nclick BtnBar\nwait 1");
            Assert.Equal(UIID.BAR, MenuMgr.instance.GetCurSysId());
        }

        [Fact]
        public void QuickChannelLogsInThroughItsSdkAndExitsThroughIt()
        {
            Play.Boot("--channel", "Quick");
            SdkHub();
            // The Quick channel's session token and user id both carry its prefixes.
            Assert.StartsWith("token-quick-u", UILogIn.Instance.mSid);
            Assert.StartsWith("quick-u", UILogIn.Instance.mUid);
            Assert.NotEqual(0, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID);
            BackKeyExitsThroughTheSdk();
        }

        [Fact]
        public void YiJieChannelLogsInThroughItsNativeHelperAndExitsThroughIt()
        {
            Play.Boot("--channel", "YJ");
            SdkHub();
            // For this channel the session field holds a JSON payload with the channel user id,
            // and the uid stays empty.
            Assert.Contains("\"channeluserid\":\"yijie-u", UILogIn.Instance.mSid);
            Assert.Equal("", UILogIn.Instance.mUid);
            Assert.NotEqual(0, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID);
            BackKeyExitsThroughTheSdk();
        }

        [Fact]
        public void ChannelLoginPayloadsReachTheGameAsSidThenUid()
        {
            Play.Boot();
            Play.Do("wait 6");
            SdkDelegateMgr sdk = SdkDelegateMgr.mInstance;
            string[] got = null;
            // Each login callback replaces got, so every assertion below sees only the latest
            // payload.
            sdk.LoginSuccessDelegateHandler = ids => got = ids;
            // All three SDK objects are pointed at the same manager, so their callbacks reach one
            // handler.
            GameObject.Find("NJSDK").GetComponent<MoudleNJSDK>().moudleDelegate = sdk;
            GameObject.Find("LorvitorPaySDK").GetComponent<MoudleLorvitorPaySDK>().moudleDelegate = sdk;
            GameObject.Find("YsSDK").GetComponent<Moudle866Sy>().moudleDelegate = sdk;
            // The "uid1|sid1" payload arrives as {sid1, uid1}, with its two parts swapped.
            GameObject.Find("NJSDK").SendMessage("NJLoginSuccess", "uid1|sid1");
            Assert.Equal(new[] { "sid1", "uid1" }, got);
            GameObject.Find("LorvitorPaySDK").SendMessage("LoginCallbackSuccess", "uid2|sid2");
            Assert.Equal(new[] { "sid2", "uid2" }, got);
            // This SDK passes a single value, so the handler gets a one-element array.
            GameObject.Find("YsSDK").SendMessage("On_LoginSuccesseds", "sid3");
            Assert.Equal(new[] { "sid3" }, got);
        }

        [Fact]
        public void UnverifiedPlayerSeesTheAntiTipAndHalvedThenZeroRewards()
        {
            Play.Boot();
            Assert.Contains("UIAnti/mAntiTip/mAntiInfo", Play.Do(Hub + "\nshow"));
            // Dismisses the anti-addiction tip and asks the GM tool to add 3 play units, which
            // puts the account in the half-reward state.
            Play.Do("click BtnAntiConfirm\nclick BtnHomePage\nclick BtnGMTool\ntype mCmdInput play 3\nclick BtnSure\nwait 1");
            Assert.Equal(GlobalDefine.EFangChenMi.Half, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mFangChenMi);
            // In the half state a reward of 100 becomes 50.
            Assert.Equal(50, AntiSystem.GetCurAntiNum(100));
            Play.Do("type mCmdInput play 2\nclick BtnSure\nwait 1");
            // Two more units move the account to zero rewards, so 100 becomes 0.
            Assert.Equal(0, AntiSystem.GetCurAntiNum(100));
            Assert.Equal("您已处于防沉迷状态，\r\n收益为零", CheckAnti.Instance.mAntiTip.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
            Play.Do("type mCmdInput play -5\nclick BtnSure\nwait 1");
        }

        [Fact]
        public void WonStageRaisesTheAccountLevelAndTheHubShowsTheLevelUpTip()
        {
            Play.Boot();
            Play.Do(Hub);
            ClientNetMsg.DataDef.CDAccount account = PlayerMgr.GetInstance().mLocalPlayer.GetAccount();
            int level = account.mAccountLevel;
            // Enters the chapter scene directly, plays the training stage from BattleTests, and
            // then forces the win.
            GSceneMgr.instance.GoToNextScene("Chapter1");
            Play.Do("wait 4\n" + BattleTests.TrainingStage + "\nwait 12");
            Game.BtnMgr.mInstance.Win();
            // Picks the card reward and confirms; the account level must then be one higher.
            Play.Do("wait 6\nclick cardpos/CardMaterial(Clone)\nwait 2\nclick SureBtn\nwait 6");
            Assert.Equal(level + 1, account.mAccountLevel);
            string hub = Play.Do("click BtnBack\nwait 6\nshow");
            // The upgrade tip shows the old level in child 3 and the new level in child 5.
            Assert.Contains("mAccountUpgradeTipChild3: " + level, hub);
            Assert.Contains("mAccountUpgradeTipChild5: " + (level + 1), hub);
            Play.Do("click mAccountUpgradeTip/BtnClose");
            // Closing the tip must hide both the tip and its background.
            Assert.False(BarUI.Bar.instance.mAccountUpgradeTip.activeSelf || BarUI.Bar.instance.canvasBg.activeSelf);
        }

        [Fact]
        public void SdkLogoutEndsTheSessionAndItsNextLoginTakesTheAccountBackThenBackKeyExitsThroughTheSdk()
        {
            Play.Boot("--channel", "LorvitorPay");
            SdkHub();
            ClientNetMsg.DataDef.CDAccount account = PlayerMgr.GetInstance().mLocalPlayer.GetAccount();
            ChannelsSdkMgr.GetInstance().LogoutGame();
            // Logout raises the relogin flag; the next login and its wait must clear it again.
            Assert.True(StaticDataMgr.mInstance.reLogintag);
            ChannelsSdkMgr.GetInstance().LoginGame();
            Play.Do("wait 6");
            Assert.False(StaticDataMgr.mInstance.reLogintag);
            // The relogin builds a new account object but loads the same account ID.
            Assert.NotSame(account, PlayerMgr.GetInstance().mLocalPlayer.GetAccount());
            Assert.Equal(account.mAccountID, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mAccountID);
            BackKeyExitsThroughTheSdk();
        }
    }
}
