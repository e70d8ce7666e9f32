/*
 * Runs the login screen. OnRestart hides every state panel and starts a coroutine that downloads a
 * JSON server list, retrying until it succeeds. Once the list is parsed, the servers are sorted, a
 * current server is chosen and connected, the three server-list panels are built, and the FIRST
 * panel is shown. Panels in stateNode are indexed by LoginState, and SwitchStateNode keeps only
 * the panel for curState active. The login, quick-login, register, bind and reset buttons validate
 * their fields and then send a check-code request of the matching type. Volume, the
 * remember-password flag, saved credentials and recent server ids are kept in CryptoPrefs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Game;
using SdkStore;

namespace LoginUI
{
	public class Login : MonoBehaviour, IUIBase
	{
		
		public static Login instance = null;

		void Awake()
		{
			instance = this;
			// On a first run, store default volume 1 and sound effects on, so the reads below
			// return them instead of their fallbacks of 0 and false.
			if (!CryptoPrefs.GetBool("NotFirstLogin",false))
			{
				CryptoPrefs.SetFloat("AudioVol", 1);
				CryptoPrefs.SetBool("MusicEffectIsOn", true);
			}
			mMusicEffect.volume = CryptoPrefs.GetFloat("AudioVol", 0);
			mMusicEffect.enabled = CryptoPrefs.GetBool("MusicEffectIsOn", false);

			curAppVersion.text = CurrentBundleVersion.version + " " + 5;
		}

		void Start()
		{
			bindTip.transform.GetChild(0).GetComponent<Text>().text = StrMgr.Get(874);
			// Routes the channel SDK's login-success callback to ClickEnterGameSdk, which receives
			// the session id and user id.
			SdkDelegateMgr.mInstance.LoginSuccessDelegateHandler += ClickEnterGameSdk;
		}
        
		public LoginState curState=LoginState.EMPTY;
		public InputField nameIn, passwordIn;
		public string sid;
		public string uid;
		[HideInInspector]
		public string name_s, passwd_s;

		public InputField registerName, registerPasswd, registerPasswdAgain;
		[HideInInspector]
		public string name_r, passwd_r, passwdagain_r;

		public InputField resetPWName, resetPWPasswd, resetPWNewPassword, resetPWNewPWAgain;
		[HideInInspector]
		public string name_reset, passwd_reset, newpasswd_reset,newpasswdagain_reset;

		public GameObject[] stateNode;
		public GameObject mTip;
		public GameObject bindTip;

		[HideInInspector]
		public bool mIsBindAccount = false;
		const string loginResPath = "Images/UI/Login/";

		public GameObject newacTitle;
		const string newacTitle_s = "chuangjianzh";
		const string bindacTitle_s = "bangding1";
		public GameObject newacBtn;
		const string newacBtn_s = "chuangjian02";
		const string bindacBtn_s = "bangding2";

		public Image rememberPW;

		public AudioSource mMusicEffect;

		public Text serverName;
		/// <summary>
		/// The server to connect to. It is set from saved ids, a random recommended server, the
		/// highest id, or a list click, and is shown on the FIRST panel.
		/// </summary>
		private ServerInfo curServerInfo;

		public RectTransform allContent;
		public RectTransform recommendContent;
		public RectTransform nearestContent;

		const string genericSDi = "fuwudi";
		const string fullSDi = "mandi";
		const string newSDi = "xindi";

		public GameObject serverBgPrefab;

		public Text curAppVersion;
		private List<ServerInfo> servers = new List<ServerInfo>();
		private List<ServerInfo> allServers = new List<ServerInfo>();
		private List<ServerInfo> recommendServers = new List<ServerInfo>();
		/// <summary>
		/// Servers from the saved "nearestServer" id string, in saved order, limited to ids present
		/// in allServers.
		/// </summary>
		[HideInInspector]
		private List<ServerInfo> nearestServers = new List<ServerInfo>();

		/// <summary>
		/// Connects to the chosen server without changing the panel, unlike ClickServerBtnCallBack,
		/// which also returns to FIRST.
		/// </summary>
		public void OnChoseServerVR(ServerInfo info)
		{
			curServerInfo = info;
			NetMgr.mInstance.Connect(curServerInfo.IP,curServerInfo.remoteName);
		}

		public void OnRestart(int tabIndex=0, UIID fromUI=UIID.EMPTY, int fromTabIndex=0)
		{
			foreach (GameObject obj in stateNode)
			{
				obj.SetActive(false);
			}
			// Reactivates the root child so the screen is visible again after the state panels are
			// hidden.
			transform.GetChild(0).gameObject.SetActive(true);

			MenuMgr.instance.SetOpeningTitle(true);
			MenuMgr.instance.SwitchUIByID(UIID.BAR);
			BarUI.Bar.instance.SetSelfCameraState("Login");
			BarUI.Bar.instance.mCurState = BarUI.BarState.LOGIN;
			StartCoroutine(DownServerList());
		}

		private void InitServerListData()
		{
			allServers.Clear();
			foreach (ServerInfo info in servers)
			{
				allServers.Add(info);
			}
			// The comparator returns 1 when the first argument has the larger id, so the list is
			// sorted by ascending id: ids 3,1,2 become 1,2,3, and the last entry has the highest
			// id.
			allServers.Sort(delegate (ServerInfo right, ServerInfo left)
			{
				if (right.id > left.id)
					return 1;
				else if (right.id == left.id)
					return 0;
				return -1;
			});

			recommendServers.Clear();
			for (int i=0; i<allServers.Count; i ++)
			{
				if(allServers[i].recommend == true)
				{
				        recommendServers.Add(allServers[i]);
				}
			}

			//当前服务器 
			curServerInfo = null;
			string strServer = CryptoPrefs.GetString("nearestServer", string.Empty);
			// The saved string ends with a comma, so "5,2," splits into "5", "2" and an empty
			// entry, which is skipped. An empty string gives a single empty entry, so no saved
			// servers are used.
			string[] result = strServer.Split(',');
			if (result.Length > 0 && result[0] != string.Empty)
			{
				// The first saved id that matches a known server becomes current. Ids with no
				// match are passed over, and the next id is tried.
				for (int i =0; i<result.Length; i++)
				{
					if (result[i] != string.Empty)
					{
						int id = Convert.ToInt32(result[i]);
						foreach(ServerInfo info in allServers)
						{
							if (id == info.id)
							{
								curServerInfo = info;
								break;
							}
						}

						if (curServerInfo != null)
							break;
					}
				}
			}

			nearestServers.Clear();
			if (result.Length > 0 && result[0] != string.Empty)
			{
				for (int i=0; i<result.Length; i ++)
				{
					if (result[i] != string.Empty)
					{
						int id = Convert.ToInt32(result[i]);
						foreach(ServerInfo info in allServers)
						{
							if (info.id == id)
							{
								nearestServers.Add(info);
								break;
							}
						}
					}
				}
			}

			// 如果当前服务器为空则随机一个推荐服务器,没有则选最后一个
			if (curServerInfo == null && recommendServers.Count > 0)
			{
				// Random.Range with int arguments excludes the upper bound, so any recommended
				// index can be picked: with 3 servers, index is 0, 1 or 2.
				int index = UnityEngine.Random.Range(0, recommendServers.Count);
				curServerInfo = recommendServers[index];
			}

			if (curServerInfo == null && allServers.Count > 0)
			{
				// This falls back to the highest-id server because allServers is sorted ascending.
				curServerInfo = allServers[allServers.Count-1];
			}

			if (curServerInfo != null)
			{
				NetMgr.mInstance.Connect(curServerInfo.IP, curServerInfo.remoteName);
			}
				
			InitAllServerListUI();
		}

		string FORMALGetType()
		{
			string myString = string.Empty;

			switch (StaticDataMgr.mInstance.eversionType)
			{
				case mEversionType.TapTap:
					myString = StaticDataMgr.mInstance.mServerListUrl_TapTap;
					break;
				case mEversionType.IOS:
				case mEversionType.Google:
					myString = StaticDataMgr.mInstance.mServerListUrl_IOS;
					break;
				case mEversionType.Youyi:
				case mEversionType.Quick:
				case mEversionType.Xq:
				case mEversionType.YJ:
				case mEversionType.YJ_YY:
				case mEversionType.NJ:
					myString = StaticDataMgr.mInstance.mServerListUrl_Youyi;
					break;
				default:
					break;
			}
			// Each channel group has its own base URL. A channel outside the switch leaves the
			// base empty, so the URL is just the file name.
			myString += "ServerList.txt";
			return myString;
		}

		string TESTGetType()
		{
			string myString = string.Empty;
			switch (StaticDataMgr.mInstance.eversionType)
			{
				case mEversionType.TapTap:
					myString = StaticDataMgr.mInstance.mServerListUrl_TapTapTest;
					break;
				case mEversionType.IOS:
				case mEversionType.Google:
					myString = StaticDataMgr.mInstance.mServerListUrl_IOSTest;
					break;
				case mEversionType.Youyi:
				case mEversionType.Quick:
				case mEversionType.Xq:
				case mEversionType.YJ:
				case mEversionType.YJ_YY:
				case mEversionType.NJ:
					myString = StaticDataMgr.mInstance.mServerListUrl_YouyiTest;
					break;
				default:
					break;
			}

			myString += "ServerList.txt";
			return myString;
		}

		IEnumerator DownServerList()
		{
            string url = string.Empty;
			if (StaticDataMgr.mInstance.appType ==( StaticDataMgr.mAppType.FORMAL))
			{
				url = FORMALGetType();
			}
			else
			{
				url = TESTGetType();
			}

			WWW download = new WWW(url);
			yield return download;
			if (download.error != null)
			{
				// A failed download starts a fresh copy of this coroutine immediately, so it
				// retries with no delay or limit until a download succeeds.
				StartCoroutine(DownServerList());
			}else{
				ServerList serverList = JsonUtility.FromJson<ServerList>(download.text);
				if (serverList != null)
				{
					// If parsing yields null, servers keeps the previous list, and the screen is
					// rebuilt from that.
					servers = serverList.server_list;
				}
				InitServerListData();
				Init();
			}
		}

		private void InitAllServerListUI()
		{
			InitServerListUI(allContent, allServers);
			InitServerListUI(recommendContent,recommendServers);
			InitServerListUI(nearestContent, nearestServers);
		}

		private void InitServerListUI(RectTransform panel, List<ServerInfo> serverInfos)
		{
			// Each entry takes 50 units of height, so 4 servers make the panel 200 tall; the width
			// delta stays 0.
			float size = serverInfos.Count * 50;
			panel.sizeDelta = new Vector2(0, size);
			UIUtil.ClearAllChildren(panel);
			for (int i = 0; i < serverInfos.Count; i++)
			{
				GameObject serverGo = GameObject.Instantiate(serverBgPrefab);
				serverGo.transform.SetParent(panel);
				serverGo.transform.localScale = new Vector3(1, 1, 1);
				serverGo.GetComponentInChildren<Text>().text = serverInfos[i].name;
				// A full server (load) is checked before a new one (newFlag). For a language other
				// than CN or EN, these two cases set no sprite, and the prefab's own sprite stays.
				if (serverInfos[i].load)
				{
					if (StrMgr.language == ELanType.ELT_CN)
					{
						serverGo.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Login/mandi");
					}
					else if (StrMgr.language == ELanType.ELT_EN)
					{
						serverGo.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Login/en/mandi21");
					}
				}else if (serverInfos[i].newFlag)
				{
					if (StrMgr.language == ELanType.ELT_CN)
					{
						serverGo.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Login/xindi");
					}
					else if (StrMgr.language == ELanType.ELT_EN)
					{
						serverGo.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Login/en/xindi21");
					}
				}else
				{
					serverGo.GetComponent<Image>().sprite = H.GetResourceSprite("Images/UI/Login/fuwudi");
				}

				// In VR mode, the rotation and local z are zeroed so each entry lies flat on the
				// panel.
				if (MenuMgr.instance.isVRFlagf)
				{
					serverGo.transform.localRotation = Quaternion.Euler(Vector3.zero);
					serverGo.transform.localPosition = new Vector3(serverGo.transform.localPosition.x, serverGo.transform.localPosition.y, 0);
				}
				Button clickBtn = serverGo.AddComponent<Button>();

				// Each button's onClick is a ClickServerBtn that carries its own ServerInfo, so
				// the callback knows which server was clicked.
				ClickServerBtn tempClick = new ClickServerBtn();
				tempClick.mInfo = serverInfos[i];
				tempClick.handler += ClickServerBtnCallBack;
				clickBtn.onClick = tempClick;
			}

			panel.localPosition = new Vector2(0, 0);
		}


		void ClickServerBtnCallBack(ServerInfo info)
		{
			curServerInfo = info;
			NetMgr.mInstance.Connect(curServerInfo.IP, curServerInfo.remoteName);
			ClickBackToFirst();
		}

		public void Init()
		{
			SwitchStateNode(LoginState.FIRST);
		}

		public GameObject GetCanvasObj()
		{
			return gameObject;
		}

		public void GoToLogin()
		{

		}

		public void GoToRegister()
		{

		}

		public void ClickQuickLogin()
		{
			// The key is the device's unique identifier. When its flag is true, quick login shows
			// the bind prompt instead of sending the request.
			if (CryptoPrefs.GetBool(SystemInfo.deviceUniqueIdentifier, false))
			{
				bindTip.SetActive(true);
			}
			else
			{
				GetCheckCodeRequest(ClientNetMsg.ECheckcodeType.QuickLogin);
			}
		}

		public void ClickAccountLogin()
		{
			switch (StaticDataMgr.mInstance.eversionType)
			{
				// These channels use the built-in account panel. The channel group below hands
				// login to the channel SDK, and a success comes back through ClickEnterGameSdk.
				case mEversionType.IOS:
				case mEversionType.TapTap:
				case mEversionType.Google:
					SwitchStateNode(LoginState.ACCOUNTLOGIN);
					break;
				case mEversionType.Youyi:
				case mEversionType.Quick:
				case mEversionType.Xq:
				case mEversionType.YJ:
				case mEversionType.YJ_YY:
				case mEversionType.NJ:
					ChannelsSdkMgr.GetInstance().LoginGame();
					break;
				default:
					break; 
			}
		}

		public void ClickEnterGameSdk(string[] msid)
		{
			
			Debug.Log("准备告诉服务器 这里要发东西");
            // msid must have at least one element. The user id is optional and becomes empty when
            // only the session id arrives.
            sid = msid[0];
            if (msid.Length > 1)
            {
                uid = msid[1];
            }
            else
            {
                uid = string.Empty;
            }

            GetCheckCodeRequest(ClientNetMsg.ECheckcodeType.Login);
        }

		public void SwitchToAccountLoginFromRegOrBind()
		{
			SwitchStateNode(LoginState.ACCOUNTLOGIN);
			nameIn.text = registerName.text;
			passwordIn.text = registerPasswd.text;
		}

		public void SwitchToAccountLoginFromReset()
		{
			SwitchStateNode(LoginState.ACCOUNTLOGIN);
			nameIn.text = name_reset;
			passwordIn.text = newpasswd_reset;
		}

		public void ClickBackToFirst()
		{
			SwitchStateNode(LoginState.FIRST);
		}

		public void ClickBackToAccountLogin()
		{
			// Leaving the create panel while binding cancels the bind, closes the panel with no
			// other panel shown, and falls back to quick login.
			if (mIsBindAccount)
			{
				mIsBindAccount = false;
				CloseCurStateNode();
				GetCheckCodeRequest(ClientNetMsg.ECheckcodeType.QuickLogin);
			}
			else
			{
				SwitchStateNode(LoginState.ACCOUNTLOGIN);
			}
		}

		public void ClickCreateAccount()
		{
			SwitchStateNode(LoginState.CREATEACCOUNT);
		}

		public void ClickResetPswd()
		{
			SwitchStateNode(LoginState.RESETPSWD);
		}

		public void ClickCloseTip()
		{
			mTip.SetActive(false);
		}

		public void ClickCloseBindAccountTip()
		{
			bindTip.SetActive(false);
			GetCheckCodeRequest(ClientNetMsg.ECheckcodeType.QuickLogin);
		}

		public void ClickGotoBindAccount()
		{
			bindTip.SetActive(false);
			mIsBindAccount = true;
			SwitchStateNode(LoginState.CREATEACCOUNT);
		}

		public void ClickDirectEnterGame()
		{
			bindTip.SetActive(false);
			GetCheckCodeRequest(ClientNetMsg.ECheckcodeType.QuickLogin);
		}

		public void ClickShowServerList()
		{
			SwitchStateNode(LoginState.SERVERLIST);
		}

		public void SwitchStateNode(LoginState mLoginState)
		{
			// EMPTY has no panel to hide. Every other state must index within stateNode.
			if (curState != LoginState.EMPTY)
			{
				stateNode[(int)curState].SetActive(false);
			}
			curState = mLoginState;
			// Panel contents are refreshed before the panel is shown, so it never appears with
			// stale text or sprites.
			SpecifyCurState();
			stateNode[(int)curState].SetActive(true);
		}

		public void CloseCurStateNode()
		{
			stateNode[(int)curState].SetActive(false);
			curState = LoginState.EMPTY;
		}

		void SpecifyCurState()
		{
			if (curState == LoginState.FIRST)
			{
				if (curServerInfo != null)
				{
					serverName.text = curServerInfo.name;
				}
				else
				{
					serverName.text = string.Empty;
				}
				// Every visit to FIRST turns the remember-password flag back on.
				CryptoPrefs.SetBool("ReminePW",true);
			}
			else if (curState == LoginState.CREATEACCOUNT)
			{
				if(mIsBindAccount){
					if(StrMgr.language == ELanType.ELT_CN){
						newacTitle.GetComponent<Image>().sprite = Resources.Load(loginResPath + bindacTitle_s, typeof(Sprite)) as Sprite;
						newacBtn.GetComponent<Image>().sprite = Resources.Load(loginResPath + bindacBtn_s, typeof(Sprite)) as Sprite;
					}else{
						// Non-Chinese sprites come from the "en/" folder, with 21 appended to the
						// base name.
						newacTitle.GetComponent<Image>().sprite = Resources.Load(loginResPath + "en/" + bindacTitle_s + 21, typeof(Sprite)) as Sprite;
						newacBtn.GetComponent<Image>().sprite = Resources.Load(loginResPath + "en/" + bindacBtn_s + 21, typeof(Sprite)) as Sprite;
					}
				}else{
					if(StrMgr.language == ELanType.ELT_CN){
						newacTitle.GetComponent<Image>().sprite = Resources.Load(loginResPath + newacTitle_s, typeof(Sprite)) as Sprite;
						newacBtn.GetComponent<Image>().sprite = Resources.Load(loginResPath + newacBtn_s, typeof(Sprite)) as Sprite;
					}else{
						newacTitle.GetComponent<Image>().sprite = Resources.Load(loginResPath + "en/" + newacTitle_s + 21, typeof(Sprite)) as Sprite;
						newacBtn.GetComponent<Image>().sprite = Resources.Load(loginResPath + "en/" + newacBtn_s + 21, typeof(Sprite)) as Sprite;
					}
				}
				
			}else if (curState == LoginState.ACCOUNTLOGIN)
			{
				// The flag is read before the first-login default is written, so the current visit
				// uses the old value and the default takes effect on the next visit.
				bool isRememPos = CryptoPrefs.GetBool("ReminePW", false);
				if (!CryptoPrefs.GetBool("NotFirstLogin", false))
				{
					CryptoPrefs.SetBool("ReminePW", true);
				}

                // An empty name field always triggers the saved-account fill, whatever the
                // remember flag says.
                if (nameIn.text == string.Empty)
				{
					isRememPos = true;
				}

				SwitchRPWImage(isRememPos);

				if (isRememPos)
				{
					nameIn.text = CryptoPrefs.GetString("Account", string.Empty);
					passwordIn.text = CryptoPrefs.GetString("Password", string.Empty);
				}
			}
		}

		public void ClickEnterGame()
		{
			name_s = nameIn.text;
			// The name is also written to plain PlayerPrefs before validation, so even an invalid
			// name is stored.
			PlayerPrefs.SetString("playername", name_s);
            Debug.Log("Name : " + PlayerPrefs.GetString("playername"));

            passwd_s = passwordIn.text;
			if (!CheckAccountPWDValid(name_s, passwd_s)) 
			{ 
				return; 
			}
            
			GetCheckCodeRequest(ClientNetMsg.ECheckcodeType.Login);
		}

		public void ClickSwitchRememberPW()
		{
			// The toggle flips the stored flag and updates the checkbox sprite to match the new
			// value.
			bool curState = CryptoPrefs.GetBool("ReminePW", false);
			CryptoPrefs.SetBool("ReminePW", !curState);
			SwitchRPWImage(!curState);
		}

		void SwitchRPWImage(bool state)
		{
			if (state)
			{
				if (StrMgr.language == ELanType.ELT_CN)
					rememberPW.sprite = H.GetResourceSprite("baocun2", "Images/UI/Login");
				else if (StrMgr.language == ELanType.ELT_EN)
					rememberPW.sprite = H.GetResourceSprite("baocun221", "Images/UI/Login/en");
			}
			else {
				if (StrMgr.language == ELanType.ELT_CN)
					rememberPW.sprite = H.GetResourceSprite("baocun1", "Images/UI/Login");
				else if (StrMgr.language == ELanType.ELT_EN)
					rememberPW.sprite = H.GetResourceSprite("baocun121", "Images/UI/Login/en");
			}
		}

		public void ClickRegister()
		{
			name_r = registerName.text;
			passwd_r = registerPasswd.text;
			passwdagain_r = registerPasswdAgain.text;
			// The checks run in order and stop at the first failure. Each failed check shows its
			// own tip and sends no request.
			if (!CheckAccountPWDValid(name_r, passwd_r)) 
			{ 
				return; 
			}
			if (!CheckPasswordAgainValid(passwd_r, passwdagain_r))
			{
				return;
			}
			if (CheckAccountEqualPassword(name_r, passwd_r))
			{
				return;
			}
			if (mIsBindAccount)
			{
				// The bind flag is cleared before sending, so a later registration creates a new
				// account unless binding is chosen again.
				mIsBindAccount = false;
				GetCheckCodeRequest(ClientNetMsg.ECheckcodeType.BindAccount);
			}
			else
			{
				GetCheckCodeRequest(ClientNetMsg.ECheckcodeType.CreateAccount);
			}
		}

		public void ClickSureResetPW()
		{
			name_reset = resetPWName.text;
			passwd_reset = resetPWPasswd.text;
			newpasswd_reset = resetPWNewPassword.text;
			newpasswdagain_reset = resetPWNewPWAgain.text;
			// The current password is checked only for length. The new password must also fall
			// within range, match its confirmation, and differ from the account name.
			if (!CheckAccountPWDValid(name_reset, passwd_reset)) 
			{ 
				return; 
			}
			if (!CheckPasswordValid(newpasswd_reset))
			{
				return;
			}
			if (!CheckPasswordAgainValid(newpasswd_reset, newpasswdagain_reset))
			{
				return;
			}
			if (CheckAccountEqualPassword(name_reset, newpasswd_reset))
			{
				return;
			}

			GetCheckCodeRequest(ClientNetMsg.ECheckcodeType.ChangePsw);
		}

		public bool CheckAccountPWDValid(string name, string pwd)
		{
			if (CheckAccountValid(name) && CheckPasswordValid(pwd))
			{
				return true;
			}
			return false;
		}

		public bool CheckAccountValid(string account)
		{
			int minAlen = 3;
			int maxAlen = 16;
			// Both limits are inclusive: "ab" fails, "abc" passes, and a 17-character name fails.
			if (account.Length < minAlen || account.Length > maxAlen)
			{
				string tip = StrMgr.Get(863) + minAlen + StrMgr.Get(864) + maxAlen;
				ShowTip.mInstance.Show(tip, 1f);
				return false;
			}

            return true;
		}

		public bool CheckPasswordValid(string passwd)
		{	
			int minPLen = 3;
			int maxPLen = 16;
			if (passwd.Length < minPLen || passwd.Length > maxPLen)
			{
				string tip =StrMgr.Get(865) + minPLen + "," + StrMgr.Get(866) +  maxPLen + "位";
				ShowTip.mInstance.Show(tip, 1f);
				return false;
			}

			return true;
		}

		public bool CheckPasswordAgainValid(string passwd, string passwdAgain)
		{
			if (passwd != passwdAgain)
			{
				ShowTip.mInstance.Show(StrMgr.Get(765), 1f);
				return false;
			}
			return true;
		}

		// 不允许 account 和 password 相同
		private bool CheckAccountEqualPassword(string account, string password)
		{
			if (account == password)
			{
				string tip = StrMgr.Get(867);
				ShowTip.mInstance.Show(tip, 1f);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Every login, quick-login, register, bind and reset path ends here, and only the request
		/// type differs between them.
		/// </summary>
		public void GetCheckCodeRequest(ClientNetMsg.ECheckcodeType codeType)
		{
			//打一下CheckcodeType标签
			UIUtil.Log("===MsgCheckcodeRequest=="+codeType);
			ClientNetMsg.MsgCheckcodeRequest req = new ClientNetMsg.MsgCheckcodeRequest();
			req.FillWith( codeType);
			ServerDataHandler.instance.SendMsg(req, true,true,true,0);
		}

		public void ClickSetting()
		{
			UIUtil.Log("ClickSetting-------------");
		}

		public void NoteNearestServer()// 最近的服务器  当前服务器优先排在前面
		{
			// Any entry matching the current server is dropped so that the id is not saved twice.
			for (int i=0; i<nearestServers.Count; i ++)
			{
				if (nearestServers[i].id == curServerInfo.id)
				{
					nearestServers.RemoveAt(i);
				}
			}
			string tempStr = string.Empty;
			// The current id goes first, then the others, each followed by a comma. With current 7
			// and nearest 3,7,5, this saves "7,3,5,", which InitServerListData reads back with 7
			// as the preferred server.
			tempStr = curServerInfo.id + ",";
			for (int i =0; i<nearestServers.Count; i ++)
			{
				tempStr += nearestServers[i].id + ",";
			}
			CryptoPrefs.SetString("nearestServer", tempStr);
		}

		public void OnQuit()
		{

		}
	}
}
