/*
 * Server notice listing hero level ranking entries after a ranking change. The body is an Int32
 * count followed by each CDHeroLevelRankings entry in list order. Each entry is serialized by its
 * own ReadBinaryData and WriteBinaryData, so the per-entry layout lives in that type.
 */
namespace ClientNetMsg
{
    using System;
    using GlobalDefine;
    using System.IO;
    using System.Collections.Generic;
    using DataDef;

    /// <summary>
    /// 玩家的英雄等级的排名发生变化。
    /// Server->Client
    /// </summary>
    public class MsgHeroLevelPositionChangedNotice : BaseCommon.MsgBase
    {
        /// <summary>
        /// listCDHeroLevelRanking
        /// </summary>
        public List<CDHeroLevelRankings> mHeroLevelList = new List<CDHeroLevelRankings>();

        public MsgHeroLevelPositionChangedNotice() : base((UInt16)EMessageDefine.MSG_HEAD_HeroLevelPositionChanged)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            int size = br.ReadInt32();
            for (int i = 0; i < size; i++)
            {
                CDHeroLevelRankings CDHeroLevel = new CDHeroLevelRankings();
                CDHeroLevel.ReadBinaryData(br);
                // Entries are appended, so reading into an instance whose list is not empty keeps
                // the older entries in front.
                mHeroLevelList.Add(CDHeroLevel);
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mHeroLevelList.Count);
            for (int i = 0; i < mHeroLevelList.Count; i++)
            {
                mHeroLevelList[i].WriteBinaryData(bw);
            }
        }
    }
}
