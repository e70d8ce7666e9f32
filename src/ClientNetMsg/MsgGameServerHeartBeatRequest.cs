/*
 * Empty heartbeat request under the GameServerHeartBeatRequest opcode. Neither override reads or
 * writes anything, so the opcode alone is sent.
 */
using System;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgGameServerHeartBeatRequest : MsgBase
    {
        public MsgGameServerHeartBeatRequest() : base((UInt16)MessageOpcode.EOpcode.GameServerHeartBeatRequest) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }
}
