/*
 * Channel module for the Quick version type, built on the QuickSDK listener base class. InitSdk
 * registers this object as the listener, and the other requests call the QuickSDK singleton
 * directly. The overridden callbacks pass results to moudleDelegate, with null as the argument
 * except on login success. Role and payment requests need typed QuickSDK objects in the first slot
 * of their arrays.
 */
using UnityEngine;

public class MoudleQuick: quicksdk.QuickSDKListener,MoudleBase {


    /// <summary>
    /// Set in Awake; MoudleFactory assigns the delegate through this reference.
    /// </summary>
    public static MoudleQuick mInstance = null;

    static AndroidJavaClass mJC;
    static AndroidJavaObject mJO;

    public MoudleDelegate moudleDelegate;

    private void Awake()
    {
        mInstance = this;
    }


    public void InitSdk()
    {
       // Registering the listener is the only init step; success arrives later through
       // onInitSuccess.
       quicksdk.QuickSDK.getInstance().setListener(this);
    }

    public void LoginGame()
    {
        quicksdk.QuickSDK.getInstance().login();
    }

    public void ExitGmae()
    {
        // When the channel shows its own exit dialog, quitting waits for onExitSuccess; otherwise
        // the app quits at once.
        if (quicksdk.QuickSDK.getInstance().isChannelHasExitDialog())
        {
            quicksdk.QuickSDK.getInstance().exit();
        }
        else
        {
            Application.Quit();
        }
    }

    public void LogoutGame()
    {
        quicksdk.QuickSDK.getInstance().logout();
    }

    public void CreateRole(object[] param = null)
    {
        // param[0] must be a quicksdk.GameRoleInfo. A null array throws NullReferenceException,
        // and another type throws InvalidCastException; the same holds for EnterGame and
        // UpdateRole.
        quicksdk.QuickSDK.getInstance().createRole((quicksdk.GameRoleInfo)param[0]);
    }

    public void EnterGame(object[] param = null)
    {
        quicksdk.QuickSDK.getInstance().enterGame((quicksdk.GameRoleInfo)param[0]);
    }

    public void UpdateRole(object[] param = null)
    {
        quicksdk.QuickSDK.getInstance().updateRole((quicksdk.GameRoleInfo)param[0]);
    }

    public void Paymoney(object[] param = null, object[] param1 = null)
    {
        // The order has to be in the first array and the role info in the second, matching the
        // manager's order and userinfo.
        quicksdk.QuickSDK.getInstance().pay((quicksdk.OrderInfo)param[0], (quicksdk.GameRoleInfo)param1[0]);
    }

    public void Summit(object[] param = null)
    {
        
    }


    public override void onExitSuccess()
    {
        Application.Quit();
    }

    /// <summary>
    /// Init failure is not passed on, so the delegate only ever hears about success.
    /// </summary>
    public override void onInitFailed(quicksdk.ErrorMsg message)
    {
    }

    public override void onInitSuccess()
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.InitSdkSuccessHandler(null);
        }
    }

    public override void onLoginFailed(quicksdk.ErrorMsg errMsg)
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.LoginFailedHandler(null);
        }
    }

    public override void onLoginSuccess(quicksdk.UserInfo userInfo)
    {
        // Passes {token, uid}, the same order as the NJ and LorvitorPay swaps produce.
        object[] strArray = { userInfo.token, userInfo.uid };
        if (moudleDelegate != null)
        {
            moudleDelegate.LoginSuccessHandler(strArray);
        }
    }

    public override void onPayCancel(quicksdk.PayResult payResult)
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.PayCancelHandler(null);
        }
    }

    public override void onLogoutSuccess()
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.LogoutSuccessHandler(null);
        }
    }

    public override void onPayFailed(quicksdk.PayResult payResult)
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.PayFailedHandler(null);
        }
    }

    public override void onPaySuccess(quicksdk.PayResult payResult)
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.PaySuccessHandler(null);
        }
    }

    public override void onShareCancel()
    {
    }

    public override void onShareFiled(quicksdk.ErrorMsg errMsg)
    {
    }

    public override void onShareSuccess()
    {
    }

    /// <summary>
    /// Account switches are not passed on to the delegate.
    /// </summary>
    public override void onSwitchAccountSuccess(quicksdk.UserInfo userInfo)
    {
    }

    
}
