// Stand-in for the channel SDKs' native Android side (Youyi, InTouch, Xq, LorvitorPay), reached
// through AndroidJavaObject calls, and YiJie's, reached through its native helper library
// (gangaOnlineUnityHelper.c). It answers as the SDK's UnitySendMessage would, on the module's
// own callback: sign-in succeeds with a user id made from the device, a payment comes back unpaid,
// logout and exit succeed. Other calls (stats, role reports, the float ball) get no answer.
// Each call is logged as the SDK received it.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;

public static class ChannelNative
{
    public static void Call(string method)
    {
        Debug.Log("channel SDK: " + method);
        string uid = "u" + SystemInfo.deviceUniqueIdentifier.Substring(0, 12);
        switch (method)
        {
            case "OnLogin": Send("YsSDK", "On_LoginSuccesseds", "youyi-" + uid); break;
            case "OnLogout": Send("YsSDK", "On_LogoutSuccesseds", ""); break;
            case "ChargeMoney": Send("YsSDK", "On_PayFailed", "unpaid"); break;
            case "OnInitSdk": Send("InTouchSdk", "Init", "Success"); break;
            case "OnLoginGame": Send("InTouchSdk", "LoginSuccess", "intouch-" + uid); break;
            case "OnLogOutGame": Send("InTouchSdk", "LogoutSuccess", ""); break;
            case "OnClickBuy": Send("InTouchSdk", "PayCallBack", "Cancel"); break;
            case "initXqGameSdk": Send("XqSDK", "InitSuccess", ""); break;
            case "LoginByXqGame": Send("XqSDK", "LoginSuccess", "xq-" + uid); break;
            case "LogoutByXqGame": Send("XqSDK", "LogoutSuccess", ""); break;
            case "BuyByXqGame": Send("XqSDK", "PayCancell", ""); break;
            case "SDKInit": Send("LorvitorPaySDK", "InitCallbackSuccess", ""); break;
            case "SDKLogin": Send("LorvitorPaySDK", "LoginCallbackSuccess", "lorvitor-" + uid + "|token-" + uid); break;
            case "SDKLogout": Send("LorvitorPaySDK", "LogoutCallbackSuccess", ""); break;
            case "SDKExit": Send("LorvitorPaySDK", "ExitCallbackSuccess", ""); break;
            case "SDKPayMoney": Send("LorvitorPaySDK", "PayCallBackFail", "unpaid"); break;
        }
    }

    public delegate void YiJieCall(string call, string gameObject, string listener, string data);

    static readonly YiJieCall yiJie = YiJie;
    static string loginObject, loginListener;

    [DllImport("gangaOnlineUnityHelper")]
    static extern void ganga_set_host(YiJieCall call);

    // The helper library hands its calls to YiJie from the start; where it was not built (no C
    // compiler), YJ's native calls fail as they would without the SDK.
    [ModuleInitializer]
    internal static void AttachYiJie()
    {
        try
        {
            ganga_set_host(yiJie);
        }
        catch (DllNotFoundException)
        {
        }
    }

    static void YiJie(string call, string gameObject, string listener, string data)
    {
        Debug.Log("channel SDK: " + call + " " + data);
        string uid = "u" + SystemInfo.deviceUniqueIdentifier.Substring(0, 12);
        switch (call)
        {
            case "onCreate_listener": Send(gameObject, listener, "{\"tag\":\"success\",\"value\":\"\"}"); break;
            case "setLoginListener": loginObject = gameObject; loginListener = listener; break;
            case "login":
                string user = "{\"id\":\"" + Convert.ToInt64(uid.Substring(1), 16) + "\",\"channelid\":\"yijie\",\"channeluserid\":\"yijie-" + uid
                    + "\",\"token\":\"token-" + uid + "\",\"productcode\":\"local\",\"username\":\"" + uid + "\"}";
                Send(loginObject, loginListener, "{\"result\":\"1\",\"customParams\":\"" + data + "\",\"userinfo\":" + user + "}");
                break;
            case "logout": Send(loginObject, loginListener, "{\"result\":\"0\",\"customParams\":\"" + data + "\"}"); break;
            case "exit": Send(gameObject, listener, "{\"result\":\"1\",\"data\":\"\"}"); break;
            case "pay": Send(gameObject, listener, "{\"result\":\"2\",\"data\":\"unpaid\"}"); break;
        }
    }

    static void Send(string objectName, string method, string value)
    {
        GameObject go = GameObject.Find(objectName);
        if (go != null) go.SendMessage(method, value);
    }
}
