/*
 * Server reply to a skill change, giving the result, the hero and the hero's skill card slots. The
 * body has a fixed size of 41 bytes: one result byte, the Int64 hero ID, then four Int64 skill
 * IDs.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 技能替换或者删除的后续反馈.
    /// ClientServer->Client
    /// </summary>
    public class MsgChangeHeroSkillCardResponse : BaseCommon.MsgBase
    {
        /// <summary>
        /// 技能替换或者删除的反馈信息.
        /// </summary>
        public enum EResult : byte
        {
            /// <summary>
            /// 成功.
            /// </summary>
            OK = 0,

            /// <summary>
            /// 技能错误.
            /// </summary>
            InvalidSkill = 1,

            /// <summary>
            /// 技能卡重复.
            /// </summary>
            SkillCardRepeatError = 2,

            /// <summary>
            /// 系统出错.
            /// </summary>
            SystemError = 3,
        }

        /// <summary>
        /// 请求结果.
        /// </summary>
        public EResult mResult;

        /// <summary>
        /// 英雄ID.
        /// </summary>
        public Int64 mHeroID;

        /// <summary>
        /// 技能列表.
        /// </summary>
        public Int64[] mHeroSkillCardList = new Int64[4];

        public MsgChangeHeroSkillCardResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_CHANGE_HERO_SKILL_CARD_RESPONSE)
        {
        }

        /// <summary>
        /// Fields are read in exactly the order WriteBinaryData writes them: result, hero ID, then
        /// the slots.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            mResult = (EResult)br.ReadByte();
            mHeroID = br.ReadInt64();

            // The loop length comes from the array, which is created with 4 entries. The count is
            // not sent, so both sides must keep the array at 4; any other length would shift every
            // following read.
            for (int i = 0; i < mHeroSkillCardList.Length; i++)
            {
                mHeroSkillCardList[i] = br.ReadInt64();
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            bw.Write(mHeroID);

            for (int i = 0; i < mHeroSkillCardList.Length; i++)
            {
                bw.Write(mHeroSkillCardList[i]);
            }
        }
    }
}
