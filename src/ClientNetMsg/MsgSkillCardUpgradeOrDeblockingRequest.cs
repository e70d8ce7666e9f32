/*
 * Client request to unlock or upgrade a skill card on one branch. The 10-byte body is the Int64
 * skill ID followed by the branch as a UInt16.
 */
namespace ClientNetMsg
{
    using System;
    using System.IO;

    /// <summary>
    /// 技能卡升级或者开放.
    /// Client->ClientServer.
    /// </summary>
    public class MsgSkillCardUpgradeOrDeblockingRequest : BaseCommon.MsgBase
    {
        /// <summary>
        /// 技能分支.
        /// </summary>
        public enum EBranch : UInt16
        {
            /// <summary>
            /// 顶.
            /// </summary>
            Top = 200,

            /// <summary>
            /// 左.
            /// </summary>
            Left = 201,

            /// <summary>
            /// 右.
            /// </summary>
            Rigth = 202,
        }

        /// <summary>
        /// 技能ID.
        /// </summary>
        public Int64 mSkillID;

        /// <summary>
        /// 技能分支.
        /// </summary>
        public EBranch mBranch;

        public MsgSkillCardUpgradeOrDeblockingRequest()
            : base((UInt16)EMessageDefine.MSG_HEAD_SKILL_CARD_UPGRADE_OR_UNBLOCKING_REQUEST)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mSkillID = br.ReadInt64();
            // Branch values run from 200 to 202 rather than starting at 0. The cast keeps any
            // other UInt16 as an unnamed EBranch, so a handler must not assume the value is one of
            // the three.
            mBranch = (EBranch)br.ReadUInt16();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mSkillID);
            bw.Write((UInt16)mBranch);
        }
    }
}
