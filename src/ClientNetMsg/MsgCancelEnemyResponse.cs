/*
 * Answers a cancel-enemy request with a single result byte, the ordinal of EResult, read and
 * written in the same position.
 */
using System;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgCancelEnemyResponse : MsgBase
    {
        /// <summary>
        /// Ordinals are 0, 1 and 2, and they are what travels on the wire, so members must keep
        /// their order.
        /// </summary>
        public enum EResult : byte
        {
            OK,
            Failed,            // 取消对战失败
            SystemError,       // 系统错误
        }

        public EResult mResult;

        public MsgCancelEnemyResponse() : base((UInt16)MessageOpcode.EOpcode.CancelEnemyResponse) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mResult = (EResult)br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
        }
    }
}
