/*
 * Holds the two tables behind skills. SkillConfigData gives a skill's target, type, numeric value
 * and the list of effect IDs it carries. SkillEffectConfigData describes one effect, including its
 * target count, buff, summoned units, visual effect and controlled card types. Both classes follow
 * the same pattern: enum cells are macro names resolved by MacroCfgMgr, a count column gates a
 * following '|'-separated list column, and the binary form writes the count and then the list with
 * no separate length. SkillCardData.CardIntro reads mSkillNum from this table to fill card text.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
public class SkillConfigData : BaseDataObject
{


    public ESkillTarget mSkillTarget;
    public ESkillType mSkillType;
    /// <summary>
    /// Number of effect IDs; ReadFromStream reads exactly this many from the stream.
    /// </summary>
    public int mCarryEffectNum;
    /// <summary>
    /// Shown as an absolute value in a card's intro by SkillCardData.CardIntro.
    /// </summary>
    public int mSkillNum;
    public List<int> mSkillEffectID = new List<int>();

    public SkillConfigData()
    {
    }
    /// <summary>
    /// Only columns 1, 7, 8, 9, 10 and 12 are used. Column 10 is read only when mCarryEffectNum is
    /// already non-zero, so column 9 must be handled first; for example, a count of 2 and the cell
    /// "101|102" add 101 and 102.
    /// </summary>
    public override void OnSetValue(int colIdx, String strValue)
    {

        switch (colIdx)
        {
            case 1:
                this.mID = int.Parse(strValue);
                break;
            case 7:
                this.mSkillTarget = (ESkillTarget)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 8:
                this.mSkillType = (ESkillType)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 9:
                this.mCarryEffectNum = int.Parse(strValue);
                break;
            case 10:
                if (this.mCarryEffectNum != 0)
                {
                    string[] str = strValue.Split('|');
                    for (int i = 0; i < str.Length; i++)
                    {
                        this.mSkillEffectID.Add(int.Parse(str[i]));
                    }
                }
                break;
            case 12:
                this.mSkillNum = int.Parse(strValue);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The effect list sits between mCarryEffectNum and mSkillNum with no separate length. Its
    /// written length therefore has to equal mCarryEffectNum, or mSkillNum is read from the wrong
    /// offset.
    /// </summary>
    public override void ReadFromStream(BinaryReader br)
    {
        this.mID = br.ReadInt32();
        this.mSkillTarget = (ESkillTarget)br.ReadInt16();
        this.mSkillType = (ESkillType)br.ReadInt16();
        this.mCarryEffectNum = br.ReadInt32();
        for (int i = 0; i < this.mCarryEffectNum; i++)
        {
            this.mSkillEffectID.Add(br.ReadInt32());
        }
        this.mSkillNum = br.ReadInt32();
    }

    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(this.mID);
        bw.Write((Int16)this.mSkillTarget);
        bw.Write((Int16)this.mSkillType);
        bw.Write(this.mCarryEffectNum);
        for (int i = 0; i < mSkillEffectID.Count; i++)
        {
            bw.Write(this.mSkillEffectID[i]);
        }
        bw.Write(this.mSkillNum);
    }
    /// <summary>
    /// Gives a banner with the ID; for example, ID 7 prints =========7======item===.
    /// </summary>
    public override string ToString()
    {
        return "=========" + this.mID + "======item===";
    }
}

public class SkillEffectConfigData : BaseDataObject
{

    public string mSkillEffectName = String.Empty;
    public SkillUseType mUseType;
    public ESkillTarget mSkillTarget;
    public ESkillType mskillType;
    public int mSkillTargetNum;
    public ESkillEffect mSkillEffect;
    public int mSkillEffectNum;
    public int mCarryBuffID;
    public int mSummonNum;
    public List<int> mSummonID = new List<int>();
    public EsummonPos mSummonpos;


    /// <summary>
    /// Parsed with double.Parse in the text path and stored as an 8-byte double.
    /// </summary>
    public double mSkillEffectTime = 0;

    /// <summary>
    /// Each entry is a macro name from column 21, converted through MacroCfgMgr and stored as Int16
    /// in the binary form.
    /// </summary>
    public List<ControlCardType> mControlCardType = new List<ControlCardType>();
    public SpecialEffect mSpecialEffect;  //特效类型
    public EffectPos mEffectpos;  //特效放置位置
    public int mControlCardNum;



    public SkillEffectConfigData()
    {
    }
    /// <summary>
    /// Columns 2 to 5 and anything above 21 are ignored. Two lists are gated by earlier counts:
    /// column 14 needs mSummonNum from column 13, and column 21 needs mControlCardNum from column
    /// 20. With a zero count, the list cell is skipped even if it holds values.
    /// </summary>
    public override void OnSetValue(int colIdx, String strValue)
    {
        switch (colIdx)
        {
            case 1:
                this.mID = int.Parse(strValue);
                break;
            case 6:
                this.mUseType = (SkillUseType)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 7:
                this.mSkillTarget = (ESkillTarget)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 8:
                this.mskillType = (ESkillType)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 9:
                this.mSkillTargetNum = int.Parse(strValue);
                break;
            case 10:
                this.mSkillEffect = (ESkillEffect)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 11:
                this.mSkillEffectNum = int.Parse(strValue);
                break;


            case 12:
                this.mCarryBuffID = int.Parse(strValue);
                break;
            case 13:
                this.mSummonNum = int.Parse(strValue);
                break;
            case 14:
                if (this.mSummonNum != 0)
                {
                    string[] str = strValue.Split('|');
                    for (int i = 0; i < str.Length; i++)
                    {
                        this.mSummonID.Add(int.Parse(str[i]));
                    }
                }
                break;
            case 15:
                this.mSummonpos = (EsummonPos)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 16:
                this.mSkillEffectName = strValue;
                break;
            case 17:
                this.mSkillEffectTime = double.Parse(strValue);
                break;
            case 18:
                this.mSpecialEffect = (SpecialEffect)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 19:
                this.mEffectpos = (EffectPos)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 20:
                this.mControlCardNum = int.Parse(strValue);
                break;
            case 21:
                if (this.mControlCardNum != 0)
                {
                    string[] str = strValue.Split('|');
                    for (int i = 0; i < str.Length; i++)
                    {
                        // Unlike the ID lists, every piece goes through MacroCfgMgr, so each must
                        // be a known macro name.
                        this.mControlCardType.Add((ControlCardType)(Int16)MacroCfgMgr.mInstance.GetValue(str[i]));
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Reads in the writer's order. mSummonID takes mSummonNum Int32 values and mControlCardType
    /// takes mControlCardNum Int16 values, with no other length marker.
    /// </summary>
    public override void ReadFromStream(BinaryReader br)
    {
        this.mID = br.ReadInt32();
        this.mUseType = (SkillUseType)br.ReadInt16();
        this.mSkillTarget = (ESkillTarget)br.ReadInt16();
        this.mskillType = (ESkillType)br.ReadInt16();
        this.mSkillTargetNum = br.ReadInt32();
        this.mSkillEffect = (ESkillEffect)br.ReadInt16();
        this.mSkillEffectNum = br.ReadInt32();

        this.mCarryBuffID = br.ReadInt32();
        this.mSummonNum = br.ReadInt32();
        for (int i = 0; i < this.mSummonNum; i++)
        {
            this.mSummonID.Add(br.ReadInt32());
        }
        this.mSummonpos = (EsummonPos)br.ReadInt16();

        this.mSkillEffectName = br.ReadString();
        this.mSkillEffectTime = br.ReadDouble();
        this.mSpecialEffect = (SpecialEffect)br.ReadInt16(); 
        this.mEffectpos = (EffectPos)br.ReadInt16();
        this.mControlCardNum = br.ReadInt32();
        for (int i = 0; i < this.mControlCardNum; i++)
        {
            this.mControlCardType.Add((ControlCardType)br.ReadInt16());
        }



    }

    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(this.mID);
        bw.Write((Int16)this.mUseType);
        bw.Write((Int16)this.mSkillTarget);
        bw.Write((Int16)this.mskillType);
        bw.Write(this.mSkillTargetNum);
        bw.Write((Int16)this.mSkillEffect);
        bw.Write(this.mSkillEffectNum);
        bw.Write(this.mCarryBuffID);
        bw.Write(this.mSummonNum);
        for (int i = 0; i < mSummonID.Count; i++)
        {
            bw.Write(this.mSummonID[i]);
        }
        bw.Write((Int16)this.mSummonpos);
        bw.Write(this.mSkillEffectName);
        bw.Write(this.mSkillEffectTime);

        bw.Write((Int16)this.mSpecialEffect);
        bw.Write((Int16)this.mEffectpos);
        bw.Write(this.mControlCardNum);
        for (int i = 0; i < mControlCardType.Count; i++)
        {
            bw.Write((Int16)this.mControlCardType[i]);
        }
    }
    /// <summary>
    /// Returns a single space rather than any field.
    /// </summary>
    public override string ToString()
    {
        return " ";
    }
}
