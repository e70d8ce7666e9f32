using UnityEngine;
using LitJson;
using System.Security.Cryptography;
#if (UNITY_IOS || UNITY_IPHONE) && !UNITY_EDITOR  


#endif  

public class MoudleXqSDK : MonoBehaviour, MoudleBase
{

    public static string AndroidappID = "YOUR_APP_ID";
    public static string Tokenkey=string.Empty;
    public static MoudleXqSDK mInstance;
    static AndroidJavaClass mJC;
    public MoudleDelegate moudleDelegate;

    XqSDKPlugins xqsdkios;

    void Awake()
    {
        mInstance = this;
        xqsdkios = this.gameObject.GetComponent<XqSDKPlugins>();
    }

    public void InitSdk()
    {
        mJC = new AndroidJavaClass("com.OBDENOR.HeroSummonerCardsofGod.x7sy.XqGameSdk");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        mJC.CallStatic("initXqGameSdk", jo, AndroidappID);
        XqSDKPlugins.Init();
    }

    public void LoginGame()
    {
        mJC.CallStatic("LoginByXqGame");
    }

    public void ExitGmae()
    {
        Application.Quit();
    }

    public void LogoutGame()
    {
        mJC.CallStatic("LogoutByXqGame");
    }

    public void CreateRole(object[] param = null)
    {
    }

    public void EnterGame(object[] param = null)
    {
    }

    public void UpdateRole(object[] param = null)
    {
    }

    public void Paymoney(object[] param = null, object[] param1 = null)
    {
        mJC.CallStatic("BuyByXqGame", param1);
    }

    public void Summit(object[] param = null)
    {
    }


    /// <summary>
    /// 登陆成功
    /// </summary>
    /// <param name="sid"></param>
    public void LoginSuccess(string sid)//token、uid
    {
       
        Debug.Log("登陆成功");
        Tokenkey = sid;
        mJC.CallStatic("ShowBall");
       object[] strArray = { sid };
        if (moudleDelegate != null)
        {
            moudleDelegate.LoginSuccessHandler(strArray);
        }
    }

    public void XqLoginSuccess(string sid)//token、uid
    {

        Debug.Log("登陆成功");
        object[] strArray = { sid };
        if (moudleDelegate != null)
        {
            moudleDelegate.LoginSuccessHandler(strArray);
        }
    }

    /// <summary>
    /// 登陆失败
    /// </summary>
    /// <param name="param"></param>
    public void LoginFail(string param)
    {
        Debug.Log("登陆失败");
    }

    /// <summary>
    /// 登出成功
    /// </summary>
    /// <param name="param"></param>
    public void LogoutSuccess(string param)
    {
        Debug.Log("登出成功");
        mJC.CallStatic("CloseBall");
        if (moudleDelegate != null)
        {
            moudleDelegate.LogoutSuccessHandler(param);
        }
    }

    /// <summary>
    /// 初始化成功
    /// </summary>
    /// <param name="param"></param>
    public void InitSuccess(string param)
    {
        Debug.Log("初始化成功");
        if (moudleDelegate != null)
        {
            moudleDelegate.InitSdkSuccessHandler(param);
        }
    }

    /// <summary>
    /// 初始化失败
    /// </summary>
    /// <param name="param"></param>
    public void InitFail(string param = "")
    {
        Debug.Log("初始化失败");
    }

    /// <summary>
    /// 支付成功
    /// </summary>
    /// <param name="param"></param>
    public void PaySuccess(string param)
    {
    }

    /// <summary>
    /// 支付失败
    /// </summary>
    /// <param name="param"></param>
    public void PayFail(string param)
    {
    }

    /// <summary>
    /// 支付取消
    /// </summary>
    /// <param name="param"></param>
    public void PayCancell(string param)
    {
    }

   
}
