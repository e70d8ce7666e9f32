/*
 * Client request to upgrade one pet. The 8-byte body is the Int64 pet ID alone.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 战宠升级请求.
    /// Client->ClientServer
    /// </summary>
    public class MsgUpgradePetRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 战宠Id.
        /// </summary>
        public Int64 mPetID;

        public MsgUpgradePetRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_UPGRADE_PET_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mPetID = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mPetID);
        }
    }
}
