/*
 * Server reply to a guide skip request. The body is one byte holding EResult, from 0 for Success
 * to 3 for AlreadyPass.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 跳过指引结果.
    /// ClientServer->Client
    /// </summary>
    public class MsgSkipGuideResponse : BaseCommon.MsgBase
    {
        /// <summary>
        /// 请求结果.
        /// </summary>
        public enum EResult : byte
        {
            /// <summary>
            /// 跳过成功.
            /// </summary>
            Success = 0,

            /// <summary>
            /// 跳过失败.
            /// </summary>
            Failed = 1,

            /// <summary>
            /// 账号没有登陆.
            /// </summary>
            AccountNotLogin = 2,

            /// <summary>
            /// 已经跳过.
            /// </summary>
            AlreadyPass = 3,
        }

        /// <summary>
        /// 请求结果.
        /// </summary>
        public EResult mResult;

        public MsgSkipGuideResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_SKIP_GUIDE_RESPONSE)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // The byte is cast without a range check, so values above 3 produce an unnamed
            // EResult. Success and AlreadyPass are distinct values, so code that treats either one
            // as done must check both.
            mResult = (EResult)br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
        }
    }
}
