/*
 * Every outgoing call gets the current activity again through UnityPlayer inside using blocks, so
 * the Java references stored in mJC and mJO are disposed once the call finishes. CreateRole and
 * EnterGame schedule Createrole and entergame one second later through MonoBehaviour.Invoke. Those
 * methods send the role array built by Gamerole and then record statistics events through
 * LorvitorLog. Native callbacks handle the results: login success is parsed and passed on, logout
 * is passed on, exit success quits, and pay success records a RECHARGE event.
 */
using System;
using UnityEngine;

/// <summary>
/// Module for the LorvitorPay version type; it also sends role and event statistics through the
/// activity's EnterGame method.
/// </summary>
public class MoudleLorvitorPaySDK : MonoBehaviour, MoudleBase
{
    #region LorvitorPaySdk

    /// <summary>
    /// Set in Awake; MoudleFactory assigns the delegate through it.
    /// </summary>
    public static MoudleLorvitorPaySDK mInstance = null;

    public string Appid = "YOUR_APP_ID";

    public string AppKey = "YOUR_APP_KEY";

    #endregion

    /// <summary>
    /// Reassigned by almost every method, so these fields carry no state from one call to the next.
    /// </summary>
    AndroidJavaClass mJC;
    AndroidJavaObject mJO;
    public MoudleDelegate moudleDelegate;
    private void Awake()
    {
        mInstance = this;
    }


    /// <summary>
    /// 通讯SDK
    /// </summary>
    public void InitSdk()
    {
        mJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mJO = mJC.GetStatic<AndroidJavaObject>("currentActivity");

        // Init uses an instance Call with the id and key, while most other requests use
        // CallStatic.
        mJO.Call("SDKInit", new object[]{Appid,AppKey});
    }

    public void CreateRole(object[] param = null)
    {
        // Invoke looks the method up by its string name after one second, so renaming Createrole
        // stops the call without a compile error; param is ignored.
        Invoke("Createrole", 1);
    }

    public void EnterGame(object[] param = null)
    {
        Invoke("entergame", 1);
    }
    /// <summary>
    /// 创建角色
    /// </summary>
    public void Createrole()
    {
        using (mJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (mJO = mJC.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Gamerole with Null gives the eight-element role array with no event code.
                mJO.CallStatic("CreateRole", Gamerole(LorvitorLogType.Null));
            }
        }
        LorvitorLog(LorvitorLogType.CREATE_ROLE);
    }
    /// <summary>
    /// 进入游戏
    /// </summary>
    public void entergame()
    {
        using (mJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (mJO = mJC.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJO.CallStatic("EnterGame", Gamerole(LorvitorLogType.Null));
            }
        }
        // Records two events in order, LOGIN and then ENTRY_GAME.
        LorvitorLog(LorvitorLogType.LOGIN);
        LorvitorLog(LorvitorLogType.ENTRY_GAME);
    }

    public void ExitGmae()
    {
        using (mJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (mJO = mJC.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJO.CallStatic("SDKExit");
            }
        }
    }
    /// <summary>
    /// 登陆
    /// </summary>
    public void LoginGame()
    {
        using (mJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (mJO = mJC.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Login is the one request here made with an instance Call rather than CallStatic.
                mJO.Call("SDKLogin" );
            }
        }
    }

    /// <summary>
    /// 登出
    /// </summary>
    public void LogoutGame()
    {
        using (mJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (mJO = mJC.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJO.CallStatic("SDKLogout");
            }
        }
        LorvitorLog(LorvitorLogType.LOGOUT);
    }

    public void UpdateRole(object[] param = null)
    {
    }

    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="param"></param>
    public void Paymoney(object[] param = null, object[] param1 = null)
    {
        using (mJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (mJO = mJC.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Only the second array (userinfo from the manager) is forwarded.
                mJO.CallStatic("SDKPayMoney", param1);
            }
        }
    }


