/*
 * Empty request sent under the BuyRTPVPTimesRequest opcode. Both overrides leave the stream
 * untouched, so the message has no body.
 */
using System;
using System.IO;
using BaseCommon;

namespace ClientNetMsg
{
    public class MsgBuyRTPVPTimesRequest : MsgBase
    {
        public MsgBuyRTPVPTimesRequest() : base((UInt16)MessageOpcode.EOpcode.BuyRTPVPTimesRequest) { }

        protected override void ReadBinaryData(System.IO.BinaryReader br)
        {
        }

        protected override void WriteBinaryData(System.IO.BinaryWriter bw)
        {
        }
    }
}
