/*
 * Empty request under the CancelEnemyRequest opcode. Neither override touches the stream, so the
 * opcode alone is sent.
 */
using System;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgCancelEnemyRequest : MsgBase
    {
        public MsgCancelEnemyRequest() : base((UInt16)MessageOpcode.EOpcode.CancelEnemyRequest) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }
}
