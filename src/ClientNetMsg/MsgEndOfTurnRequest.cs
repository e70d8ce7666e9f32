/*
 * Empty request under the EndOfTurnRequest opcode. Both overrides are empty, so no payload follows
 * the opcode.
 */
using System;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgEndOfTurnRequest : MsgBase
    {
        public MsgEndOfTurnRequest() : base((UInt16)MessageOpcode.EOpcode.EndOfTurnRequest) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }
}
