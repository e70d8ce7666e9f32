/*
 * CDHero keeps a hero's stats plus five fixed-size arrays of Int64 slot IDs, and
 * CDHeroLevelRankings is a separate ranking row with its own read and write methods. The slot
 * arrays are written without count prefixes, so their lengths (10, 4, 9, 12 and 16) are part of
 * the stream format and must match on both ends. The hero's scalar fields come first, then the
 * arrays in a fixed order, then the current pet ID.
 */
using System.IO;
using GlobalDefine;
using BaseCommon;

namespace ClientNetMsg.DataDef
{
    public class CDHero : BaseCommon.MsgDataBase
    {
        public long mID;
        public int mProtoID;
        public int mLevel = 1;
        public EQuality mQuality;
        public float mExp;
        public int mSkillPoints;
        public int mLadderPVPPoint;
        public long mHeroLevelRankings;
        /// <summary>
        /// Array sizes fix how many Int64 values are read and written, and the constructor fills
        /// every slot with -1.
        /// </summary>
        public long[] mCardList = new long[10];
        public long[] mSkillList = new long[4];
        public long[] mPotionList = new long[9];
        public long[] mSkillCardList = new long[12];
        public long[] mEliteCardList = new long[16];
        public long mCurPetID = -1;

        /// <summary>
        /// Sets every slot in all five arrays to -1 so that an instance built without a read has no
        /// zero-valued slots.
        /// </summary>
        public CDHero()
        {
            for (int i = 0; i < mCardList.Length; ++i)
            {
                mCardList[i] = -1;
            }
            for (int i = 0; i < mSkillList.Length; ++i)
            {
                mSkillList[i] = -1;
            }
            for (int i = 0; i < mPotionList.Length; ++i)
            {
                mPotionList[i] = -1;
            }
             for (int i = 0; i < mSkillCardList.Length; ++i)
            {
                mSkillCardList[i] = -1;
            }
             for (int i = 0; i < mEliteCardList.Length; ++i)
            {
                mEliteCardList[i] = -1;
            }
       
        }

        public override void ReadBinaryData(BinaryReader br)
        {
            mID = br.ReadInt64();
            mProtoID = br.ReadInt32();
            mLevel = br.ReadInt32();
            // Quality travels as an unsigned 16-bit value, 2 bytes, and is cast to EQuality on
            // read.
            mQuality = (EQuality)br.ReadUInt16();
            mExp = br.ReadSingle();
            mSkillPoints = br.ReadInt32();
            mLadderPVPPoint = br.ReadInt32();
            mHeroLevelRankings = br.ReadInt64();

            // No count precedes the arrays: exactly Length values are read for each one,
            // 10+4+9+12+16 = 51 Int64 values, or 408 bytes. Changing an array size changes the
            // layout for both sides.
            for (int i = 0; i < mCardList.Length; ++i)
            {
                mCardList[i] = br.ReadInt64();
            }
            for (int i = 0; i < mSkillList.Length; ++i)
            {
                mSkillList[i] = br.ReadInt64();
            }
            for (int i = 0; i < mPotionList.Length; ++i)
            {
                mPotionList[i] = br.ReadInt64();
            }
            for (int i = 0; i < mSkillCardList.Length; ++i)
            {
                mSkillCardList[i] = br.ReadInt64();
            }
            for (int i = 0; i < mEliteCardList.Length; ++i)
            {
                mEliteCardList[i] = br.ReadInt64();
            }
            // The pet ID comes after all array data, so its position depends on the array sizes
            // above.
            mCurPetID = br.ReadInt64();
        }

        public override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mID);
            bw.Write(mProtoID);
            bw.Write(mLevel);
            bw.Write((ushort)mQuality);
            bw.Write(mExp);
            bw.Write(mSkillPoints);
            bw.Write(mLadderPVPPoint);
            bw.Write(mHeroLevelRankings);

            for (int i = 0; i < mCardList.Length; ++i)
            {
                bw.Write(mCardList[i]);
            }
            for (int i = 0; i < mSkillList.Length; ++i)
            {
                bw.Write(mSkillList[i]);
            }
            for (int i = 0; i < mPotionList.Length; ++i)
            {
                bw.Write(mPotionList[i]);
            }
            for (int i = 0; i < mSkillCardList.Length; ++i)
            {
                bw.Write(mSkillCardList[i]);
            }
            for (int i = 0; i < mEliteCardList.Length; ++i)
            {
                bw.Write(mEliteCardList[i]);
            }
            bw.Write(mCurPetID);
        }
    }

    /// <summary>
    /// Plain ranking row that does not derive from MsgDataBase. It is written as Int64 rank,
    /// nickname string, then two Int32 values.
    /// </summary>
    public class CDHeroLevelRankings
    {
        public long mRanking;
        public string mAccountNickName = string.Empty;
        public int mHeroProtoID;
        public int mHeroLevel;

        public void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mRanking);
            bw.Write(mAccountNickName);
            bw.Write(mHeroProtoID);
            bw.Write(mHeroLevel);
        }

        public void ReadBinaryData(BinaryReader br)
        {
            mRanking = br.ReadInt64();
            mAccountNickName = br.ReadString();
            mHeroProtoID = br.ReadInt32();
            mHeroLevel = br.ReadInt32();
        }
    }
}
