/*
 * Describes one level: its type, coin reward, monster stat multipliers, coin drop settings, and up
 * to seven waves with five monster slots each. OnSetValue fills it from text columns, and an empty
 * cell keeps the field's current value. So the ratio fields stay at 1 and the others at 0 unless
 * the sheet sets them. WriteToStream and ReadFromStream store the same fields as a fixed-size
 * binary record. They always cover all seven waves and thirty-five slots, however many the sheet
 * filled.
 */
using Translation;
using System;
using UnityEngine;

public class LevelData : BaseDataObject
{
	/// <summary>
	/// These constants size the wave arrays and the binary record. Changing either changes how many
	/// values ReadFromStream consumes, so existing binary data would have to be rewritten to match.
	/// </summary>
	public const int MaxWaveCount = 7;
	public const int MaxWaveMonsterTypeCnt = 5;

	public ELevelType mLevelType;
	public int mCoinAwards;
	/// <summary>
	/// The multipliers default to 1, so a level that leaves these cells blank keeps monster stats
	/// unscaled.
	/// </summary>
	public float mMonsterWalkSpeedRatio = 1;
	public float mMonsterHpRatio = 1;
	public float mMonsterAttackRatio = 1;

	public float mDieDropCoinRatio;
	public int mMinDropCoinCnt;
	public int mMaxDropCoinCnt;
	/// <summary>
	/// Indexed by wave, 0 to 6. The two grids below are indexed [wave, slot] with slot 0 to 4, and
	/// an ID and a count at the same position describe one monster group.
	/// </summary>
	public float[] mWaveStartTime = new float[MaxWaveCount];
	public int[,] mWaveMonsterID = new int[MaxWaveCount, MaxWaveMonsterTypeCnt];
	public int[,] mWaveMonsterCnt = new int[MaxWaveCount, MaxWaveMonsterTypeCnt];

