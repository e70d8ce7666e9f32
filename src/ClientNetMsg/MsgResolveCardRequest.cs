/*
 * Client request to break down cards. The 12-byte body is the Int32 card count followed by the
 * Int64 card ID.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 分解卡的请求.
    /// </summary>
    public class MsgResolveCardRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 卡数量.
        /// </summary>
        public Int32 mCardCount;

        /// <summary>
        /// 卡Id.
        /// </summary>
        public Int64 mCardID;
        
        public MsgResolveCardRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_RESOLVE_CARD_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // The count comes before the ID, the reverse of the order the fields are declared in,
            // and both sides must keep this order.
            mCardCount = br.ReadInt32();
            mCardID = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mCardCount);
            bw.Write(mCardID);
        }
    }
}
