/*
 * Returns the result of opening shop card packages: a result byte, the list of cards obtained, and
 * the package counts held per type. Both collections are prefixed with an Int32 length. Each card
 * is two Int32 fields, and each package entry is an Int32 type and an Int32 count. ReadBinaryData
 * mirrors WriteBinaryData field by field, and AddCardPackage builds the count map before sending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BaseCommon;
using GeNetwork;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgOpenShopCardPackageResponse : MsgBase
    {
        public enum EResult : byte
        {
            Success = 0,
            AccountNotLogin,
            PackageCountNotEnough,
            PackageTypeError,
        }

        public EResult mResult;
        public List<ShopItem> mCardList = new List<ShopItem>();

        public Dictionary<EShopItemType, int> mAccountHaveStoreCardPackageList = new Dictionary<EShopItemType, int>();
        /// <summary>
        /// Adds count to any total already held for type, so calls with 2 and then 3 for the same
        /// type leave 5. The lock only serializes callers that also lock this dictionary.
        /// </summary>
        public void AddCardPackage(EShopItemType type, int count)
        {
            lock (mAccountHaveStoreCardPackageList)
            {
                if (mAccountHaveStoreCardPackageList.ContainsKey(type))
                {
                    mAccountHaveStoreCardPackageList[type] += count;
                }
                else
                {
                    mAccountHaveStoreCardPackageList.Add(type, count);
                }
               
            }

        }

        public MsgOpenShopCardPackageResponse()
            : base(116)
        {

        }

        /// <summary>
        /// Received cards and package entries are appended to the existing collections. A package
        /// type repeated in the stream makes Dictionary.Add throw.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            mResult = (EResult)br.ReadByte();

            int listSize = br.ReadInt32();
            for (int i = 0; i < listSize; ++i)
            {
                ShopItem shopItem = new ShopItem();
                // Only mItemProtoID and mItemType of each ShopItem cross the wire here, so
                // mAlreadyBuy keeps its default on received items.
                shopItem.mItemProtoID = br.ReadInt32();
                shopItem.mItemType = (EShopItemType)br.ReadInt32();
                mCardList.Add(shopItem);
            }

            int packageListSize = br.ReadInt32();
            for (int i = 0; i < packageListSize; ++i)
            {
                EShopItemType key = (EShopItemType)br.ReadInt32();
                int value = br.ReadInt32();
                mAccountHaveStoreCardPackageList.Add(key, value);
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);

            int count = mCardList.Count;
            bw.Write(count);
            for (int i = 0; i < count; ++i)
            {
                bw.Write(mCardList[i].mItemProtoID);
                bw.Write((int)mCardList[i].mItemType);
            }

            bw.Write(mAccountHaveStoreCardPackageList.Count);
            foreach (KeyValuePair<EShopItemType, int> pair in mAccountHaveStoreCardPackageList)
            {
                bw.Write((int)pair.Key);
                bw.Write(pair.Value);
            }
        }
    }
}
