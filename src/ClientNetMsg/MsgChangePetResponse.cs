namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 切换战宠结果.
    /// ClientServer->Client
    /// </summary>
    public class MsgChangePetResponse : BaseCommon.MsgBase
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
            /// 无效帐号.
            /// </summary>
            InvalidAccount = 1,

            /// <summary>
            /// 无效英雄.
            /// </summary>
            InvalidHero = 2,

            /// <summary>
            /// 无效战宠
            /// </summary>
            InvalidPet = 3,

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
        /// 添加英雄ID
        /// </summary>
        public Int64 mHeroCurPetID;
        public Int64 mHeroID;

        public MsgChangePetResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_CHANGE_PET_RESPONSE)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // 17 bytes: the result byte, then the current pet ID, then the hero ID.
            mResult = (EResult)br.ReadByte();
            mHeroCurPetID = br.ReadInt64();//添加英雄ID
            mHeroID = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            bw.Write(mHeroCurPetID);//添加英雄ID
            bw.Write(mHeroID);
        }
    }
}
