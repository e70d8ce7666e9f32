/*
 * Holds one guide step row: its id, group, request and trigger parameters, and reward, talk and
 * function settings. It also holds a next-step parameter and a next time. The reward, talk and
 * function fields keep the raw cell text without splitting. OnSetValue maps text columns to
 * fields, and ReadFromStream reads back exactly what WriteToStream writes, in the same order.
 */
using UnityEngine;

public class NewBieGuideData : BaseDataObject
{
	public int mGuideID = 0;
	public int mGroupID = 0;
	public int mRequestID = 0;
	public int mTriggerParam = 0;
	public int mNextparam = 0;
    /// <summary>
    /// Parsed with double.Parse and stored as eight bytes in the stream.
    /// </summary>
    public double mNextTime = 0;
	public string mFinishParam = string.Empty;
	/// <summary>
	/// The three reward strings are kept as separate raw cells, so any per-item matching between
	/// them is left to the code that reads them.
	/// </summary>
	public string mRewardItemID = string.Empty;
	public string mRewardItemLV = string.Empty;
	public string mRewardItemCnt = string.Empty;
	public string mTalkID = string.Empty;
	public string mFunctionparam = string.Empty;
	public string mFunctionSwitch = string.Empty;
 public string     mBeginMenu   = string.Empty;


	public override void OnSetValue(int colIdx, string strValue)
	{
		// Columns 4, 6, 12 and 15, and any beyond 18, fall through to default and are dropped. The
		// numeric cases parse without an empty check, so a blank cell throws.
		switch (colIdx)
		{
			case 1:
				mID = int.Parse(strValue);
				break;
			case 2:
				mGroupID = int.Parse(strValue);
				break;
			case 3:
				mRequestID = int.Parse(strValue);
				break;
			case 5:
				mTriggerParam = int.Parse(strValue);
				break;
			case 7:
				mFinishParam = strValue;
				break;
			case 8:
				mRewardItemID = strValue;
				break;
			case 9:
				mRewardItemLV = strValue;
				break;
			case 10:
				mRewardItemCnt = strValue;
				break;
			case 11:
				mTalkID = strValue;
				break;
			case 13:
				mFunctionparam = strValue;
				break;
			case 14:
				mFunctionSwitch = strValue;
				break;
        case 16:
                mNextparam = int.Parse(strValue);
                break;
            case 17:
                mNextTime = double.Parse(strValue);
                break;
			case 18:
	            mBeginMenu = strValue;
	            break;


			default:
				break;
		}
	}

	public override void ReadFromStream(System.IO.BinaryReader br)
	{
		// The read order must match WriteToStream. mNextparam and mNextTime come after the string
		// block here, although their columns are 16 and 17.
		mID = br.ReadInt32();
		mGroupID = br.ReadInt32();
		mRequestID = br.ReadInt32();
		mTriggerParam = br.ReadInt32();
		mFinishParam = br.ReadString();
		mRewardItemID = br.ReadString();
		mRewardItemLV = br.ReadString();
		mRewardItemCnt = br.ReadString();
		mTalkID = br.ReadString();
		mFunctionparam = br.ReadString();
		mFunctionSwitch = br.ReadString();
		mNextparam = br.ReadInt32();
        mNextTime = br.ReadDouble();
		// mBeginMenu is the last field in the record, so it is also the last value written.
		mBeginMenu = br.ReadString();


	}

	public override void WriteToStream(System.IO.BinaryWriter bw)
	{
		bw.Write(mID);
		bw.Write(mGroupID);
		bw.Write(mRequestID);
		bw.Write(mTriggerParam);
		bw.Write(mFinishParam);
		bw.Write(mRewardItemID);
		bw.Write(mRewardItemLV);
		bw.Write(mRewardItemCnt);
		bw.Write(mTalkID);
		bw.Write(mFunctionparam);
		bw.Write(mFunctionSwitch);
		bw.Write(mNextparam);
        bw.Write(mNextTime);
		bw.Write(mBeginMenu);

	}

}
