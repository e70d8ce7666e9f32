/*
 * Requests entry into a stage by stage ID and difficulty. The stage ID is a 4-byte integer and the
 * difficulty is narrowed to one byte, 5 bytes in all.
 */
using System;

using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgToStageRequest : MsgBase
    {
        public MsgToStageRequest()
            : base((UInt16)MessageOpcode.EOpcode.ToStageRequest)
        {

        }

        // Client数据
        public int mStageID;

        /// <summary>
        /// Sent as a single byte, so only EDifficultyLevel values from 0 to 255 round-trip
        /// unchanged.
        /// </summary>
        public EDifficultyLevel mDifficultyLevel;

        protected override void ReadBinaryData(System.IO.BinaryReader br)
        {
            mStageID = br.ReadInt32();
            mDifficultyLevel = (EDifficultyLevel)br.ReadByte();
        }

        protected override void WriteBinaryData(System.IO.BinaryWriter bw)
        {
            bw.Write((Int32)mStageID);
            bw.Write((byte)mDifficultyLevel);
        }
    }
}
