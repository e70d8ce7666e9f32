/*
 * Describes one drug card: its type, owning hero, images, crafting materials, placement rules and
 * carried skills. Rows come either from a text table through OnSetValue, which skips many column
 * numbers, or from a binary stream through ReadFromStream. WriteToStream saves them in the
 * reader's order. The display name and description come from string table IDs through StrMgr,
 * image paths join the picture names to fixed folder prefixes, and CardIntro fills a placeholder
 * from the last carried skill's configured number.
 */
using Table = System.Collections.Generic.Dictionary<string, int>;
using System.Collections.Generic;
using System;
using System.IO;

/// <summary>
/// Folders that GetDrugCardImagePath and GetSmalllDrugIconPath put in front of their picture names.
/// </summary>
internal struct DrugCardImagePrefix
{
    public static string cardPrefix = "Images/UI/Drug/cardicon/";
    public static string smallIconPrefix = "Images/UI/Drug/smallicon/";
}

public class DrugConfigData : BaseDataObject
{
    #region member variables
    // 药剂类型
    public int mType;
    // 所属英雄
    public int mHookHeroID;
    // 卡牌名
    private string mName = string.Empty;
    // 卡牌图片
    public string mPicPath = string.Empty;
    // 描述信心
    private string mDesc = string.Empty;
    // 卡牌关联图片动作
    public string mAction = string.Empty;
    // 音效
    public string mAudio = string.Empty;
    // 品质
    public int mQuality;
    // 可使用次数
    public int mUsageCount;
    // 药剂类型
    public int mDrugType;
    // 触发时间
    public string mTriggerTime = string.Empty;
    // 排序
    public int mSortID;
    // 本地背包图标
    public string mSmallIconPicPath = string.Empty;
    // 药剂名字对应的字符串表 ID
    public int name_s_id;
    // 药剂描述对应的字符串表 ID
    public int intro_s_id;
    // 制作药剂需要的材料 1
    public int material_1_ID;
    // 制作药剂需要的固定材料数量
    public int material_1_cnt;
    // 制作药剂需要的材料 2
    public int material_2_ID;
    // 制作药剂需要的固定材料数量
    public int material_2_cnt;
    // 制作药剂需要的材料 3
    public int material_3_ID;
    // 制作药剂需要的固定材料数量
    public int material_3_cnt;

    /// <summary>
    /// Parsed with Byte.Parse and stored as a single byte in the stream, so table values must lie
    /// between 0 and 255.
    /// </summary>
    public byte equipOne;

    public PlaceCardTarget mPlaceCardTarget;
    public PlaceCardTargetType mPlaceCardType;
    public int mPlaceCardNeedNum;
    public int mCarrySkillNum;
    public SkillTrigger mSkillTrigger;
    /// <summary>
    /// Must hold mCarrySkillNum entries when written, because ReadFromStream reads that many back
    /// for this list and for mTriggerSkillID.
    /// </summary>
    public List<int> mTriggerNum = new List<int>();
    public List<int> mTriggerSkillID = new List<int>();
    // 皮肤
    public string mQualityPath = string.Empty;
    public string mAudioPath = string.Empty;
    #endregion

    public DrugConfigData()
        : base()
    {
    }

