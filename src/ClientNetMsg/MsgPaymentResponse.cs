/*
 * Returns a payment outcome: a result byte, an order ID string, an amount as an 8-byte double and
 * a dollar count as a 4-byte integer.
 */
using System;
using System.IO;
using BaseCommon;

namespace ClientNetMsg
{
    public class MsgPaymentResponse : MsgBase
    {
        public enum EResult : byte
        {
            /// <summary>
            /// The explicit 0 anchors the sequence, so Success through Error take 1 to 5. Inserting
            /// a member shifts all later codes on the wire.
            /// </summary>
            RequestOrderSuccess = 0,          // 请求创建订单成功
            Success,                          // 购买成功，这里又可以隐藏的告知支付成功，
            Failed,                           // 购买失败 
            AccountNotLogin,                  // 帐号没有登录
            PayIDError,                       // 支付ID错误
            Error,                            // 系统错误
        }

        public EResult mResult;
        /// <summary>
        /// Starts as an empty string so that a response built without an order ID can still be
        /// written, since BinaryWriter rejects null strings.
        /// </summary>
        public string mOrderID = String.Empty;
        public Double mRMB;
        public int mDollar;

        public MsgPaymentResponse() : base((UInt16)MessageOpcode.EOpcode.PaymentResponse) { }

        /// <summary>
        /// The order ID string comes second, so its length prefix decides where mRMB begins. The
        /// reader must read it before the double.
        /// </summary>
        protected override void ReadBinaryData(System.IO.BinaryReader br)
        {
            mResult = (EResult)br.ReadByte();
            mOrderID = br.ReadString();
            mRMB = br.ReadDouble();
            mDollar = br.ReadInt32();
        }

        protected override void WriteBinaryData(System.IO.BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            bw.Write((string)mOrderID);
            bw.Write((Double)mRMB);
            bw.Write((int)mDollar);
        }
    }
}
