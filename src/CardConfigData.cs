/*
 * Describes one card: its stats, quality, owning hero, placement rules and carried skills. Rows
 * are loaded from a text table through OnSetValue or from a binary stream through ReadFromStream,
 * and WriteToStream saves them back in the same order. Display text is looked up from string table
 * IDs through StrMgr, and image and mesh names are built from mPicPath plus fixed prefixes or the
 * owning hero's mCardpath in StaticDataMgr. Upgrade costs are kept as raw strings and parsed only
 * when the count properties are read, and GetHigherQualityConfig scans all loaded cards for the
 * next quality step.
 */
using Table = System.Collections.Generic.Dictionary<string, int>;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Folder prefixes that GetBigIconPath and GetSmallIconPath put in front of mPicPath.
/// </summary>
internal struct CardImagePathPrefix
{
    public static string mBigImagePath = "Images/people/";
    public static string mSmallImagePath = "Images/people2/";
}

public class CardConfigData : BaseDataObject
{
    #region member variables
    /// <summary>
    /// Besides serving as a key into heroConfigDataMap, the values 0 and 300 get special handling
    /// in the path and mesh methods below.
    /// </summary>
    public int mHookHeroID; // 对应哪个英雄
    // 卡牌名
    private string mName = string.Empty;
    public string mPicPath = string.Empty;
    // 简介
    public string mIntro = string.Empty;
    public CardQuality mQuality;
    public int mCost;
    public int mAttack;
    public int mHp;
    public int mCardID;
    public int mCardGroup;
    public CardQuality mHighestQuality;
    public ESkillTriggerTime mTriggerTime;
    // 卡牌的升级基础材料
    // 卡牌的升级需要消耗的光魂
    private string mUpgradeMaterial = string.Empty;
    private string mUpgradeCoin = string.Empty;

    public int name_s_id;
    public int des_s_id;
    public int skn_s_id; // 技能显示名

    // 皮肤
    public string mQualityPath = string.Empty;

    public PlaceCardTarget mPlaceCardTarget;
    public PlaceCardTargetType mPlaceCardType;
    public int mPlaceCardNeedNum;
    public int mCarrySkillNum;
    public SkillTrigger mSkillTrigger;

    /// <summary>
    /// ReadFromStream reads back exactly mCarrySkillNum entries for this list and for
    /// mTriggerSkillID, so each list's length must equal mCarrySkillNum when it is written.
    /// </summary>
    public List<int> mTriggerNum = new List<int>();
    public List<int> mTriggerSkillID = new List<int>();
    public int mResolveCoin;
    #endregion

    public CardConfigData()
        : base()
    {
    }

