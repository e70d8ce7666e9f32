/*
 * Unity component that owns the game's ClientPeer, turns queued packages into messages on the main
 * thread in Update, and dispatches each message to the handlers registered for its code. Awake
 * publishes the static instance and fills the package pool. A RedirectNotice message stops
 * processing for that frame and reconnects to the address it carries. As the peer delegate, it
 * turns a drop of the current peer into a GameDisconnect event on the main thread.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Threading;
using MilaZa;
using ClientNetMsg;
using BaseCommon;
using System.IO;
using GlobalDefine;

/// <summary>
/// TcpClient单例
/// TcpClient
/// </summary>
public class NetMgr : MonoBehaviour, IClientPeerDelegate
{
    private ClientPeer mPeer;
    private Thread mServiceThread;
    private Dictionary<EMsgCode, List<NetMsgHandler>> mNetMsgDelegateMap =
        new Dictionary<EMsgCode, List<NetMsgHandler>>();
    public void Awake()
    {
        mInstance = this;
        // Ten pooled packages of 4096 bytes serve both receiving and sending; this has to run
        // before any Connect.
        DataPackageMgr.Instance.Init(/*maximum recv and send package:*/10, DataPackage.DataPackageMaxLength);
    }

    public void OnDestroy()
    {
        if (mServiceThread != null && mServiceThread.IsAlive == true)
        {
            mServiceThread.Abort();
            mServiceThread = null;
        }
        if (mPeer != null)
        {
            mPeer.Close();
        }
    }


    public void Update()
    {
        if (mPeer == null)
        {
            return;
        }

        // Messages wait in the peer's queue while it is not connected.
        if (mPeer.Connected == false)
        {
            return;
        }

        MsgBase msg = this.GetNextMsg();
        bool bIsRedireted = false;
        // Drains every queued message in one frame and stops at a redirect; messages queued after
        // the redirect are not handled.
        while (msg != null && bIsRedireted==false)
        {
            if (msg.mMsgCode == (short)EMsgCode.RedirectNotice)
            {
                MsgRedirectNotice redirect = msg as MsgRedirectNotice;
                // Reconnecting runs on a pool thread, so Connect here races with this Update and
                // with the receive thread.
                ThreadPool.QueueUserWorkItem(obj =>
                {
                    Connect(redirect.mIP + ":" + redirect.mPort, "Connector" );
                }
                );
                bIsRedireted = true;
                break;
            }
            else
            {
                HandleMsg(msg);
                msg = this.GetNextMsg();
                // Called once for each handled message.
                MsgReceive.instance.MsgIsReceive();
            }
            
            
        }
    }

    MsgBase GetNextMsg()
    {
        MsgBase msg = null;
        if (mPeer == null)
        {
            return null;
        }
        DataPackage pag = mPeer.GetNextPackage();
        if (pag != null)
        {
            // The stream covers only this package's slice, and reading starts after the 10-byte
            // header.
            MemoryStream ms = new MemoryStream(pag.Buffer, pag.BufferOffset, pag.PackageLength);
            BinaryReader br = new BinaryReader(ms);
            ms.Seek((long)DataPackage.HeaderLength, SeekOrigin.Begin);
            int cryptIdx = pag.GetCryptionInfo();
            // A negative index means a plain payload parsed straight from the stream; otherwise
            // the PackageLength - 10 payload bytes are first decrypted with that key index, e.g. a
            // 58-byte package gives 48 bytes to decrypt.
            if (cryptIdx < 0)
            {
                msg = MsgBase.ParseBytesData(br, ClientNetMsg.ClientNetMsg.MsgMap);
            }
            else
            {
                msg = MsgBase.ParseBytesData(AESCryptoUtil.AESDescrypt(br.ReadBytes(pag.PackageLength - DataPackage.HeaderLength), cryptIdx), ClientNetMsg.ClientNetMsg.MsgMap);
            }
        }
        return msg;
    }


    public void Connect(string serverAddressWithPort, string serverName)
    {
        UnityEngine.Debug.Log("Connecting to:" + serverAddressWithPort);
        if (mServiceThread != null && mServiceThread.IsAlive == true)
        {
            mServiceThread.Abort();
            mServiceThread = null;
        }

        if (mPeer != null)
        {
            // Cleared before the close, so closing on purpose is not reported as a drop.
            ClientPeer old = mPeer;
            mPeer = null;
            old.Close();
        }

        mPeer = new ClientPeer(this);
        UnityEngine.Debug.Log("Connecting to server: " + serverAddressWithPort);
        mPeer.Connect(serverAddressWithPort);
    }

    public void SendMsg(MsgBase msg, bool encrypt = true, bool relieable = true, byte channel = 0)
    {
        byte[] rawData = msg.BuildBytesData();
        mPeer.SendData(rawData, 0, rawData.Length);
        short codes = msg.mMsgCode;
        // Sending any code outside this set calls MsgCountBegin.
        if (codes != 7 && codes != 99 && codes != 131 && codes != 134 && codes != 136 &&
                codes != 139 && codes != 141 && codes != 143 && codes != 145 && codes != 147 &&
                codes != 149 && codes != 151 && codes != 153 && codes != 155 && codes != 156 &&
                codes != 158 && codes != 70 && codes != 102 && codes != 159)
        {
            MsgReceive.instance.MsgCountBegin();
        }
    }

    /// <summary>
    /// Keeps one list per code; adding the same handler twice for a code has no effect.
    /// </summary>
    public void AddNetMsgHandler(EMsgCode msgID, NetMsgHandler handler)
    {
        if (mNetMsgDelegateMap.ContainsKey(msgID))
        {
            List<NetMsgHandler> handlerList = mNetMsgDelegateMap[msgID];
            if (handlerList.Contains(handler) == false)
            {
                handlerList.Add(handler);
            }
        }
        else
        {
            List<NetMsgHandler> newList = new List<NetMsgHandler>();
            newList.Add(handler);
            mNetMsgDelegateMap.Add(msgID, newList);
        }
    }
    /// <summary>
    /// Unknown codes and handlers are ignored, and a list emptied this way stays in the map.
    /// </summary>
    public void RemoveNetMsgHandler(EMsgCode msgID, NetMsgHandler handler)
    {
        if (mNetMsgDelegateMap.ContainsKey(msgID))
        {
            List<NetMsgHandler> handlerList = mNetMsgDelegateMap[msgID];
            handlerList.Remove(handler);
        }
    }

    /// <summary>
    /// Handlers run in registration order; a handler that adds or removes a handler for the same
    /// code during the call makes the foreach throw.
    /// </summary>
    void HandleMsg(MsgBase msg)
    {
        if (mNetMsgDelegateMap.ContainsKey((EMsgCode)msg.mMsgCode))
        {
            List<NetMsgHandler> handlerList = mNetMsgDelegateMap[(EMsgCode)msg.mMsgCode];
            foreach (NetMsgHandler handler in handlerList)
            {
                handler(msg);
            }
        }

    }
    #region IClientPeerDelegate Impl
    /// <summary>
    /// Runs on the socket callback thread, not on Unity's main thread.
    /// </summary>
    public void OnConnected(string addressWithPort, ClientPeer peer)
    {
        UnityEngine.Debug.Log("Connected");
        PlayerMgr.GetInstance().mConnected = true;
    }

    public void OnDisconnected(ClientPeer peer)
    {
        // Called from network threads: a drop of the current peer is handed to the main thread.
        Console.WriteLine("Disconnected");
        if (peer == mPeer)
        {
            EventMgr.AddActionToMainThread(() => EventMgr.FireEvent("GameDisconnect", null));
        }
    }

    public void OnErrorInfo(string error, ClientPeer peer)
    {
        UnityEngine.Debug.LogError("NetError:" + error);
        // Closing here reports OnDisconnected, which fires GameDisconnect when the peer is the
        // current one.
        peer.Close();
    }

    public void OnSendDataDone(ClientPeer peer)
    {

    }
    #endregion


    public static NetMgr mInstance = null;
}
