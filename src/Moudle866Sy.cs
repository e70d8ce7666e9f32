/*
 * Channel module for the Youyi version type. Outgoing requests call static methods through the
 * current Unity Android activity, which InitSdk caches in static fields. Until InitSdk has run,
 * mJO is null and those requests do nothing. The On_ methods receive results as strings and pass
 * them on to moudleDelegate, checking first that it is set.
 */
using UnityEngine;
using LitJson;


public class Moudle866Sy : MonoBehaviour, MoudleBase
{
    /// <summary>
    /// Set in Awake, so it refers to the last instance that woke up.
    /// </summary>
    public static Moudle866Sy mInstance = null;

    /// <summary>
    /// Static, so the activity reference is fetched once and shared by every instance.
    /// </summary>
    static AndroidJavaClass mJC;
    static AndroidJavaObject mJO;

    public MoudleDelegate moudleDelegate;

    private void Awake()
    {
        mInstance = this;
    }


    public void InitSdk()
    {
        Debug.Log("Init Sdk");
        // Fetches the activity only on the first call; later calls reuse the cached one.
        if (mJC == null)
        {
            mJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            mJO = mJC.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    public void LoginGame()
    {
        Debug.Log("login Sdk");
        Debug.Log(moudleDelegate.ToString());

        if (mJO != null)
        {
            mJO.CallStatic("OnLogin");
        }
    }

    public void ExitGmae()
    {
        Debug.Log("exit Sdk");
        if (mJO != null)
        {
            mJO.CallStatic("OnExitGame");
        }
        // Quits whether or not the activity call was made.
        Application.Quit();
    }

    public void LogoutGame()
    {
        Debug.Log("logout Sdk");

        if (mJO != null)
        {
            mJO.CallStatic("OnLogout");
        }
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

    /// <summary>
    /// Only the second array, the manager's userinfo, goes to ChargeMoney; the first is ignored.
    /// </summary>
    public void Paymoney(object[] param = null, object[] param1 = null)
    {
        if (mJO != null)
        {
            mJO.CallStatic("ChargeMoney", param1);
        }
    }

    public void Summit(object[] param = null)
    {
        if (mJO != null)
        {
            mJO.CallStatic("SubmitPlayerInfo", param);
        }
    }


    public void On_LoginSuccesseds(string sid)
    {
        // LoginSuccessHandler takes an object array, so the session id is wrapped as a one-element
        // array.
        object[] strArray = { sid };
        if (moudleDelegate != null)
        {
            moudleDelegate.LoginSuccessHandler(strArray);
        }
    }
    public void On_LoginFailed(string param) 
    {
        if(moudleDelegate != null)
        {
            moudleDelegate.LoginFailedHandler(param);
        }
    }
    public void On_LogoutSuccesseds(string param)
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.LogoutSuccessHandler(param);
        }
    }
    public void On_LogoutFailed(string param) 
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.LogoutFailedHandler(param);
        }
    }


    public void On_OnInitSDKSuccesseds(string param)
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.InitSdkSuccessHandler(param);
        }
    }

    public void On_PaySuccesseds(string param)
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.PaySuccessHandler(param);
        }
    }

    public void On_PayFailed(string param)
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.PayFailedHandler(param);
        }
    }

    /// <summary>
    /// A pay "back" result is reported to the delegate as a cancel.
    /// </summary>
    public void On_PayBack(string param)
    {
        if(moudleDelegate!=null)
        {
            moudleDelegate.PayCancelHandler(param);
        }
    }
}
