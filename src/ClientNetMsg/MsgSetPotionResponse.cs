namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 设置药水结果.
    /// ClientServer->Client
    /// </summary>
    public class MsgSetPotionResponse : BaseCommon.MsgBase
    {
        /// <summary>
        /// 请求结果.
        /// </summary>
        public enum EResult : byte
        {
            /// <summary>
            /// 成功.
            /// </summary>
            OK = 0,

            /// <summary>
            /// 账户不存在.
            /// </summary>
            AccountNotExit = 1,

            /// <summary>
            /// 错误的物品id.
            /// </summary>
            InvalidItem = 2,

            /// <summary>
            /// 英雄不存在.
            /// </summary>
            HeroNotExist = 3,

            /// <summary>
            /// 药水数量限制.
            /// </summary>
            DrugCardNumMax = 4,

            /// <summary>
            /// 系统错误.
            /// </summary>
            SystemError = 5,
        }

        /// <summary>
        /// 请求结果.
        /// </summary>
        public EResult mResult;

        public MsgSetPotionResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_SET_POTION_RESPONSE)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // The body is a one-byte result.
            mResult = (EResult)br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
        }
    }
}
