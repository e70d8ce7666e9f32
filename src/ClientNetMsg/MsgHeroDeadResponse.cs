/*
 * Reports a finished match: the winner's account ID, score and score gain, then the loser's
 * account ID, score and score loss, then a result byte and an end-state byte. Reader and writer
 * use the same fixed order with no length fields.
 */
using System;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgHeroDeadResponse : MsgBase
    {
        public enum EResult : byte
        {
            OK,
            SystemError,        // 系统错误
        }

        /// <summary>
        /// Normal is 0, GiveUp 1 and OffLine 2 on the wire, so members must keep their order.
        /// </summary>
        public enum EEndState : byte
        {
            Normal,
            GiveUp,              // 投降
            OffLine,             // 掉线
        }

        public Int64 mWinnerAccountID;

        public Int32 mWinnerScore;  // 胜利者的积分

        public Int32 mWinnerAddScore;  // 胜利者增加积分

        public Int64 mLoserAccountID;

        public Int32 mLoserScore;  // 失败者的积分

        public Int32 mLoserLessenScore;  // 失败者减少的积分

        public EResult mResult;

        public EEndState mEndState;

        public MsgHeroDeadResponse() : base((UInt16)MessageOpcode.EOpcode.HeroDeadResponse) { }

        /// <summary>
        /// The layout is 8 + 4 + 4 for the winner, 8 + 4 + 4 for the loser and 1 + 1 for the
        /// trailing bytes, 34 bytes in all.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            mWinnerAccountID = br.ReadInt64();
            mWinnerScore = br.ReadInt32();
            mWinnerAddScore = br.ReadInt32();

            mLoserAccountID = br.ReadInt64();
            mLoserScore = br.ReadInt32();
            mLoserLessenScore = br.ReadInt32();

            // The result byte follows the score data rather than leading the message, so all 32
            // bytes of scores are consumed before it is available.
            mResult = (EResult)br.ReadByte();
            mEndState = (EEndState)br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((Int64)mWinnerAccountID);
            bw.Write((Int32)mWinnerScore);
            bw.Write((Int32)mWinnerAddScore);

            bw.Write((Int64)mLoserAccountID);
            bw.Write((Int32)mLoserScore);
            bw.Write((Int32)mLoserLessenScore);

            bw.Write((byte)mResult);
            bw.Write((byte)mEndState);
        }
    }
}
