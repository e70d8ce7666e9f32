namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 升级物品结果.
    /// ClientServer->Client
    /// </summary>
    public class MsgUpgradeItemResponse : BaseCommon.MsgBase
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
            /// 金钱不足..
            /// </summary>
            NotEnoughMoney = 1,

            /// <summary>
            /// 材料不足.
            /// </summary>
            NotEnoughMaterial = 2,

            /// <summary>
            /// 无效物品.
            /// </summary>
            InvalidItem = 3,

            /// <summary>
            /// 升级比英雄等级要超过.
            /// </summary>
            MoreThanHeroQuality = 4,

            /// <summary>
            /// 系统错误.
            /// </summary>
            SystemError = 5,
        }

        /// <summary>
        /// 请求结果.
        /// </summary>
        public EResult mResult;

        public MsgUpgradeItemResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_UPGRADE_ITEM_RESPONSE)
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
