/*
 * Carries one Int64 time value from server to client in an 8-byte body.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 请求系统时间。后台->Client,没有回复
    /// </summary>
    public class MsgGetSystemTimeNotice : BaseCommon.MsgBase
    {
        public long mSystemTime = 0;

        public MsgGetSystemTimeNotice() : base((UInt16)EMessageDefine.MSG_HEAD_SYSTIME_NOTICE)
        {
        }

        public void FillWith()
        {
            // ToBinary packs the DateTime's Kind together with its ticks. The receiver should
            // therefore decode the value with DateTime.FromBinary rather than treat it as a raw
            // tick count.
            mSystemTime = DateTime.Now.ToBinary();
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mSystemTime = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mSystemTime);
        }
    };
}
