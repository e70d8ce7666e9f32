/*
 * Empty request under the IssueCardOverRequest opcode. Both overrides are empty, so the message is
 * the opcode alone.
 */
using System;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgIssueCardOverRequest : MsgBase
    {
        public MsgIssueCardOverRequest() : base((UInt16)MessageOpcode.EOpcode.IssueCardOverRequest) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }
}
