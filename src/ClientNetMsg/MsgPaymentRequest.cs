/*
 * Submits a payment: a completion flag, the platform as one byte, a pay ID as a 4-byte integer and
 * receipt data as a length-prefixed string. The boolean takes one byte.
 */
using System;
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgPaymentRequest : MsgBase
    {
        public bool mIsOver;
        public EPlatformType mPlatformType;
        public int mPayID;
        /// <summary>
        /// Initialized to an empty string so that an unset receipt can still be written, because
        /// BinaryWriter throws on a null string.
        /// </summary>
        public string mReceiptData = String.Empty;

        public MsgPaymentRequest() : base((UInt16)MessageOpcode.EOpcode.PaymentRequest) { }

        protected override void ReadBinaryData(System.IO.BinaryReader br)
        {
            mIsOver = br.ReadBoolean();
            // The platform value is narrowed to a byte, so EPlatformType values above 255 would
            // not survive the round trip.
            mPlatformType = (EPlatformType)br.ReadByte();
            mPayID = br.ReadInt32();
            mReceiptData = br.ReadString();
        }

        protected override void WriteBinaryData(System.IO.BinaryWriter bw)
        {
            bw.Write((bool)mIsOver);
            bw.Write((byte)mPlatformType);
            bw.Write((int)mPayID);
            bw.Write((string)mReceiptData);
        }
    }
}
