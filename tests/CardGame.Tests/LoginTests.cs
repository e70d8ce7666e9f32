/*
 * Drives the login screen end to end through Play's console commands, against a game server
 * running in the same process. Each test boots a fresh client and closes the connect notice with
 * Open. It then registers, logs in, changes a password, binds an ID or switches server by typing
 * into form fields and clicking buttons. The server answers on other threads, so results are
 * polled rather than awaited: Until runs short frames until a condition holds, and Shows repeats
 * "show" until some text appears. Assertions read client singletons such as PlayerMgr, UILogIn and
 * BarUI, and the server's own "list" output.
 */
using System;
using System.IO;
using GlobalDefine;
using UnityEngine;
using Xunit;

namespace CardGame.Tests
{
    public class LoginTests
    {
        static string NewName()
        {
            // "p" plus the first 8 hex digits of a new GUID gives a 9-character name, so tests
            // sharing one server process don't collide on account names.
            return "p" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        // Frames run until the condition holds (the server answers on its own threads).
        static void Until(Func<bool> done)
        {
            // At most 100 rounds of 0.2 seconds, about 20 seconds of game time; on timeout it
            // returns silently, so the caller's next assertion is what fails.
            for (int i = 0; i < 100 && !done(); i++)
            {
                Play.Do("wait 0.2");
            }
        }

        // The commands, then the screen once it shows the text (a tip shows for a second).
        static string Shows(string text, string commands)
        {
            // The first dump comes from the same batch as the commands. After that come up to 50
            // retries of 0.1 seconds each, and the last screen is returned even if the text never
            // appeared, so the caller's Assert.Contains reports the mismatch.
            string screen = Play.Do(commands + "\nshow");
            for (int i = 0; i < 50 && !screen.Contains(text); i++)
            {
                screen = Play.Do("wait 0.1\nshow");
            }
            return screen;
        }

        // The login screen once its no-login notice (pushed on connect) is closed.
        static void Open()
        {
            Play.Do("wait 6");
            // BtnClose is clicked only after the notice panel is active, so the click doesn't land
            // before the notice is shown.
            Until(() => UILogIn.Instance.scene_Notice.gameObject.activeSelf);
            Play.Do("click BtnClose\nwait 2");
        }

        static string Register(string name, string password, string again, string id = "")
        {
            // Only builds the command batch; the caller runs it through Play.Do or Shows. With the
            // default empty id, the id field gets a "type" with no text.
            return "click BtnAccount\nclick BtnRegister\ntype scene_CreateAccount/account " + name + "\ntype scene_CreateAccount/password " + password
                + "\ntype scene_CreateAccount/passwordConfirm " + again + "\ntype scene_CreateAccount/id " + id + "\nclick scene_CreateAccount/BtnConfirm";
        }

        static void RegisterAndLogIn(string name, string id = "")
        {
            // Uses the fixed password "secret1". The account field showing the new name is taken
            // as the sign that registration succeeded and filled the login form.
            Play.Do(Register(name, "secret1", "secret1", id));
            Until(() => UILogIn.Instance.scene_AccountMange.account.text == name);
            LogIn(name);
        }

        static void LogIn(string name)
        {
            Play.Do("wait 2\nclick scene_AccountMange/BtnLogin");
            // Login counts as finished only when the local account carries this name and the bar
            // has reached NORMAL, so later steps see the hub and not a loading state.
            Until(() => Logged(name) && BarUI.Bar.instance.mCurState == BarUI.BarState.NORMAL);
        }

        static bool Logged(string name)
        {
            // Both the player and its account are checked for null, because Until calls this
            // repeatedly before login completes.
            PlayerModel player = PlayerMgr.GetInstance().mLocalPlayer;
            return player != null && player.GetAccount() != null && player.GetAccount().mAccountName == name;
        }

        static string Accounts()
        {
            // Reads the server console directly, bypassing the client; tests search this text for
            // the name, for "name id" and for the heartbeat count.
            return GameServer.Program.Game.Command("list", null);
        }

        [Fact]
        public void RegisterChecksTheFormAndIdNumberThenFillsTheLoginForm()
        {
            Play.Boot();
            Open();
            string name = NewName();
            // The expected message is built piece by piece: text 863, the minimum 3, text 864, the
            // maximum 16. The name "ab" has 2 characters, one below the minimum.
            string tooShort = StrMgr.Get(863) + 3 + StrMgr.Get(864) + 16;
            Assert.Contains(tooShort, Shows(tooShort, Register("ab", "secret1", "secret1")));
            // The leading "wait 2" lets the previous tip pass, so each Shows matches its own
            // message. A confirmation of "secret2" against "secret1" should bring message 765.
            Assert.Contains(StrMgr.Get(765), Shows(StrMgr.Get(765), "wait 2\n" + Register(name, "secret1", "secret2")));
            // This ID string is refused with message 1349, so the account is still not created.
            Assert.Contains(StrMgr.Get(1349), Shows(StrMgr.Get(1349), "wait 2\n" + Register(name, "secret1", "secret1", "110101199003071090")));
            Play.Do("wait 2");
            // None of the three refused forms reached the server as an account.
            Assert.DoesNotContain(name, Accounts());

            // The ID ending in X is accepted. The server list then marks the account with "id",
            // and the client classes it MoreThan18.
            RegisterAndLogIn(name, "11010119900307109X");
            Assert.Contains(name + " id", Accounts());
            Assert.Equal(EIdentityIDState.MoreThan18, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mIdentityIDState);
        }

        [Fact]
        public void LoginRefusesAWrongPasswordAndRemembersTheRightOne()
        {
            // Its own prefs path, passed again on the second boot, so data saved by the first
            // session can be read after the restart; Play.Boot appends it after its default
            // --prefs.
            string prefs = Path.Combine(Path.GetTempPath(), "cardgame-login-" + Guid.NewGuid().ToString("N"));
            Play.Boot("--prefs", prefs);
            Open();
            string name = NewName();
            Play.Do(Register(name, "secret1", "secret1"));
            Until(() => UILogIn.Instance.scene_AccountMange.account.text == name);
            // A wrong password brings message 760 and leaves the player logged out.
            Assert.Contains(StrMgr.Get(760), Shows(StrMgr.Get(760), "wait 2\ntype scene_AccountMange/password wrong1\nclick scene_AccountMange/BtnLogin"));
            Assert.False(Logged(name));
            Play.Do("type scene_AccountMange/password secret1");
            LogIn(name);
            Assert.True(Logged(name));

            // Rebooting with the same prefs should prefill the form with the name and password of
            // the last successful login.
            Play.Boot("--prefs", prefs);
            Open();
            string form = Play.Do("click BtnAccount\nshow");
            Assert.Contains("scene_AccountMange/account: [" + name + "]", form);
            Assert.Contains("scene_AccountMange/password: [secret1]", form);
        }

        [Fact]
        public void GuestLoginUsesTheDeviceAccount()
        {
            Play.Boot();
            Open();
            Play.Do("click BtnGuest");
            Until(() => BarUI.Bar.instance.mCurState == BarUI.BarState.NORMAL);
            // A guest account is of type UDID, and the prefs flag keyed by the device identifier
            // is set to true.
            Assert.Equal((byte)EAccountSrcType.UDID, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mAccountType);
            Assert.True(CryptoPrefs.GetBool(SystemInfo.deviceUniqueIdentifier, false));
        }

        [Fact]
        public void ChangedPasswordFillsTheFormAndLogsIn()
        {
            Play.Boot();
            Open();
            string name = NewName();
            Play.Do(Register(name, "secret1", "secret1"));
            Until(() => UILogIn.Instance.scene_AccountMange.account.text == name);
            // Changes "secret1" to "newpass2" through the change-password form; on success the
            // login form's password field takes the new value, which the next line polls for.
            Play.Do("wait 2\nclick BtnChangePassword\ntype scene_ChangePassword/account " + name + "\ntype scene_ChangePassword/password secret1"
                + "\ntype scene_ChangePassword/passwordNew newpass2\ntype scene_ChangePassword/passwordConfirm newpass2\nclick scene_ChangePassword/BtnConfirm");
            Until(() => UILogIn.Instance.scene_AccountMange.password.text == "newpass2");
            Assert.Contains("scene_AccountMange/password: [newpass2]", Play.Do("show"));
            LogIn(name);
            Assert.True(Logged(name));
        }

        [Fact]
        public void IdBindingVerifiesTheAccount()
        {
            Play.Boot();
            Open();
            string name = NewName();
            // A prefix ending in the id field's "type", so each attempt only appends its digits
            // and the confirm click.
            string verify = "click BtnVerifyID\ntype scene_VerifyID/account " + name + "\ntype scene_VerifyID/password secret1\ntype scene_VerifyID/id ";
            Play.Do(Register(name, "secret1", "secret1"));
            Until(() => UILogIn.Instance.scene_AccountMange.account.text == name);
            // The same pair of ID strings as the register test: the first is refused with 1349,
            // the second is accepted with 1351, and after login the account is MoreThan18.
            Assert.Contains(StrMgr.Get(1349), Shows(StrMgr.Get(1349), "wait 2\n" + verify + "110101199003071090\nclick scene_VerifyID/BtnConfirm"));
            Assert.Contains(StrMgr.Get(1351), Shows(StrMgr.Get(1351), "wait 2\n" + verify + "11010119900307109X\nclick scene_VerifyID/BtnConfirm"));
            LogIn(name);
            Assert.Equal(EIdentityIDState.MoreThan18, PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mIdentityIDState);
        }

        [Fact]
        public void AnotherServerIsChosenAndConnectedWithoutADropTip()
        {
            Play.Boot();
            Open();
            // Choosing the second server row reconnects, and the new connection's welcome notice
            // marks the moment to inspect the screen.
            string screen = Shows("noticeInfo: Welcome", "click BtnServer\nclick allServerGrid/ServerRow(Clone)#2");
            Assert.Contains("scene_Main/curServerName: Local 2", screen);
            // No text naming the first game port appears, and the game tip stays hidden, so the
            // switch is not shown as a drop.
            Assert.DoesNotContain("port " + GameServer.Program.GamePort + ")", screen);
            Assert.True(PlayerMgr.GetInstance().mConnected);
            Assert.False(MsgReceive.instance.Gametip.activeSelf);
            string list = Play.Do("click BtnClose\nclick BtnServer\nshow");
            // Splitting on the row path gives one more piece than there are rows, so 3 pieces
            // means two listed servers.
            Assert.Equal(3, list.Split("allServerGrid/ServerRow(Clone)/").Length);
        }

        [Fact]
        public void LoginPushesTheAccountDataReachesTheHubAndWarnsAnUnverifiedPlayer()
        {
            Play.Boot();
            Open();
            string name = NewName();
            RegisterAndLogIn(name);
            // 35 seconds of game time let heartbeats accrue; the account's list line must then
            // read "online" with 2 to 9 heartbeats.
            string hub = Play.Do("wait 35\nshow");
            Assert.NotEmpty(HeroMgr.GetInstance().mHeroList);
            Assert.NotEmpty(ItemMgr.GetInstance().cdItemCards);
            Assert.Equal(UIID.BAR, MenuMgr.instance.GetCurSysId());
            Assert.Contains("UIAnti/mAntiTip/mAntiInfo: ", hub);
            // Lines are matched on the name followed by a space, so a longer name starting with
            // the same letters can't match.
            Assert.Matches("online, heartbeats [2-9]", Array.Find(Accounts().Split('\n'), l => l.StartsWith(name + " ")));
        }

        [Fact]
        public void CreatePlayerTakesTheChosenHeroAndAValidName()
        {
            Play.Boot();
            Open();
            RegisterAndLogIn(NewName());
            Until(() => MenuMgr.instance.GetCurSubSysID() == UIID.CREATEPLAYER);
            // heroIcon#3 is refused with NotOpen. heroIcon#2 with the two-letter name "ab" brings
            // CreatePlayerTip, so the name is rejected.
            Assert.Contains(StrMgr.Get("NotOpen"), Shows(StrMgr.Get("NotOpen"), "wait 2\nclick heroIcon#3"));
            Assert.Contains(StrMgr.Get("CreatePlayerTip"), Shows(StrMgr.Get("CreatePlayerTip"), "wait 2\nclick heroIcon#2\nclick BtnConfirm\ntype nameIn ab\nclick BtnConfirm"));
            Play.Do("click BtnRandomName");
            // A random name longer than 2 characters means the server's answer has reached the
            // field.
            Until(() => UICreatePlayer.Instance.nameIn.text.Length > 2);
            string nick = UICreatePlayer.Instance.nameIn.text;
            Assert.Contains("nameIn: [" + nick + "]", Play.Do("show"));
            Play.Do("click BtnConfirm");
            Until(() => PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mNickName == nick);
            Play.Do("wait 1");
            // The current hero, looked up by mCurHeroID, must have proto 300001.
            Assert.Equal(300001, HeroMgr.GetInstance().mHeroList[PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID].mProtoID);
            Assert.NotEqual(UIID.CREATEPLAYER, MenuMgr.instance.GetCurSubSysID());
        }

        [Fact]
        public void ADropShowsTheDisconnectTipWhoseButtonGoesBackToLogin()
        {
            Play.Boot();
            Open();
            RegisterAndLogIn(NewName());
            // The GM tool is driven through its component: the text is set and ClickSure called
            // directly, sending "drop".
            GMTool gm = MenuMgr.instance.systemUIs[(int)UIID.GMTOOL].GetComponent<GMTool>();
            gm.mCmdInput.text = "drop";
            gm.ClickSure();
            Assert.Contains(StrMgr.Get(976), Shows(StrMgr.Get(976), "wait 0.1"));
            Play.Do("click mButton_Confirm");
            // MenuMgr.instance is null-checked because the client returns to login and the menu
            // may briefly be absent.
            Until(() => MenuMgr.instance != null && MenuMgr.instance.GetCurSubSysID() == UIID.LOGIN && UILogIn.Instance.scene_Notice.gameObject.activeSelf);
            Assert.Contains("noticeInfo: Welcome", Play.Do("show"));
        }
    }
}
