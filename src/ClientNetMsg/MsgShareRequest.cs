/*
 * Signals a share request with no payload of its own. Both serialization methods are empty, so
 * this class adds nothing beyond what MsgBase handles.
 */
using System.IO;
using BaseCommon;
using UnityEngine;
using GeNetwork;
using Module.Log;

namespace ClientNetMsg
{
    /// <summary>
    /// 分享到朋友圈请求
    /// </summary>
    public class MsgShareRequest : MsgBase
    {
        public MsgShareRequest()
            : base(134)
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
