/*
 * Defines payload records that sit inside message bodies, writing themselves with BinaryWriter and
 * reading back with BinaryReader. Each record writes its fields in a fixed order and its reader
 * consumes them in exactly that order, so a change to one side must be made to the other.
 * Dictionaries go on the wire as an Int32 count followed by that many pairs of Int64 key and Int32
 * value. Strings use BinaryWriter's length-prefixed encoding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BaseCommon;

namespace ClientNetMsg
{
    namespace DataDef
    {
        /// <summary>
        /// The fixed part is 4+8+8+4+4 = 28 bytes, then four dictionaries of 4 + 12n bytes each.
        /// With three cards and the other lists empty the record is 28 + 40 + 4 + 4 + 4 = 80 bytes.
        /// </summary>
        public class CDPVPPlayerInfo : MsgDataBase
        {
            public int mPVPRank;
            public long mAccountID;
            public long mHeroID;
            public int mHeroProtoID;
            public int mHeroLevel;
            /// <summary>
            /// The four dictionaries are serialized in this order: cards, skills, potions, elite
            /// cards.
            /// </summary>
            public Dictionary<long, int> mCardList = new Dictionary<long, int>();
            public Dictionary<long, int> mSkillList = new Dictionary<long, int>();
            public Dictionary<long, int> mPotionList = new Dictionary<long, int>();
            public Dictionary<long, int> mEliteCardList = new Dictionary<long, int>();

            /// <summary>
            /// A dictionary's enumeration order decides the order of pairs on the wire; the reader
            /// does not depend on it because it adds pairs by key.
            /// </summary>
            public override void WriteBinaryData(BinaryWriter bw)
            {
                bw.Write(mPVPRank);
                bw.Write(mAccountID);
                bw.Write(mHeroID);
                bw.Write(mHeroProtoID);
                bw.Write(mHeroLevel);
                // The count precedes the pairs so the reader knows how many 12-byte entries to
                // consume.
                bw.Write(mCardList.Count);

                foreach (KeyValuePair<long, int> entry in mCardList)
                {
                    bw.Write(entry.Key);
                    bw.Write(entry.Value);
                }

                bw.Write(mSkillList.Count);
                foreach (KeyValuePair<long, int> entry in mSkillList)
                {
                    bw.Write(entry.Key);
                    bw.Write(entry.Value);
                }

                bw.Write(mPotionList.Count);
                foreach (KeyValuePair<long, int> entry in mPotionList)
                {
                    bw.Write(entry.Key);
                    bw.Write(entry.Value);
                }

                bw.Write(mEliteCardList.Count);
                foreach (KeyValuePair<long, int> entry in mEliteCardList)
                {
                    bw.Write(entry.Key);
                    bw.Write(entry.Value);
                }
            }

            /// <summary>
            /// Fixed fields are overwritten, but pairs are added into the existing dictionaries.
            /// </summary>
            public override void ReadBinaryData(BinaryReader br)
            {
                mPVPRank = br.ReadInt32();
                mAccountID = br.ReadInt64();
                mHeroID = br.ReadInt64();
                mHeroProtoID = br.ReadInt32();
                mHeroLevel = br.ReadInt32();

                // A count of zero or below skips the loop. Add throws on a key that appears twice,
                // and reading into a record that already holds entries adds to them rather than
                // replacing them.
                int cardcount = br.ReadInt32();
                for (int i = 0; i < cardcount; i++)
                {
                    long key = br.ReadInt64();
                    int val = br.ReadInt32();
                    mCardList.Add(key, val);
                }

                int skillcount = br.ReadInt32();
                for (int i = 0; i < skillcount; i++)
                {
                    long key = br.ReadInt64();
                    int val = br.ReadInt32();
                    mSkillList.Add(key, val);
                }

                int potioncount = br.ReadInt32();
                for (int i = 0; i < potioncount; i++)
                {
                    long key = br.ReadInt64();
                    int val = br.ReadInt32();
                    mPotionList.Add(key, val);
                }

                int elitecardcount = br.ReadInt32();
                for (int i = 0; i < elitecardcount; i++)
                {
                    long key = br.ReadInt64();
                    int val = br.ReadInt32();
                    mEliteCardList.Add(key, val);
                }
            }
        }

        /// <summary>
        /// Does not derive from MsgDataBase, but exposes the same write and read pair, called
        /// directly.
        /// </summary>
        public class CDRTPvpRankings
        {
            public long mRanking;
            public string mAccountNickName = string.Empty;
            public int mHeroProtoID;
            public long mHeroScore;
            public int mHeroLevel;

            public void WriteBinaryData(BinaryWriter bw)
            {
                bw.Write(mRanking);
                // Length-prefixed string: a 7-bit encoded byte count, then the encoded bytes, so
                // an empty nickname costs one byte.
                bw.Write(mAccountNickName);
                bw.Write(mHeroProtoID);
                bw.Write(mHeroScore);
                bw.Write(mHeroLevel);
            }
            /// <summary>
            /// The fixed-width fields total 8+4+8+4 = 24 bytes, plus the string.
            /// </summary>
            public void ReadBinaryData(BinaryReader br)
            {
                mRanking        = br.ReadInt64();
                mAccountNickName = br.ReadString();
                mHeroProtoID    = br.ReadInt32();
                mHeroScore      = br.ReadInt64();
                mHeroLevel        = br.ReadInt32();
            }
        }

        public class CDSkill : MsgDataBase
        {
            public long mID;
            public long mOwnerID;
            /// <summary>
            /// EQuality is stored as a 2-byte unsigned value, so its members must fit in 0..65535
            /// to round-trip.
            /// </summary>
            public GlobalDefine.EQuality mQuality;

            public override void ReadBinaryData(BinaryReader br)
            {
                mID = br.ReadInt64();
                mOwnerID = br.ReadInt64();
                mQuality = (GlobalDefine.EQuality)br.ReadUInt16();
            }

            public override void WriteBinaryData(BinaryWriter bw)
            {
                bw.Write(mID);
                bw.Write(mOwnerID);
                // The cast to ushort writes 2 bytes, matching the ReadUInt16 in ReadBinaryData.
                bw.Write((ushort)mQuality);
            }
        }

        /// <summary>
        /// Holds two sides with identical layout. A 4-byte mProtoID comes first, then the own
        /// side's 24 fixed bytes and four dictionaries, then the enemy side's 24 fixed bytes and
        /// four dictionaries.
        /// </summary>
        public class CDStageInfo : MsgDataBase
        {
            public int mProtoID;

            public long mAccountID;
            public long mHeroID;
            public int mHeroProtoID;
            public int mHeroLevel;
            public Dictionary<long, int> mCardList = new Dictionary<long, int>();
            public Dictionary<long, int> mSkillList = new Dictionary<long, int>();
            public Dictionary<long, int> mPotionList = new Dictionary<long, int>();
            public Dictionary<long, int> mEliteCardList = new Dictionary<long, int>();

            public long mEnemyAccountID;
            public long mEnemyHeroID;
            public int mEnemyHeroProtoID;
            public int mEnemyHeroLevel;
            public Dictionary<long, int> mEnemyCardList = new Dictionary<long, int>();
            public Dictionary<long, int> mEnemySkillList = new Dictionary<long, int>();
            public Dictionary<long, int> mEnemyPotionList = new Dictionary<long, int>();
            public Dictionary<long, int> mEnemyEliteCardList = new Dictionary<long, int>();

            /// <summary>
            /// With every dictionary empty the record is 4 + (24 + 16) + (24 + 16) = 84 bytes.
            /// </summary>
            public override void WriteBinaryData(BinaryWriter bw)
            {
                bw.Write(mProtoID);

                bw.Write(mAccountID);
                bw.Write(mHeroID);
                bw.Write(mHeroProtoID);
                bw.Write(mHeroLevel);
                bw.Write(mCardList.Count);
                foreach (KeyValuePair<long, int> entry in mCardList)
                {
                    bw.Write(entry.Key);
                    bw.Write(entry.Value);
                }
                bw.Write(mSkillList.Count);
                foreach (KeyValuePair<long, int> entry in mSkillList)
                {
                    bw.Write(entry.Key);
                    bw.Write(entry.Value);
                }

                bw.Write(mPotionList.Count);
                foreach (KeyValuePair<long, int> entry in mPotionList)
                {
                    bw.Write(entry.Key);
                    bw.Write(entry.Value);
                }

                bw.Write(mEliteCardList.Count);
                foreach (KeyValuePair<long, int> entry in mEliteCardList)
                {
                    bw.Write(entry.Key);
                    bw.Write(entry.Value);
                }

                // Enemy fields follow the own side's last dictionary immediately, with no
                // separator or count.
                bw.Write(mEnemyAccountID);
                bw.Write(mEnemyHeroID);
                bw.Write(mEnemyHeroProtoID);
                bw.Write(mEnemyHeroLevel);
                bw.Write(mEnemyCardList.Count);
                foreach (KeyValuePair<long, int> entry in mEnemyCardList)
                {
                    bw.Write(entry.Key);
                    bw.Write(entry.Value);
                }
                bw.Write(mEnemySkillList.Count);
                foreach (KeyValuePair<long, int> entry in mEnemySkillList)
                {
                    bw.Write(entry.Key);
                    bw.Write(entry.Value);
                }

                bw.Write(mEnemyPotionList.Count);
                foreach (KeyValuePair<long, int> entry in mEnemyPotionList)
                {
                    bw.Write(entry.Key);
                    bw.Write(entry.Value);
                }

                bw.Write(mEnemyEliteCardList.Count);
                foreach (KeyValuePair<long, int> entry in mEnemyEliteCardList)
                {
                    bw.Write(entry.Key);
                    bw.Write(entry.Value);
                }
            }

            /// <summary>
            /// Uses the Int32 and Int64 aliases, which have the same widths as the types the writer
            /// used.
            /// </summary>
            public override void ReadBinaryData(BinaryReader br)
            {
                mProtoID = br.ReadInt32();

                mAccountID = br.ReadInt64();
                mHeroID = br.ReadInt64();
                mHeroProtoID = br.ReadInt32();
                mHeroLevel = br.ReadInt32();
                Int32 cardcount = br.ReadInt32();
                for (Int32 i = 0; i < cardcount; ++i)
                {
                    Int64 key = br.ReadInt64();
                    Int32 val = br.ReadInt32();
                    mCardList.Add(key, val);
                }
                Int32 skillcount = br.ReadInt32();
                for (Int32 i = 0; i < skillcount; ++i)
                {
                    Int64 key = br.ReadInt64();
                    Int32 val = br.ReadInt32();
                    mSkillList.Add(key, val);
                }

                Int32 potioncount = br.ReadInt32();
                for (Int32 i = 0; i < potioncount; ++i)
                {
                    Int64 key = br.ReadInt64();
                    Int32 val = br.ReadInt32();
                    mPotionList.Add(key, val);
                }

                Int32 elitecardcount = br.ReadInt32();
                for (Int32 i = 0; i < elitecardcount; ++i)
                {
                    Int64 key = br.ReadInt64();
                    Int32 val = br.ReadInt32();
                    mEliteCardList.Add(key, val);
                }

                // The enemy lists behave like the own-side ones: a duplicate key throws, and
                // existing entries are kept.
                mEnemyAccountID = br.ReadInt64();
                mEnemyHeroID = br.ReadInt64();
                mEnemyHeroProtoID = br.ReadInt32();
                mEnemyHeroLevel = br.ReadInt32();
                Int32 enemycardcount = br.ReadInt32();
                for (Int32 i = 0; i < enemycardcount; ++i)
                {
                    Int64 key = br.ReadInt64();
                    Int32 val = br.ReadInt32();
                    mEnemyCardList.Add(key, val);
                }
                Int32 enemyskillcount = br.ReadInt32();
                for (Int32 i = 0; i < enemyskillcount; ++i)
                {
                    Int64 key = br.ReadInt64();
                    Int32 val = br.ReadInt32();
                    mEnemySkillList.Add(key, val);
                }

                Int32 enemypotioncount = br.ReadInt32();
                for (Int32 i = 0; i < enemypotioncount; ++i)
                {
                    Int64 key = br.ReadInt64();
                    Int32 val = br.ReadInt32();
                    mEnemyPotionList.Add(key, val);
                }

                Int32 enemyelitecardcount = br.ReadInt32();
                for (Int32 i = 0; i < enemyelitecardcount; ++i)
                {
                    Int64 key = br.ReadInt64();
                    Int32 val = br.ReadInt32();
                    mEnemyEliteCardList.Add(key, val);
                }
            }
        }

        /// <summary>
        /// Card slots are fixed at five, so the wire form carries no count: 8 bytes of ID, the
        /// string, then exactly 40 bytes of slots.
        /// </summary>
        public class CDUniversalCardGroup : MsgDataBase
        {
            /// <summary>
            /// -1 is the default for the ID and, through the constructor, for every slot.
            /// </summary>
            public long mID = -1;
            public string mName = string.Empty;
            public long[] mCardList = new long[5];

            public CDUniversalCardGroup()
            {
                for (int i = 0; i < mCardList.Length; i++)
                {
                    mCardList[i] = -1;
                }
            }

            /// <summary>
            /// Reads exactly mCardList.Length slots, so sender and receiver must agree on the array
            /// length. An array of another size would shift every field read after it.
            /// </summary>
            public override void ReadBinaryData(BinaryReader br)
            {
                mID = br.ReadInt64();
                mName = br.ReadString();
                for (int i = 0; i < mCardList.Length; i++)
                {
                    mCardList[i] = br.ReadInt64();
                }
            }

            /// <summary>
            /// Writes every slot, including those still at -1.
            /// </summary>
            public override void WriteBinaryData(BinaryWriter bw)
            {
                bw.Write(mID);
                bw.Write(mName);
                for (int i = 0; i < mCardList.Length; i++)
                {
                    bw.Write(mCardList[i]);
                }
            }
        }
    }
}
