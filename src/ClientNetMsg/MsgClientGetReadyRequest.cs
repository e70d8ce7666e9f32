/*
 * Empty request under the ClientGetReadyRequest opcode. No fields are serialized, so the opcode
 * alone is the message.
 */
using System;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgClientGetReadyRequest : MsgBase
    {
        public MsgClientGetReadyRequest() : base((UInt16)MessageOpcode.EOpcode.ClientGetReadyRequest) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }
}
