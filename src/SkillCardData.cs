/*
 * Describes one skill card: its owning hero, art and voice paths, quality, cost, placement rules
 * and the passive skills it carries. It is loaded from a text row through OnSetValue or from a
 * binary record through ReadFromStream. Enum cells hold macro names that MacroCfgMgr converts to
 * numbers, which the binary form stores as Int16. Display text comes from string IDs resolved by
 * StrMgr, and the path helpers build resource paths from mPicPath, mQuality and, for hero cards,
 * the hero's card folder in StaticDataMgr. CardIntro links the card to SkillConfigData by reading
 * mSkillNum of its last trigger skill.
 */
using System;
using System.IO;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Resource path prefixes shared by every card; GetIconPath and GetFramePath append to them.
/// </summary>
struct SkillCardImagePrefix
{
    public static string iconPrefix = "Images/UI/Skill/icon/";
    public static string framePrefix = "Images/UI/Skill/frame/jinegnkuang0";
}

public class SkillCardData : BaseDataObject
{

    /// <summary>
    /// The raw name and intro cells are stored and serialized, but the public Name and Intro
    /// properties read name_s_id and intro_s_id instead.
    /// </summary>
    String mName = String.Empty;
    public String mPicPath = String.Empty;
    public string mSkillVoice = String.Empty;
    String mIntro = String.Empty;
    public String mQualityPath = String.Empty;
    public int mHookHeroID = 0;
    public int mCost = 0;
    public int mWithSkillID = 0;
    public int mBranchID = 0;
    public int mSkillNum = 0;
    public int mConsumePoint = 0;
    public SkillQuality mQuality;
    public int name_s_id, intro_s_id;

    public PlaceCardTarget mPlaceCardTarget;
    public PlaceCardTargetType mPlaceCardType;
    public int mPlaceCardNeedNum;
    /// <summary>
    /// mTriggerNum and mTriggerSkillID are parallel lists. The binary form assumes each holds
    /// exactly mCarrySkillNum entries.
    /// </summary>
    public List<int> mTriggerNum = new List<int>();
    public List<int> mTriggerSkillID = new List<int>();
    public int mCarrySkillNum;
    public SkillTrigger mSkillTrigger;

