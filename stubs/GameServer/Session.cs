// Stand-in game server: one client connection, framed and encrypted with the client's own DataPackage and AESCryptoUtil.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using BaseCommon;
using GlobalDefine;
using MilaZa;

namespace GameServer
{
    public class Session
    {
        // An encrypted payload grows by up to one AES block, and the frame holds the header too.
        const int MaxRawLength = DataPackage.DataPackageMaxLength - DataPackage.HeaderLength - 16;

        public Account Account;
        public int Heartbeats;
        public readonly Dictionary<byte, int> CheckCodes = new Dictionary<byte, int>();
        readonly TcpClient mClient;
        readonly NetworkStream mStream;
        readonly Game mGame;
        readonly string mEndPoint;

        public Session(TcpClient client, Game game)
        {
            mClient = client;
            mEndPoint = client.Client.RemoteEndPoint.ToString();
            mStream = client.GetStream();
            mGame = game;
        }

        public string Name
        {
            get { return mEndPoint + (Account != null ? " (" + Account.Data.mAccountName + ")" : ""); }
        }

        public void Run()
        {
            DataPackage pag = NewPackage();
            byte[] buffer = new byte[DataPackage.DataPackageMaxLength];
            try
            {
                int read;
                while ((read = mStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    int used = 0;
                    while (used < read)
                    {
                        used += pag.TryReceiveData(buffer, used, read - used);
                        if (pag.mReceiveFinished == 1)
                        {
                            Receive(pag);
                            pag.Reset();
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e.Message.StartsWith("DataPackage"))
            {
                Console.WriteLine(Name + ": " + e.Message);
            }
            Close();
        }

        void Receive(DataPackage pag)
        {
            byte[] payload = new byte[pag.PackageLength - DataPackage.HeaderLength];
            Array.Copy(pag.Buffer, pag.BufferOffset + DataPackage.HeaderLength, payload, 0, payload.Length);
            int idx = pag.GetCryptionInfo();
            if (idx >= 0)
            {
                payload = AESCryptoUtil.AESDescrypt(payload, idx);
            }
            MsgBase msg = MsgBase.ParseBytesData(payload, ClientNetMsg.ClientNetMsg.MsgMap);
            if (msg != null)
            {
                lock (mGame)
                {
                    try
                    {
                        mGame.Handle(this, msg);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(Name + ": " + msg.GetType().Name + " failed: " + e);
                    }
                }
            }
        }

        bool Fits(MsgBase msg)
        {
            return msg.BuildBytesData().Length <= MaxRawLength;
        }

        public void Send(MsgBase msg)
        {
            byte[] raw = msg.BuildBytesData();
            int idx = AESCryptoUtil.GetRandIndex();
            byte[] data = AESCryptoUtil.AESEncrypt(raw, idx);
            DataPackage pag = NewPackage();
            pag.PackRawData(data, 0, data.Length, false, idx);
            try
            {
                mStream.Write(pag.Buffer, pag.BufferOffset, pag.PackageLength);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                Console.WriteLine(Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Sends a list over as many messages as the frame size needs; make builds one message from
        /// a batch and whether it is the first and the last.
        /// </summary>
        public void SendSplit<T>(IList<T> items, Func<List<T>, bool, bool, MsgBase> make)
        {
            int i = 0;
            bool first = true;
            do
            {
                List<T> batch = new List<T>();
                while (i < items.Count)
                {
                    batch.Add(items[i]);
                    if (batch.Count > 1 && !Fits(make(batch, first, false)))
                    {
                        batch.RemoveAt(batch.Count - 1);
                        break;
                    }
                    i++;
                }
                Send(make(batch, first, i >= items.Count));
                first = false;
            }
            while (i < items.Count);
        }

        public void Close()
        {
            mClient.Close();
            lock (mGame)
            {
                mGame.Leave(this);
            }
        }

        static DataPackage NewPackage()
        {
            DataPackage pag = new DataPackage();
            pag.SetBuffer(new byte[DataPackage.DataPackageMaxLength], 0, DataPackage.DataPackageMaxLength);
            pag.Reset();
            return pag;
        }
    }
}
