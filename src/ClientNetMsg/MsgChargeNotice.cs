/*
 * Server notice about a charge, whose body is empty. Both overrides move no bytes, so only the
 * head ID passed to the base constructor identifies the message.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 充值通知.
    /// ClientServer->Client
    /// </summary>
    public class MsgChargeNotice : BaseCommon.MsgBase
    {
        /// <summary>
        /// 请求结果.
        /// </summary>
        public enum EResult : byte
        {
            /// <summary>
            /// 充值成功.
            /// </summary>
            Success = 0,

            /// <summary>
            /// 充值失败
            /// </summary>
            Failed = 1,
        }

        /// <summary>
        /// 请求结果.
        /// </summary>
        public EResult mResult;

        public MsgChargeNotice()
            : base((UInt16)EMessageDefine.MSG_HEAD_CHARGE_RESULT)
        {
        }

        /// <summary>
        /// Nothing is read here, so a receiver gets no body bytes from this message.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }
}
