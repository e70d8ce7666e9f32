/*
 * Server notice carrying one stage record. The record reads and writes itself, so this message
 * adds no bytes of its own.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;
    using DataDef;

    /// <summary>
    /// 关卡数据通告.
    /// </summary>
    public class MsgStageDataNotice : BaseCommon.MsgBase
    {
        /// <summary>
        /// 关卡数据.
        /// </summary>
        public CDStageInfo mCDStageInfo = new CDStageInfo();

        public MsgStageDataNotice()
            : base((UInt16)EMessageDefine.MSG_HEAD_STAGE_DATA_NOTICE)
        {
        }

        public void FillWith(CDStageInfo cdStageInfo)
        {
            // FillWith replaces the initial record. Without it, ReadBinaryData fills the instance
            // created by the field initializer.
            mCDStageInfo = cdStageInfo;
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mCDStageInfo.ReadBinaryData(br);
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            mCDStageInfo.WriteBinaryData(bw);
        }
    }
}