    /// <summary>
    /// Columns 19, 22, 25, 26, 28 and 37 to 39 are not handled, so they are ignored along with any
    /// other index not listed.
    /// </summary>
    public override void OnSetValue(int colIdx, string strValue)
    {
        switch (colIdx)
        {
            case 1:
                mID = int.Parse(strValue);
                break;
            case 2:
                mType = int.Parse(strValue);
                break;
            case 3:
                mHookHeroID = int.Parse(strValue);
                break;
            case 4:
                mName = strValue;
                break;
            case 5:
                mPicPath = strValue;
                break;
            case 6:
                mDesc = strValue;
                break;
            case 7:
                mAction = strValue;
                break;
            case 8:
                mAudio = strValue;
                break;
            case 9:
                mQuality = int.Parse(strValue);
                break;
            case 10:
                mUsageCount = int.Parse(strValue);
                break;
            case 11:
                mDrugType = int.Parse(strValue);
                break;
            case 12:
                mTriggerTime = strValue;
                break;
            case 13:
                mSortID = int.Parse(strValue);
                break;
            case 14:
                mSmallIconPicPath = strValue;
                break;
            case 15:
                name_s_id = int.Parse(strValue);
                break;
            case 16:
                intro_s_id = int.Parse(strValue);
                break;
            case 17:
                material_1_ID = int.Parse(strValue);
                break;
            case 18:
                material_1_cnt = int.Parse(strValue);
                break;
            case 20:
                material_2_ID = int.Parse(strValue);
                break;
            case 21:
                material_2_cnt = int.Parse(strValue);
                break;
            case 23:
                material_3_ID = int.Parse(strValue);
                break;
            case 24:
                material_3_cnt = int.Parse(strValue);
                break;
            case 27:
                equipOne = Byte.Parse(strValue);
                break;
            case 29:
                mPlaceCardTarget = (PlaceCardTarget)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 30:
                mPlaceCardType = (PlaceCardTargetType)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 31:
                mPlaceCardNeedNum = int.Parse(strValue);
                break;
            case 32:
                mCarrySkillNum = int.Parse(strValue);
                break;
            case 33:
                mSkillTrigger = (SkillTrigger)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 34:
                {
                    // Column 32 must be set first; when mCarrySkillNum is 0 the cell is skipped.
                    // Otherwise the list is replaced, not appended to, so "5|0" leaves exactly [5,
                    // 0].
                    if (mCarrySkillNum != 0)
                    {
                        mTriggerNum = new List<int>();
                        string[] mTriggerNumarr = strValue.Split('|');
                        for (int i = 0; i < mTriggerNumarr.Length; i++)
                        {
                            mTriggerNum.Add(int.Parse(mTriggerNumarr[i]));
                        }
                    }
                    break;
                }
            case 35:
                {
                    // Follows the same rule as column 34; each part must parse as an integer skill
                    // ID.
                    if (mCarrySkillNum != 0)
                    {
                        mTriggerSkillID = new List<int>();
                        string[] mTriggerSkillIDarr = strValue.Split('|');
                        for (int i = 0; i < mTriggerSkillIDarr.Length; i++)
                        {
                            mTriggerSkillID.Add(int.Parse(mTriggerSkillIDarr[i]));
                        }
                    }
                    break;
                }
            case 36:
                mQualityPath = strValue;
                break;
            case 40:
                mAudioPath = strValue;
                break;
        }
    }
    // 序列化和反序列化
    public override void ReadFromStream(BinaryReader br)
    {
        mID = br.ReadInt32();
        mType = br.ReadInt32();
        mHookHeroID = br.ReadInt32();
        mName = br.ReadString();
        mPicPath = br.ReadString();
        mDesc = br.ReadString();
        mAction = br.ReadString();
        mAudio = br.ReadString();
        mQuality = br.ReadInt32();
        mUsageCount = br.ReadInt32();
        mDrugType = br.ReadInt32();
        mTriggerTime = br.ReadString();
        mSortID = br.ReadInt32();
        mSmallIconPicPath = br.ReadString();
        name_s_id = br.ReadInt32();
        intro_s_id = br.ReadInt32();
        material_1_ID = br.ReadInt32();
        material_1_cnt = br.ReadInt32();
        material_2_ID = br.ReadInt32();
        material_2_cnt = br.ReadInt32();
        material_3_ID = br.ReadInt32();
        material_3_cnt = br.ReadInt32();
        equipOne = br.ReadByte();
        mPlaceCardTarget = (PlaceCardTarget)br.ReadInt16();
        mPlaceCardType = (PlaceCardTargetType)br.ReadInt16();
        mPlaceCardNeedNum = br.ReadInt32();
        mCarrySkillNum = br.ReadInt32();
        mSkillTrigger = (SkillTrigger)br.ReadInt16();
        // Both loops use mCarrySkillNum, so the two lists sit back to back with no length of their
        // own.
        for (int i = 0; i < mCarrySkillNum; i++)
        {
            mTriggerNum.Add(br.ReadInt32());
        }
        for (int i = 0; i < mCarrySkillNum; i++)
        {
            mTriggerSkillID.Add(br.ReadInt32());
        }
        mQualityPath = br.ReadString();
        mAudioPath = br.ReadString();
    }

