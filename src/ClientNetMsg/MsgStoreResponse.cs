/*
 * Returns a store purchase in this order: package ID, result byte, one gift ShopItem, the pay-type
 * byte, and a count-prefixed map of package type to count. The gift is written as prototype ID,
 * type and mAlreadyBuy flag. Unlike the card lists of the other shop responses, the gift carries
 * mAlreadyBuy, so it has three fields on the wire.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg
{
	public class MsgStoreResponse : MsgBase
	{
		public enum EResult : byte
		{
			OK = 0,
			AccountNoteLogin,
            MoneyNotEnough,
            MoreThanMaxNum,
			ItemPackageIDError,
			SystemError,
		}

        public int mItemPackageID;
		public EResult mResult;
        public EShopPayType mPayType;

        public ShopItem mCardGift = new ShopItem();
        public Dictionary<EShopItemType, int> mAccountHaveStoreCardPackageList = new Dictionary<EShopItemType, int>();
        /// <summary>
        /// Uses plain Dictionary.Add, so calling twice with the same type throws instead of
        /// summing. The method of the same name in MsgOpenShopCardPackageResponse sums instead.
        /// </summary>
        public void AddCardPackage(EShopItemType type, int count)
        {
            lock (mAccountHaveStoreCardPackageList)
            {
                mAccountHaveStoreCardPackageList.Add(type, count);
            }

        }

        public MsgStoreResponse()
            : base( 104 )
        {
        }

        protected override void ReadBinaryData( BinaryReader br )
        {
            mItemPackageID = br.ReadInt32();
            mResult = (EResult)br.ReadByte();

            mCardGift.mItemProtoID = br.ReadInt32();
            mCardGift.mItemType = (EShopItemType)br.ReadInt32();
            // ReadBoolean consumes one byte, matching the single byte that Write(bool) emits.
            mCardGift.mAlreadyBuy = br.ReadBoolean();

            mPayType = (EShopPayType)br.ReadByte();

            // Entries are added to the existing map. A type already added through AddCardPackage,
            // or one repeated in the stream, makes Add throw.
            int listCount = br.ReadInt32();
            for (int i = 0; i < listCount; ++i)
            {
                EShopItemType key = (EShopItemType)br.ReadInt32();
                int value = br.ReadInt32();
                mAccountHaveStoreCardPackageList.Add(key, value);
            }
		}

		protected override void WriteBinaryData( BinaryWriter bw )
        {
            bw.Write(mItemPackageID);
            bw.Write((byte)mResult);

            bw.Write(mCardGift.mItemProtoID);
            bw.Write((int)mCardGift.mItemType);
            bw.Write(mCardGift.mAlreadyBuy);

            bw.Write((byte)mPayType);

            bw.Write(mAccountHaveStoreCardPackageList.Count);
            foreach (KeyValuePair<EShopItemType, int> pair in mAccountHaveStoreCardPackageList)
            {
                bw.Write((int)pair.Key);
                bw.Write(pair.Value);
            }
            
		}
	}
}
