/*
 * Ends a normal PVP match by returning a result byte followed by mMoney as an 8-byte integer, 9
 * bytes in all.
 */
using System;
using System.IO;
using BaseCommon;

namespace ClientNetMsg
{
    public class MsgNormalPVPFinishResponse : MsgBase
    {
        public enum EResult : byte
        {
            OK,
            AccountNotLogin,            // 帐号没有登录
            SystemError,                // 系统错误
        }

        /// <summary>
        /// The result is read before the money value, so the two must stay in this order on both
        /// sides.
        /// </summary>
        public EResult mResult;

        public Int64 mMoney;

        public MsgNormalPVPFinishResponse() : base((UInt16)MessageOpcode.EOpcode.NormalPVPFinishResponse) { }

        protected override void ReadBinaryData(System.IO.BinaryReader br)
        {
            mResult = (EResult)br.ReadByte();
            mMoney = br.ReadInt64();
        }

        protected override void WriteBinaryData(System.IO.BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            bw.Write((Int64)mMoney);
        }
    }
}
