/*
 * Server notice carrying two PVP player records, one for the other player and one for the local
 * player. Each record serializes itself, the other player's first, and both sides must keep that
 * order.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;
    using DataDef;

    /// <summary>
    /// PVP数据通告.
    /// </summary>
    public class MsgPVPDataNotice : BaseCommon.MsgBase
    {
        /// <summary>
        /// 玩家信息.
        /// </summary>
        public CDPVPPlayerInfo mPlayerPVPInfo = new CDPVPPlayerInfo();

        /// <summary>
        /// 我的玩家信息。
        /// </summary>
        public CDPVPPlayerInfo mMyPVPInfo = new CDPVPPlayerInfo();

        public MsgPVPDataNotice(): base((UInt16)EMessageDefine.MSG_HEAD_PVP_NOTICE)
        {
        }

        public void FillWith(CDPVPPlayerInfo playerInfo, CDPVPPlayerInfo myselfInfo)
        {
            // The field initializers give ReadBinaryData objects to fill when FillWith is never
            // called. FillWith replaces them with the records passed in.
            mPlayerPVPInfo = playerInfo;
            mMyPVPInfo = myselfInfo;
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mPlayerPVPInfo.ReadBinaryData(br);
            mMyPVPInfo.ReadBinaryData(br);
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            mPlayerPVPInfo.WriteBinaryData(bw);
            mMyPVPInfo.WriteBinaryData(bw);
        }
    }
}
