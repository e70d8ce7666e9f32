/*
 * Client request to break down or combine potions. The 9-byte body is, in order, the request type
 * as one byte (0 for Resolve, 1 for Compound), the Int32 count and the Int32 potion proto ID.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 炼金请求.
    /// Client->ClientServer
    /// </summary>
    public class MsgMetallurgyRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 请求类型.
        /// </summary>
        public enum ERequestType : byte
        {
            /// <summary>
            /// 分解.
            /// </summary>
            Resolve = 0,

            /// <summary>
            /// 合成.
            /// </summary>
            Compound = 1,
        }

        /// <summary>
        /// 请求类型.
        /// </summary>
        public ERequestType mRequestType;

        /// <summary>
        /// 要分解或合成的药水数量.
        /// </summary>
        public Int32 mCount;

        /// <summary>
        /// 物品ProtoID.
        /// </summary>
        public Int32 mDrugProtoID;

        public MsgMetallurgyRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_METALLURGY_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // The type byte is cast without a range check, and the count is read as any Int32.
            // Zero or negative counts are therefore kept exactly as received.
            mRequestType = (ERequestType)br.ReadByte();
            mCount = br.ReadInt32();
            mDrugProtoID = br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mRequestType);
            bw.Write(mCount);
            bw.Write(mDrugProtoID);
        }
    }
}
