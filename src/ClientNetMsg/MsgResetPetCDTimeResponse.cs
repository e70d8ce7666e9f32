/*
 * Server reply to a pet cooldown reset, giving the result, the next feed time and the pet ID. The
 * 17-byte body is the result byte followed by two Int64 values, with the time before the pet ID.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 战宠更新cd时间结果.
    /// ClientServer->Client
    /// </summary>
    public class MsgResetPetCDTimeResponse : BaseCommon.MsgBase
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
            /// 喂养时间未到.
            /// </summary>
            Error = 3,

            /// <summary>
            /// 系统错误.
            /// </summary>
            SystemError = 4,
        }

        /// <summary>
        /// 请求结果.
        /// </summary>
        public EResult mResult;

        /// <summary>
        /// The next feed time is written and read as a raw Int64, with no conversion on either
        /// side.
        /// </summary>
        public long mNextFeedTime;

        public long mPetID;

        public MsgResetPetCDTimeResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_RESET_PET_CD_TIME_RESPONSE)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // All three fields are read whatever the result, so the sender must write the time and
            // the pet ID even when the result is a failure.
            mResult = (EResult)br.ReadByte();
            mNextFeedTime = br.ReadInt64();
            mPetID = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            bw.Write(mNextFeedTime);
            bw.Write(mPetID);
        }
    }
}
