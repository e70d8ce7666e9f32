namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 战宠属性升级结果.
    /// ClientServer->Client
    /// </summary>
    public class MsgUpgradePetAttributeResponse : BaseCommon.MsgBase
    {
        /// <summary>
        /// 请求结果.
        /// </summary>
        public enum EResult : byte
        {
            /// <summary>
            /// 成功.
            /// </summary>
            OK = 0,

            /// <summary>
            /// 无效帐户.
            /// </summary>
            InvalidAccount = 1,

            /// <summary>
            /// 无效战宠.
            /// </summary>
            InvalidPet = 2,

            /// <summary>
            /// 无效战宠属性.
            /// </summary>
            InvalidPetAttribute = 3,

            /// <summary>
            /// 战宠属性点不足.
            /// </summary>
            AttributePointNotEnough = 4,

            /// <summary>
            /// 系统错误.
            /// </summary>
            SystemError = 5,
        }

        /// <summary>
        /// 请求结果.
        /// </summary>
        public EResult mResult;

        public MsgUpgradePetAttributeResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_UPGRADE_PET_ATTRIBUTE_RESPONSE)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // The body is a one-byte result.
            mResult = (EResult)br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
        }
    }
}
