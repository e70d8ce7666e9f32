/*
 * Returns a contribution store purchase. The layout is the package ID and count as Int32s, a
 * result byte, a length-prefixed card list with two Int32 fields per ShopItem, and a closing
 * pay-type byte. mPayType comes after the variable-length list, so a reader reaches it only after
 * consuming every card.
 */
using System.Collections.Generic;
using System.IO;
using BaseCommon;
using UnityEngine;
using GeNetwork;
using Module.Log;
using GlobalDefine;

namespace ClientNetMsg
{
	public class MsgShoppingContributionStoreResponse : MsgBase
	{
		public enum EResult : byte
		{
			OK = 0,
            AccountNoteLogin,
            MoneyNotEnough,
            ContributionValueNotEnough,
			ItemPackageIDError,
			SystemError,
		}

        public int mItemPackageID;
        public int mItemCount;
		public EResult mResult;

        /// <summary>
        /// Cast through byte, so only EShopPayType values from 0 to 255 survive the round trip
        /// unchanged.
        /// </summary>
        public EShopPayType mPayType;

        public List<ShopItem> mCardList = new List<ShopItem>();

        public MsgShoppingContributionStoreResponse()
            : base( 111 )
        {

        }

        protected override void ReadBinaryData( BinaryReader br )
        {
            mItemPackageID = br.ReadInt32();
            mItemCount = br.ReadInt32();
            // The result byte sits between the two Int32 fields and the list rather than first, so
            // moving it means changing both methods.
            mResult = (EResult)br.ReadByte();

            int count = br.ReadInt32();
            for (int i = 0; i < count; ++i )
            {
                ShopItem item = new ShopItem();
                item.mItemProtoID = br.ReadInt32();
                item.mItemType = (EShopItemType)br.ReadInt32();
                mCardList.Add(item);
            }

            mPayType = (EShopPayType)br.ReadByte();
		}

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mItemPackageID);
            bw.Write(mItemCount);

            bw.Write((byte)mResult);

            int count = mCardList.Count;
            bw.Write(count);

            for (int i = 0; i < count; ++i)
            {
                bw.Write(mCardList[i].mItemProtoID);
                bw.Write((int)mCardList[i].mItemType);
            }

            bw.Write((byte)mPayType);
        }
	}
}
