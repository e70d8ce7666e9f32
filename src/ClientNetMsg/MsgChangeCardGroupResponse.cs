/*
 * Server reply to a card group switch, carrying only the EResult as one byte.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 切换卡组的结果.
    /// ClientServer->Client
    /// </summary>
    public class MsgChangeCardGroupResponse : BaseCommon.MsgBase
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
            /// 无效的卡组ID.
            /// </summary>
            InvalidItem = 1,

            /// <summary>
            /// 系统错误.
            /// </summary>
            SystemError = 2,
        }

        /// <summary>
        /// 请求结果.
        /// </summary>
        public EResult mResult;

        public MsgChangeCardGroupResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_CHANGE_CARD_GROUP_RESPONSE)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // The byte is cast without a range check, so a value other than 0, 1 or 2 gives an
            // EResult with no named member. Compare the result against the named values rather
            // than assume it is one of them.
            mResult = (EResult)br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
        }
    }
}
