// Stand-in for the channel SDKs' native Android side (Youyi, InTouch, Xq, LorvitorPay), reached
// through AndroidJavaObject calls. It answers as the SDK's UnitySendMessage would, on the module's
// own callback: sign-in succeeds with a user id made from the device, a payment comes back unpaid,
// logout and exit succeed. Other calls (stats, role reports, the float ball) get no answer.
// Each call is logged as the SDK received it.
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

    static void Send(string objectName, string method, string value)
    {
        GameObject go = GameObject.Find(objectName);
        if (go != null) go.SendMessage(method, value);
    }
}
