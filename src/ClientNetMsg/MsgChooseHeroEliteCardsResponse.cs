/*
 * Server reply to the elite card choice, giving the result, the hero and the hero's 16 elite card
 * IDs. The body has a fixed size of 137 bytes: one result byte, an Int64 hero ID and 16 Int64 card
 * IDs, with no count sent.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 选择英雄精英卡的结果.
    /// ClientServer->Client
    /// </summary>
    public class MsgChooseHeroEliteCardsResponse : BaseCommon.MsgBase
    {
        /// <summary>
        /// 选择英雄精英卡的反馈信息.
        /// </summary>
        public enum EResult : byte
        {
            /// <summary>
            /// 成功
            /// </summary>
            OK = 0,

            /// <summary>
            /// 账户没有登陆.
            /// </summary>
            AccountNotLogin = 1,

            /// <summary>
            /// 无效id
            /// </summary>
            EliteCardIDError = 2,

            /// <summary>
            /// 随机卡数量达到上限.
            /// </summary>
            EliteCardNumMax = 3,

            /// <summary>
            /// 内部异常.
            /// </summary>
            SystemError = 4,
        }

        /// <summary>
        /// 请求结果.
        /// </summary>
        public EResult mResult;

        /// <summary>
        /// 英雄ID
        /// </summary>
        public Int64 mHeroID;

        /// <summary>
        /// 精英卡ID列表
        /// </summary>
        public Int64[] mEliteCardList = new Int64[16];

        public MsgChooseHeroEliteCardsResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_CHOOSE_HERO_ELITE_CARDS_RESPONSE)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // The result byte is cast without a range check. The hero ID and the card list are
            // read even when the result is not OK, so the sender must write all 137 bytes in every
            // case.
            mResult = (EResult)br.ReadByte();
            mHeroID = br.ReadInt64();

            for(int i = 0; i < 16; i++)
            {
                mEliteCardList[i] = br.ReadInt64();
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            bw.Write(mHeroID);

            for (int i = 0; i < 16; i++)
            {
                bw.Write(mEliteCardList[i]);
            }
        }
    }
}
