/*
 * Plain data holders for game logic: player summaries, shop and drop items, and the server-side
 * card, skill, buff and action records used during a match, plus one hashing helper. None of them
 * serialize themselves; they only carry state between callers. Several list fields have no
 * initializer and stay null until assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;

namespace GlobalDefine
{
    public struct Helper
    {
        /// <summary>
        /// Hashes the UTF-16 bytes of the input with MD5, then decodes the 16-byte digest as UTF-16
        /// text. The result is 8 characters rather than a hex string.
        /// </summary>
        public static String ConvertToMD5(String plainTxt)
        {
            var md5 = new MD5CryptoServiceProvider();
            byte[] s = System.Text.Encoding.Unicode.GetBytes(plainTxt);
            byte[] t = md5.ComputeHash(s);
            return System.Text.Encoding.Unicode.GetString(t);
        }
    }

    public class DropItems
    {
        public long mID;
        public int mProtoID;
        public EDropType mDropType;
    }

    public class PlyerInfo
    {
        public long             mAccountID;
        public int              mHeroProtoID;
        public int              mHeroLevel;
        public long             mRTPVPScore = 0;
        public string           mAccountNickName = string.Empty;

        /// <summary>
        /// rtPVPScore defaults to 0, so leaving it out resets any earlier score.
        /// </summary>
        public void FillWith(long account, int heroProtoID, int heroLevel, string nickName, long rtPVPScore = 0 )
        {
            mAccountID          = account;
            mHeroProtoID        = heroProtoID;
            mHeroLevel          = heroLevel;
            mAccountNickName    = nickName;
            mRTPVPScore         = rtPVPScore;
        }
    }

    public class ShopItem
    {
        public int mItemProtoID;
        public EShopItemType mItemType;
        public bool mAlreadyBuy;
    }

    public class ServerCarryBuff
    {
        public int mBuffID;
        public Int32 mContinuetype;
        public Int32 mTrigetNum;
        public Int32 mContinueRound;
        public EServerSkillTarget mBuffTarget;
        /// <summary>
        /// Null until assigned, since there is no initializer.
        /// </summary>
        public List<Int32> mEffectID;
        public Int32 mBelongSkillID;
        public Int32 mCovercout;

        public Int32 mTriggerID;
        public Int32 mTriggerNum;

        /// <summary>
        /// Defaults to true, while mTriggertime and mBuffTrigetTurn below start at ST_Null and
        /// EBT_Both.
        /// </summary>
        public bool isCanBeTrigger = true;

        public EServerSkillTriggerTime mTriggertime = EServerSkillTriggerTime.ST_Null;
        public EServerBuffTrigetTurn mBuffTrigetTurn = EServerBuffTrigetTurn.EBT_Both;

        public EServerBuffEffect mBuffEffect;
        public Int32 mBuffEffectNum;
        public EServerSkillType mEffectTargetType;

    }

    public class ServerCarrySkill
    {
        public Int32 mSkillID;
        public EServerSkillTarget mSkillTarget;
        public EServerSkillType mSkillType;
        public List<Int32> mEffectId;
        public bool isCanBeUse = true;
    }

    public class ServerPlayAction
    {
        //action type for animation
        public EServerGameObjType mtype;
        public EServerActionType mActionType;

        //skill belong for show effect
        public EServerSkillEffect mActionEffect;

        //target to play specified animation
        public Int64 mSrcAccountID;
        public Int32 mSrcCardID;
        public Int32 mSkillOrBuffProtoID;
        public Byte mSlotIdx;
        public Int32 mChangeNum;

        /// <summary>
        /// Initialized empty, unlike several list fields in this file, so callers can add IDs
        /// without a null check.
        /// </summary>
        public List<Int32> mDestIDs = new List<Int32>();

        public Int32 mID;

        /// <summary>
        /// Starts as an empty list.
        /// </summary>
        public List<ServerGameCardObj> SummonCard = new List<ServerGameCardObj>();
    }

    public class ServerSkillAndBuffEffect
    {
        public Int32 mEffectId;
        public EServerSkillUseType mUseType;
        public EServerSkillTarget mSkillTarget;
        public EServerSkillType mskillType;
        public Int32 mSkillTargetNum;
        public EServerSkillEffect mSkillEffect;
        public Int32 mSkillEffectNum;
        public Int32 mCarryBuffID;
        public List<Int32> mSummonID;
        public EServerSummonPos mSummonPos;
        public EServerSpecialEffect mSpecialEffect;
        public Int32 mControlCardNum;
        /// <summary>
        /// Initialized empty, while mSummonID stays null until assigned.
        /// </summary>
        public List<EServerControlCardType> mControlCardType = new List<EServerControlCardType>();
    }

    public class ServerPlayerInfo
    {
        public int HandSoldierCount;
        public int HandOtherCount;

        /// <summary>
        /// These caps sit beside the counters, but nothing here enforces them on HandSoldierCount
        /// or HandOtherCount.
        /// </summary>
        public const int MaxHandSoldierCount = 5;
        public const int MaxHandOtherCount = 2;

        public Int64 mAccountID;
        public String mName = string.Empty;
        public List<ServerLibCardObj> mSoldierCardLib = new List<ServerLibCardObj>();
        public List<ServerLibCardObj> mOtherCardLib = new List<ServerLibCardObj>();

        public List<ServerGameCardObj> mHandCards = new List<ServerGameCardObj>();
        public List<ServerGameCardObj> mDeskCards = new List<ServerGameCardObj>();

        public Int32 mLevel;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public ServerGameCardObj mHeroInfo;
    }

    //for game
    public class ServerGameCardObj
    {
        public Int64 mID;
        public Int32 mProtoID;
        public EServerGameObjType mType;
        /// <summary>
        /// Starts at ESlotIdx.Invalid and is stored as a byte, so that enum's values must fit in
        /// one byte.
        /// </summary>
        public Byte mSlotIdx = (byte)ESlotIdx.Invalid;
        public bool isReady;

        /// <summary>
        /// Initial values kept separately from the current mHp and mAtk.
        /// </summary>
        public Int32 mInitHp;
        public Int32 mInitAtk;

        public Int32 mHp;
        public Int32 mAtk;
        public Int32 mExpendmagic;

        public EServerSkillTriggerTime mTriggerTime;

        public EServerPlaceCardTarget mPlaceCardTarget;
        public EServerPlaceCardTargetType mPlaceCardType;
        public Int32 mPlaceCardNeedNum;

        public EServerSkillTrigger mSkillTrigger;

        //for skillTrigger
        public List<Int32> mTriggerNum;

        //for skillcarry
        public List<ServerCarrySkill> carrySkills;

        //spy
        public bool isSpy;

        //buff
        public List<ServerCarryBuff> mCarryBuffs;

        // sleeps
        public Int32 isSleep;
    }

    //for game
    public class ServerLibCardObj
    {
        /// <summary>
        /// inLib defaults to ECardInLib.Lib as a byte. mDrugCanUseNum is not set here and starts at
        /// 0.
        /// </summary>
        public ServerLibCardObj(long ID, int protoID, EServerGameObjType type, byte inLib = (byte)ECardInLib.Lib)
        {
            mID = ID;
            mProtoID = protoID;
            mType = type;
            mInLib = inLib;
        }

        public Int64 mID;
        public Int32 mProtoID;
        public EServerGameObjType mType;
        public Byte mInLib;
        public Int32 mDrugCanUseNum;
    }

    //pvp
    public class PvpPlayerCardList
    {
        public Int64 mID;
        public Int32 mProtoID;
        public EServerGameObjType mType;
    }

    public class ServerPlayerResponse
    {
        public Int64 mAccoutID;
        public Int64 mHeroID;
        public Int32 mHeroProtoID;
        public Int32 mHeroLevel;
        public string mAccountNickName = string.Empty;
    }
}
