/*
 * Static entry points called without an instance; Init only writes a line to the Unity log.
 */
using UnityEngine;

public class XqSDKPlugins : MonoBehaviour {

    private static string AndroidappID = "YOUR_ANDROID_APP_ID";
    private static string IOSappID = "YOUR_IOS_APP_ID";

    public static void Init()
    {
        Debug.Log("小7SDK");
    }

    public static void OnLogin()
    {

    }

    public static void OnLogout()
    {

    }

    public static void OnPayMoney(object[] param1)
    {
        
    }

}
