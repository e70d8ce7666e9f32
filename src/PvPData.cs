/*
 * Holds the PvP settings row: an open flag, daily times, the cost to buy more times, win and loss
 * rewards in two currencies, and open and close times. When parsing text columns, an empty cell
 * leaves the current value. The binary record stores the same fields in column order, with the
 * times as 64-bit values.
 */
using Translation;
using System;
using UnityEngine;

public class PvpData : BaseDataObject
{
	/// <summary>
	/// Both byte fields parse with byte.Parse, so text above 255 throws. Each takes one byte in the
	/// stream.
	/// </summary>
	public byte mIsOpen;
	public byte mDalityTimes;
	public int mDollarForByTimes;
	public int mWinMoney;
	public int mWinDollar;
	public int mLosMoney;
	public int mLosDollar;
	public DateTime mOpenTime;
	public DateTime mCloseTime;
	public override void OnSetValue(int colIdx, string strValue)
	{
		// Column 2 has no case and is skipped.
		switch (colIdx)
		{
			case 1:
				{
					mID = int.Parse(strValue);
					break;
				}
			case 3:
				{
					if (strValue != string.Empty)
					{
						mIsOpen = byte.Parse(strValue);
					}
					break;
				}
			case 4:
				{
					if (strValue != string.Empty)
					{
						mDalityTimes = byte.Parse(strValue);
					}
					break;
				}
			case 5:
				{
					if (strValue != string.Empty)
					{
						mDollarForByTimes = int.Parse(strValue);
					}
					break;
				}
			case 6:
				{
					if (strValue != string.Empty)
					{
						mWinMoney = int.Parse(strValue);
					}
					break;
				}
			case 7:
				{
					if (strValue != string.Empty)
					{
						mWinDollar = int.Parse(strValue);
					}
					break;
				}
			case 8:
				{
					if (strValue != string.Empty)
					{
						mLosMoney = int.Parse(strValue);
					}
					break;
				}
			case 9:
				{
					if (strValue != string.Empty)
					{
						mLosDollar = int.Parse(strValue);
					}
					break;
				}
			case 10:
				{
					if (strValue != string.Empty)
					{
						// DateTime.Parse reads the text using the current culture, so the same
						// cell can parse differently on machines with different settings.
						mOpenTime = DateTime.Parse(strValue);
					}
					break;
				}
			case 11:
				{
					if (strValue != string.Empty)
					{
						mCloseTime = DateTime.Parse(strValue);
					}
					break;
				}
		}
	}

	public override void ReadFromStream(System.IO.BinaryReader br)
	{
		mID = br.ReadInt32();
		mIsOpen = br.ReadByte();
		mDalityTimes = br.ReadByte();
		mDollarForByTimes = br.ReadInt32();
		mWinMoney = br.ReadInt32();
		mWinDollar = br.ReadInt32();
		mLosMoney = br.ReadInt32();
		mLosDollar = br.ReadInt32();
		// FromBinary undoes the ToBinary in WriteToStream, keeping the DateTimeKind along with the
		// ticks.
		mOpenTime = DateTime.FromBinary(br.ReadInt64());
		mCloseTime = DateTime.FromBinary(br.ReadInt64());

	}

	public override void WriteToStream(System.IO.BinaryWriter bw)
	{
		bw.Write(mID);
		bw.Write(mIsOpen);
		bw.Write(mDalityTimes);
		bw.Write(mDollarForByTimes);
		bw.Write(mWinMoney);
		bw.Write(mWinDollar);
		bw.Write(mLosMoney);
		bw.Write(mLosDollar);
		bw.Write(mOpenTime.ToBinary());
		bw.Write(mCloseTime.ToBinary());

	}
}