    public SkillCardData()
    {
    }
    /// <summary>
    /// Reads the string whose ID is 218 plus the quality's numeric value; for example, a quality of
    /// 2 reads string 220.
    /// </summary>
    public String Quality_S { get { return StrMgr.Get(218 + (Int16)mQuality); } private set { } }
    /// <summary>
    /// Handles one cell by column index; columns 6, 13, 15, 16 and anything above 26 are ignored.
    /// Columns 25 and 26 are parsed only if mCarrySkillNum is already non-zero, so column 23 has to
    /// be set before them.
    /// </summary>
    public override void OnSetValue(int colIdx, String strValue)
    {

        switch (colIdx)
        {
            case 1:
                this.mID = int.Parse(strValue);
                break;
            case 2:
                this.mHookHeroID = int.Parse(strValue);
                break;
            case 3:
                this.mName = strValue;
                break;
            case 4:
                this.mPicPath = strValue;
                break;
            case 5:
                this.mIntro = strValue;
                break;
            case 6:
                break;
            case 7:
                this.mSkillVoice = strValue;
                break;
            case 8:
                // GetValue turns the macro name into a number. That number is narrowed to Int16
                // before the enum cast, which matches the width used in the binary form.
                this.mQuality = (SkillQuality)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 9:
                this.mCost = int.Parse(strValue);
                break;
            case 10:
                this.mBranchID = int.Parse(strValue);
                break;
            case 11:
                this.mSkillNum = int.Parse(strValue);
                break;
            case 12:
                this.mWithSkillID = int.Parse(strValue);
                break;
            case 13:
                break;
            case 14:
                this.mConsumePoint = int.Parse(strValue);
                break;

            case 17:
                this.name_s_id = int.Parse(strValue);
                break;
            case 18:
                this.intro_s_id = int.Parse(strValue);
                break;
            case 19:
                this.mQualityPath = strValue;
                break;
            case 20:
                this.mPlaceCardTarget = (PlaceCardTarget)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 21:
                this.mPlaceCardType = (PlaceCardTargetType)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 22:
                this.mPlaceCardNeedNum = int.Parse(strValue);
                break;
            case 23:
                this.mCarrySkillNum = int.Parse(strValue);
                break;
            case 24:
                this.mSkillTrigger = (SkillTrigger)(Int16)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 25:
                if (this.mCarrySkillNum != 0)
                {
                    // Splits on '|', so "3|5" adds 3 and 5. The entry count comes from the cell,
                    // not from mCarrySkillNum, and int.Parse throws on an empty piece.
                    string[] str = strValue.Split('|');
                    for (int i = 0; i < str.Length; i++)
                    {
                        this.mTriggerNum.Add(int.Parse(str[i]));
                    }
                }
                break;
            case 26:
                if (this.mCarrySkillNum != 0)
                {
                    string[] str = strValue.Split('|');
                    for (int i = 0; i < str.Length; i++)
                    {
                        this.mTriggerSkillID.Add(int.Parse(str[i]));
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Field order must stay identical to WriteToStream. The two trigger lists are not
    /// count-prefixed: each loop reads exactly mCarrySkillNum Int32 values, so a list of any other
    /// length in the writer would shift every later byte.
    /// </summary>
    public override void ReadFromStream(BinaryReader br)
    {
        this.mID = br.ReadInt32();
        this.mHookHeroID = br.ReadInt32();
        this.mName = br.ReadString();
        this.mPicPath = br.ReadString();
        this.mIntro = br.ReadString();
        this.mSkillVoice = br.ReadString();
        this.mQuality = (SkillQuality)br.ReadInt16();
        this.mCost = br.ReadInt32();
        this.mBranchID = br.ReadInt32();
        this.mSkillNum = br.ReadInt32();
        this.mWithSkillID = br.ReadInt32();
        this.mConsumePoint = br.ReadInt32();
        this.name_s_id = br.ReadInt32();
        this.intro_s_id = br.ReadInt32();
        this.mQualityPath = br.ReadString();
        this.mPlaceCardTarget = (PlaceCardTarget)br.ReadInt16();
        this.mPlaceCardType = (PlaceCardTargetType)br.ReadInt16();
        this.mPlaceCardNeedNum = br.ReadInt32();
        this.mCarrySkillNum = br.ReadInt32();
        this.mSkillTrigger = (SkillTrigger)br.ReadInt16();
        for (int i = 0; i < mCarrySkillNum; i++)
        {
            this.mTriggerNum.Add(br.ReadInt32());
        }
        for (int i = 0; i < mCarrySkillNum; i++)
        {
            this.mTriggerSkillID.Add(br.ReadInt32());
        }
    }

    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(this.mID);
        bw.Write(this.mHookHeroID);
        bw.Write(this.mName);
        bw.Write(this.mPicPath);
        bw.Write(this.mIntro);
        bw.Write(this.mSkillVoice);
        bw.Write((Int16)this.mQuality);
        bw.Write(this.mCost);
        bw.Write(this.mBranchID);
        bw.Write(this.mSkillNum);
        bw.Write(this.mWithSkillID);
        bw.Write(this.mConsumePoint);
        bw.Write(this.name_s_id);
        bw.Write(this.intro_s_id);
        bw.Write(this.mQualityPath);
        bw.Write((Int16)this.mPlaceCardTarget);
        bw.Write((Int16)this.mPlaceCardType);
        bw.Write(this.mPlaceCardNeedNum);
        bw.Write(this.mCarrySkillNum);
        bw.Write((Int16)this.mSkillTrigger);
        // Writes the lists at their actual length; only mCarrySkillNum, written above, tells the
        // reader how many values to take.
        for (int i = 0; i < mTriggerNum.Count; i++)
        {
            bw.Write(this.mTriggerNum[i]);
        }
        for (int i = 0; i < mTriggerSkillID.Count; i++)
        {
            bw.Write(this.mTriggerSkillID[i]);
        }
    }

    public String GetIconPath()
    {
        return SkillCardImagePrefix.iconPrefix + mPicPath;
    }

    public String GetFramePath()
    {
        // Appends quality plus one to the frame prefix; for example, quality value 0 gives a name
        // ending in 1.
        return SkillCardImagePrefix.framePrefix + ((Int16)mQuality + 1);
    }
    public string GetCardPath()
    {
        // A non-zero hook hero selects that hero's card folder from StaticDataMgr, so the hero ID
        // must exist in heroConfigDataMap. Cards with no hero use the publicpeople folder.
        if (mHookHeroID != 0)
        {
            return StaticDataMgr.mInstance.heroConfigDataMap[mHookHeroID].mCardpath + "/" + mPicPath;
        }
        else
        {
            return "publicpeople/"+ mPicPath;
        }
    }
    public String Name { get { return StrMgr.Get(name_s_id); } private set { } }
    public String Intro { get { return StrMgr.Get(intro_s_id); } private set { } }
    public int NPlaceTarget { get { return (Int16)mPlaceCardTarget; } private set { } }
    public int NPlaceType { get { return (Int16)mPlaceCardType; } private set { } }

    /// <summary>
    /// Replaces every "[value]" in the localized intro with the absolute mSkillNum of the last
    /// trigger skill's SkillConfigData; for example, mSkillNum -30 gives "30". mTriggerSkillID must
    /// hold at least one entry. A last ID of 0 leaves the value at 0.
    /// </summary>
    public string CardIntro()
    {
        string str = Intro;
        int value = 0;
        int skillId = this.mTriggerSkillID[mTriggerSkillID.Count-1];//找出最后一个被动技
        if (skillId != 0)
        {
            value = StaticDataMgr.mInstance.skillConfigDataMap[skillId].mSkillNum;
        }
        if(value<0)//如果是负数 去掉负号
        {
            value = -value;
        }
        str = str.Replace("[value]", value.ToString());
        return str;
    }

    /// <summary>
    /// Each of the eight listed qualities picks its own numbered path under
    /// Images/UI/Global/quality. Any other value falls back to the Q_White path.
    /// </summary>
    public Sprite GetQualitySprite()
    {
        switch (mQuality)
        {
            case SkillQuality.Q_White: return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi01", "");
            case SkillQuality.Q_Green: return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi02", "");
            case SkillQuality.Q_Blue: return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi03", "");
            case SkillQuality.Q_Yellow: return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi04", "");
            case SkillQuality.Q_Orange: return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi05", "");
            case SkillQuality.Q_Red: return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi06", "");
            case SkillQuality.Q_Purple: return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi07", "");
            case SkillQuality.Q_Black: return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi08", "");
        }
        return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi01", "");
    }
}
