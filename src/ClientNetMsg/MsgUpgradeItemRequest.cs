/*
 * Client request to upgrade one item. The body is only the Int64 item ID, 8 bytes, read and
 * written in the same position.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 升级物品请求.
    /// Client->ClientServer
    /// </summary>
    public class MsgUpgradeItemRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 物品ID.
        /// </summary>
        public Int64 mItemID;

        public MsgUpgradeItemRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_UPGRADE_ITEM_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mItemID = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mItemID);
        }
    }
}
