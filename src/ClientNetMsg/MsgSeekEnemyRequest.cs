/*
 * Empty request under the SeekEnemyRequest opcode. Neither override touches the stream, so only
 * the opcode is sent.
 */
using System;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgSeekEnemyRequest : MsgBase
    {
        public MsgSeekEnemyRequest() : base((UInt16)MessageOpcode.EOpcode.SeekEnemyRequest) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }
}