    /// <summary>
    /// Maps one table cell to a field by column index; any column not listed is ignored.
    /// </summary>
    public override void OnSetValue(int colIdx, string strValue)
    {
        switch (colIdx)
        {
            case 1:
                mID = int.Parse(strValue);
                break;
            case 2:// 卡牌对应的英雄 ID
                mHookHeroID = int.Parse(strValue);
                break;
            case 3:// 卡牌名字
                mName = strValue;
                break;
            case 4:
                mPicPath = strValue;
                break;
            case 5: // 简介
                mIntro = strValue;
                break;
            case 6: // 卡牌稀有度
                mQuality = (CardQuality)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 7: // 融合时消耗的魂魄数量 
                mCost = int.Parse(strValue);
                break;
            case 8: // 攻击力
                mAttack = int.Parse(strValue);
                break;
            case 9: //生命值
                mHp = int.Parse(strValue);
                break;
            case 10://卡牌 ID
                mCardID = int.Parse(strValue);
                break;
            case 11://卡牌ID组 用于进化
                mCardGroup = int.Parse(strValue);
                break;
            case 12: // 卡牌进化的最高阶段
                mHighestQuality = (CardQuality)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 13: // 技能触发时间
                mTriggerTime = (ESkillTriggerTime)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 14://卡牌的升级基础材料
                mUpgradeMaterial = strValue;
                break;
            case 15://卡牌的升级需要消耗的光魂
                mUpgradeCoin = strValue;
                break;
            case 16:// 卡牌名字对应的字符串表 ID
                // Unlike the other two string IDs, this cell holds a key, and StrMgr turns that
                // key into the numeric ID.
                name_s_id = StrMgr.GetValueByStrKey(strValue);
                break;
            case 17:// 卡牌简介对应的字符串表 ID
                des_s_id = int.Parse(strValue);
                break;
            case 18://卡牌技能名
                skn_s_id = int.Parse(strValue);
                break;
            case 19:
                mQualityPath = strValue;
                break;
            case 20:
                mPlaceCardTarget = (PlaceCardTarget)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 21:
                mPlaceCardType = (PlaceCardTargetType)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 22:
                mPlaceCardNeedNum = int.Parse(strValue);
                break;
            case 23:
                mCarrySkillNum = int.Parse(strValue);
                break;
            case 24:
                mSkillTrigger = (SkillTrigger)(short)MacroCfgMgr.mInstance.GetValue(strValue);
                break;
            case 25:
                {
                    // Column 23 must already be set: when mCarrySkillNum is 0 this cell is ignored
                    // and the list stays empty. A cell such as "2|1" appends 2 and then 1.
                    if (mCarrySkillNum != 0)
                    {
                        string[] mTriggerNumarr = strValue.Split('|');
                        for (int i = 0; i < mTriggerNumarr.Length; i++)
                        {
                            mTriggerNum.Add(int.Parse(mTriggerNumarr[i]));
                        }
                    }

                    break;
                }
            case 26:
                {
                    // Follows the same rule as column 25; each part must be an integer skill ID,
                    // or int.Parse throws.
                    if (mCarrySkillNum != 0)
                    {
                        string[] mTriggerSkillIDarr = strValue.Split('|');
                        for (int i = 0; i < mTriggerSkillIDarr.Length; i++)
                        {
                            mTriggerSkillID.Add(int.Parse(mTriggerSkillIDarr[i]));
                        }
                    }

                    break;
                }
            case 27:
                mResolveCoin = int.Parse(strValue);
                break;
        }
    }
    // 序列化和反序列化
    public override void ReadFromStream(BinaryReader br)
    {
        mID = br.ReadInt32();
        // 所属英雄
        mHookHeroID = br.ReadInt32();
        // 卡牌名
        mName = br.ReadString();

        // 图片路径
        mPicPath = br.ReadString();

        // 提示信息
        mIntro = br.ReadString();

        // 稀有度
        mQuality = (CardQuality)br.ReadInt16();

        // 合成消耗的魂魄
        mCost = br.ReadInt32();

        // 攻击力
        mAttack = br.ReadInt32();

        // 生命值
        mHp = br.ReadInt32();

        // 卡牌 ID
        mCardID = br.ReadInt32();

        // 卡牌 进化组 ID
        mCardGroup = br.ReadInt32();

        // 最高进化品质
        mHighestQuality = (CardQuality)br.ReadInt16();

        // 技能触发时间
        mTriggerTime = (ESkillTriggerTime)br.ReadInt16();

        // 进化所需的卡牌
        mUpgradeMaterial = br.ReadString();

        // 消耗光魂
        mUpgradeCoin = br.ReadString();

        // 字符串表 ID
        name_s_id = br.ReadInt32();
        des_s_id = br.ReadInt32();
        skn_s_id = br.ReadInt32();

        // 皮肤
        mQualityPath = br.ReadString();

        mPlaceCardTarget = (PlaceCardTarget)br.ReadInt16();
        mPlaceCardType = (PlaceCardTargetType)br.ReadInt16();
        mPlaceCardNeedNum = br.ReadInt32();
        // mCarrySkillNum sets how many entries both following loops read, so the two lists are
        // stored back to back with no length of their own.
        mCarrySkillNum = br.ReadInt32();
        mSkillTrigger = (SkillTrigger)br.ReadInt16();
        for (int i = 0; i < mCarrySkillNum; i++)
        {
            mTriggerNum.Add(br.ReadInt32());
        }
        for (int i = 0; i < mCarrySkillNum; i++)
        {
            mTriggerSkillID.Add(br.ReadInt32());
        }
        mResolveCoin = br.ReadInt32();
    }

