/*
 * Answers a stage-entry request with a result byte followed by the stage ID as a 4-byte integer, 5
 * bytes in all.
 */
using System;

using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgToStageResponse : MsgBase
    {
        public MsgToStageResponse()
            : base((UInt16)MessageOpcode.EOpcode.ToStageResponse)
        {

        }

        /// <summary>
        /// Codes run from OK (0) through SystemError (5), and the wire value is that ordinal, so
        /// members must keep their order.
        /// </summary>
        public enum EResult : byte
        {
            OK,
            InvalidAccount,
            InvalidStage,
            AccountLevelNotEnough,

            Error,              // 未定义的逻辑错误

            SystemError,        // 系统错误
        }

        // Server数据
        public EResult mResult;
        public int mStageID;

        /// <summary>
        /// The result is read before the stage ID, matching the writer, so the two sides must
        /// change together.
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
