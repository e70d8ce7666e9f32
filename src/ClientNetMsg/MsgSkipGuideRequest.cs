/*
 * Client request to skip the guide. Both overrides read and write nothing, so the message has no
 * body and the head ID alone carries the request.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 跳过指引请求.
    /// Client->ClientServer
    /// </summary>
    public class MsgSkipGuideRequest : BaseCommon.MsgBase
    {
        public MsgSkipGuideRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_SKIP_GUIDE_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }
}
