/*
 * Client request picking a hero. The body is only the Int64 hero ID, 8 bytes, with the same layout
 * on read and write.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 选择英雄的请求结果.
    /// Client->ClientServer
    /// </summary>
    public class MsgChooseHeroRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 选择的英雄ID.
        /// </summary>
        public Int64 mHeroID;

        public MsgChooseHeroRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_CHOOSE_HERO_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mHeroID = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mHeroID);
        }
    }
}
