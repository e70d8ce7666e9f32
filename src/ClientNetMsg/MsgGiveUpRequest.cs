/*
 * Empty give-up request under the GiveUpRequest opcode. Its read and write overrides are empty, so
 * no body follows the opcode.
 */
using System;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgGiveUpRequest : MsgBase
    {
        public MsgGiveUpRequest() : base((UInt16)MessageOpcode.EOpcode.GiveUpRequest) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }
}
