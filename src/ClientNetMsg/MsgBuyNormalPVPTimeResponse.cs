/*
 * Reports the outcome of a normal PVP time purchase as a single result byte, which the reader and
 * the writer handle symmetrically.
 */
using System;
using System.IO;
using BaseCommon;

namespace ClientNetMsg
{
    public class MsgBuyNormalPVPTimeResponse : MsgBase
    {
        /// <summary>
        /// The wire value is the member's ordinal, 0 to 3 in declaration order, so reordering or
        /// inserting members changes the meaning of bytes already in use.
        /// </summary>
        public enum EResult : byte
        {
            OK,
            AccountNotLogin,             // 帐号没有登录
            DollarNotEnough,             // 抱歉，星币不足
            SystemError,                // 系统错误
        }
        public EResult mResult;

        public MsgBuyNormalPVPTimeResponse() : base((UInt16)MessageOpcode.EOpcode.BuyNormalPVPTimeResponse) { }

        protected override void ReadBinaryData(System.IO.BinaryReader br)
        {
            // The cast does not validate the byte: an out-of-range value such as 9 becomes an
            // undefined EResult, not an exception.
            mResult = (EResult)br.ReadByte();
        }

        protected override void WriteBinaryData(System.IO.BinaryWriter bw)
        {
            bw.Write((byte)mResult);
        }
    }
}