    /// <summary>
    /// Order and widths must match ReadFromStream: one byte for equipOne, 16 bits for the enums and
    /// 32 bits for the other integers.
    /// </summary>
    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(mID);
        bw.Write(mType);
        bw.Write(mHookHeroID);
        bw.Write(mName);
        bw.Write(mPicPath);
        bw.Write(mDesc);
        bw.Write(mAction);
        bw.Write(mAudio);
        bw.Write(mQuality);
        bw.Write(mUsageCount);
        bw.Write(mDrugType);
        bw.Write(mTriggerTime);
        bw.Write(mSortID);
        bw.Write(mSmallIconPicPath);
        bw.Write(name_s_id);
        bw.Write(intro_s_id);
        bw.Write(material_1_ID);
        bw.Write(material_1_cnt);
        bw.Write(material_2_ID);
        bw.Write(material_2_cnt);
        bw.Write(material_3_ID);
        bw.Write(material_3_cnt);
        bw.Write(equipOne);
        bw.Write((short)mPlaceCardTarget);
        bw.Write((short)mPlaceCardType);
        bw.Write(mPlaceCardNeedNum);
        bw.Write(mCarrySkillNum);
        bw.Write((short)mSkillTrigger);
        // List entries are written without a count; the reader relies on the mCarrySkillNum
        // written above.
        for (int i = 0; i < mTriggerNum.Count; i++)
        {
            bw.Write(mTriggerNum[i]);
        }
        for (int i = 0; i < mTriggerSkillID.Count; i++)
        {
            bw.Write(mTriggerSkillID[i]);
        }
        bw.Write(mQualityPath);
        bw.Write(mAudioPath);
    }

    public string GetDrugCardImagePath()
    {
        return DrugCardImagePrefix.cardPrefix + mPicPath;
    }

    public string GetSmalllDrugIconPath()
    {
        return DrugCardImagePrefix.smallIconPrefix + mSmallIconPicPath;
    }

    public override string ToString()
    {
        string str = "=========" + mID + "======item===" + mPicPath;
        return str;
    }

    /// <summary>
    /// Looked up through StrMgr from name_s_id on each read, not taken from the mName column.
    /// </summary>
    public string Name
    {
        get
        {
            return StrMgr.Get(name_s_id);
        }
        private set
        {
        }
    }

    public string Desc
    {
        get
        {
            return StrMgr.Get(intro_s_id);
        }
        private set
        {
        }
    }

    /// <summary>
    /// Replaces "[value]" in the description with the absolute mSkillNum of the last entry in
    /// mTriggerSkillID, or with 0 when that entry is 0. For example, an mSkillNum of -15 shows as
    /// 15. The list must not be empty.
    /// </summary>
    public string CardIntro()
    {
        string str = Desc;
        int value = 0;
        int skillId = this.mTriggerSkillID[mTriggerSkillID.Count - 1];
        if (skillId != 0)
        {
            value = StaticDataMgr.mInstance.skillConfigDataMap[skillId].mSkillNum;
        }
        if (value < 0)
        {
            value = -value;
        }
        return str.Replace("[value]", value.ToString());
    }

    public string Cardpic()
    {
        // Uses the publicpeople folder whatever the value of mHookHeroID.
        return "publicpeople/" + mPicPath;
    }

    /// <summary>
    /// Returns the enum's 16-bit value as int; the private setter discards its input.
    /// </summary>
    public int NPlaceTarget
    {
        get
        {
            return (short)mPlaceCardTarget;
        }
        private set
        {
        }
    }

    public int NPlaceType
    {
        get
        {
            return (short)mPlaceCardType;
        }
        private set
        {
        }
    }
}
