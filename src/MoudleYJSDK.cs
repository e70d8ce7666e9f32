/*
 * Connects the game to a native Android helper library through P/Invoke, passing the current Unity
 * activity's raw object as the first argument of each call. Start records the host GameObject's
 * name and the activity, then registers InitResponse and LoginResult as listener names. The exit
 * and pay calls likewise pass exitGameCallBack and PayResult, which match this class's methods
 * that parse the JSON strings handed back. Role reports build one ten-field JSON object and send
 * it through setData under an event key. Login and logout outcomes are forwarded to
 * moudleDelegate.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using quicksdk;
using Common;
using LMConst;
using LMMsg;
using System.Security.Cryptography;
using System;


public class MoudleYJSDK : MonoBehaviour  ,MoudleBase
{
	public  SFOnlineUser user;
	/// <summary>
	/// Name of the host GameObject, captured in Start and paired with each listener method name
	/// passed to native code.
	/// </summary>
	private static string Gameobjectname = string.Empty;
	/// <summary>
	/// Both are set only in Start, and only for YJ or YJ_YY builds. The methods that call the
	/// native library dereference curActivity, so they need Start to have run under one of those
	/// version types.
	/// </summary>
	public static AndroidJavaClass unityPlayer;
	public static AndroidJavaObject curActivity;

	//退出
	[DllImport("gangaOnlineUnityHelper")]
	static extern void exit(System.IntPtr context, string gameObject, string listener);
	[DllImport("gangaOnlineUnityHelper")]
	static extern void onCreate_listener(System.IntPtr context, string gameObject, string listener);
	[DllImport("gangaOnlineUnityHelper")]
	static extern void login(IntPtr context, string customParams);
	[DllImport("gangaOnlineUnityHelper")]
	static extern void logout(IntPtr context, string customParams);
	[DllImport("gangaOnlineUnityHelper")]
	static extern void charge(IntPtr context, string gameObject, string itemName, int unitPrice, int count, string callBackInfo, string callBackUrl, string payResultListener);
	[DllImport("gangaOnlineUnityHelper")]
	static extern void pay(IntPtr context, string gameObject, int unitPrice, string unitName, int count, string callBackInfo, string callBackUrl, string payResultListener);
	[DllImport("gangaOnlineUnityHelper")]
	static extern void payExtend(IntPtr context, string gameObject, int unitPrice, string unitName, string itemCode, string remain, int count, string callBackInfo, string callBackUrl, string payResultListener);
	[DllImport("gangaOnlineUnityHelper")]
	static extern void setRoleData(IntPtr context, string roleId, string roleName, string roleLevel, string zoneId, string zoneName);
	[DllImport("gangaOnlineUnityHelper")]
	static extern void setData(IntPtr context, string key, string value);
	[DllImport("gangaOnlineUnityHelper")]
	static extern void setLoginListener(System.IntPtr context, string gameObject, string listener);
	[DllImport("gangaOnlineUnityHelper")]
	static extern void extend(IntPtr context,string data, string gameObject, string listener);
	[DllImport("gangaOnlineUnityHelper")]
	static extern bool isMusicEnabled(IntPtr context);

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static MoudleYJSDK mInstance;
	public MoudleDelegate moudleDelegate;

	private static string keyName = "233";

	void Awake()
	{
		mInstance = this;
	}
	

	// Use this for initialization
	void Start () {
		Gameobjectname = gameObject.name;
		if (StaticDataMgr.mInstance.eversionType == mEversionType.YJ || StaticDataMgr.mInstance.eversionType == mEversionType.YJ_YY) 
		{
			unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			curActivity = (AndroidJavaObject)unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
			// Registers the callback names for init and login results. LoginGame passes no
			// listener of its own, so it relies on this registration.
			onCreate_listener (curActivity.GetRawObject (), Gameobjectname, "InitResponse");
			setLoginListener (curActivity.GetRawObject (), Gameobjectname, "LoginResult");
		}

	}

	/**
	 * 创建角色时上报接口
	 * 
	 * <br>接入注意事项：该接口在角色成功创建时调用。
	 */
	public  void CreateRole(object[] param = null)
	{
		// Sends the role under the createrole key through SetDate; Summit does exactly the same.
		SetDate (param);
	}
	/**
	 * 角色选择或者游戏前上传信息接口
	 * 
	 * <br>接入注意事项：该接口在选区点击开始游戏或者已经有角色进入游戏中前进行调用
	 */
	public  void EnterGame(object[] param = null)
	{
		// param[0] must be an SFOnlineUser; a null or empty array, or any other type, throws here.
		SFOnlineUser user = (SFOnlineUser)param [0];
		SFJSONObject roleObject = new SFJSONObject();
		roleObject.put("roleId", user.roleId);
		roleObject.put("roleName", user.roleName);
		roleObject.put("roleLevel", user.roleLevel);
		roleObject.put("zoneId", user.zoneId);
		roleObject.put("zoneName", user.zoneName);
		roleObject.put("balance", user.balance);
		roleObject.put("vip", user.vip);
		roleObject.put("partyName", user.partyName);
		roleObject.put("roleCTime", user.roleCTime);
		roleObject.put("roleLevelMTime", user.roleLevelMTime);

		// Sends all ten fields under enterServer, then setRoleData repeats the five identity and
		// zone fields as separate arguments.
		setData (curActivity.GetRawObject (), "enterServer", roleObject.toString());
		setRoleData (curActivity.GetRawObject (), user.roleId, user.roleName, user.roleLevel, user.zoneId, user.zoneName);
	}
	/**
	 * 退出游戏
	 * 
	 * <br>接入注意事项：该接口场景中需要游戏SDK需要弹出自己的退出界面的的时候唤起
	 */
	public void ExitGmae()
	{
		exit (curActivity.GetRawObject(),Gameobjectname, "exitGameCallBack");
	}

	public void InitSdk()
	{
	}

	public void LoginGame()
	{
		// Login is the customParams string; the outcome arrives through the LoginResult listener
		// registered in Start.
		login (curActivity.GetRawObject(), "Login");
	}
	/**
	 * 退出登录
	 * <br>接入注意事项：该接口在切换账号的时候成功调用
	 * **/
	public void LogoutGame()
	{
		logout (curActivity.GetRawObject(), "LoginOut");
	}

	public  void Paymoney(object[] param = null,object[] param1 = null)
	{
		// param1 layout: [0] is the item name, [1] is the unit price as a boxed int (any other
		// numeric type fails the cast), and [3] is the callback info. Index [2] is not read, count
		// is fixed at 1 and the callback URL is empty. For example, {"Gem", 600, x, "order7"}
		// becomes pay(..., 600, "Gem", 1, "order7", "", "PayResult").
		string itemName = (string)param1[0];
		int unitPrice = (int)param1[1];
		int count = 1;
		string callBackInfo = (string)param1[3];
		pay (curActivity.GetRawObject(), Gameobjectname, unitPrice, itemName, count, callBackInfo, string.Empty, "PayResult");
       }
 
	public  void Summit(object[] param = null)
	{
		SetDate (param);
	}
	public void UpdateRole(object[] param = null)
	{

		SFOnlineUser user = (SFOnlineUser)param [0];
		SFJSONObject roleObject = new SFJSONObject();
		roleObject.put("roleId", user.roleId);
		roleObject.put("roleName", user.roleName);
		roleObject.put("roleLevel", user.roleLevel);
		roleObject.put("zoneId", user.zoneId);
		roleObject.put("zoneName", user.zoneName);
		roleObject.put("balance", user.balance);
		roleObject.put("vip", user.vip);
		roleObject.put("partyName", user.partyName);
		roleObject.put("roleCTime", user.roleCTime);
		roleObject.put("roleLevelMTime", user.roleLevelMTime);

		// Same payload as SetDate, but sent under the levelup key and with no setRoleData call.
		setData (curActivity.GetRawObject (), "levelup", roleObject.toString());
	}
	public void SetDate(object[] param)
	{
		SFOnlineUser user = (SFOnlineUser)param [0];

		SFJSONObject roleObject = new SFJSONObject();
		roleObject.put("roleId", user.roleId);
		roleObject.put("roleName", user.roleName);
		roleObject.put("roleLevel", user.roleLevel);
		roleObject.put("zoneId", user.zoneId);
		roleObject.put("zoneName", user.zoneName);
		roleObject.put("balance", user.balance);
		roleObject.put("vip", user.vip);
		roleObject.put("partyName", user.partyName);
		roleObject.put("roleCTime", user.roleCTime);
		roleObject.put("roleLevelMTime", user.roleLevelMTime);

		setData (curActivity.GetRawObject (), "createrole", roleObject.toString());
	}
	public void InitResponse(string result)
	{
		Debug.Log("------------InitResponse=" + result);
		// Only logs the outcome; tag must be present, because Equals is called on it.
		SFJSONObject json = new SFJSONObject(result);
		string tag = (string)json.get("tag");
		string value = (string)json.get("value");
		Debug.Log("tag:" + tag + " value:" + value);
		if(tag.Equals("success"))
		{
			Debug.Log ("init 成功");
		}
		else
		{
			Debug.Log ("init 失败");
		}
	}
	
	public void LoginResult(string result)
	{
		Debug.Log("------------loginResult received");
		SFJSONObject json = new SFJSONObject(result);
		string loginResult = (string)json.get("result");
		string customParams = (string)json.get ("customParams");

		// Result codes: 0 reports a logout to the delegate, 1 is a login success and 2 only logs a
		// problem. Any other value is ignored.
		if("0" == loginResult)
		{
			if (moudleDelegate != null) {
				moudleDelegate.LogoutSuccessHandler(null);
			}
		}
		else if("1" == loginResult)
		{
			Debug.Log("## type =  LOGIN_SUCCESS");
			// The raw JSON goes to the delegate as o[0] with an empty o[1]. This happens before
			// user is rebuilt below, so at that moment user still holds the previous login's value
			// or null.
			object []o=new object[2]{result,string.Empty};
			Debug.Log("给o赋值 然后发送");
			if (moudleDelegate != null) {
				moudleDelegate.LoginSuccessHandler(o);
			}
			SFJSONObject userInfo = (SFJSONObject)json.get("userinfo");
			Debug.Log("## type =  LOGIN_SUCCESS userinfo = " + (userInfo != null));

			if (userInfo != null)
			{
				// long.Parse throws if id is missing or not a decimal number, leaving user
				// unchanged even though the delegate has already been told of success.
				long id = long.Parse((string)userInfo.get("id"));
				Debug.Log("## type =  LOGIN_SUCCESS id = " + id);

				string channelId = (string)userInfo.get("channelid");
				string ChannelUserId = (string)userInfo.get("channeluserid");
				string Token = (string)userInfo.get("token");
				string ProductCode = (string)userInfo.get("productcode");
				string UserName = (string)userInfo.get("username");
				Debug.Log("## id:" + id + " channelId:" + channelId + " ChannelUserId:" + ChannelUserId + " UserName:" + UserName + " ProductCode:" + ProductCode);
				Debug.Log("给user赋值");

				user = new SFOnlineUser(id, channelId, ChannelUserId, UserName, Token, ProductCode);
								
			}
		}
		else if("2" == loginResult)
		{
			Debug.Log("登录或者登出有问题");
		}
	}

	public void exitGameCallBack(string result)
	{
		Debug.Log("------------ExitResult=" + result);
		SFJSONObject json = new SFJSONObject(result);
		string exitResult = (string)json.get("result");
		string data = (string)json.get("data");
		
		// Code 0 quits only when data is the string true; code 1 quits unconditionally; any other
		// code leaves the game running.
		if("0" == exitResult)
		{
			
			if(data.Equals("true"))
			{
				Application.Quit ();
			}
		}
		else if("1" == exitResult)
		{
			Application.Quit ();
		}
	}

	public  void PayResult(string result)
	{
		Debug.Log("------------PayResult=" + result);
		SFJSONObject json = new SFJSONObject(result);
		string payResult = (string)json.get("result");
		string data = (string)json.get("data");
	}
}
