/*
 * Receives the channel SDK's module callbacks and passes them on as game-side delegates. A login's
 * object array is turned into strings before LoginSuccessDelegateHandler gets it. Logout and the
 * three pay outcomes raise parameterless delegates through Raise, and their SDK parameter is
 * dropped. Init, login-failed and logout-failed callbacks only write a log line and reach no
 * delegate.
 */
using System;
using UnityEngine;

/// <summary>
/// Receives the channel SDK modules' callbacks (it sits on the StaticDataMgr object) and raises
/// them to the game. A login's values reach the handlers as strings: the sid, then the uid.
/// </summary>
public class SdkDelegateMgr : MonoBehaviour, MoudleDelegate
{
    public static SdkDelegateMgr mInstance;

    public Action<string[]> LoginSuccessDelegateHandler;
    public Action LogoutSuccessDelegateHandler;
    public Action PaySuccessDelegateHandler;
    public Action PayFailedDelegateHandler;
    public Action PayCancelDelegateHandler;

    void Awake()
    {
        mInstance = this;
    }

    public void InitSdkSuccessHandler(object param = null)
    {
        Debug.Log("Sdk init success");
    }

    public void InitSdkFailedHandler(object param = null)
    {
        Debug.LogError("Sdk init failed");
    }

    public void LoginSuccessHandler(object[] param = null)
    {
        // A null array becomes an empty one, and each null entry becomes an empty string, so the
        // handler always gets a non-null array of non-null strings; for example {"abc", null, 42}
        // becomes {"abc", "", "42"}.
        string[] sid = param == null ? new string[0] : Array.ConvertAll(param, p => p == null ? string.Empty : p.ToString());
        if (LoginSuccessDelegateHandler != null)
        {
            LoginSuccessDelegateHandler(sid);
        }
    }

    public void LoginFailedHandler(object param = null)
    {
        Debug.LogError("Sdk login failed");
    }

    public void LogoutSuccessHandler(object param = null)
    {
        Raise(LogoutSuccessDelegateHandler);
    }

    public void LogoutFailedHandler(object param = null)
    {
        Debug.LogError("Sdk logout failed");
    }

    public void PaySuccessHandler(object param = null)
    {
        Raise(PaySuccessDelegateHandler);
    }

    public void PayCancelHandler(object param = null)
    {
        Raise(PayCancelDelegateHandler);
    }

    public void PayFailedHandler(object param = null)
    {
        Raise(PayFailedDelegateHandler);
    }

    /// <summary>
    /// A delegate with no subscriber is skipped rather than invoked, so an SDK callback with nobody
    /// listening does nothing.
    /// </summary>
    private static void Raise(Action handler)
    {
        if (handler != null)
        {
            handler();
        }
    }
}
