/*
 * Notifies a player that a real-time PVP room was created, or why it was not. It carries the room
 * ID, a result byte and the opponent's account ID, hero proto ID, nickname, rankings, score and
 * hero level.
 */
using System;
using System.IO;
using BaseCommon;

namespace ClientNetMsg
{
    public class MsgRTPVPCreateGameRoomNotice : MsgBase
    {
        public enum EResult : byte
        {
            /// <summary>
            /// Ordinals 0 to 4 travel as the result byte, so members must keep their order.
            /// </summary>
            Success,                               // 创建对战房间成功
            Failed,                                // 创建对战房间失败
            AccountNotLogin,                       // 帐号没有登录
            NormalPvpTimesNotEnough,               // 今日对战次数不足
            EveryDayPVPRTTimeNotEnough,            // 要生气啦，兄弟！先等会再来啵。
        }
        public int mGameRoomID;       
        public EResult mResult;
        public Int64 mEnemyAccountID;
        public int mEnemyHeroProtoID;
        /// <summary>
        /// Initialized to an empty string so that a notice without opponent data can still be
        /// written, because BinaryWriter throws on a null string.
        /// </summary>
        public string mEnemyNickName = String.Empty;
        public Int64 mEnemyRankings;
        public Int64 mEnemySocre;
        public int mEnemyHeroLevel;

        public MsgRTPVPCreateGameRoomNotice() : base((UInt16)MessageOpcode.EOpcode.RTPVPCreateGameRoomNotice) { }

        /// <summary>
        /// The room ID precedes the result byte here, unlike most messages, which lead with the
        /// result.
        /// </summary>
        protected override void ReadBinaryData(System.IO.BinaryReader br)
        {
            mGameRoomID = br.ReadInt32();
            mResult = (EResult)br.ReadByte();
            mEnemyAccountID = br.ReadInt64();
            mEnemyHeroProtoID = br.ReadInt32();
            // The nickname is length-prefixed, so the following 8 + 8 + 4 bytes start wherever the
            // string ends.
            mEnemyNickName = br.ReadString();
            mEnemyRankings = br.ReadInt64();
            mEnemySocre = br.ReadInt64();
            mEnemyHeroLevel = br.ReadInt32();
        }

        protected override void WriteBinaryData(System.IO.BinaryWriter bw)
        {
            bw.Write((Int32)mGameRoomID);
            bw.Write((byte)mResult);
            bw.Write((Int64)mEnemyAccountID);
            bw.Write((Int32)mEnemyHeroProtoID);
            bw.Write(mEnemyNickName);
            bw.Write((Int64)mEnemyRankings);
            bw.Write((Int64)mEnemySocre);
            bw.Write((Int32)mEnemyHeroLevel);
        }
    }
}
