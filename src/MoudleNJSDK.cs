/*
 * Channel module for the NJ version type. Its outgoing requests only log or do nothing. Its one
 * link to moudleDelegate is NJLoginSuccess, which splits the native login string on '|' and passes
 * the two parts in reverse order. Purchase and login-failure callbacks only log.
 */
using UnityEngine;

public class MoudleNJSDK : MonoBehaviour ,MoudleBase
{
    #region NJSDK
    /// <summary>
    /// Set in Awake; MoudleFactory attaches the delegate through it.
    /// </summary>
    public static MoudleNJSDK mInstance;
    public MoudleDelegate moudleDelegate;

     string mAppID = "YOUR_APP_ID";
     string mVersion = "1.0.1";
     string mPrivateKey = "YOUR_PRIVATE_KEY";

    void Awake()
    {
        mInstance = this;
    }

    #endregion


    public void InitSdk()
    {
        Debug.Log("\r\n NJSDK Init \r\n");
    }

    public void LoginGame()
    {
        Debug.Log("\r\n NJSDK Login \r\n");
    }

    /// <summary>
    /// 登陆成功
    /// </summary>
    /// <param name="ary"></param>
    public void NJLoginSuccess(string ary)
    {
        Debug.Log("Login Success! \r\nUID : " + ary);
        // "A|B" becomes {"B","A"}, the same order MoudleLorvitorPaySDK produces. The string is
        // split twice, and input with no '|' throws IndexOutOfRangeException.
        object[] content = new object[2]
        {
            ary.Split('|')[1],
            ary.Split('|')[0]
        };

        if (moudleDelegate != null)
        {
            moudleDelegate.LoginSuccessHandler(content);
        }
    }

    /// <summary>
    /// 登陆失败
    /// </summary>
    /// <param name="nothing"></param>
    public void NJLoginFail(string nothing)
    {
        Debug.Log("LoginFailed");
    }

    public void ExitGmae()
    {
    }

    public void LogoutGame()
    {
    }

    //市场用到的
    //部分需要 部分不需要
    public void CreateRole(object[] param = null) { }

    public void EnterGame(object[] param = null) { }

    public void UpdateRole(object[] param = null) { }

    /// <summary>
    /// 内购
    /// </summary>
    public void Paymoney(object[] ProductID = null, object[] OrderID = null)
    {
    }
    /// <summary>
    /// 购买成功
    /// </summary>
    /// <param name="nothing"></param>
    public void BuySuccess(string nothing)
    {
        // Purchase results are only logged; the delegate is never notified.
        Debug.Log("BuySuccess");
    }

    public void BuyFailure(string nothing)
    {
        Debug.Log("BuyFailed");
    }
    /// <summary>
    /// 统计角色相关的信息
    /// </summary>
    /// <param name="param"></param>
    public void Summit(object[] param = null)
    {
    }
}
