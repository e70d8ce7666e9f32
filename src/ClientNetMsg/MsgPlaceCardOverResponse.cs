/*
 * Answers the place-card-over request with a single result byte, the ordinal of EResult, written
 * and read identically.
 */
using System;
using BaseCommon;
using System.IO;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgPlaceCardOverResponse : MsgBase
    {
        /// <summary>
        /// Ordinals are 0 to 2 and form the wire value, so members must not be reordered.
        /// </summary>
        public enum EResult : byte
        {
            OK,
            GameRoomNotFoundError,        // 房间找不到
            SystemError,                  // 系统错误
        }

        public EResult mResult;

        public MsgPlaceCardOverResponse() : base((UInt16)MessageOpcode.EOpcode.PlaceCardOverResponse) { }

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
