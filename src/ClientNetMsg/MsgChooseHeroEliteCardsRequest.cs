/*
 * Client request naming the chosen elite cards as exactly 16 Int64 IDs. That makes 128 bytes, with
 * no count sent in front.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 选择英雄精英卡的请求.
    /// Client->ClientServer
    /// </summary>
    public class MsgChooseHeroEliteCardsRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 选择的英雄精英卡.
        /// </summary>
        public Int64[] mCardIDList = new Int64[16];

        public MsgChooseHeroEliteCardsRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_CHOOSE_HERO_ELITE_CARDS_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // The bound is the literal 16, not the array length, so mCardIDList must keep at least
            // 16 entries. Unused slots are still sent, as 0 unless they were set.
            for(int i = 0; i < 16; i++)
            {
                mCardIDList[i] = br.ReadInt64();
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            for (int i = 0; i < 16; i++)
            {
                bw.Write(mCardIDList[i]);
            }
        }
    }
}
