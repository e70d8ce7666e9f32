/*
 * Empty request under the PlaceCardOverRequest opcode. It carries no fields, so nothing is written
 * after the opcode.
 */
using System;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgPlaceCardOverRequest : MsgBase
    {
        public MsgPlaceCardOverRequest() : base((UInt16)MessageOpcode.EOpcode.PlaceCardOverRequest) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }
}
