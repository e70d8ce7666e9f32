/*
 * Holds one task row: OnSetValue fills fields from a table cell by column index, and WriteToStream
 * and ReadFromStream move the same fields through a binary stream in one fixed order. Columns 2,
 * 16 and 17, and any other unlisted index, are ignored. The description is kept only as a numeric
 * id and resolved through StrMgr each time Description is read. The stream holds no field names,
 * so write and read order, and each field's width, must stay in step.
 */
using UnityEngine;
using System.IO;

public class TaskConfigData : BaseDataObject
{
	/// <summary>
	/// Integer id returned by StrMgr.GetValueByStrKey for the column 3 key; this id is what gets
	/// serialized, not the text.
	/// </summary>
	private int des_id;

	public string mUnlockTaskID;

    public int mAccountLevel;

    public short mTaskType;

    public int mCoin;

    public int mDiamond;

    public int mExp;

    public short mRewardType_1;

    public int mRewardID_1;

    public short mCondition_1_type;

    public int mCondition_1_value;

    public short mCondition_2_type;

    public int mCondition_2_value;

    public int mSort;

	public int markStages;

    public int unlockStageID;

    public int unlockGoldenStageID;

    public short displayDone;

    public short displayLocked;

    public int mRewardNum_1;

    public int mRewardID_2;

    public short mRewardType_2;

    public int mRewardNum_2;

    public int mRewardID_3;

    public short mRewardType_3;

    public int mRewardNum_3;

    public int mTargetType;

    /// <summary>
    /// Defaults to an empty string, so writing works even when column 31 was never set;
    /// BinaryWriter.Write(string) throws on null, so mUnlockTaskID needs column 4 set before
    /// WriteToStream.
    /// </summary>
    public string mTargetPath = string.Empty;

    public string Description
    {
        get {
            // No text is cached here; each read calls StrMgr.Get with the stored id.
            return StrMgr.Get(des_id);
        }
        private set {}
    }

    public override void OnSetValue(int colIdx, string strValue)
    {
        // Every numeric branch uses int.Parse or short.Parse, so an empty or non-numeric cell
        // throws and leaves the fields set so far in place; short columns also throw on values
        // above 32767.
        switch (colIdx)
        {
            case 1:                     //mID
                mID = int.Parse(strValue);
                break;
            case 3:
                des_id = StrMgr.GetValueByStrKey(strValue);
                break;
            case 4:
                mUnlockTaskID = strValue;
                break;
            case 5:
                mAccountLevel = int.Parse(strValue);
                break;
            case 6:                     //mType
                mTaskType = short.Parse(strValue);
                break;
            case 7:                     //mCoin
                mCoin = int.Parse(strValue);
                break;
            case 8:                     //mDiamond
                mDiamond = int.Parse(strValue);
                break;
            case 9:
                mExp = int.Parse(strValue);
                break;
            case 10:
                mRewardID_1 = int.Parse(strValue);
                break;
            case 11:
                mRewardType_1 = short.Parse(strValue);
                break;
            case 12:                     
                mCondition_1_type = short.Parse(strValue);
                break;
            case 13:
                mCondition_1_value = int.Parse(strValue);
                break;
            case 14:
                mCondition_2_type = short.Parse(strValue);
                break;
            case 15:
                mCondition_2_value = int.Parse(strValue);
                break;
            case 18:
                mSort = int.Parse(strValue);
                break;
			case 19:
				markStages = int.Parse (strValue);
				break;
		    case 20:
                // The cell holds either one stage id or two ids separated by '|'. "12|34" sets
                // unlockStageID to 12 and unlockGoldenStageID to 34, while "12" leaves
                // unlockGoldenStageID at its previous value, which is 0 on a fresh object.
                // Anything after a second '|' is ignored.
                unlockStageID = int.Parse(strValue.Split('|')[0]);
                if(strValue.Split('|').Length > 1)
                {
                    unlockGoldenStageID = int.Parse(strValue.Split('|')[1]);
                }
			    break;
            case 21:
			    displayDone = short.Parse(strValue);
			    break;
            case 22:
			    displayLocked = short.Parse(strValue);
			    break;
            case 23:
                mRewardNum_1 = int.Parse(strValue);
                break;
            case 24:
                mRewardID_2 = int.Parse(strValue);
                break;
            case 25:
                mRewardType_2 = short.Parse(strValue);
                break;
            case 26:
                mRewardNum_2 = int.Parse(strValue);
                break;
            case 27:
                mRewardID_3 = int.Parse(strValue);
                break;
            case 28:
                mRewardType_3 = short.Parse(strValue);
                break;
            case 29:
                mRewardNum_3 = int.Parse(strValue);
                break;           
            case 30:
                mTargetType = int.Parse(strValue);
                break;
            case 31:
                mTargetPath = strValue;
                break;
        }

    }
    public override void WriteToStream(BinaryWriter bw)
    {
        // Fields go out in column order, not declaration order. Each short field is written as two
        // bytes and each string with a length prefix, and ReadFromStream must read them back in
        // this same sequence with matching widths.
        bw.Write(mID);
        bw.Write(des_id);
        bw.Write(mUnlockTaskID);
        bw.Write(mAccountLevel);
        bw.Write(mTaskType);
        bw.Write(mCoin);
        bw.Write(mDiamond);
        bw.Write(mExp);
        bw.Write(mRewardID_1);
        bw.Write(mRewardType_1);
        bw.Write(mCondition_1_type);
        bw.Write(mCondition_1_value);
        bw.Write(mCondition_2_type);
        bw.Write(mCondition_2_value);
        bw.Write(mSort);
        bw.Write(markStages);
        bw.Write(unlockStageID);
        bw.Write(unlockGoldenStageID);
        bw.Write(displayDone);
        bw.Write(displayLocked);
        bw.Write(mRewardNum_1);
        bw.Write(mRewardID_2);
        bw.Write(mRewardType_2);
        bw.Write(mRewardNum_2);
        bw.Write(mRewardID_3);
        bw.Write(mRewardType_3);
        bw.Write(mRewardNum_3);
        bw.Write(mTargetType);
        bw.Write(mTargetPath);
    }

    public override void ReadFromStream(BinaryReader br)
    {
        // Each Read call must match the type written at the same position, ReadInt16 for short
        // fields and ReadInt32 for int fields; a mismatch shifts every later field.
        mID = br.ReadInt32();
        des_id = br.ReadInt32();
        mUnlockTaskID = br.ReadString();
        mAccountLevel = br.ReadInt32();
        mTaskType = br.ReadInt16();
        mCoin = br.ReadInt32();
        mDiamond = br.ReadInt32();
        mExp = br.ReadInt32();
        mRewardID_1 = br.ReadInt32();
        mRewardType_1 = br.ReadInt16();
        mCondition_1_type = br.ReadInt16();
        mCondition_1_value = br.ReadInt32();
        mCondition_2_type = br.ReadInt16();
        mCondition_2_value = br.ReadInt32();
        mSort = br.ReadInt32();
        markStages = br.ReadInt32();
        unlockStageID = br.ReadInt32();
        unlockGoldenStageID = br.ReadInt32();
        displayDone = br.ReadInt16();
        displayLocked = br.ReadInt16();
        mRewardNum_1 = br.ReadInt32();
        mRewardID_2 = br.ReadInt32();
        mRewardType_2 = br.ReadInt16();
        mRewardNum_2 = br.ReadInt32();
        mRewardID_3 = br.ReadInt32();
        mRewardType_3 = br.ReadInt16();
        mRewardNum_3 = br.ReadInt32();
        mTargetType = br.ReadInt32();
        mTargetPath = br.ReadString();
    }
}
