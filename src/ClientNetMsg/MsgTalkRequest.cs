/*
 * Sends a chat selection as an ELanguagePack value narrowed to a single byte, read back with the
 * same cast.
 */
using System;
using BaseCommon;
using System.IO;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgTalkRequest : MsgBase
    {
        public ELanguagePack mLanguage;

        public MsgTalkRequest() : base((UInt16)MessageOpcode.EOpcode.TalkRequest) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // Any byte is accepted by the cast, so an unknown code becomes an undefined
            // ELanguagePack value without error.
            mLanguage = (ELanguagePack)br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mLanguage);
        }
    }
}
