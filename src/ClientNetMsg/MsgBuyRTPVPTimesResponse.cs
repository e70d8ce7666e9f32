/*
 * Returns the outcome of a real-time PVP times purchase as one byte, written and read as the
 * ordinal of EResult.
 */
using System;
using System.IO;
using BaseCommon;

namespace ClientNetMsg
{
    public class MsgBuyRTPVPTimesResponse : MsgBase
    {
        /// <summary>
        /// Codes run from 0 for OK to 3 for SystemError, so the order of members is part of the
        /// wire format.
        /// </summary>
        public enum EResult : byte
        {
            OK,
            AccountNotLogin,            // 帐号没有登录
            DollarNotEnough,            // 抱歉，星币不足
            SystemError,                // 系统错误
        }
        public EResult mResult;

        public MsgBuyRTPVPTimesResponse() : base((UInt16)MessageOpcode.EOpcode.BuyRTPVPTimesResponse) { }

        protected override void ReadBinaryData(System.IO.BinaryReader br)
        {
            // Any byte is accepted by the cast, so a sender using a newer code yields an unnamed
            // enum value here.
            mResult = (EResult)br.ReadByte();
        }

        protected override void WriteBinaryData(System.IO.BinaryWriter bw)
        {
            bw.Write((byte)mResult);
        }
    }
}
