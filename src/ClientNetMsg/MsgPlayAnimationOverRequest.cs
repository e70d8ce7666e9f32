/*
 * Empty request under the PlayAnimationOverRequest opcode. Both overrides are empty, so the opcode
 * is the whole message.
 */
using System;
using BaseCommon;
using System.IO;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgPlayAnimationOverRequest : MsgBase
    {
        public MsgPlayAnimationOverRequest() : base((UInt16)MessageOpcode.EOpcode.PlayAnimationOverRequest) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }
}
