/*
 * Holds one purchase option: a name string id, a store product string, a visibility flag, and
 * prices in two currencies. It also holds an item count, first-purchase and regular bonus figures,
 * and a picture name. Text columns feed OnSetValue, while WriteToStream and ReadFromStream keep
 * the fields as a binary record in column order. The display name is resolved from the string
 * table on each access, and ToString gives a short line with the id and the picture name.
 */
using UnityEngine;

using Translation;
public class PayConfigData : BaseDataObject
{
	/// <summary>
	/// Reachable only through mName, which passes it to StrMgr.Get.
	/// </summary>
	private int mNameID;
	public int mCanShow = 0;
	public int mRMBCost = 0;
	public float mDollerCost = 0;
	public int mItemNums = 0;
	public int mFirstProportion = 0;
	public int mFirstSendNum = 0;
	public int mFirstBuyNum = 0;
	public int mProportion = 0;
	public int mSendNum = 0;
	public int mBuynum = 0;
	public string IAPString = string.Empty;
	public string mPicname = string.Empty;
	public string mName
	{
		get
		{
			return StrMgr.Get(mNameID);
		}
	}
	public override void OnSetValue(int colIdx, string strValue)
	{
		// Every case parses without an empty check, so a blank numeric cell throws. Columns past
		// 14 are ignored.
		switch (colIdx)
		{
			case 1:
				mID = int.Parse(strValue);
				break;
			case 2:
				mNameID = int.Parse(strValue);
				break;
			case 3:
				IAPString = strValue;
				break;
			case 4:
				mCanShow = int.Parse(strValue);
				break;
			case 5:


				mRMBCost = int.Parse(strValue);
				break;
			case 6:
				// Parsed as a float and written as four bytes, unlike the other price, which is an
				// int.
				mDollerCost = float.Parse(strValue);
				break;
			case 7:
				mItemNums = int.Parse(strValue);
				break;
			case 8:
				mFirstProportion = int.Parse(strValue);
				break;
				case 9:
				mFirstSendNum = int.Parse(strValue);
				break;
			case 10:
				mFirstBuyNum = int.Parse(strValue);
				break;
			case 11:
				mProportion = int.Parse(strValue);
				break;
			case 12:
				mSendNum = int.Parse(strValue);
				break;
			case 13:
				mBuynum = int.Parse(strValue);
				break;
			case 14:
				mPicname = strValue;
				break;
		}

	}
	public override void ReadFromStream(System.IO.BinaryReader br)
	{
		// The reads follow column order, so a new column must be added at the same position here
		// and in WriteToStream.
		mID = br.ReadInt32();
		mNameID = br.ReadInt32();
		IAPString = br.ReadString();
		mCanShow = br.ReadInt32();
		mRMBCost = br.ReadInt32();
		mDollerCost = br.ReadSingle();
		mItemNums = br.ReadInt32();
		mFirstProportion = br.ReadInt32();
		mFirstSendNum = br.ReadInt32();
		mFirstBuyNum = br.ReadInt32();
		mProportion = br.ReadInt32();
		mSendNum = br.ReadInt32();
		mBuynum = br.ReadInt32();
		mPicname = br.ReadString();
	}

	public override void WriteToStream(System.IO.BinaryWriter bw)
	{
		bw.Write(mID);
		bw.Write(mNameID);
		bw.Write(IAPString);
		bw.Write(mCanShow);
		bw.Write(mRMBCost);
		bw.Write(mDollerCost);
		bw.Write(mItemNums);
		bw.Write(mFirstProportion);
		bw.Write(mFirstSendNum);
		bw.Write(mFirstBuyNum);
		bw.Write(mProportion);
		bw.Write(mSendNum);
		bw.Write(mBuynum);
		bw.Write(mPicname);
	}
	public override string ToString()
	{
		// For example, mID 5 with picture "gem" gives "=========5======item===gem".
		return "=========" + mID + "======item===" + mPicname;
	}
}
