namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 战宠升级结果.
    /// ClientServer->Client
    /// </summary>
    public class MsgUpgradePetResponse : BaseCommon.MsgBase
    {
        /// <summary>
        /// 请求结果.
        /// </summary>
        public enum EResult : byte
        {
            /// <summary>
            /// 升级成功.
            /// </summary>
            UpgradeOK = 0,

            /// <summary>
            /// 喂养成功.
            /// </summary>
            FeedOK = 1,

            /// <summary>
            /// 无效账户.
            /// </summary>
            InvalidAccount = 2,

            /// <summary>
            /// 无效的战宠ID.
            /// </summary>
            InvalidPet = 3,

            /// <summary>
            /// 材料不足.
            /// </summary>
            MaterialNotEnoughError = 4,

            /// <summary>
            /// 喂食时间不足.
            /// </summary>
            TimeNotEnoughError = 5,

            /// <summary>
            /// 经验大于上限.
            /// </summary>
            MaxLevelError = 6,

            /// <summary>
            /// 系统错误.
            /// </summary>
            SystemError = 7,
        }

        /// <summary>
        /// 请求结果.
        /// </summary>
        public EResult mResult;

        /// <summary>
        /// 下次可用时间.
        /// </summary>
        public long mNextTime;

        public MsgUpgradePetResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_UPGRADE_PET_RESPONSE)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // 9 bytes: the result byte, then an Int64 next time. Its unit is not fixed here.
            mResult = (EResult)br.ReadByte();
            mNextTime = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            bw.Write(mNextTime);
        }
    }
}
