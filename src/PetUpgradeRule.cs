/*
 * Holds one pet upgrade rule as three bar-separated strings, kept unparsed. A helper picks a
 * per-level material count from the first string.
 */
using System;
using UnityEngine;

public class PetUpgradeRule : BaseDataObject
{
	public string mMCounts;

	public string mFeedCDs;
	public string mProducts;

	public override void OnSetValue(int colIdx, string strValue)
	{
		switch (colIdx)
		{
			case 1:
				{
					mID = int.Parse(strValue);
				}
				break;
			case 2:
				{
					mMCounts = strValue;
				}
				break;
			case 3:
				{
					mFeedCDs = strValue;
				}
				break;
			case 4:
				{
					mProducts = strValue;
				}
				break;
		}
	}

	/// <summary>
	/// Splits mMCounts on each call and returns the entry for level lvl, counting from 1, but only
	/// while lvl is below the number of entries; otherwise it returns 0. With "5|10|20", level 2
	/// gives 10 and level 3 gives 0.
	/// </summary>
	public int GetMaterialCountByLevel(int lvl)
	{
		string[] strArr = mMCounts.Split(new char[] { '|' });
		if (lvl < strArr.Length)
		{
			return int.Parse(strArr[lvl - 1]);
		}
		return 0;
	}
	public override void ReadFromStream(System.IO.BinaryReader br)
	{
		// The three strings are stored exactly as loaded, so the bar-separated form is what
		// reaches GetMaterialCountByLevel.
		mID = br.ReadInt32();

		mMCounts = br.ReadString();
		mFeedCDs = br.ReadString();
		mProducts = br.ReadString();
	}

	public override void WriteToStream(System.IO.BinaryWriter bw)
	{
		bw.Write(mID);

		bw.Write(mMCounts);
		bw.Write(mFeedCDs);
		bw.Write(mProducts);
	}
}
