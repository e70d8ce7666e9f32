namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 技能替换或者删除技能.
    /// client->ClientServer
    /// </summary>
    public class MsgChangeHeroSkillCardRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 英雄装备技能栏.
        /// </summary>
        public enum ELocation : Int16
        {
            /// <summary>
            /// 删除.
            /// </summary>
            Delete = -1,

            /// <summary>
            /// 第一栏.
            /// </summary>
            One = 0,

            /// <summary>
            /// 二.
            /// </summary>
            Two = 1,

            /// <summary>
            /// 三.
            /// </summary>
            Three = 2,

            /// <summary>
            /// 四.
            /// </summary>
            Four = 3,
        }

        /// <summary>
        /// 技能ID。
        /// </summary>
        public Int64 mSkillID;

        /// <summary>
        /// 技能类型.
        /// </summary>
        public ELocation mLocation;

        public MsgChangeHeroSkillCardRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_CHANGE_HERO_SKILL_CARD_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mSkillID = br.ReadInt64();
            // The slot travels as a signed Int16 so Delete (-1) survives. Slots 0 to 3 map to the
            // four equip positions.
            mLocation = (ELocation)br.ReadInt16();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mSkillID);
            bw.Write((Int16)mLocation);
        }
    }
}
