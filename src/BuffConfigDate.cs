/*
 * Holds one buff row of configuration. It is filled either cell by cell from a text table through
 * OnSetValue, or in one pass from a binary stream through ReadFromStream, and WriteToStream
 * produces that same binary layout. The two stream methods must keep identical field order and
 * widths: enums travel as 16-bit values, and the effect ID list travels as a count followed by
 * that many 32-bit integers. Several enum columns hold macro names that MacroCfgMgr resolves, not
 * plain numbers.
 */
using Table = System.Collections.Generic.Dictionary<string, int>;
using System.Collections.Generic;
using System;
using System.IO;

public class BuffConfigDate : BaseDataObject
{
    #region member variables
    public string mName = string.Empty;
    public int mContinuetype;
    public int mTrigetNum;
    public int mContinueRound;
    public ESkillTarget mBuffTarget;
    public EBuffEffect mBuffEffect;
    public int mBuffEffectNum;
    public ESkillType mEffectTargetType;
    public int mEffectNum;
    /// <summary>
    /// Filled from column 12 during table loading and by ReadFromStream; both only append, so
    /// loading twice into one instance accumulates IDs.
    /// </summary>
    public List<int> mBuffEffectIDs = new List<int>();
    public int mBelongSkillID;
    public string mBuffeffectName = string.Empty;
    public List<double> mAnimationTimeList = new List<double>();
    public double mBufftime;
    /// <summary>
    /// Stays ST_Null when column 16 is never given in the table.
    /// </summary>
    public ESkillTriggerTime mTriggerTime = ESkillTriggerTime.ST_Null;
    public int mCoverCount;
    public int mTriggerID;
    public int mTriggerNum;
    /// <summary>
    /// Stays EBT_Both when column 20 is never given in the table.
    /// </summary>
    public EBuffTrigetTurn mBuffTrigetTurn = EBuffTrigetTurn.EBT_Both;
    #endregion

    public BuffConfigDate()
        : base()
    {
    }

    /// <summary>
    /// Called once per cell with that cell's column index. Column 3 and any index not listed are
    /// ignored, and the integer columns throw from int.Parse on non-numeric text.
    /// </summary>
    public override void OnSetValue(int colIdx, string strValue)
    {
        switch (colIdx)
        {
            case 1:
                this.mID = int.Parse(strValue);
                break;
            case 2:
                this.mName = strValue;
                break;
            case 4:
                this.mContinuetype = int.Parse(strValue);
                break;
            case 5:
                this.mTrigetNum = int.Parse(strValue);
                break;
            case 6:
                this.mContinueRound = int.Parse(strValue);
                break;
            case 7:
                // The cell holds a macro name that MacroCfgMgr turns into a number; it is narrowed
                // to short, the same 16-bit width the stream methods use for this enum.
                this.mBuffTarget = (ESkillTarget)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 8:
                this.mBuffEffect = (EBuffEffect)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 9:
                this.mBuffEffectNum = int.Parse(strValue);
                break;
            case 10:
                this.mEffectTargetType = (ESkillType)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 11:
                this.mEffectNum = int.Parse(strValue);
                break;
            case 12:
                {
                    // Column 11 must already have been set, because the IDs are parsed only when
                    // mEffectNum is non-zero; cells therefore have to arrive in column order.
                    if (this.mEffectNum != 0)
                    {
                        // A cell such as "3|7|12" splits into three parts and appends 3, 7 and 12;
                        // an empty cell here makes int.Parse throw.
                        string[] strArr = strValue.Split('|');

                        for (int i = 0; i < strArr.Length; i++)
                        {
                            this.mBuffEffectIDs.Add(int.Parse(strArr[i]));
                        }

                    }
                    
                    break;
                }
            case 13:
                {
                    this.mBelongSkillID = int.Parse(strValue);
                    break;
                }
            case 14:
                {
                    this.mBuffeffectName = strValue;
                    break;
                }
            case 15:
                {
                    // double.Parse uses the current culture, so the table's decimal separator must
                    // match it.
                    this.mBufftime = double.Parse(strValue);
                    break;
                }
            case 16:
                {
                    this.mTriggerTime = (ESkillTriggerTime)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                    break;
                }
            case 17:
                {
                    this.mCoverCount = int.Parse(strValue);
                    break;
                }
            case 18:
                {
                    this.mTriggerID = int.Parse(strValue);
                    break;
                }
            case 19:
                {
                    this.mTriggerNum = int.Parse(strValue);
                    break;
                }
            case 20:
                {
                    this.mBuffTrigetTurn = (EBuffTrigetTurn)MacroCfgMgr.mInstance.GetValue(strValue);
                    break;
                }
        }
    }

    /// <summary>
    /// Reads every field in exactly the order WriteToStream writes it; a change on one side must be
    /// mirrored on the other, or every later field is misread.
    /// </summary>
    public override void ReadFromStream(BinaryReader br)
    {
        mID = br.ReadInt32();
        mName = br.ReadString();
        mContinuetype = br.ReadInt32();
        mTrigetNum = br.ReadInt32();
        mContinueRound = br.ReadInt32();
        mBuffTarget = (ESkillTarget)br.ReadInt16();
        mBuffEffect = (EBuffEffect)br.ReadInt16();
        mBuffEffectNum = br.ReadInt32();
        mEffectTargetType = (ESkillType)br.ReadInt16();
        mEffectNum = br.ReadInt32();
        // The loop count comes from mEffectNum, which WriteToStream stores as the list's length.
        for (int i = 0; i < mEffectNum; i++)
        {
            mBuffEffectIDs.Add(br.ReadInt32());
        }

        mBelongSkillID = br.ReadInt32();
        mBuffeffectName = br.ReadString();
        mBufftime = br.ReadDouble();

        mTriggerTime = (ESkillTriggerTime)br.ReadInt16();
        mCoverCount = br.ReadInt32();
        mTriggerID = br.ReadInt32();
        mTriggerNum = br.ReadInt32();
        mBuffTrigetTurn = (EBuffTrigetTurn)br.ReadInt16();
    }

    /// <summary>
    /// Enum fields are written as short so that each takes the two bytes ReadInt16 expects.
    /// </summary>
    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(mID);
        bw.Write(mName);
        bw.Write(mContinuetype);
        bw.Write(mTrigetNum);
        bw.Write(mContinueRound);
        bw.Write((short)mBuffTarget);
        bw.Write((short)mBuffEffect);
        bw.Write(mBuffEffectNum);
        bw.Write((short)mEffectTargetType);
        // The count stored is the list's own length, which the reader reads back as mEffectNum.
        bw.Write(mBuffEffectIDs.Count);
        for (int i = 0; i < mBuffEffectIDs.Count; i++)
        {
            bw.Write(mBuffEffectIDs[i]);
        }
        bw.Write(mBelongSkillID);
        bw.Write(mBuffeffectName);
        bw.Write(mBufftime);
        bw.Write((short)mTriggerTime);
        bw.Write(mCoverCount);
        bw.Write(mTriggerID);
        bw.Write(mTriggerNum);
        bw.Write((short)mBuffTrigetTurn);
    }

    public override string ToString()
    {
        // For an mID of 5 this yields "=========5======item===".
        string str = "=========" + mID + "======item===";
        return str;
    }
}
