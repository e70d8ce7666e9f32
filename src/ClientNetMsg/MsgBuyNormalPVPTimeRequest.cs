/*
 * Empty request sent under the BuyNormalPVPTimeRequest opcode. Its read and write overrides
 * consume and emit no bytes, so the opcode alone is the message.
 */
using System;
using System.IO;
using BaseCommon;

namespace ClientNetMsg
{
    public class MsgBuyNormalPVPTimeRequest : MsgBase
    {
        public MsgBuyNormalPVPTimeRequest() : base((UInt16)MessageOpcode.EOpcode.BuyNormalPVPTimeRequest) { }

        protected override void ReadBinaryData(System.IO.BinaryReader br)
        {
        }

        protected override void WriteBinaryData(System.IO.BinaryWriter bw)
        {
        }
    }
}
