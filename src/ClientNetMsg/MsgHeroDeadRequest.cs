/*
 * Reports a hero's death by sending the ID of the account that died as one 8-byte integer, read
 * and written identically.
 */
using System;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgHeroDeadRequest : MsgBase
    {
        public Int64 mDieAccountID;

        public MsgHeroDeadRequest() : base((UInt16)MessageOpcode.EOpcode.HeroDeadRequest) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mDieAccountID = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((Int64)mDieAccountID);
        }
    }
}
