/*
 * A TCP client that tries IPv4 first and falls back to IPv6, then runs a dedicated receive thread
 * that cuts the byte stream into pooled DataPackage objects and queues the finished ones for the
 * caller to poll with GetNextPackage. Sending encrypts the payload with AESCryptoUtil, frames it
 * in a pooled package and sends it asynchronously, and the send callback returns the package to
 * the pool. Connection events go to the IClientPeerDelegate, mostly from socket callback or worker
 * threads. mWorkerThread acts as an ownership token: a worker loops only while the field still
 * refers to it, so Close or a new connection ends the old worker by clearing or replacing the
 * field. The receive queue is shared with the main thread under a lock on the list.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Net.Sockets;
using GlobalDefine;

namespace MilaZa
{
    /// <summary>
    /// 客户端连接
    /// 1. 一个单独线程用于接收消息
    /// 2. 从消息缓存区中取得新的数据包（DataPackage）拆包
    /// 3. 一个DataPackage包含完整的消息
    /// 4. 客户端需要实现Protocol接口
    /// 5. 断线请主动回收资源
    /// </summary>
    public class ClientPeer
    {
        /// <summary>
        /// The delegate may be null; every report checks it first.
        /// </summary>
        public ClientPeer(IClientPeerDelegate peerDelegate)
        {
            mDelegate = peerDelegate;
        }

        public void Connect(string ipStrWithPort)
        {
            try
            {
                string[] ipArr = ipStrWithPort.Split(":".ToCharArray());
                string ip = ipArr[0];
                int port = int.Parse(ipArr[1]);
                Connect(ip, port);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        public void Connect(string hostIp, int hostPort)
        {
            mHostAddress = hostIp;
            mPort = hostPort;
            Connect();
        }

        public void Connect()
        {
            // Needs an address and a positive port, otherwise it throws; both are set by the
            // overloads above.
            if (mHostAddress != string.Empty && mPort > 0)
            {
                try
                {
                    // Closing an existing socket first also reports OnDisconnected for it when a
                    // delegate is set.
                    if (mSocket != null)
                    {
                        this.Close();
                    }
                    mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // The callback runs on a pool thread: a failed IPv4 attempt moves on to IPv6,
                    // while a success reports OnConnected and starts a new worker, whose identity
                    // replaces any earlier worker and so ends that worker's loop.
                    mSocket.BeginConnect(mHostAddress, mPort, (IAsyncResult ar) =>
                        {   if (mSocket == null || (!mSocket.Connected))
                            {
                                UnityEngine.Debug.Log("IPv4 connection failed. Try use IPv6 connection");
                                mSocket = null;
                                try
                                {
                                    ConnnectIpv6();
                                }
                                catch (Exception e)
                                {
                                    // The IPv6 attempt can fail at once, for example on an IPv4 address.
                                    Console.WriteLine(e.ToString());
                                    if (mDelegate != null)
                                    {
                                        mDelegate.OnDisconnected(this);
                                    }
                                }
                            }
                            else
                            {
                                UnityEngine.Debug.Log("IPv4 connection success");
                                if (mDelegate != null)
                                {
                                    mDelegate.OnConnected(mHostAddress + ":" + mPort, this);
                                }
                                mWorkerThread = new System.Threading.Thread(WorkerThread);
                                mWorkerThread.Start();
                                mSocket.EndConnect(ar);
                            }
                        }
                        , null);
                    
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    this.Close();
                    if (mDelegate != null)
                    {
                        mDelegate.OnDisconnected(this);
                    }
                }
            }
            else
            {
                throw new Exception("Connection failed :" + mHostAddress + ":" + mPort);
            }
        }
        /// <summary>
        /// Uses a separate socket and publishes it to mSocket only after it connects, so Connected
        /// stays false until then.
        /// </summary>
        private void ConnnectIpv6()
        {
            Socket socketV6 = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
            socketV6.BeginConnect(mHostAddress, mPort, (IAsyncResult ar1) =>
            {
                if (!socketV6.Connected)
                {
                    UnityEngine.Debug.Log("IPv6 connection failed");
                    if (mDelegate != null)
                    {
                        mDelegate.OnDisconnected(this);
                    }
                }
                else
                {
                    UnityEngine.Debug.Log("IPv6 connection success");
                    if (mDelegate != null)
                    {
                        mDelegate.OnConnected(mHostAddress + ":" + mPort, this);
                    }
                    // The worker starts before mSocket is assigned; it sleeps in 300 ms steps
                    // while mSocket is null, so it simply waits for the next line.
                    mWorkerThread = new System.Threading.Thread(WorkerThread);
                    mWorkerThread.Start();
                    mSocket = socketV6;
                }
                try
                {
                    // EndConnect runs on both paths, and its failure is only printed because the
                    // outcome has already been reported.
                    socketV6.EndConnect(ar1);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }

            }, null);
        }
        /// <summary>
        /// Releases the worker thread, reports OnDisconnected whenever a socket existed, even one
        /// that never connected, then returns the partial receive package to the pool.
        /// </summary>
        public void Close()
        {
            // Clearing the field first releases the worker (Thread.Abort is not supported on .NET):
            // its loop ends, and the read that closing the socket breaks ends quietly.
            mWorkerThread = null;
            if (mSocket != null)
            {
                if (mSocket.Connected == true)
                {
                    mSocket.Close();
                }
                if (mDelegate != null)
                {
                    mDelegate.OnDisconnected(this);
                }
            }
            mSocket = null;
            // A half-built receive package is returned to the pool here, so its bytes are dropped
            // and the next connection starts with a fresh package.
            if (mCurReceivePackage != null)
            {
                DataPackageMgr.Instance.Push(mCurReceivePackage);
                mCurReceivePackage = null;
            }
        }

        /// <summary>
        /// Reads the live socket state; it is false before any socket exists and after Close.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (mSocket != null)
                {
                    return mSocket.Connected;
                }
                return false;
            }
        }

        /// <summary>
        /// Loops until Close or a new connection replaces it, sleeping 300 ms while no connected socket is present.
        /// </summary>
        void WorkerThread()
        {
            // Comparing the field with the current thread is what lets Close and a reconnect stop
            // an old worker without aborting it.
            while (mWorkerThread == Thread.CurrentThread)
            {
                if (mSocket != null && mSocket.Connected == true)
                {
                    Receive();
                }
                else
                {
                    System.Threading.Thread.Sleep(300);
                }
            }
        }


        #region Receive Data
        void Receive()
        {
            try
            {
                // Blocks until data arrives; one read returns at most 4096 bytes, which may hold
                // parts of several packages.
                int readLen = mSocket.Receive(mReceiveTempBuffer, mReceiveTempBuffer.Length, SocketFlags.None);
                if (readLen > 0)
                {
                    int hasRead = 0;
                    // Each pass feeds the rest of the read to the current package. For example,
                    // 100 bytes holding two 50-byte packages: the first pass uses 50 and queues
                    // the finished package, and the second pops a new package and uses the other
                    // 50. A package cut off at the end of the read stays in mCurReceivePackage for
                    // the next read.
                    while (hasRead < readLen)
                    {
                        if (mCurReceivePackage == null)
                        {
                            mCurReceivePackage = DataPackageMgr.Instance.Pop();
                        }
                        int dataLen = mCurReceivePackage.TryReceiveData(mReceiveTempBuffer, hasRead, readLen - hasRead);
                        hasRead += dataLen;
                        // A valid header whose body is still incomplete just carries on; only a
                        // package whose remaining length reached zero is queued.
                        if (mCurReceivePackage.mPrefixCheckState == DataPackage.EPrefixState.CheckedValid)
                        {
                            //data complete
                            if (mCurReceivePackage.mReceiveFinished == (byte)1)
                            {
                                // The list is shared with GetNextPackage on the main thread, hence
                                // the lock; a package that is already queued throws and ends in
                                // the catch below, which closes the connection.
                                lock (mReceivePackageList)
                                {
                                    if (mReceivePackageList.Contains(mCurReceivePackage))
                                    {
                                        throw new Exception("abs");
                                    }
                                    else
                                    {
                                        mReceivePackageList.Add(mCurReceivePackage);
                                        mCurReceivePackage = null;
                                    }
                                }
                            }
                        }
                        else if (mCurReceivePackage.mPrefixCheckState == DataPackage.EPrefixState.CheckedInvalid)
                        {
                            if (mCurReceivePackage != null)
                            {
                                DataPackageMgr.Instance.Push(mCurReceivePackage);
                                mCurReceivePackage = null;
                            }
                            this.Close();
                        }

                    }
                }
                else
                {
                    // A zero-length read means the remote end closed the stream.
                    if (mCurReceivePackage != null)
                    {
                        DataPackageMgr.Instance.Push(mCurReceivePackage);
                        mCurReceivePackage = null;
                    }
                    this.Close();
                }
            }
            // A worker that Close has released (or aborted, on the engine) returns its package, prints and closes nothing.
            catch (Exception e) when (e is ThreadAbortException || mWorkerThread != Thread.CurrentThread)
            {
                if (mCurReceivePackage != null)
                {
                    DataPackageMgr.Instance.Push(mCurReceivePackage);
                    mCurReceivePackage = null;
                }
            }
            catch (Exception e)
            {
                if (mCurReceivePackage != null)
                {
                    DataPackageMgr.Instance.Push(mCurReceivePackage);
                    mCurReceivePackage = null;
                }
                Console.WriteLine(e.ToString());
                this.Close();
            }

        }
        #endregion

        #region User Methods
        /// <summary>
        /// Returns the oldest finished package and removes it from the queue, or null when none is
        /// ready.
        /// </summary>
        public DataPackage GetNextPackage()
        {
            lock (mReceivePackageList)
            {
                DataPackage pag = null;
                if (mReceivePackageList.Count > 0)
                {
                    pag = mReceivePackageList[0];
                    mReceivePackageList.RemoveAt(0);
                }
                return pag;
            }
        }
        #endregion

        public void SendData(byte[] byteData, int startIdx, int count)
        {
            // Does nothing, without any report, when there is no connected socket.
            if (mSocket == null || (mSocket != null && mSocket.Connected == false))
            {
                return;
            }
            DataPackage pag = DataPackageMgr.Instance.Pop();
            try
            {
                // A random key index is drawn for each message and written into the header through
                // PackRawData; on receipt, GetCryptionInfo reads it back for decryption.
                int randIndex = AESCryptoUtil.GetRandIndex();
                byte[] encrypBuffer = AESCryptoUtil.AESEncrypt(byteData, randIndex, startIdx, count);
                // PackRawData throws when the encrypted bytes plus the 10-byte header exceed 4096;
                // the catch then returns the package and closes the connection.
                pag.PackRawData(encrypBuffer, 0, encrypBuffer.Length, false, randIndex);
                mSocket.BeginSend(pag.Buffer, pag.BufferOffset, pag.PackageLength, SocketFlags.None,
                    new AsyncCallback(SendCallback), pag);
            }
            catch (Exception)
            {
                if (pag != null)
                {
                    DataPackageMgr.Instance.Push(pag);
                }
                this.Close();
            }
        }
        private void SendCallback(IAsyncResult ar)
        {
            // The package is returned to the pool as soon as the send completes, whether or not
            // EndSend succeeds; a failed send closes the connection.
            DataPackageMgr.Instance.Push((DataPackage)ar.AsyncState);
            try
            {
                mSocket.EndSend(ar);
                if (mDelegate != null)
                {
                    mDelegate.OnSendDataDone(this);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                this.Close();
            }
        }

        /// <summary>
        /// Empty until a Connect overload sets it, which makes the parameterless Connect throw.
        /// </summary>
        private string mHostAddress = string.Empty;
        private int mPort;
        private Socket mSocket;
        /// <summary>
        /// Identity of the single worker allowed to run; it is replaced on each successful connect
        /// and cleared by Close.
        /// </summary>
        private Thread mWorkerThread;
        private IClientPeerDelegate mDelegate;

        /// <summary>
        /// The package the worker is currently filling; it goes back to the pool on close or on
        /// error.
        /// </summary>
        private DataPackage mCurReceivePackage;
        private List<DataPackage> mReceivePackageList = new List<DataPackage>();
        /// <summary>
        /// Scratch buffer for one Socket.Receive call, reused by every read.
        /// </summary>
        private byte[] mReceiveTempBuffer = new byte[4096];
    }
}
