/*
 * Client request to give a hero a different pet. The 16-byte body is the Int64 pet ID followed by
 * the Int64 hero ID.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 切换战宠请求.
    /// Client->ClientServer
    /// </summary>
    public class MsgChangePetRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 战宠ID
        /// </summary>
        public Int64 mPetID;

        /// <summary>
        /// 英雄ID
        /// </summary>
        public Int64 mHeroID;
        public MsgChangePetRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_CHANGE_PET_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mPetID = br.ReadInt64();
            // The hero ID sits after the pet ID, so both sides must keep this order to stay
            // aligned.
            mHeroID = br.ReadInt64();//添加英雄ID
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mPetID);
            bw.Write(mHeroID);//添加英雄ID
        }
    }
}
