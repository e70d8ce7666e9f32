/*
 * A lazily created singleton that routes the game's SDK requests (init, login, logout, exit, role
 * events, payment and submit) to one channel module, picked by
 * StaticDataMgr.mInstance.eversionType. InitSdk has to run first. It gets the module for the
 * current type from MoudleFactory, stores it in a dictionary under that type, and initializes it.
 * Every other method looks up the module for the current type at the moment of the call. If none
 * is registered, it logs "sdk not exist!" and returns, so calls made before InitSdk do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChannelsSdkMgr
{

    /// <summary>
    /// Holds the module returned by the most recent factory call; every dispatch reads moudleDic
    /// instead.
    /// </summary>
    private MoudleBase moudle;
    /// <summary>
    /// The single shared instance, created on the first GetInstance call because the constructor is
    /// private.
    /// </summary>
    private static ChannelsSdkMgr sdkHandler;

    /// <summary>
    /// Maps each version type to the module registered for it; lookups always use the current
    /// eversionType.
    /// </summary>
    private Dictionary<mEversionType, MoudleBase> moudleDic = new Dictionary<mEversionType, MoudleBase>();



    private ChannelsSdkMgr()
    {
    }

    public static ChannelsSdkMgr GetInstance()
    {
        if (sdkHandler == null)
        {
            sdkHandler = new ChannelsSdkMgr();
        }

        return sdkHandler;
    }
    /// <summary>
    /// Initializs a SDK.
    /// </summary>
    /// <param name="Delegate">Moudle delegate 回调</param>
    public void InitSdk(MoudleDelegate Delegate)
    {
        Debug.Log("\r\nInitSDK\r\n");

        // The factory attaches Delegate to the module it finds, so the callbacks reach this
        // delegate from here on.
        moudle = MoudleFactory.GetMoudle(Delegate);

        Debug.Log("\r\nMoudle == null? : " + (moudle == null) + "\r\n");

        // When this type already has an entry, the newly returned module is not stored, and the
        // first one registered stays in use.
        if (!moudleDic.ContainsKey(StaticDataMgr.mInstance.eversionType))
        {
            moudleDic.Add(StaticDataMgr.mInstance.eversionType, moudle);
        }

        Debug.Log("\r\nDicChildCount : " + moudleDic.Count + "\r\n");

        // Initializes whichever module is stored for the current type, which may be one from an
        // earlier call.
        moudleDic[StaticDataMgr.mInstance.eversionType].InitSdk();
    }

    public void LoginGame()
    {
        // Guard shared by all the dispatch methods: an unregistered type logs and returns without
        // throwing.
        if (!moudleDic.ContainsKey(StaticDataMgr.mInstance.eversionType))
        {
            Debug.Log(StaticDataMgr.mInstance.eversionType.ToString() + " sdk not exist!");
            return;
        }
        moudleDic[StaticDataMgr.mInstance.eversionType].LoginGame();
    }


    public void LogoutGame()
    {
        if (!moudleDic.ContainsKey(StaticDataMgr.mInstance.eversionType))
        {
            Debug.Log(StaticDataMgr.mInstance.eversionType.ToString() + " sdk not exist!");
            return;
        }
        moudleDic[StaticDataMgr.mInstance.eversionType].LogoutGame();
    }

    public void ExitGame()
    {
        if (!moudleDic.ContainsKey(StaticDataMgr.mInstance.eversionType))
        {
            Debug.Log(StaticDataMgr.mInstance.eversionType + " sdk not exist!");
            return;
        }
        moudleDic[StaticDataMgr.mInstance.eversionType].ExitGmae();
    }

    //市场用到的
    //部分需要 部分不需要
    public void CreateRole(object[] param = null)
    {
        if (!moudleDic.ContainsKey(StaticDataMgr.mInstance.eversionType))
        {
            Debug.Log(StaticDataMgr.mInstance.eversionType + " sdk not exist!");
            return;
        }
        moudleDic[StaticDataMgr.mInstance.eversionType].CreateRole(param);
    }

    public void EnterGame(object[] param = null)
    {
        if (!moudleDic.ContainsKey(StaticDataMgr.mInstance.eversionType))
        {
            Debug.Log(StaticDataMgr.mInstance.eversionType + " sdk not exist!");
            return;
        }
        moudleDic[StaticDataMgr.mInstance.eversionType].EnterGame(param);
    }

    public void UpdateRole(object[] param = null)
    {
        if (!moudleDic.ContainsKey(StaticDataMgr.mInstance.eversionType))
        {
            Debug.Log(StaticDataMgr.mInstance.eversionType + " sdk not exist!");
            return;
        }
        moudleDic[StaticDataMgr.mInstance.eversionType].UpdateRole(param);
    }

    /// <summary>
    /// order and userinfo become the module's first and second arguments; several modules forward
    /// only the second.
    /// </summary>
    public void Paymoney(object[] order = null, object[] userinfo = null)
    {
        if (!moudleDic.ContainsKey(StaticDataMgr.mInstance.eversionType))
        {
            Debug.Log(StaticDataMgr.mInstance.eversionType + " sdk not exist!");
            return;
        }
        moudleDic[StaticDataMgr.mInstance.eversionType].Paymoney(order, userinfo);
    }

    public void Summit(object[] param = null)
    {
        if (!moudleDic.ContainsKey(StaticDataMgr.mInstance.eversionType))
        {
            Debug.Log(StaticDataMgr.mInstance.eversionType + " sdk not exist!");
            return;
        }
        moudleDic[StaticDataMgr.mInstance.eversionType].Summit(param);
    }



}
