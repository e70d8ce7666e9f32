/*
 * Sends a batch of hero records, each paired with an operation byte, plus a leading flag read back
 * as mCleanListFirst. The stream holds the flag, a four-byte count, and then, for each entry, the
 * operation byte followed by the hero's own binary data.
 */
namespace ClientNetMsg
{
	using System.Collections.Generic;
	using System.IO;
	using BaseCommon;
	using global::ClientNetMsg.DataDef;

    public class MsgHeroDataNotice : MsgBase
	{
		public struct CDHeroOpr
		{
			public CDHero mHeroData;
			public byte mOpr; // refer to enum EDataOpration
		}

		public MsgHeroDataNotice() : base(39) { }

		public void FillWith(bool cleanLocalFirst)
		{
			mCleanListFirst = cleanLocalFirst;
		}

		public void AddHeroDataAndOpr(CDHero hero, EDataOpration opr)
		{
			CDHeroOpr cd = new CDHeroOpr();
			cd.mHeroData = hero;
			cd.mOpr = (byte)opr;
			mHeroList.Add(cd);
		}

		protected override void WriteBinaryData(BinaryWriter bw)
		{
			bw.Write(mCleanListFirst);

			int count = mHeroList.Count;
			bw.Write(count);
			for (int i = 0; i < count; ++i)
			{
                CDHeroOpr cd = mHeroList[i];
                bw.Write(cd.mOpr);
                cd.mHeroData.WriteBinaryData(bw);
			}
		}

		protected override void ReadBinaryData(BinaryReader br)
		{
			mCleanListFirst = br.ReadBoolean();

			// A count of zero or less reads no entries. Entries are appended to whatever mHeroList
			// already holds, so reading into a used instance keeps the earlier entries.
			int count = br.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				CDHeroOpr cd = new CDHeroOpr();
                cd.mOpr = br.ReadByte();
                cd.mHeroData = new CDHero();
                cd.mHeroData.ReadBinaryData(br);
                mHeroList.Add(cd);
			}
		}

		public bool mCleanListFirst = false;
        public List<CDHeroOpr> mHeroList = new List<CDHeroOpr>();
    }
}
