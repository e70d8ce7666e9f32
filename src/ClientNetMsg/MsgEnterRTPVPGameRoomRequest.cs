/*
 * Asks to enter a real-time PVP room by room ID and account ID. The body is a 4-byte integer
 * followed by an 8-byte integer, 12 bytes in all.
 */
using System;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgEnterRTPVPGameRoomRequest : MsgBase
    {
        public int mGameRoomID;

        public Int64 mAccountID;

        public MsgEnterRTPVPGameRoomRequest() : base((UInt16)MessageOpcode.EOpcode.EnterRTPVPGameRoomRequest) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // The read order must match the write order below: room ID first, then account ID.
            mGameRoomID = br.ReadInt32();
            mAccountID = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {            
            bw.Write((Int32)mGameRoomID);
            bw.Write((Int64)mAccountID);
        }

    }
}
