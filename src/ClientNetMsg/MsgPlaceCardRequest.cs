/*
 * Asks to place a card: the card's 8-byte ID, a target slot byte and the card type as a 4-byte
 * integer, 13 bytes in all.
 */
using System;
using BaseCommon;
using System.IO;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgPlaceCardRequest : MsgBase
    {
        public Int64 mCardID;

        public EServerGameObjType mCardType;

        public byte mSlotIdx = 11;

        public MsgPlaceCardRequest() : base((UInt16)MessageOpcode.EOpcode.PlaceCardRequest) { }

        /// <summary>
        /// The wire order is ID, slot, type, which differs from the field declaration order. Reader
        /// and writer must follow the wire order.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            mCardID = br.ReadInt64();
            mSlotIdx = br.ReadByte();
            mCardType = (EServerGameObjType)br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((Int64)mCardID);
            bw.Write((byte)mSlotIdx);
            bw.Write((Int32)mCardType);
        }
    }
}
