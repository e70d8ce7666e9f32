/*
 * Client request reporting a guide group. The 2-byte body is the UInt16 group ID.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 更新指引状态请求。
    /// Client->ClientServer
    /// </summary>
    public class MsgUpdateGuideStateRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 指引组ID
        /// <para>ClientGlobalTable/ClientGuideGroupTable</para>
        /// </summary>
        public UInt16 mGuideGroupID;

        public MsgUpdateGuideStateRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_UPDATE_GUIDE_STATE_REQUEST)
        {
        }
        
        protected override void ReadBinaryData(BinaryReader br)
        {
            // The ID is an unsigned 16-bit value on both sides, so it runs from 0 to 65535.
            mGuideGroupID = br.ReadUInt16();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mGuideGroupID);
        }
    }
}