	public override void OnSetValue(int colIdx, string strValue)
	{
		switch (colIdx)
		{
			case 1:
				{
					mID = int.Parse(strValue);
					break;
				}
			case 2:
				{
					// The level type text is resolved to a number through MacroCfgMgr before the
					// cast. The stream keeps it as a ushort.
					if (strValue != string.Empty)
					{
						mLevelType = (ELevelType)(MacroCfgMgr.mInstance.GetValue(strValue));
					}
					break;
				}
			case 3:
				{
					if (strValue != string.Empty)
					{
						mCoinAwards = int.Parse(strValue);
					}
					break;
				}
			case 4:
				{
					if (strValue != string.Empty)
					{
						mMonsterWalkSpeedRatio = float.Parse(strValue);
					}
					break;
				}
			case 5:
				{
					if (strValue != string.Empty)
					{
						mMonsterHpRatio = float.Parse(strValue);
					}
					break;
				}
			case 6:
				{
					if (strValue != string.Empty)
					{
						mMonsterAttackRatio = float.Parse(strValue);
					}
					break;
				}
			case 7:
				{
					if (strValue != string.Empty)
					{
						mDieDropCoinRatio = float.Parse(strValue);
					}
					break;
				}
			case 8:
				{
					if (strValue != string.Empty)
					{
						// Expects a min|max pair; for example, "3|8" sets min 3 and max 8. A cell
						// with no bar throws when arr[1] is read.
						string[] arr = strValue.Split("|".ToCharArray());
						mMinDropCoinCnt = int.Parse(arr[0]);
						mMaxDropCoinCnt = int.Parse(arr[1]);
					}
					break;
				}
			// Columns 9 to 29 repeat in groups of three per wave w: the start time is at 9+3w, the
			// monster IDs at 10+3w and the counts at 11+3w. For example, column 15 is the start
			// time of wave index 2, and column 29 holds the counts of wave index 6.
			case 9:
				{
					if (strValue != string.Empty)
					{
						mWaveStartTime[0] = float.Parse(strValue);
					}
					break;
				}
			case 10:
				{
					if (strValue != string.Empty)
					{
						// Needs at least five bar-separated values. Extra values are ignored, and
						// fewer throw IndexOutOfRangeException.
						string[] arr = strValue.Split("|".ToCharArray());
						mWaveMonsterID[0, 0] = int.Parse(arr[0]);
						mWaveMonsterID[0, 1] = int.Parse(arr[1]);
						mWaveMonsterID[0, 2] = int.Parse(arr[2]);
						mWaveMonsterID[0, 3] = int.Parse(arr[3]);
						mWaveMonsterID[0, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 11:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						// The counts line up by slot position with the IDs parsed from column 10.
						mWaveMonsterCnt[0, 0] = int.Parse(arr[0]);
						mWaveMonsterCnt[0, 1] = int.Parse(arr[1]);
						mWaveMonsterCnt[0, 2] = int.Parse(arr[2]);
						mWaveMonsterCnt[0, 3] = int.Parse(arr[3]);
						mWaveMonsterCnt[0, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 12:
				{
					if (strValue != string.Empty)
					{
						mWaveStartTime[1] = float.Parse(strValue);
					}
					break;
				}
			case 13:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						// Same layout as column 10, for wave index 1.
						mWaveMonsterID[1, 0] = int.Parse(arr[0]);
						mWaveMonsterID[1, 1] = int.Parse(arr[1]);
						mWaveMonsterID[1, 2] = int.Parse(arr[2]);
						mWaveMonsterID[1, 3] = int.Parse(arr[3]);
						mWaveMonsterID[1, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 14:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						mWaveMonsterCnt[1, 0] = int.Parse(arr[0]);
						mWaveMonsterCnt[1, 1] = int.Parse(arr[1]);
						mWaveMonsterCnt[1, 2] = int.Parse(arr[2]);
						mWaveMonsterCnt[1, 3] = int.Parse(arr[3]);
						mWaveMonsterCnt[1, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 15:
				{
					if (strValue != string.Empty)
					{
						mWaveStartTime[2] = float.Parse(strValue);
					}
					break;
				}
			case 16:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						// Same layout as column 10, for wave index 2.
						mWaveMonsterID[2, 0] = int.Parse(arr[0]);
						mWaveMonsterID[2, 1] = int.Parse(arr[1]);
						mWaveMonsterID[2, 2] = int.Parse(arr[2]);
						mWaveMonsterID[2, 3] = int.Parse(arr[3]);
						mWaveMonsterID[2, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 17:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						mWaveMonsterCnt[2, 0] = int.Parse(arr[0]);
						mWaveMonsterCnt[2, 1] = int.Parse(arr[1]);
						mWaveMonsterCnt[2, 2] = int.Parse(arr[2]);
						mWaveMonsterCnt[2, 3] = int.Parse(arr[3]);
						mWaveMonsterCnt[2, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 18:
				{
					if (strValue != string.Empty)
					{
						mWaveStartTime[3] = float.Parse(strValue);
					}
					break;
				}
			case 19:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						// Same layout as column 10, for wave index 3.
						mWaveMonsterID[3, 0] = int.Parse(arr[0]);
						mWaveMonsterID[3, 1] = int.Parse(arr[1]);
						mWaveMonsterID[3, 2] = int.Parse(arr[2]);
						mWaveMonsterID[3, 3] = int.Parse(arr[3]);
						mWaveMonsterID[3, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 20:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						mWaveMonsterCnt[3, 0] = int.Parse(arr[0]);
						mWaveMonsterCnt[3, 1] = int.Parse(arr[1]);
						mWaveMonsterCnt[3, 2] = int.Parse(arr[2]);
						mWaveMonsterCnt[3, 3] = int.Parse(arr[3]);
						mWaveMonsterCnt[3, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 21:
				{
					if (strValue != string.Empty)
					{
						mWaveStartTime[4] = float.Parse(strValue);
					}
					break;
				}
			case 22:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						// Same layout as column 10, for wave index 4.
						mWaveMonsterID[4, 0] = int.Parse(arr[0]);
						mWaveMonsterID[4, 1] = int.Parse(arr[1]);
						mWaveMonsterID[4, 2] = int.Parse(arr[2]);
						mWaveMonsterID[4, 3] = int.Parse(arr[3]);
						mWaveMonsterID[4, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 23:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						mWaveMonsterCnt[4, 0] = int.Parse(arr[0]);
						mWaveMonsterCnt[4, 1] = int.Parse(arr[1]);
						mWaveMonsterCnt[4, 2] = int.Parse(arr[2]);
						mWaveMonsterCnt[4, 3] = int.Parse(arr[3]);
						mWaveMonsterCnt[4, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 24:
				{
					if (strValue != string.Empty)
					{
						mWaveStartTime[5] = float.Parse(strValue);
					}
					break;
				}
			case 25:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						// Same layout as column 10, for wave index 5.
						mWaveMonsterID[5, 0] = int.Parse(arr[0]);
						mWaveMonsterID[5, 1] = int.Parse(arr[1]);
						mWaveMonsterID[5, 2] = int.Parse(arr[2]);
						mWaveMonsterID[5, 3] = int.Parse(arr[3]);
						mWaveMonsterID[5, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 26:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						mWaveMonsterCnt[5, 0] = int.Parse(arr[0]);
						mWaveMonsterCnt[5, 1] = int.Parse(arr[1]);
						mWaveMonsterCnt[5, 2] = int.Parse(arr[2]);
						mWaveMonsterCnt[5, 3] = int.Parse(arr[3]);
						mWaveMonsterCnt[5, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 27:
				{
					if (strValue != string.Empty)
					{
						mWaveStartTime[6] = float.Parse(strValue);
					}
					break;
				}
			case 28:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						// Same layout as column 10, for wave index 6. This is the last wave slot
						// the arrays allow.
						mWaveMonsterID[6, 0] = int.Parse(arr[0]);
						mWaveMonsterID[6, 1] = int.Parse(arr[1]);
						mWaveMonsterID[6, 2] = int.Parse(arr[2]);
						mWaveMonsterID[6, 3] = int.Parse(arr[3]);
						mWaveMonsterID[6, 4] = int.Parse(arr[4]);
					}
					break;
				}
			case 29:
				{
					if (strValue != string.Empty)
					{
						string[] arr = strValue.Split("|".ToCharArray());
						mWaveMonsterCnt[6, 0] = int.Parse(arr[0]);
						mWaveMonsterCnt[6, 1] = int.Parse(arr[1]);
						mWaveMonsterCnt[6, 2] = int.Parse(arr[2]);
						mWaveMonsterCnt[6, 3] = int.Parse(arr[3]);
						mWaveMonsterCnt[6, 4] = int.Parse(arr[4]);
					}
					break;
				}

		}
	}

	/// <summary>
	/// Writes the header fields, then for each wave its start time followed by ID and count pairs,
	/// slot by slot. That gives 7 × (1 + 5 × 2) = 77 values after the header.
	/// </summary>
	public override void WriteToStream(System.IO.BinaryWriter bw)
	{
		bw.Write(mID);
		// The level type is narrowed to two bytes here and widened back in ReadFromStream.
		bw.Write((ushort)mLevelType);
		bw.Write(mCoinAwards);
		bw.Write(mMonsterWalkSpeedRatio);
		bw.Write(mMonsterHpRatio);
		bw.Write(mMonsterAttackRatio);

		bw.Write(mDieDropCoinRatio);
		bw.Write(mMinDropCoinCnt);
		bw.Write(mMaxDropCoinCnt);
		// The order is wave by wave and interleaves ID and count per slot, unlike the separate ID
		// and count columns of the text form.
		for (int i = 0; i < MaxWaveCount; i++)
		{
			bw.Write(mWaveStartTime[i]);
			for (int j = 0; j < MaxWaveMonsterTypeCnt; j++)
			{
				bw.Write(mWaveMonsterID[i, j]);
				bw.Write(mWaveMonsterCnt[i, j]);
			}
		}
	}

	/// <summary>
	/// Must read in exactly the order WriteToStream writes. The arrays are overwritten in place,
	/// not reallocated.
	/// </summary>
	public override void ReadFromStream(System.IO.BinaryReader br)
	{
		mID = br.ReadInt32();
		mLevelType = (ELevelType)br.ReadUInt16();
		mCoinAwards = br.ReadInt32();
		mMonsterWalkSpeedRatio = br.ReadSingle();
		mMonsterHpRatio = br.ReadSingle();
		mMonsterAttackRatio = br.ReadSingle();

		mDieDropCoinRatio = br.ReadSingle();
		mMinDropCoinCnt = br.ReadInt32();
		mMaxDropCoinCnt = br.ReadInt32();
		for (int i = 0; i < MaxWaveCount; i++)
		{
			mWaveStartTime[i] = br.ReadSingle();
			for (int j = 0; j < MaxWaveMonsterTypeCnt; j++)
			{
				mWaveMonsterID[i, j] = br.ReadInt32();
				mWaveMonsterCnt[i, j] = br.ReadInt32();
			}
		}
	}
}
