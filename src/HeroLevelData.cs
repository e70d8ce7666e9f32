/*
 * Stores one row of per-level HP values in a dictionary keyed by level. It is loaded from text
 * columns or from a binary record. The record is written in a fixed order: keys 1 to 80, then 11
 * entries keyed 1000 to 1010.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroLevelData : BaseDataObject
{
	public Dictionary<int, int> mHPDic = new Dictionary<int, int>();

	public override void OnSetValue(int colIdx, string strValue)
	{
		switch (colIdx)
		{
			case 1:
				{
					mID = int.Parse(strValue);
					break;
				}
			default:
				{
					// Column 2 maps to key 1 and column 81 to key 80. Column 82 maps to key 1000,
					// and column 92 maps to 1010.
					if (colIdx <= 81)
					{
						mHPDic.Add(colIdx - 1, int.Parse(strValue));
					}
					else
					{
						mHPDic.Add(1000 + (colIdx - 82), int.Parse(strValue));
					}
					break;
				}
		}
	}

	public override void ReadFromStream(System.IO.BinaryReader br)
	{
		mID = br.ReadInt32();
		for (int i = 1; i <= 80; i++)
		{
			// Dictionary.Add throws on a key that is already present, so filling an object that
			// already holds these keys fails.
			mHPDic.Add(i, br.ReadInt32());
		}
		for (int i = 0; i <= 10; i++)
		{
			mHPDic.Add(1000 + i, br.ReadInt32());
		}
	}

	public override void WriteToStream(System.IO.BinaryWriter bw)
	{
		bw.Write(mID);
		for (int i = 1; i <= 80; i++)
		{
			bw.Write(mHPDic[i]);
		}
		for (int i = 1000; i < 1011; i++)
		{
			bw.Write(mHPDic[i]);
		}
	}
}
