/*
 * Tests the wire layer on its own, without the game. A loopback TcpListener plays the server
 * against a real ClientPeer. ReadFrame and Frame are the server side's reader and writer,
 * WaitPackage polls the peer's receive queue, and Decode parses what the peer collected. A crypt
 * index of -1 means plain, and 0 or more names an AES transform. The last test calls DataPackage
 * directly to check its limits and the reassembly of a split header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BaseCommon;
using ClientNetMsg;
using GlobalDefine;
using MilaZa;
using Xunit;

namespace CardGame.Tests
{
    /// <summary>
    /// The client's protocol: ClientPeer frames and encrypts what MsgBase builds, DataPackage takes
    /// frames apart, and the code-to-class map turns them back into messages.
    /// </summary>
    public class ProtocolTests
    {
        class PeerEvents : IClientPeerDelegate
        {
            /// <summary>
            /// The tests wait only on connect and disconnect; the other callbacks ignore their
            /// events.
            /// </summary>
            public readonly ManualResetEventSlim Connected = new ManualResetEventSlim();
            public void OnConnected(string hostAddressWithPort, ClientPeer peer) { Connected.Set(); }
            public readonly ManualResetEventSlim Disconnected = new ManualResetEventSlim();
            public void OnDisconnected(ClientPeer peer) { Disconnected.Set(); }
            public void OnErrorInfo(string error, ClientPeer peer) { }
            public void OnSendDataDone(ClientPeer peer) { }
        }

        // Reads one frame the way ClientPeer's receive loop does, and decodes it as NetMgr does.
        static MsgBase ReadFrame(Stream stream, out int cryptIdx)
        {
            // Feeds the package one byte at a time until it reports a whole frame, which also
            // passes through every partial-header state. If the stream closes, Read returns 0 and
            // the assertion fails.
            DataPackage pag = DataPackageMgr.Instance.Pop();
            byte[] one = new byte[1];
            while (pag.mReceiveFinished == 0)
            {
                Assert.Equal(1, stream.Read(one, 0, 1));
                pag.TryReceiveData(one, 0, 1);
            }
            // The header is dropped from the payload; decryption happens only when the crypt byte
            // gives an index.
            cryptIdx = pag.GetCryptionInfo();
            byte[] payload = new byte[pag.PackageLength - DataPackage.HeaderLength];
            Buffer.BlockCopy(pag.Buffer, pag.BufferOffset + DataPackage.HeaderLength, payload, 0, payload.Length);
            if (cryptIdx >= 0)
            {
                payload = AESCryptoUtil.AESDescrypt(payload, cryptIdx);
            }
            return MsgBase.ParseBytesData(payload, ClientNetMsg.ClientNetMsg.MsgMap);
        }

        static byte[] Frame(MsgBase msg, int cryptIdx)
        {
            byte[] body = msg.BuildBytesData();
            if (cryptIdx >= 0)
            {
                // The body is encrypted before framing, so the header describes the ciphertext
                // length.
                body = AESCryptoUtil.AESEncrypt(body, cryptIdx);
            }
            DataPackage pag = new DataPackage();
            // The buffer has the maximum frame length, so any body that PackRawData accepts fits.
            pag.SetBuffer(new byte[DataPackage.DataPackageMaxLength], 0, DataPackage.DataPackageMaxLength);
            pag.PackRawData(body, 0, body.Length, false, cryptIdx);
            byte[] frame = new byte[pag.PackageLength];
            Buffer.BlockCopy(pag.Buffer, pag.BufferOffset, frame, 0, frame.Length);
            return frame;
        }

        static DataPackage WaitPackage(ClientPeer peer)
        {
            // Waits up to 10 seconds of wall time, polling every 10 ms; on timeout pag is null and
            // Assert.NotNull fails.
            DateTime end = DateTime.Now.AddSeconds(10);
            DataPackage pag;
            while ((pag = peer.GetNextPackage()) == null && DateTime.Now < end)
            {
                Thread.Sleep(10);
            }
            Assert.NotNull(pag);
            return pag;
        }

        static MsgBase Decode(DataPackage pag)
        {
            // The stream covers only this package's slice, so Seek to HeaderLength is relative to
            // the frame start and not to the shared buffer.
            MemoryStream ms = new MemoryStream(pag.Buffer, pag.BufferOffset, pag.PackageLength);
            BinaryReader br = new BinaryReader(ms);
            ms.Seek(DataPackage.HeaderLength, SeekOrigin.Begin);
            int idx = pag.GetCryptionInfo();
            if (idx < 0)
            {
                return MsgBase.ParseBytesData(br, ClientNetMsg.ClientNetMsg.MsgMap);
            }
            // Encrypted bodies are read out in full, decrypted, then parsed; plain ones are parsed
            // straight from the reader.
            return MsgBase.ParseBytesData(AESCryptoUtil.AESDescrypt(br.ReadBytes(pag.PackageLength - DataPackage.HeaderLength), idx), ClientNetMsg.ClientNetMsg.MsgMap);
        }

        [Fact]
        public void MessagesRoundTripOverLoopbackSocket()
        {
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            PeerEvents events = new PeerEvents();
            ClientPeer peer = new ClientPeer(events);
            try
            {
                peer.Connect("127.0.0.1:" + port);
                using (TcpClient server = listener.AcceptTcpClient())
                {
                    Assert.True(events.Connected.Wait(5000));
                    NetworkStream stream = server.GetStream();

                    // client -> server: always encrypted
                    MsgLoginRequest login = new MsgLoginRequest();
                    login.mName = "player";
                    login.mPassword = "secret";
                    login.mCheckcode = 4242;
                    byte[] data = login.BuildBytesData();
                    // SendData gets plain bytes, and the index check below shows the peer
                    // encrypted them on the way out.
                    peer.SendData(data, 0, data.Length);
                    int idx;
                    MsgLoginRequest got = Assert.IsType<MsgLoginRequest>(ReadFrame(stream, out idx));
                    Assert.True(idx >= 0);
                    Assert.Equal("player", got.mName);
                    Assert.Equal("secret", got.mPassword);
                    Assert.Equal(4242, got.mCheckcode);

                    // server -> client: a list split over two messages, one plain and one encrypted
                    MsgStageStatusNotice first = new MsgStageStatusNotice();
                    first.mNeedClear = true;
                    first.mIsOver = false;
                    first.mStageStatus.Add(EStageState.UnLock);
                    MsgStageStatusNotice last = new MsgStageStatusNotice();
                    last.mStageStatus.Add(EStageState.Pass);
                    // One plain frame and one with transform 7, written in a single call, so the
                    // peer must split two frames out of one read.
                    byte[] a = Frame(first, -1), b = Frame(last, 7);
                    byte[] both = new byte[a.Length + b.Length];
                    Buffer.BlockCopy(a, 0, both, 0, a.Length);
                    Buffer.BlockCopy(b, 0, both, a.Length, b.Length);
                    stream.Write(both, 0, both.Length);

                    MsgStageStatusNotice r1 = Assert.IsType<MsgStageStatusNotice>(Decode(WaitPackage(peer)));
                    MsgStageStatusNotice r2 = Assert.IsType<MsgStageStatusNotice>(Decode(WaitPackage(peer)));
                    Assert.True(r1.mNeedClear);
                    Assert.False(r1.mIsOver);
                    Assert.True(r2.mIsOver);
                    // Each list field arrives in its own message, with its own value.
                    Assert.Equal(new List<EStageState> { EStageState.UnLock }, r1.mStageStatus);
                    Assert.Equal(new List<EStageState> { EStageState.Pass }, r2.mStageStatus);
                }
            }
            finally
            {
                peer.Close();
                listener.Stop();
            }
        }

        [Fact]
        public void ConnectToAClosedPortIsReportedAsADisconnect()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping the listener at once leaves a port that nobody listens on.
            listener.Stop();
            PeerEvents events = new PeerEvents();
            ClientPeer peer = new ClientPeer(events);
            peer.Connect("127.0.0.1:" + port);
            // A refused connect must reach OnDisconnected within 5 seconds, not OnConnected.
            Assert.True(events.Disconnected.Wait(5000));
            // (an exception left on the socket's callback threads would end the test host here)
            Thread.Sleep(500);
            Assert.False(events.Connected.IsSet);
        }

        [Fact]
        public void FrameRulesLengthAndCryptByte()
        {
            DataPackage pag = new DataPackage();
            pag.SetBuffer(new byte[DataPackage.DataPackageMaxLength], 0, DataPackage.DataPackageMaxLength);

            // a payload that doesn't fit in 4096 bytes with the header is refused
            Assert.Throws<Exception>(() => pag.PackRawData(new byte[DataPackage.DataPackageMaxLength - DataPackage.HeaderLength + 1], 0, DataPackage.DataPackageMaxLength - DataPackage.HeaderLength + 1));

            // plain vs encrypted crypt byte
            pag.PackRawData(new byte[4], 0, 4, false, -1);
            // A plain pack stores the complement of 20 as its crypt byte, which reads back as -1.
            Assert.Equal(unchecked((byte)~20), pag.CryptionSign);
            Assert.Equal(-1, pag.GetCryptionInfo());
            // Every transform index from 0 to TransformCnt - 1 round-trips through the crypt byte.
            for (int i = 0; i < AESCryptoUtil.TransformCnt; i++)
            {
                pag.PackRawData(new byte[4], 0, 4, false, i);
                Assert.Equal(i, pag.GetCryptionInfo());
            }

            // a header announcing more than 4096 bytes, or a wrong prefix, marks the package invalid
            byte[] header = new byte[DataPackage.HeaderLength];
            // The first 2 bytes are the prefix and the next 4 the length; a length of max + 1
            // makes TryReceiveData throw and marks the prefix CheckedInvalid.
            Buffer.BlockCopy(BitConverter.GetBytes((short)0x65A4), 0, header, 0, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(DataPackage.DataPackageMaxLength + 1), 0, header, 2, 4);
            DataPackage rx = DataPackageMgr.Instance.Pop();
            Assert.Throws<Exception>(() => rx.TryReceiveData(header, 0, header.Length));
            Assert.Equal(DataPackage.EPrefixState.CheckedInvalid, rx.mPrefixCheckState);
            // Packages are pushed back so the pool keeps its count for later tests.
            DataPackageMgr.Instance.Push(rx);
            // Zeroing a prefix byte also makes the header fail.
            header[0] = 0;
            rx = DataPackageMgr.Instance.Pop();
            Assert.Throws<Exception>(() => rx.TryReceiveData(header, 0, header.Length));
            DataPackageMgr.Instance.Push(rx);

            // a header split over two reads is joined before it is checked
            byte[] frame = Frame(new MsgCheckcodeRequest(), 3);
            rx = DataPackageMgr.Instance.Pop();
            // 4 bytes are accepted but fall short of a header, so the state is HeaderNotEnough
            // until the rest arrives.
            Assert.Equal(4, rx.TryReceiveData(frame, 0, 4));
            Assert.Equal(DataPackage.EPrefixState.HeaderNotEnough, rx.mPrefixCheckState);
            // The second call consumes everything else and finishes the frame, which then decodes
            // as the original message.
            Assert.Equal(frame.Length - 4, rx.TryReceiveData(frame, 4, frame.Length - 4));
            Assert.Equal((byte)1, rx.mReceiveFinished);
            Assert.IsType<MsgCheckcodeRequest>(Decode(rx));
        }
    }
}
