/*
 * Drives the login screen: it switches between login panels, downloads the server list, picks a
 * server and connects to it, and checks account, password and ID-card input before sending a
 * check-code request tagged with the current flow. OnRestart starts the screen: it begins
 * DownServerList, whose result flows through InitServerListData into the server buttons and a
 * NetMgr connection, and then shows the Main panel. Panel changes go through SwitchLoginState and
 * are undone by QuitCurState, and the two share curState and lastState. Form handlers copy input
 * into public fields, validate it and then call GetCheckCodeRequest. The chosen server is mirrored
 * into StaticDataMgr, and recently used server ids are kept in CryptoPrefs under "nearestServer".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientNetMsg;
using DevelopEngine;
using UnityEngine;
using UnityEngine.UI;

public class UILogIn : MonoSingleton<UILogIn>, IUIBase {
   public LoginMainItems scene_Main;

   public LoginServerListItems scene_ServerList;

   public LoginNoticeItems scene_Notice;

   public LoginAccountMangeItems scene_AccountMange;

   public LoginCreateAccountItems scene_CreateAccount;

   public LoginChangePasswordItems scene_ChangePassword;

   public LoginVerifyIDItems scene_VerifyID;

   /// <summary>
   /// Logo objects indexed by Awake; index 3 is the highest it uses, so an InTouch build needs at
   /// least four entries.
   /// </summary>
   public List<GameObject> mList_Logo;

   /// <summary>
   /// Panel currently on top; set by SwitchLoginState and rolled back by QuitCurState.
   /// </summary>
   internal LoginState curState;

   /// <summary>
   /// Only one step of history: SwitchLoginState overwrites it on every call and QuitCurState reads
   /// it without changing it, so two backs in a row both land on the same state.
   /// </summary>
   internal LoginState lastState;

   /// <summary>
   /// Raw list as parsed from the downloaded JSON; it is replaced wholesale on each successful
   /// download.
   /// </summary>
   private List<ServerInfo> servers = new List<ServerInfo>();

   /// <summary>
   /// Copy of servers sorted by ascending id; the last entry, the highest id, is the final fallback
   /// choice in InitServerListData.
   /// </summary>
   private List<ServerInfo> allServers = new List<ServerInfo>();

   /// <summary>
   /// Subset of allServers whose recommend flag is set, in the same ascending-id order.
   /// </summary>
   private List<ServerInfo> recommendServers = new List<ServerInfo>();

   /// <summary>
   /// Selected server; every assignment here is also written to
   /// StaticDataMgr.mInstance.curServerInfo so both stay equal.
   /// </summary>
   public ServerInfo curServerInfo;

   [HideInInspector]
   public string name_s;

   [HideInInspector]
   public string passwd_s;

   [HideInInspector]
   public string mSid;

   [HideInInspector]
   public string mUid;

   [HideInInspector]
   public string name_r;

   [HideInInspector]
   public string passwd_r;

   [HideInInspector]
   public string passwdagain_r;

   [HideInInspector]
   public string id_r;

   [HideInInspector]
   public string name_reset;

   [HideInInspector]
   public string passwd_reset;

   [HideInInspector]
   public string newpasswd_reset;

   [HideInInspector]
   public string newpasswdagain_reset;

   [HideInInspector]
   public string name_v;

   [HideInInspector]
   public string passwd_v;

   [HideInInspector]
   public string id_v;

   public Text mText_ChangeServer;

   public Text mText_ChooseServerTitle;

   public Text mText_MyServer;

   public Text mText_AllServer;

   public Text mText_NoticeTitle;

   public Text mText_BtnConfirm;

   public Text mText_BtnLogin;

   [HideInInspector]
   private List<ServerInfo> nearestServers = new List<ServerInfo>();

   private void Awake() {
      // Texts are set before the logos so the English layout tweak for savePW is applied when the
      // object wakes.
      this.InitText();
      // All logos are hidden first so exactly one, or none for version types without a case such
      // as NJ, ends up visible.
      foreach (GameObject gameObject in this.mList_Logo) {
         gameObject.SetActive(false);
      }

      switch (StaticDataMgr.mInstance.eversionType) {
         case mEversionType.IOS:
         case mEversionType.Google:
            this.mList_Logo[0].SetActive(true);
            return;
         case mEversionType.TapTap:
            this.mList_Logo[0].SetActive(true);
            return;
         case mEversionType.Youyi:
            this.mList_Logo[0].SetActive(true);
            return;
         case mEversionType.Quick:
            this.mList_Logo[0].SetActive(true);
            return;
         case mEversionType.Xq:
            this.mList_Logo[1].SetActive(true);
            return;
         case mEversionType.YJ:
            this.mList_Logo[2].SetActive(true);
            return;
         case mEversionType.YJ_YY:
            this.mList_Logo[0].SetActive(true);
            return;
         case mEversionType.Banshu:
            this.mList_Logo[0].SetActive(true);
            return;
         case mEversionType.LorvitorPay:
            this.mList_Logo[0].SetActive(true);
            return;
         case mEversionType.InTouch:
            this.mList_Logo[3].SetActive(true);
            return;
         default:
            return;
      }
   }

   private void InitText() {
      this.mText_ChangeServer.text = StrMgr.Get(1318);
      this.mText_ChooseServerTitle.text = StrMgr.Get(1319);
      this.mText_MyServer.text = StrMgr.Get(1320);
      this.mText_AllServer.text = StrMgr.Get(1321);
      this.scene_Notice.titleName.text = StrMgr.Get(805);
      this.mText_BtnConfirm.text = StrMgr.Get(202);
      // In English the remember-password tick is shifted to x = 55 in local space; other languages
      // keep the scene layout.
      if (StrMgr.language == ELanType.ELT_EN) {
         this.scene_AccountMange.savePW.transform.localPosition = new Vector3(55f, 0f, 0f);
      }
      this.mText_BtnLogin.text = StrMgr.Get(1322);
      this.scene_AccountMange.titleName.text = StrMgr.Get(1323);
      this.scene_CreateAccount.title.text = StrMgr.Get(188);
      this.scene_ChangePassword.title.text = StrMgr.Get(186);
   }

   public void SwitchLoginState(LoginState toState) {
      // The previous state is recorded even when toState matches no case and nothing else changes.
      this.lastState = this.curState;
      switch (toState) {
         case LoginState.Main:
            // Only Main closes other panels first, and only the server list, notice and account
            // panels; every other state opens its panel on top of whatever is showing.
            this.CloseLoginAllScene();
            this.OpenLoginScene(LoginState.Main);
            // The version label is the bundle version plus a space and the literal 5, for example
            // "1.2.0 5".
            this.scene_Main.curVersion.text = CurrentBundleVersion.version + " " + 5;
            this.curState = LoginState.Main;
            return;
         case LoginState.ServerList:
            this.OpenLoginScene(LoginState.ServerList);
            this.curState = LoginState.ServerList;
            return;
         case LoginState.Notice:
            this.curState = LoginState.Notice;
            this.OpenLoginScene(LoginState.Notice);
            return;
         case LoginState.AccountMange:
            this.OpenLoginScene(LoginState.AccountMange);
            // Runs after the panel opens so the remembered account and password are written into
            // visible fields.
            this.CheckSavePw();
            this.curState = LoginState.AccountMange;
            return;
         case LoginState.CreateAccount:
            this.OpenLoginScene(LoginState.CreateAccount);
            this.curState = LoginState.CreateAccount;
            return;
         case LoginState.ChangePassword:
            this.OpenLoginScene(LoginState.ChangePassword);
            this.curState = LoginState.ChangePassword;
            return;
         case LoginState.VerifyID:
            this.OpenLoginScene(LoginState.VerifyID);
            this.curState = LoginState.VerifyID;
            return;
         default:
            return;
      }
   }

   /// <summary>
   /// Create-account, change-password and verify-ID panels are not touched here; they are closed
   /// through QuitCurState.
   /// </summary>
   private void CloseLoginAllScene() {
      this.scene_ServerList.gameObject.SetActive(false);
      this.scene_Notice.gameObject.SetActive(false);
      this.scene_AccountMange.gameObject.SetActive(false);
   }

   private void OpenLoginScene(LoginState openState) {
      switch (openState) {
         case LoginState.Main:
            this.scene_Main.gameObject.SetActive(true);
            break;
         case LoginState.ServerList:
            this.scene_ServerList.gameObject.SetActive(true);
            break;
         case LoginState.Notice:
            this.scene_Notice.gameObject.SetActive(true);
            break;
         case LoginState.AccountMange:
            this.scene_AccountMange.gameObject.SetActive(true);
            break;
         case LoginState.CreateAccount:
            this.scene_CreateAccount.gameObject.SetActive(true);
            break;
         case LoginState.ChangePassword:
            this.scene_ChangePassword.gameObject.SetActive(true);
            break;
         case LoginState.VerifyID:
            this.scene_VerifyID.gameObject.SetActive(true);
            break;
      }

      // Subscribes the channel-login callback once, whichever panel opens.
      SdkDelegateMgr.mInstance.LoginSuccessDelegateHandler -= this.LoginAccountFromChannel;
      SdkDelegateMgr.mInstance.LoginSuccessDelegateHandler += this.LoginAccountFromChannel;
   }

   private void QuitCurState() {
      // Main has no panel to hide, so backing out of Main only rolls curState back.
      switch (this.curState) {
         case LoginState.Main:
            break;
         case LoginState.ServerList:
            this.scene_ServerList.gameObject.SetActive(false);
            break;
         case LoginState.Notice:
            this.scene_Notice.gameObject.SetActive(false);
            break;
         case LoginState.AccountMange:
            this.scene_AccountMange.gameObject.SetActive(false);
            break;
         case LoginState.CreateAccount:
            this.scene_CreateAccount.gameObject.SetActive(false);
            break;
         case LoginState.ChangePassword:
            this.scene_ChangePassword.gameObject.SetActive(false);
            break;
         case LoginState.VerifyID:
            this.scene_VerifyID.gameObject.SetActive(false);
            break;
      }

      // Restores the single saved state; the panel for that state is assumed to still be open
      // because opening a panel never hides the one below it.
      this.curState = this.lastState;
   }

   public void ClickBack() {
      BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1f);
      this.QuitCurState();
   }

   /// <summary>
   /// Returns null for the IUIBase contract; this UI has no separate canvas object to hand out.
   /// </summary>
   public GameObject GetCanvasObj() {
      return null;
   }

   public void OnQuit() {
   }

   public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0) {
      // The bar UI is brought up in its login camera state before the login panels are shown.
      MenuMgr.instance.SwitchUIByID(UIID.BAR);
      BarUI.Bar.instance.SetSelfCameraState("Login");
      BarUI.Bar.instance.mCurState = BarUI.BarState.LOGIN;
      // The download is asynchronous, so the server name set just below comes from the previous
      // curServerInfo; InitServerListData later changes the selection without updating this label.
      base.StartCoroutine(this.DownServerList());
      if (this.curServerInfo != null) {
         this.scene_Main.curServerName.text = this.curServerInfo.name;
      } else {
         this.scene_Main.curServerName.text = string.Empty;
      }

      this.SwitchLoginState(LoginState.Main);
   }

   public void SelectServer() {
      this.SwitchLoginState(LoginState.ServerList);
   }

   public void ClickGuestLogin() {
      BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1f);
      // Guest login sends only a QuickLogin check-code request; no account or password is read.
      this.GetCheckCodeRequest(ECheckcodeType.QuickLogin);
   }

   public void ClickAccountLogin() {
      BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1f);
      // Store builds show the in-game account panel; channel builds hand off to the channel SDK,
      // whose success reaches LoginAccountFromChannel through the delegate subscribed in
      // OpenLoginScene. Version types with no case do nothing.
      switch (StaticDataMgr.mInstance.eversionType) {
         case mEversionType.IOS:
         case mEversionType.TapTap:
         case mEversionType.Banshu:
         case mEversionType.Google:
            this.SwitchLoginState(LoginState.AccountMange);
            return;
         case mEversionType.Youyi:
         case mEversionType.Quick:
         case mEversionType.Xq:
         case mEversionType.YJ:
         case mEversionType.LorvitorPay:
         case mEversionType.InTouch:
         case mEversionType.YJ_YY:
         case mEversionType.NJ:
            ChannelsSdkMgr.GetInstance().LoginGame();
            break;
      }
   }

   private void InitCurServerName() {
      // Requires curServerInfo to be non-null, otherwise reading name throws
      // NullReferenceException.
      this.scene_Main.curServerName.text = this.curServerInfo.name;
   }

   /// <summary>
   /// Coroutine that fetches the list from a URL chosen by app type and version type, then rebuilds
   /// the server data and UI.
   /// </summary>
   private IEnumerator DownServerList() {
      string url = string.Empty;
      if (StaticDataMgr.mInstance.appType == StaticDataMgr.mAppType.FORMAL) {
         url = this.FORMALGetType();
      } else {
         url = this.TESTGetType();
      }

      WWW www = new WWW(url);
      yield return www;
      // A parse that yields null keeps the old servers list, and InitServerListData still runs on
      // it.
      if (www.error == null) {
         ServerList serverList = JsonUtility.FromJson<ServerList>(www.text);
         if (serverList != null) {
            this.servers = serverList.server_list;
         }

         this.InitServerListData();
      } else {
         // On any network error a new download coroutine starts immediately, so it keeps retrying
         // until one succeeds.
         base.StartCoroutine(this.DownServerList());
      }
   }

   /// <summary>
   /// Picks the base URL for the build's channel group and appends the file name; a version type
   /// without a case gives just "ServerList.txt".
   /// </summary>
   private string FORMALGetType() {
      string text = string.Empty;
      switch (StaticDataMgr.mInstance.eversionType) {
         case mEversionType.TapTap:
            text = StaticDataMgr.mInstance.mServerListUrl_TapTap;
            break;
         case mEversionType.Banshu:
            text = StaticDataMgr.mInstance.mServerListUrl_BanShu;
            break;
         case mEversionType.IOS:
         case mEversionType.Google:
            text = StaticDataMgr.mInstance.mServerListUrl_IOS;
            break;
         case mEversionType.Youyi:
         case mEversionType.Quick:
         case mEversionType.Xq:
         case mEversionType.YJ:
         case mEversionType.LorvitorPay:
         case mEversionType.YJ_YY:
         case mEversionType.NJ:
            text = StaticDataMgr.mInstance.mServerListUrl_Youyi;
            break;
         case mEversionType.InTouch:
            text = StaticDataMgr.mInstance.mServerListUrl_InTouch;
            break;
      }

      return text + "ServerList.txt";
   }

   /// <summary>
   /// Same mapping as FORMALGetType but reading the test URL fields.
   /// </summary>
   private string TESTGetType() {
      string text = string.Empty;
      switch (StaticDataMgr.mInstance.eversionType) {
         case mEversionType.TapTap:
            text = StaticDataMgr.mInstance.mServerListUrl_TapTapTest;
            break;
         case mEversionType.Banshu:
            text = StaticDataMgr.mInstance.mServerListUrl_BanShuTest;
            break;
         case mEversionType.IOS:
         case mEversionType.Google:
            text = StaticDataMgr.mInstance.mServerListUrl_IOSTest;
            break;
         case mEversionType.Youyi:
         case mEversionType.Quick:
         case mEversionType.Xq:
         case mEversionType.YJ:
         case mEversionType.LorvitorPay:
         case mEversionType.YJ_YY:
         case mEversionType.NJ:
            text = StaticDataMgr.mInstance.mServerListUrl_YouyiTest;
            break;
         case mEversionType.InTouch:
            text = StaticDataMgr.mInstance.mServerListUrl_InTouchTest;
            break;
      }

      return text + "ServerList.txt";
   }

   private void InitServerListData() {
      // Rebuilding from scratch means duplicate ids in the download appear as duplicate buttons,
      // and removed servers vanish.
      this.allServers.Clear();
      foreach (ServerInfo current in this.servers) {
         this.allServers.Add(current);
      }

      // Comparator returns 1 when the first argument has the larger id, giving ascending order:
      // ids 5, 2, 9 become 2, 5, 9.
      this.allServers.Sort(delegate(ServerInfo right, ServerInfo left) {
         if (right.id > left.id) {
            return 1;
         }
         if (right.id == left.id) {
            return 0;
         }
         return -1;
      });
      this.recommendServers.Clear();
      for (int i = 0; i < this.allServers.Count; i++) {
         if (this.allServers[i].recommend) {
            this.recommendServers.Add(this.allServers[i]);
         }
      }

      // Selection is cleared so that the priority below decides afresh: first remembered server
      // that still exists, else a random recommended one, else the highest id.
      this.curServerInfo = null;
      StaticDataMgr.mInstance.curServerInfo = null;
      // The preference holds ids each followed by a comma, as written by NoteNearestServer; "7,3,"
      // splits into "7", "3" and "", and empty pieces are skipped.
      string @string = CryptoPrefs.GetString("nearestServer", string.Empty);
      string[] array = @string.Split(new char[] {
         ','
      });
      if (array.Length > 0 && array[0] != string.Empty) {
         for (int j = 0; j < array.Length; j++) {
            if (array[j] != string.Empty) {
               int num = Convert.ToInt32(array[j]);
               // With "7,3," and no server 7 in the list, id 7 finds nothing, id 3 matches, and
               // the outer loop stops at the first match.
               foreach (ServerInfo current2 in this.allServers) {
                  if (num == current2.id) {
                     this.curServerInfo = current2;
                     StaticDataMgr.mInstance.curServerInfo = current2;
                     break;
                  }
               }

               if (this.curServerInfo != null) {
                  break;
               }
            }
         }
      }

      // Second pass over the same ids collects every one still present, in stored order, for the
      // "my servers" grid.
      this.nearestServers.Clear();
      if (array.Length > 0 && array[0] != string.Empty) {
         for (int k = 0; k < array.Length; k++) {
            if (array[k] != string.Empty) {
               int num2 = Convert.ToInt32(array[k]);
               foreach (ServerInfo current3 in this.allServers) {
                  if (current3.id == num2) {
                     this.nearestServers.Add(current3);
                     break;
                  }
               }
            }
         }
      }

      if (this.curServerInfo == null && this.recommendServers.Count > 0) {
         // Range with int arguments excludes the maximum, so the index is always within
         // recommendServers.
         int index = UnityEngine.Random.Range(0, this.recommendServers.Count);
         this.curServerInfo = this.recommendServers[index];
         StaticDataMgr.mInstance.curServerInfo = this.curServerInfo;
      }

      if (this.curServerInfo == null && this.allServers.Count > 0) {
         this.curServerInfo = this.allServers[this.allServers.Count - 1];
         StaticDataMgr.mInstance.curServerInfo = this.curServerInfo;
      }

      if (this.curServerInfo != null) {
         // Connects as soon as a server is chosen, before the player confirms anything; nothing
         // connects when the list is empty.
         NetMgr.mInstance.Connect(this.curServerInfo.IP, this.curServerInfo.remoteName);
      }

      this.InitAllServerListUI();
   }

   private void InitAllServerListUI() {
      this.InitServerListUI(this.scene_ServerList.allServerGrid, this.allServers);
      this.InitServerListUI(this.scene_ServerList.myServerPos, this.nearestServers);
   }

   private void InitServerListUI(RectTransform panel, List<ServerInfo> serverInfos) {
      // Old buttons are removed first so repeated downloads do not stack duplicates.
      UIUtil.ClearAllChildren(panel);
      for (int i = 0; i < serverInfos.Count; i++) {
         GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.scene_ServerList.serverObjPrefab);
         gameObject.transform.SetParent(panel);
         gameObject.transform.localPosition = Vector3.zero;
         gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
         gameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = serverInfos[i].name;
         // onClick is replaced with a ClickServerBtn so the button can carry its ServerInfo; the
         // cast on the next line works because that instance was just assigned.
         gameObject.GetComponent<Button>().onClick = new ClickServerBtn();
         ClickServerBtn clickServerBtn = (ClickServerBtn)gameObject.GetComponent<Button>().onClick;
         clickServerBtn.mInfo = serverInfos[i];
         clickServerBtn.handler += this.ClickServerBtnCallBack;
      }
   }

   private void ClickServerBtnCallBack(ServerInfo info) {
      // Closes the server list panel, assumed to be the current state, before switching server and
      // reconnecting.
      this.QuitCurState();
      this.curServerInfo = info;
      StaticDataMgr.mInstance.curServerInfo = info;
      this.InitCurServerName();
      NetMgr.mInstance.Connect(this.curServerInfo.IP, this.curServerInfo.remoteName);
   }

   public void InitNoticeInfo(MsgAnnouncementNotice msg) {
      // Also refreshes the main server label, which needs curServerInfo to be set by then.
      this.InitCurServerName();
      // InTouch builds ignore the message content and show a fixed English text.
      if (StaticDataMgr.mInstance.eversionType != mEversionType.InTouch) {
         this.scene_Notice.noticeInfo.text = msg.mContent;
      } else {
         this.scene_Notice.noticeInfo.text = "Dear players:\n Welcome to open beta test. Wish you a happy game! During the beta test, recharging will return more good stuff!";
      }
   }

   public void LoginAccount() {
      BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1f);
      this.name_s = this.scene_AccountMange.account.text;
      // The name is saved to PlayerPrefs before validation, so even a name rejected below is
      // stored.
      PlayerPrefs.SetString("playername", this.name_s);
      this.passwd_s = this.scene_AccountMange.password.text;
      if (!this.CheckAccountPWDValid(this.name_s, this.passwd_s)) {
         return;
      }

      this.GetCheckCodeRequest(ECheckcodeType.Login);
   }

   /// <summary>
   /// Expects at least one element; an empty array throws IndexOutOfRangeException at msids[0]. A
   /// second element, when present, becomes mUid.
   /// </summary>
   public void LoginAccountFromChannel(string[] msids) {
      Debug.Log("准备告诉服务器 这里要发东西");
      this.mSid = msids[0];
      if (msids.Length > 1) {
         this.mUid = msids[1];
      } else {
         this.mUid = string.Empty;
      }

      Debug.Log("++mSid" + (string.IsNullOrEmpty(this.mSid) ? "empty" : "received"));
      Debug.Log("++mUid" + this.mUid);
      this.GetCheckCodeRequest(ECheckcodeType.Login);
   }

   private bool CheckAccountPWDValid(string name, string pwd) {
      // Short-circuits, so a bad account length shows only the account tip and the password is not
      // checked.
      return this.CheckAccountValid(name) && this.CheckPasswordValid(pwd);
   }

   private bool CheckAccountValid(string account) {
      // Accepts 3 to 16 characters inclusive: "ab" fails, "abc" passes and a 17-character name
      // fails.
      if (account.Length < 3 || account.Length > 16) {
         string content = string.Concat(new object[] {
            StrMgr.Get(863), 
            3, 
            StrMgr.Get(864), 
            16
         });
         ShowTip.mInstance.Show(content, 1f);
         return false;
      }

      return true;
   }

   private bool CheckPasswordValid(string passwd) {
      if (passwd.Length < 3 || passwd.Length > 16) {
         // Tip is a concatenation of localized pieces with the limits 3 and 16 inserted as
         // numbers.
         string content = string.Concat(new object[] {
            StrMgr.Get(865), 
            3, 
            ",", 
            StrMgr.Get(866), 
            16, 
            "位"
         });
         ShowTip.mInstance.Show(content, 1f);
         return false;
      }

      return true;
   }

   private void GetCheckCodeRequest(ECheckcodeType codeType) {
      // Every login-related flow here ends in this one request type; only the ECheckcodeType tag
      // tells the flows apart.
      UIUtil.Log("===MsgCheckcodeRequest==" + codeType);
      MsgCheckcodeRequest msgCheckcodeRequest = new MsgCheckcodeRequest();
      msgCheckcodeRequest.FillWith(codeType);
      ServerDataHandler.instance.SendMsg(msgCheckcodeRequest, true, true, true, 0);
   }

   public void ClickCreateAccount() {
      BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1f);
      this.SwitchLoginState(LoginState.CreateAccount);
   }

   public void ClickChangePassword() {
      BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1f);
      this.SwitchLoginState(LoginState.ChangePassword);
   }

   public void NoteNearestServer() {
      // Drops the current server from the list so it is written only once, at the front.
      for (int i = 0; i < this.nearestServers.Count; i++) {
         if (this.nearestServers[i].id == this.curServerInfo.id) {
            this.nearestServers.RemoveAt(i);
         }
      }

      string text = string.Empty;
      // Current id goes first, then the rest: current 3 with list 7, 3, 5 gives "3,7,5,", so
      // InitServerListData will pick 3 next time if it still exists.
      text = this.curServerInfo.id + ",";
      for (int j = 0; j < this.nearestServers.Count; j++) {
         text = text + this.nearestServers[j].id + ",";
      }

      CryptoPrefs.SetString("nearestServer", text);
   }

   public void CheckSavePw() {
      // The flag is read before the first-login default is written, so on a first visit the tick
      // shows the old value while the stored flag becomes true.
      bool @bool = CryptoPrefs.GetBool("ReminePW", false);
      if (!CryptoPrefs.GetBool("NotFirstLogin", false)) {
         CryptoPrefs.SetBool("ReminePW", true);
      }

      this.SwitchRPWImage(@bool);
      // Saved account and password are written into the form only when remembering is on;
      // otherwise the fields keep whatever they held.
      if (@bool) {
         this.scene_AccountMange.account.text = CryptoPrefs.GetString("Account", string.Empty);
         this.scene_AccountMange.password.text = CryptoPrefs.GetString("Password", string.Empty);
      }
   }

   private void SwitchRPWImage(bool state) {
      if (state) {
         this.scene_AccountMange.savePW.SetActive(true);
      } else {
         this.scene_AccountMange.savePW.SetActive(false);
      }
   }

   public void ClickSavePW() {
      BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1f);
      bool @bool = CryptoPrefs.GetBool("ReminePW", false);
      // Toggles the stored flag and reads it back so the tick reflects what was actually saved.
      CryptoPrefs.SetBool("ReminePW", !@bool);
      @bool = CryptoPrefs.GetBool("ReminePW", false);
      this.SwitchRPWImage(@bool);
   }

   public void ClickCreateAccountInCA() {
      this.name_r = this.scene_CreateAccount.account.text;
      this.passwd_r = this.scene_CreateAccount.password.text;
      this.passwdagain_r = this.scene_CreateAccount.passwordConfirm.text;
      this.id_r = this.scene_CreateAccount.id.text;
      // Order of checks: lengths, confirmation match, account differing from password, then the
      // optional ID; each failure shows its own tip and stops.
      if (!this.CheckAccountPWDValid(this.name_r, this.passwd_r)) {
         return;
      }

      if (!this.CheckPasswordAgainValid(this.passwd_r, this.passwdagain_r)) {
         return;
      }

      if (this.CheckAccountEqualPassword(this.name_r, this.passwd_r)) {
         return;
      }

      // An empty ID skips the ID-card check; a non-empty one must pass it before the request is
      // sent.
      if (this.id_r == string.Empty) {
         this.GetCheckCodeRequest(ECheckcodeType.CreateAccount);
      } else {
         bool flag = this.CheckIDCard(this.id_r);
         if (flag) {
            this.GetCheckCodeRequest(ECheckcodeType.CreateAccount);
         } else {
            ShowTip.mInstance.Show(StrMgr.Get(1349), 1f);
         }
      }
   }

   public bool CheckPasswordAgainValid(string passwd, string passwdAgain) {
      if (passwd != passwdAgain) {
         ShowTip.mInstance.Show(StrMgr.Get(765), 1f);
         return false;
      }

      return true;
   }

   private bool CheckAccountEqualPassword(string account, string password) {
      // Returns true when the two are equal, so callers stop on true, the reverse of the other
      // validators.
      if (account == password) {
         string content = StrMgr.Get(867);
         ShowTip.mInstance.Show(content, 1f);
         return true;
      }

      return false;
   }

   public void SwitchToAccountLoginFromRegOrBind() {
      // Closes the current panel and clears the registration fields except the ID field.
      this.QuitCurState();
      this.scene_CreateAccount.account.text = string.Empty;
      this.scene_CreateAccount.password.text = string.Empty;
      this.scene_CreateAccount.passwordConfirm.text = string.Empty;
      this.SwitchLoginState(LoginState.AccountMange);
      // Prefill comes after SwitchLoginState because opening the account panel runs CheckSavePw,
      // which may write saved credentials over these fields.
      this.scene_AccountMange.account.text = this.name_r;
      this.scene_AccountMange.password.text = this.passwd_r;
   }

   public void ClickChangePasswordInCP() {
      this.name_reset = this.scene_ChangePassword.account.text;
      this.passwd_reset = this.scene_ChangePassword.password.text;
      this.newpasswd_reset = this.scene_ChangePassword.passwordNew.text;
      this.newpasswdagain_reset = this.scene_ChangePassword.passwordConfirm.text;
      if (!this.CheckAccountPWDValid(this.name_reset, this.passwd_reset)) {
         return;
      }

      // The new password gets its own length check after the old one has passed.
      if (!this.CheckPasswordValid(this.newpasswd_reset)) {
         return;
      }

      if (!this.CheckPasswordAgainValid(this.newpasswd_reset, this.newpasswdagain_reset)) {
         return;
      }

      // Only the new password is compared with the account name.
      if (this.CheckAccountEqualPassword(this.name_reset, this.newpasswd_reset)) {
         return;
      }

      this.GetCheckCodeRequest(ECheckcodeType.ChangePsw);
   }

   /// <summary>
   /// Fills the login form with the new password entered on the reset form.
   /// </summary>
   public void SwitchToAccountLoginFromReset() {
      this.QuitCurState();
      this.scene_ChangePassword.account.text = string.Empty;
      this.scene_ChangePassword.password.text = string.Empty;
      this.scene_ChangePassword.passwordNew.text = string.Empty;
      this.scene_ChangePassword.passwordConfirm.text = string.Empty;
      // As with registration, the fields are filled after the panel opens so CheckSavePw cannot
      // overwrite them.
      this.SwitchLoginState(LoginState.AccountMange);
      this.scene_AccountMange.account.text = this.name_reset;
      this.scene_AccountMange.password.text = this.newpasswd_reset;
   }

   /// <summary>
   /// Only 18- and 15-character numbers are checked further; any other length fails.
   /// </summary>
   public bool CheckIDCard(string idNumber) {
      if (idNumber.Length == 18) {
         bool flag = this.CheckIDCard18(idNumber);
         return flag;
      }

      if (idNumber.Length == 15) {
         bool flag2 = this.CheckIDCard15(idNumber);
         return flag2;
      }

      return false;
   }

   private bool CheckIDCard18(string idNumber) {
      long num = 0L;
      // The first 17 characters must parse as a long of at least 10^16, and the whole number must
      // parse once 'x' or 'X' is replaced by '0', so only the last character may be a letter.
      if (!long.TryParse(idNumber.Remove(17), out num) || num < Math.Pow(10.0, 16.0) || !long.TryParse(idNumber.Replace('x', '0').Replace('X', '0'), out num)) {
         return false;
      }

      string text = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
      // The first two digits must occur in this fixed list; the 'x' separators keep a pair from
      // matching across two entries.
      if (text.IndexOf(idNumber.Remove(2)) == -1) {
         return false;
      }

      // Characters 6 to 13 are read as a date; inserting at 6 before 4 keeps index 4 valid:
      // "19900315" becomes "199003-15" and then "1990-03-15".
      string text2 = idNumber.Substring(6, 8).Insert(6, "-").Insert(4, "-");
      DateTime dateTime;
      dateTime = new DateTime();
      if (!DateTime.TryParse(text2, out dateTime)) {
         return false;
      }

      string[] array = "1,0,x,9,8,7,6,5,4,3,2".Split(new char[] {
         ','
      });
      string[] array2 = "7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2".Split(new char[] {
         ','
      });
      // Weighted sum: each of the first 17 digits times the weight at the same position.
      char[] array3 = idNumber.Remove(17).ToCharArray();
      int num2 = 0;
      for (int i = 0; i < 17; i++) {
         num2 += int.Parse(array2[i]) * int.Parse(array3[i].ToString());
      }

      int num3 = -1;
      // The sum is non-negative, so the remainder lies in 0 to 10 and indexes the 11-entry table;
      // remainder 0 expects "1" and remainder 2 expects "x".
      Math.DivRem(num2, 11, out num3);
      // The final character is lowercased so 'X' and 'x' are both accepted.
      return array[num3] == idNumber.Substring(17, 1).ToLower();
   }

   private bool CheckIDCard15(string idNumber) {
      long num = 0L;
      // The whole number must parse and be at least 10^14; the 15-character form has no check
      // character.
      if (!long.TryParse(idNumber, out num) || num < Math.Pow(10.0, 14.0)) {
         return false;
      }

      string text = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
      if (text.IndexOf(idNumber.Remove(2)) == -1) {
         return false;
      }

      // Characters 6 to 11 form a two-digit-year date: "900315" becomes "9003-15" and then
      // "90-03-15".
      string text2 = idNumber.Substring(6, 6).Insert(4, "-").Insert(2, "-");
      DateTime dateTime;
      dateTime = new DateTime();
      return DateTime.TryParse(text2, out dateTime);
   }

   public void ClickGotoBindID() {
      BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1f);
      this.SwitchLoginState(LoginState.VerifyID);
   }

   public void ClickVerifyButton() {
      this.name_v = this.scene_VerifyID.account.text;
      this.passwd_v = this.scene_VerifyID.password.text;
      this.id_v = this.scene_VerifyID.id.text;
      // Any empty field returns silently with no tip.
      if (this.name_v == string.Empty || this.passwd_v == string.Empty || this.id_v == string.Empty) {
         return;
      }

      if (!this.CheckAccountPWDValid(this.name_v, this.passwd_v)) {
         // A length failure shows the validator's own tip and then this one as well.
         ShowTip.mInstance.Show(StrMgr.Get(1350), 1f);
         return;
      }

      if (!this.CheckIDCard(this.id_v)) {
         ShowTip.mInstance.Show(StrMgr.Get(1349), 1f);
         return;
      }

      this.GetCheckCodeRequest(ECheckcodeType.IdentityBinding);
   }

   public void VerifyIDResponse(MsgIdentityBindingResponse msg) {
      MsgIdentityBindingResponse.EResult mResult = msg.mResult;
      // OK shows a success tip and closes the verify panel, Failed shows a failure tip and leaves
      // it open, and any other result is ignored.
      if (mResult != MsgIdentityBindingResponse.EResult.OK) {
         if (mResult != MsgIdentityBindingResponse.EResult.Failed) {
            return;
         }

         ShowTip.mInstance.Show(StrMgr.Get(1352), 1f);
      } else {
         ShowTip.mInstance.Show(StrMgr.Get(1351), 1f);
         this.QuitCurState();
      }
   }
}
