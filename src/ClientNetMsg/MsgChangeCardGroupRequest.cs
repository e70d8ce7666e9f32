/*
 * Client request to switch to another card group. The body is a single Int64 card group ID, 8
 * bytes, read and written in the same position.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 切换卡组请求
    /// Client->ClientServer
    /// </summary>
    public class MsgChangeCardGroupRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 卡组ID.
        /// </summary>
        public Int64 mCardGroupID;

        public MsgChangeCardGroupRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_CHANGE_CARD_GROUP_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mCardGroupID = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mCardGroupID);
        }
    }
}
