/*
 * Holds an account's state as public fields and moves it to and from a binary stream through the
 * two MsgDataBase overrides. WriteBinaryData emits the fields in a fixed order, and ReadBinaryData
 * consumes them in the same order and with the same widths, so adding, removing or moving a field
 * means changing both methods together. The three variable-length parts (task bytes, random store
 * items and shop card packages) are each preceded by an Int32 count. Reading appends to the
 * existing list and dictionary instead of replacing them, so reading into an instance that already
 * holds entries keeps the old ones.
 */
using System.Collections.Generic;
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg.DataDef
{
    public class CDAccount : BaseCommon.MsgDataBase
    {
        public long mAccountID;
        public string mAccountName = string.Empty;
        public string mNickName = string.Empty;
        public byte mAccountType = 1;
        public int mAccountLevel = 1;
        public float mAccountExp;
        public long mMoney;
        public int mDollar;
        public int mSkillPoints;
        public long mPaymentDollar;
        public double mPaymentRMB;
        public double mEveryActivePaymentRMB;
        public long mCurHeroID;
        /// <summary>
        /// Both IDs start at -1 rather than 0 and keep that value until ReadBinaryData overwrites
        /// them.
        /// </summary>
        public long mCurPetID = -1;
        public long mCurCardGroupID = -1;
        /// <summary>
        /// Fixed 400-byte buffer. The writer sends its full length as the count, and the reader
        /// stores that many bytes into this same array, so an incoming count above 400 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public byte[] mTaskList = new byte[400];
        public int mCommonTopPVP;
        public int mLadderTopPVP;
        public int mEveryDayPVPNormalTime;
        public int mEveryDayPVPRTTime;
        /// <summary>
        /// Defaults to 10 and is replaced by the Int64 read from the stream.
        /// </summary>
        public long mPVPNormalTimes = 10;
        public long mLastManuallyRefreshStoreTime;
        public List<ShopItem> mRandomStoreItems = new List<ShopItem>();
        public float mContributionValue;
        public ushort mCurGuideIndex = 0;
        public int mRandomStoreRefreshNum;
        public int mDailyShareNum;
        public EFangChenMi mFangChenMi = EFangChenMi.Normal;
        public EIdentityIDState mIdentityIDState;
        public int mCardStoreDailyBuyNum;
        public int mRandomStoreDailyBuyNum;
        public int mConStoreDailyBuyNum;
        public Dictionary<EShopItemType, int> mShopCardPackage = new Dictionary<EShopItemType, int>();

        public override void ReadBinaryData(BinaryReader br)
        {
            this.mAccountID = br.ReadInt64();
            this.mAccountName = br.ReadString();
            this.mNickName = br.ReadString();
            this.mAccountType = br.ReadByte();
            this.mAccountLevel = br.ReadInt32();
            this.mAccountExp = br.ReadSingle();
            this.mMoney = br.ReadInt64();
            this.mDollar = br.ReadInt32();
            this.mSkillPoints = br.ReadInt32();
            this.mPaymentDollar = br.ReadInt64();
            this.mPaymentRMB = br.ReadDouble();
            this.mEveryActivePaymentRMB = br.ReadDouble();
            this.mCurHeroID = br.ReadInt64();
            this.mCurPetID = br.ReadInt64();
            this.mCurCardGroupID = br.ReadInt64();
            // Count-prefixed block: one Int32 count, then that many single bytes.
            int taskListCount = br.ReadInt32();
            for (int i = 0; i < taskListCount; ++i)
            {
                this.mTaskList[i] = br.ReadByte();
            }
            this.mCommonTopPVP = br.ReadInt32();
            this.mLadderTopPVP = br.ReadInt32();
            this.mEveryDayPVPNormalTime = br.ReadInt32();
            this.mEveryDayPVPRTTime = br.ReadInt32();
            this.mPVPNormalTimes = br.ReadInt64();
            this.mLastManuallyRefreshStoreTime = br.ReadInt64();
            // The stream carries this value as an 8-byte double while the field is a float.
            // Reading narrows it and writing widens it, so a round trip keeps float precision
            // only.
            this.mContributionValue = (float)br.ReadDouble();
            this.mCurGuideIndex = br.ReadUInt16();
            // Each store item takes 9 bytes on the wire (Int32 proto ID, one-byte Boolean, Int32
            // type). Every item read becomes a new ShopItem appended after any items already in
            // the list.
            int listCount = br.ReadInt32();
            for (int i = 0; i < listCount; ++i)
            {
                ShopItem item = new ShopItem();
                item.mItemProtoID = br.ReadInt32();
                item.mAlreadyBuy = br.ReadBoolean();
                item.mItemType = (EShopItemType)br.ReadInt32();
                mRandomStoreItems.Add(item);
            }
            this.mRandomStoreRefreshNum = br.ReadInt32();
            this.mDailyShareNum = br.ReadInt32();
            // Both enums travel as Int32 and are cast without a range check, so values outside the
            // enum's names are stored as they are.
            this.mFangChenMi = (EFangChenMi)br.ReadInt32();
            this.mIdentityIDState = (EIdentityIDState)br.ReadInt32();
            this.mCardStoreDailyBuyNum = br.ReadInt32();
            this.mRandomStoreDailyBuyNum = br.ReadInt32();
            this.mConStoreDailyBuyNum = br.ReadInt32();
            // Count-prefixed key/value pairs, each an Int32 enum key followed by an Int32 value.
            int shopCardPackageCount = br.ReadInt32();
            for (int i = 0; i <shopCardPackageCount; ++i)
			{
                EShopItemType Key = (EShopItemType)br.ReadInt32();
                int Value = br.ReadInt32();
                // Dictionary.Add throws ArgumentException if a key repeats in the stream or is
                // already present in the dictionary.
                this.mShopCardPackage.Add(Key,Value);
			}
        }

        public override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mAccountID);
            bw.Write(this.mAccountName);
            bw.Write(this.mNickName);
            bw.Write(this.mAccountType);
            bw.Write(this.mAccountLevel);
            bw.Write(this.mAccountExp);
            bw.Write(this.mMoney);
            bw.Write(this.mDollar);
            bw.Write(this.mSkillPoints);
            bw.Write(this.mPaymentDollar);
            bw.Write(this.mPaymentRMB);
            bw.Write(this.mEveryActivePaymentRMB);
            bw.Write(this.mCurHeroID);
            bw.Write(this.mCurPetID);
            bw.Write(this.mCurCardGroupID);
            // Writes the whole buffer length, 400 for the default array, however many of its bytes
            // are in use.
            int taskListCount = this.mTaskList.Length;
            bw.Write(taskListCount);
            for (int i = 0; i < taskListCount; ++i)
            {
                bw.Write(this.mTaskList[i]);
            }
            bw.Write(this.mCommonTopPVP);
            bw.Write(this.mLadderTopPVP);
            bw.Write(this.mEveryDayPVPNormalTime);
            bw.Write(this.mEveryDayPVPRTTime);
            bw.Write(this.mPVPNormalTimes);
            bw.Write(this.mLastManuallyRefreshStoreTime);
            // Widened back to double so the width matches the 8 bytes that ReadBinaryData expects.
            bw.Write((double)this.mContributionValue);
            bw.Write(this.mCurGuideIndex);
            int listCount = this.mRandomStoreItems.Count;
            bw.Write(listCount);
            for (int i = 0; i < listCount; ++i)
            {
                bw.Write(this.mRandomStoreItems[i].mItemProtoID);
                bw.Write(this.mRandomStoreItems[i].mAlreadyBuy);
                bw.Write((int)this.mRandomStoreItems[i].mItemType);
            }
            bw.Write(this.mRandomStoreRefreshNum);
            bw.Write(this.mDailyShareNum);
            bw.Write((int)this.mFangChenMi);
            bw.Write((int)this.mIdentityIDState);
            bw.Write(this.mCardStoreDailyBuyNum);
            bw.Write(this.mRandomStoreDailyBuyNum);
            bw.Write(this.mConStoreDailyBuyNum);
            int shopCardPackageCount = this.mShopCardPackage.Count;
            bw.Write(shopCardPackageCount);
            // Dictionary enumeration order is not fixed, but each value is written next to its
            // key, so the reader rebuilds the same pairs in any order.
            foreach (KeyValuePair<EShopItemType, int> data in mShopCardPackage)
            {
                bw.Write((int)(data.Key));
                bw.Write(data.Value);
            }
        }
    }
}
