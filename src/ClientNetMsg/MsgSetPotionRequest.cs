/*
 * Client request setting a hero's potion slots. The 80-byte body is the Int64 hero ID followed by
 * POTION_NUM Int64 values, which is 9, with no count sent.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 设置药水请求.
    /// Client->ClientServer
    /// </summary>
    public class MsgSetPotionRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 药水数量。
        /// </summary>
        public const int POTION_NUM = 9;

        /// <summary>
        /// 英雄.
        /// </summary>
        public Int64 mHeroID;

        /// <summary>
        /// 药水列表(protoid,uid)最多9个.
        /// </summary>
        public Int64[] mPotions = new Int64[POTION_NUM];

        public MsgSetPotionRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_SET_POTION_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mHeroID = br.ReadInt64();

            // The reader and the writer both use the array length, so mPotions must stay at 9
            // entries. A shorter or longer array would make the two sides disagree on the body
            // size.
            for( int i = 0; i < mPotions.Length; i++ )
            {
                mPotions[i] = br.ReadInt64();
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mHeroID);

            foreach( Int64 val in mPotions )
            {
                bw.Write(val);
            }
        }
    }
}
