/*
 * Holds one tutorial step row, which OnSetValue fills cell by cell from columns 1 through 12.
 * WriteToStream and ReadFromStream move the same fields through a binary stream in matching order,
 * and other column indices are ignored.
 */
using UnityEngine;
using System.IO;

public class ToturialData : BaseDataObject
{
	public short mCurrentGroupID;
	
	public short mCurrentPartID;
	
	public string mStartEvent;
	
	public string mSencesEvent;

	public short mNextPartID;

    public short mTriggerType;
  
    public short mToturialType;
	
	public short mToturialIconPos;
	
	public string mToturialBtnName;
	
	public short mToturialDesc;
	
	public float mSkipTime;

    /// <summary>
    /// Numeric cells go through short.Parse, so values outside -32768..32767 or non-numeric text
    /// throw; column 12 is parsed as a float.
    /// </summary>
    public override void OnSetValue(int colIdx, string strValue)
    {
        switch (colIdx)
        {
            case 1:                     //mID
                mID = short.Parse(strValue);
                break;
            case 2:
                mCurrentGroupID = short.Parse(strValue);
                break;
            case 3:
                mCurrentPartID = short.Parse(strValue);
                break;
            case 4:
                mStartEvent = strValue;
                break;
            case 5:
                mSencesEvent = strValue;
                break;
            case 6:
                mNextPartID = short.Parse(strValue);
                break;
			case 7:
                mTriggerType = short.Parse(strValue);
                break;
            case 8:
                mToturialType = short.Parse(strValue);
                break;  
			case 9:
                mToturialIconPos = short.Parse(strValue);
                break; 
			case 10:
                mToturialBtnName = strValue;
                break;
			case 11:
                mToturialDesc = short.Parse(strValue);
                break; 
			case 12:
                mSkipTime = float.Parse(strValue);
                break;
        }

    }
    public override void WriteToStream(BinaryWriter bw)
    {
        // The three string fields have no default, and BinaryWriter.Write(string) throws on null,
        // so columns 4, 5 and 10 must have been set before writing; the write order follows the
        // declaration order.
        bw.Write(mID);
		bw.Write(mCurrentGroupID);
		bw.Write(mCurrentPartID);
		bw.Write(mStartEvent);
		bw.Write(mSencesEvent);
		bw.Write(mNextPartID);
		bw.Write(mTriggerType);
		bw.Write(mToturialType);
		bw.Write(mToturialIconPos);
		bw.Write(mToturialBtnName);
		bw.Write(mToturialDesc);
		bw.Write(mSkipTime);
    }

    public override void ReadFromStream(BinaryReader br)
    {
        // Reads fields back in the order WriteToStream writes them, with ReadInt16 for each short
        // field and ReadSingle for the four-byte float mSkipTime.
        mID = br.ReadInt32();
		mCurrentGroupID = br.ReadInt16();
		mCurrentPartID = br.ReadInt16();
		mStartEvent = br.ReadString();
		mSencesEvent = br.ReadString();
		mNextPartID = br.ReadInt16();
		mTriggerType = br.ReadInt16();
		mToturialType = br.ReadInt16();
		mToturialIconPos = br.ReadInt16();
		mToturialBtnName = br.ReadString();
		mToturialDesc = br.ReadInt16();
		mSkipTime = br.ReadSingle();
    }
}
