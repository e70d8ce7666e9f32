/*
 * Answers a talk request with the ELanguagePack value as one byte, followed by a result byte, 2
 * bytes in all.
 */
using System;
using BaseCommon;
using System.IO;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgTalkResponse : MsgBase
    {
        /// <summary>
        /// OK is 0, SystemError 1, ExitGameRoom 2 and AccountNotLogin 3 on the wire, so members
        /// must not be reordered.
        /// </summary>
        public enum EResult : byte
        {
            OK,
            SystemError,        // 系统错误
            ExitGameRoom,       // 退出游戏房间
            AccountNotLogin,    // 帐号没有登录
        }
        public ELanguagePack mLanguage;

        public EResult mResult;

        public MsgTalkResponse() : base((UInt16)MessageOpcode.EOpcode.TalkResponse) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // The language byte comes before the result byte, opposite to most responses here.
            mLanguage = (ELanguagePack)br.ReadByte();
            mResult = (EResult)br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mLanguage);
            bw.Write((byte)mResult);
        }
    }
}