    /// <summary>
    /// LorvitorGame统计方法
    /// </summary>
    public void LorvitorLog(LorvitorLogType lorvitorLogType)
    {
        // Statistics are sent only on Android for the LorvitorPay build, and any exception is swallowed
        // so logging never breaks the flow.
        if (Application.platform == RuntimePlatform.Android && StaticDataMgr.mInstance.eversionType == mEversionType.LorvitorPay)
        {
            try
            {
                mJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                mJO = mJC.GetStatic<AndroidJavaObject>("currentActivity");
                // Unlike entergame, this is an instance call, and the array starts with the event
                // code.
                mJO.Call("EnterGame", Gamerole(lorvitorLogType));
            }
            catch
            {
            }
        }
    }


    /// <summary>
    /// 用户初始化回调
    ///   1、初始化成功
    ///   2、初始化失败
    /// </summary>
    /// <param name="param"></param>
    public void InitCallbackSuccess(string param)
    {
        Debug.Log("init 成功");
    }
    public void InitCallbackFail(string param)
    {
        Debug.Log("init 失败");
    }

    /// <summary>
    /// 用户登陆回调
    ///     1、登陆成功
    ///     2、登陆失败
    /// </summary>
    /// <param name="param"></param>

    public void LoginCallbackSuccess(string param)
    {
        // Expects two '|'-separated fields and passes them swapped, so "A|B" becomes {"B","A"}.
        // Input without a '|' throws IndexOutOfRangeException.
        string[] strArray0 = param.Split('|');
        object[] strArray = { strArray0[1], strArray0[0] };
        if (moudleDelegate != null)
        {
            moudleDelegate.LoginSuccessHandler(strArray);
        }
    }
    public void LoginCallbackFail(string param)
    {
        Debug.Log(param);
    }

    /// <summary>
    /// 登出回调
    ///     1、登出成功
    ///     2、登出失败
    /// </summary>
    /// <param name="param"></param>
    public void LogoutCallbackSuccess(string param)
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.LogoutSuccessHandler(param);
        }
    }
    public void LogoutCallbackFail(string param)
    {
        Debug.Log(param);
    }

    /// <summary>
    /// 退出回调
    //      1、退出成功
    //      2、退出失败
    /// </summary>
    /// <param name="param"></param>
    public void ExitCallbackSuccess(string param)
    {
        // Quitting waits for the native exit confirmation; ExitGmae only makes the request.
        Application.Quit();
    }

    public void ExitCallbackFail(string param)
    {
        Debug.Log(param);
    }

    /// <summary>
    /// 支付回调
    ///     1、支付成功
    ///     2、支付失败
    /// </summary>
    /// <param name="param"></param>
    public void PayCallBackSuccess(string param)
    {
        // A successful payment is recorded as a statistics event only; moudleDelegate is not told.
        LorvitorLog(LorvitorLogType.RECHARGE);
    }
    public void PayCallBackFail(string param)
    {

    }

    public object[] Gamerole(LorvitorLogType lorvitorLogType)
    {
        // Needs a logged-in account, a current hero with config data, and a selected server. If
        // any lookup fails, the exception goes to the caller, and only LorvitorLog catches it.
        string uid = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mAccountID.ToString();

        string uname = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mNickName;

        string roleid = HeroMgr.GetInstance().GetCurHero().mProtoID.ToString();

        string rolename = StaticDataMgr.mInstance.heroConfigDataMap[HeroMgr.GetInstance().GetCurHero().mProtoID].Name;

        string serverareaid = UILogIn.Instance.curServerInfo.id.ToString();

        string serverareaname = UILogIn.Instance.curServerInfo.name;

        string mybagdollar = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mDollar.ToString();

        string mybagmoney = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney.ToString();
        
        object[] param = null;
        // Null gives eight fields, uid through mybagmoney. Any other type puts
        // (int)lorvitorLogType in front, giving nine, so LOGIN yields {(int)LOGIN, uid, ...}.
        if(lorvitorLogType == LorvitorLogType.Null)
        {
            param = new object[] { uid, uname, roleid, rolename, serverareaid, serverareaname, mybagdollar, mybagmoney };
        }
        else
        {
            param = new object[] { (int)lorvitorLogType, uid, uname, roleid, rolename, serverareaid, serverareaname, mybagdollar, mybagmoney };
        }

        return param;
    }

    /// <summary>
    /// 统计角色相关的信息
    /// </summary>
    /// <param name="param"></param>
    public void Summit(object[] param = null)
    {
    }


}
