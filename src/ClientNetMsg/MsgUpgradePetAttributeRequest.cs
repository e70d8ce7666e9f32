/*
 * Client request to raise one pet attribute. The 9-byte body is the Int64 pet ID followed by the
 * attribute as one byte: 0 for Bout, 1 for Attack or 2 for Blood.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 战宠属性升级.
    /// Client->ClientServer
    /// </summary>
    public class MsgUpgradePetAttributeRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 属性.
        /// </summary>
        public enum EAttribute : byte
        {
            /// <summary>
            /// 回合.
            /// </summary>
            Bout = 0,

            /// <summary>
            /// 攻击.
            /// </summary>
            Attack = 1,

            /// <summary>
            /// 血量.
            /// </summary>
            Blood = 2,
        }

        /// <summary>
        /// 战宠ID.
        /// </summary>
        public Int64 mPetID;

        /// <summary>
        /// 属性.
        /// </summary>
        public EAttribute mAttribute;

        public MsgUpgradePetAttributeRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_UPGRADE_PET_ATTRIBUTE_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mPetID = br.ReadInt64();
            // The byte is cast without a range check, so a value such as 5 becomes an unnamed
            // EAttribute and is kept as received.
            mAttribute = (EAttribute)br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mPetID);
            bw.Write((byte)mAttribute);
        }
    }
}