    /// <summary>
    /// Field order and widths must match ReadFromStream exactly: 16-bit values for the enums and
    /// 32-bit values for the other integers.
    /// </summary>
    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(mID);
        bw.Write(mHookHeroID);
        bw.Write(mName);
        bw.Write(mPicPath);
        bw.Write(mIntro);
        bw.Write((short)mQuality);
        bw.Write(mCost);
        bw.Write(mAttack);
        bw.Write(mHp);
        bw.Write(mCardID);
        bw.Write(mCardGroup);
        bw.Write((short)mHighestQuality);
        bw.Write((short)mTriggerTime);
        bw.Write(mUpgradeMaterial);
        bw.Write(mUpgradeCoin);
        bw.Write(name_s_id);
        bw.Write(des_s_id);
        bw.Write(skn_s_id);
        bw.Write(mQualityPath);
        bw.Write((short)mPlaceCardTarget);
        bw.Write((short)mPlaceCardType);
        bw.Write(mPlaceCardNeedNum);
        bw.Write(mCarrySkillNum);
        bw.Write((short)mSkillTrigger);
        // Only the list entries are written, with no length prefix; the reader uses the
        // mCarrySkillNum written above as the length of each list.
        for (int i = 0; i < mTriggerNum.Count; i++)
        {
            bw.Write(mTriggerNum[i]);
        }
        for (int i = 0; i < mTriggerSkillID.Count; i++)
        {
            bw.Write(mTriggerSkillID[i]);
        }
        bw.Write(mResolveCoin);
    }

    public string GetBigIconPath()
    {
        return CardImagePathPrefix.mBigImagePath + mPicPath;
    }

    public string GetSmallIconPath()
    {
        return CardImagePathPrefix.mSmallImagePath + mPicPath;
    }

    /// <summary>
    /// Hero 300 maps to the lizi folder and hero 0 maps to publicpeople. Any other hero ID must
    /// exist in heroConfigDataMap, and its mCardpath becomes the folder.
    /// </summary>
    public string GetCardPath()
    {
        if (mHookHeroID == 300)
        {
            return "lizi/" + mPicPath;
        }
        if (mHookHeroID == 0 || mHookHeroID == 300)
        {
            return "publicpeople/" + mPicPath;
        }
        return StaticDataMgr.mInstance.heroConfigDataMap[mHookHeroID].mCardpath + "/" + mPicPath;
    }

    /// <summary>
    /// Returns the enum's 16-bit value widened to int; the private setter discards its input.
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

    /// <summary>
    /// Returns "SoliderCardMesh_lizi" for hero 300, the same prefix plus the hero's mCardpath for
    /// other non-zero IDs, and an empty string for hero 0.
    /// </summary>
    public string GetCardMashCard()
    {
        if (mHookHeroID == 300)
        {
            return "SoliderCardMesh_lizi";
        }
        if (mHookHeroID != 300 && mHookHeroID != 0)
        {
            return "SoliderCardMesh_" + StaticDataMgr.mInstance.heroConfigDataMap[mHookHeroID].mCardpath;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the same name that GetCardMashCard appends: lizi for 300, the hero's mCardpath for
    /// other non-zero IDs, and empty for 0.
    /// </summary>
    public string GetHookHero()
    {
        if (mHookHeroID == 300)
        {
            return "lizi";
        }
        if (mHookHeroID != 300 && mHookHeroID != 0)
        {
            return StaticDataMgr.mInstance.heroConfigDataMap[mHookHeroID].mCardpath;
        }
        return string.Empty;
    }

    public override string ToString()
    {
        string str = "=========" + mID + "======item===" + mPicPath;
        return str;
    }

    /// <summary>
    /// Resolved through StrMgr from name_s_id on every read, not taken from the mName column.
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

    public string Intro
    {
        get
        {
            return StrMgr.Get(des_s_id);
        }
        private set
        {
        }
    }

    public string SkillName
    {
        get
        {
            return StrMgr.Get(skn_s_id);
        }
    }

    /// <summary>
    /// Parsed anew from mUpgradeMaterial on each read; ParseUpgradeNeed describes the format.
    /// </summary>
    public int UpgradeBaseCnt
    {
        get
        {
            return ParseUpgradeNeed(mUpgradeMaterial);
        }
        private set
        {
        }
    }

    public int UpgradeCoinCnt
    {
        get
        {
            return ParseUpgradeNeed(mUpgradeCoin);
        }
        private set
        {
        }
    }

    /// <summary>
    /// Replaces the "[value]" placeholder in Intro with the absolute mSkillNum of the last trigger
    /// skill, or with 0 when that skill ID is 0; an mSkillNum of -30 shows as 30.
    /// </summary>
    public string CardIntro()
    {
        string str = Intro;
        int value = 0;
        // Indexing at Count - 1 needs at least one entry, which loading only provides when
        // mCarrySkillNum is non-zero.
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

    public string GetQualityText()
    {
        // The string ID is 218 plus the quality's numeric value, so the quality names must occupy
        // consecutive IDs in enum order.
        return StrMgr.Get(218 + (short)mQuality);
    }

    public Sprite GetQualitySprite()
    {
        switch (mQuality)
        {
            case CardQuality.Q_White:
                return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi01");
            case CardQuality.Q_Green:
                return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi02");
            case CardQuality.Q_Blue:
                return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi03");
            case CardQuality.Q_Yellow:
                return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi04");
            case CardQuality.Q_Orange:
                return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi05");
            case CardQuality.Q_Red:
                return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi06");
            case CardQuality.Q_Purple:
                return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi07");
            case CardQuality.Q_Black:
                return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi08");
            // Any unlisted quality falls back to the Q_White sprite.
            default:
                return H.GetResourceSprite("Images/UI/Global/quality/dengjiwenzi01");
        }
    }

    public Color GetQualityColor()
    {
        switch (mQuality)
        {
            case CardQuality.Q_White:
                return Color.white;
            case CardQuality.Q_Green:
                return Color.green;
            case CardQuality.Q_Blue:
                return Color.blue;
            case CardQuality.Q_Yellow:
                return Color.yellow;
            case CardQuality.Q_Orange:
                // Unity's Color takes components from 0 to 1, so each byte value is divided by
                // 255; this colour is (141, 63, 32) in 8-bit terms.
                return new Color(141f / 255f, 63f / 255f, 32f / 255f);
            case CardQuality.Q_Red:
                return Color.red;
            case CardQuality.Q_Purple:
                return new Color(98f / 255f, 32f / 255f, 118f / 255f);
            case CardQuality.Q_Black:
                return Color.black;
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Expects text with exactly one ';' and returns the integer after it, so "1001;5" gives 5. Any
    /// other number of parts, including text with no ';', gives 0, and a non-numeric or empty
    /// second part makes Convert.ToInt32 throw.
    /// </summary>
    private int ParseUpgradeNeed(string mNeed)
    {
        string[] strArr = mNeed.Split(';');
        int nCnt = 0;
        if (strArr.Length == 2)
        {
            nCnt = Convert.ToInt32(strArr[1]);
        }

        return nCnt;
    }



    /// <summary>
    /// Returns null once mQuality has reached mHighestQuality. Otherwise it scans every loaded card
    /// config for the same mCardID with a quality exactly one enum step higher, and returns the
    /// first match or null. The +1 step works only if the quality enum values are consecutive.
    /// </summary>
    public CardConfigData GetHigherQualityConfig()
    {
        if (mQuality >= mHighestQuality)
            return null;

        foreach (CardConfigData cardData in StaticDataMgr.mInstance.cardConfigDataMa.Values)
        {
            if (cardData.mCardID == mCardID && (mQuality + 1) == cardData.mQuality)
                return cardData;
        }
        return null;
    }
}
