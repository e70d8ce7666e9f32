/*
 * Answers the issue-card-over request with one result byte holding the ordinal of EResult.
 */
using System;
using BaseCommon;
using System.IO;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgIssueCardOverResponse : MsgBase
    {
        public enum EResult : byte
        {
            /// <summary>
            /// The success member here is spelled Ok, not OK as in sibling responses. Ordinals 0 to
            /// 2 are what go on the wire.
            /// </summary>
            Ok,
            GameRoomNotFoundError,        // 房间找不到
            SystemError,                  // 系统错误
        }

        public EResult mResult;

        public MsgIssueCardOverResponse() : base((UInt16)MessageOpcode.EOpcode.IssueCardOverResponse) { }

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
