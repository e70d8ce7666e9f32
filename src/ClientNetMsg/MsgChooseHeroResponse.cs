/*
 * Server reply to a hero choice. The body is one byte holding EResult, from 0 for OK through 3 for
 * SystemError.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 选择英雄的请求结果.
    /// ClientServer->Client
    /// </summary>
    public class MsgChooseHeroResponse : BaseCommon.MsgBase
    {
        /// <summary>
        /// 设置英雄的请求结果.
        /// </summary>
        public enum EResult : byte
        {
            /// <summary>
            /// 成功.
            /// </summary>
            OK = 0,

            /// <summary>
            /// 账户没有登陆.
            /// </summary>
            AccountNotLogin = 1,

            /// <summary>
            /// 英雄ID错误.
            /// </summary>
            HeroIDError = 2,

            /// <summary>
            /// 系统错误.
            /// </summary>
            SystemError = 3,
        }

        /// <summary>
        /// 请求结果.
        /// </summary>
        public EResult mResult;

        public MsgChooseHeroResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_CHOOSE_HERO_RESPONSE)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // The cast does not check the range, so a byte such as 7 gives an EResult value with
            // no name. Code that switches on the result needs a default branch.
            mResult = (EResult)br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
        }
    }
}
