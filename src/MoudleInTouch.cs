/*
 * Channel module for the InTouch version type, calling instance methods on the current Android
 * activity. InitSdk caches the activity statically and sends appID and appKey. LoginGame also asks
 * the native side for the shop list. The named callbacks (Init, LoginSuccess, PayCallBack and the
 * rest) pass results on to moudleDelegate. GetShopInfo parses the returned shop string into
 * shopInfoList, ordered by numeric product id.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoudleInTouch : MonoBehaviour, MoudleBase
{
    #region InTouch代码
    public static string appID = "YOUR_APP_ID";
    public static string appKey = "YOUR_APP_KEY";
    public static MoudleInTouch mInstance;
    #endregion
    static AndroidJavaClass mJC;
    static AndroidJavaObject mJO;

    public MoudleDelegate moudleDelegate;

    /// <summary>
    /// Replaced in full by each GetShopInfo call, with one dictionary per record, sorted by product
    /// id.
    /// </summary>
    public List<Dictionary<string, string>> shopInfoList = new List<Dictionary<string, string>>();

    void Awake()
    {
        mInstance = this;
    }
    public void InitSdk()
    {
        Debug.Log("Init Sdk");
        if (mJC == null)
        {
            mJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            mJO = mJC.GetStatic<AndroidJavaObject>("currentActivity");
        }
        // A string[] converts to object[], so this array becomes the params array itself and
        // OnInitSdk receives appID and appKey as two arguments.
        string[] param = new string[] { appID, appKey };
        if (mJO != null)
        {
            mJO.Call("OnInitSdk", param);
        }
    }
    public void LoginGame()
    {
        if (mJO != null)
        {
            mJO.Call("OnLoginGame");
        }

        //获取商品信息
        if (mJO != null)
        {
            // The shop list is requested just after the login request; the result comes back
            // through GetShopInfo.
            mJO.Call("GetShopList");
        }
    }
    public void ExitGmae() { }
    public void LogoutGame()
    {
        if (mJO != null)
        {
            mJO.Call("OnLogOutGame");

        }
        
    }
    public void CreateRole(object[] param = null) { }

    public void EnterGame(object[] param = null) { }

    public void UpdateRole(object[] param = null) { }

    public void Paymoney(object[] param = null, object[] param1 = null)
    {
        if (mJO != null)
        {
            // The int result of OnClickBuy is discarded, and only the second array (userinfo) is
            // sent.
            mJO.Call<int>("OnClickBuy", param1);
        }
    }

    public void Summit(object[] param = null) { }

    public void Init(string param)
    {
        // Only the exact string "Success" reaches the delegate; any other value is ignored.
        if (param == "Success")
        {
            if (moudleDelegate != null)
            {
                moudleDelegate.InitSdkSuccessHandler(param);
            }
        }
    }
    public void LoginSuccess(string uid)
    {

        object[] strArray = { uid };
        if (moudleDelegate != null)
        {
            moudleDelegate.LoginSuccessHandler(strArray);
        }
    }
    public void LogoutSuccess(string param)
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.LogoutSuccessHandler(param);
        }
    }
    public void LoginFailure(string param) 
    {
        if (moudleDelegate != null)
        {
            moudleDelegate.LoginFailedHandler(param);
        }
    }
    public void PayCallBack(string param)
    {
        // "Other" is reported as a failure, and values not listed here are dropped.
        switch (param)
        {
            case "Success":
                if (moudleDelegate != null)
                {
                    moudleDelegate.PaySuccessHandler(param);
                }
                break;
            case "Failure":
                if (moudleDelegate != null)
                {
                    moudleDelegate.PayFailedHandler(param);
                }
                break;
            case "Cancel":
                if (moudleDelegate != null)
                {
                    moudleDelegate.PayCancelHandler(param);
                }
                break;
            case "Other":
                if (moudleDelegate != null)
                {
                    moudleDelegate.PayFailedHandler(param);
                }
                break;
            default:
                break;
        }
    }

    public void GetShopInfo(string param)
    {
        // Records are separated by '@' and fields by '|'. The first field must be an integer
        // product id, because SortList parses it.
        string[] tempStr = param.Split('@');

        tempStr = SortList(tempStr);
        shopInfoList.Clear();
        foreach (string str1 in tempStr)
        {
            Dictionary<string, string> tempDic = new Dictionary<string, string>();
            string[] strList2 = str1.Split('|');
            // A record with fewer than six fields still adds an empty dictionary, so positions in
            // the list stay in line with the sorted records.
            if (strList2.Length >= 6)
            {
                tempDic.Add("productId", strList2[0]);
                tempDic.Add("price", strList2[1]);
                tempDic.Add("price_amount", strList2[2]);
                tempDic.Add("price_currency_code", strList2[3]);
                tempDic.Add("title", strList2[4]);
                tempDic.Add("description", strList2[5]);
            }
            shopInfoList.Add(tempDic);
        }
    }
    /// <summary>
    /// Sorts the array in place by comparing each position with every later one and swapping when
    /// the earlier id is larger, giving ascending ids. Example: ids 3,1,2 become 1,3,2 at i=0, then
    /// 1,2,3 at i=1. A single record is never parsed. Otherwise a first field that is not an
    /// integer, such as an empty record, makes int.Parse throw FormatException.
    /// </summary>
    public string[] SortList(string[] param)
    {
        string changeStr;
        for (int i = 0; i < param.Length; i++)
        {
            for (int j = i + 1; j < param.Length; j++)
            {
                string[] itemI = param[i].Split('|');
                string[] itemJ = param[j].Split('|');

                // Each comparison splits both strings again; only the first field is compared.
                if (int.Parse(itemI[0]) > int.Parse(itemJ[0]))
                {
                    changeStr = param[j];
                    param[j] = param[i];
                    param[i] = changeStr;
                }
            }
        }
        return param;
    }
}
