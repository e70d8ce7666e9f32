/*
 * Server reply after unlocking or upgrading a skill card, carrying the result, the hero, the
 * hero's remaining skill points and its skill card list. The body is the result byte, the Int64
 * hero ID, the Int32 points, then an Int32 count and that many Int64 card IDs. With the 12-entry
 * array the writer sends 12 slots, so the message is 1 + 8 + 4 + 4 + 96 = 113 bytes.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 技能卡开放或升级的之后的反馈.
    /// ClientServer->Client
    /// </summary>
    public class MsgSkillCardUpgradeOrDeblockingResponse : BaseCommon.MsgBase
    {
        /// <summary>
        /// 技能开放或升级之后的反馈信息.
        /// </summary>
        public enum EResult : byte
        {
            /// <summary>
            /// 技能卡开放成功 
            /// </summary>
            DeblockingSuccess = 0,

            /// <summary>
            /// 技能卡升级技能成功.
            /// </summary>
            UpgradeSuccess = 1,

            /// <summary>
            /// 技能卡ID问题
            /// </summary>
            InvalidSkill = 2,

            /// <summary>
            /// 英雄技能点不够.
            /// </summary>
            SkillPointsNotEnough = 3,

            /// <summary>
            /// 英雄技能卡升级已满级.
            /// </summary>
            MaxLevelError = 4,

            /// <summary>
            /// 技能卡等级超过英雄等级.
            /// </summary>
            SkillQualityMoreThanHeroQuality = 5,

            /// <summary>
            /// 系统出错.
            /// </summary>
            SystemError = 6,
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
        /// 英雄可用技能点
        /// </summary>
        public Int32 mHeroSkillPoints;

        /// <summary>
        /// 英雄新的技能卡
        /// </summary>
        public Int64[] mSkillCardList = new Int64[12];

        public MsgSkillCardUpgradeOrDeblockingResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_SKILL_CARD_UPGRADE_OR_UNBLOCKING_RESPONSE)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mResult = (EResult)br.ReadByte();
            mHeroID = br.ReadInt64();
            mHeroSkillPoints = br.ReadInt32();

            int size = br.ReadInt32();
            for (int i = 0; i < size; i++)
            {
                Int64 skillCard = br.ReadInt64();
                // Every value is read so the stream stays aligned, but only the first 12 are
                // stored and any extra ones are dropped. When fewer than 12 arrive, the later
                // slots keep their earlier contents, which is 0 on a new instance.
                if (i < mSkillCardList.Length)
                {
                    mSkillCardList[i] = skillCard;
                }
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            bw.Write(mHeroID);
            bw.Write(mHeroSkillPoints);

            // The count is written from the array length, so the reader handles a different array
            // size instead of depending on a fixed count.
            int size = mSkillCardList.Length;
            bw.Write(size);
            for (int i = 0; i < size; i++)
            {
                bw.Write(mSkillCardList[i]);
            }
        }
    }
}
