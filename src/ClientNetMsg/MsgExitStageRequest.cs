/*
 * Carries a result code and a stage ID for leaving a stage. The result code, Success (0) or Error
 * (1), travels as one byte and the stage ID as a 4-byte integer.
 */
using System;

using BaseCommon;
using System.IO;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgExitStageRequest : MsgBase
    {
        public enum EResult : byte
        {
            Success,

            Error,              // 未定义的逻辑错误
        }

        public MsgExitStageRequest()
            : base((UInt16)MessageOpcode.EOpcode.ExitStageRequest)
        {

        }

        public EResult mResult;

        public int mStageID;

        /// <summary>
        /// The body is 5 bytes, result first, so reader and writer must keep this order.
        /// </summary>
        protected override void ReadBinaryData(System.IO.BinaryReader br)
        {
            mResult = (EResult)br.ReadByte();
            mStageID = br.ReadInt32();
        }

        protected override void WriteBinaryData(System.IO.BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            bw.Write((int)mStageID);
        }
    }
}
