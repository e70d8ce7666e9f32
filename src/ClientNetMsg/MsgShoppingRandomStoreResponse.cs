/*
 * Reports a random store purchase using the same layout as the contribution store response. That
 * is the prototype ID and index, a result byte, a count-prefixed list of cards each written as two
 * Int32s, and then a pay-type byte.
 */
using System.Collections.Generic;
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg
{
	public class MsgShoppingRandomStoreResponse : MsgBase
	{
		public enum EResult : byte
		{
			OK = 0,
            AccountNoteLogin,
            MoneyNotEnough,
            ItemIDError,
            SystemError,
		}

        public int mItemProtoID;
        public int mItemIndex;
        public EResult mResult;

        public EShopPayType mPayType;

        public List<ShopItem> mCardList = new List<ShopItem>();

        public MsgShoppingRandomStoreResponse()
            : base( 106 )
        {

        }

        protected override void ReadBinaryData( BinaryReader br )
        {
            mItemProtoID = br.ReadInt32();
            mItemIndex = br.ReadInt32();
            mResult = (EResult)br.ReadByte();

            // With two cards the list takes a 4-byte count plus 16 bytes, and mPayType follows
            // only after all of them are read. Cards are appended to mCardList, which is not
            // cleared first.
            int count = br.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                ShopItem item = new ShopItem();
                item.mItemProtoID = br.ReadInt32();
                item.mItemType = (EShopItemType)br.ReadInt32();
                mCardList.Add(item);
            }

            // EShopPayType is cast to one byte here, so its values must stay within 0 to 255 to
            // read back unchanged.
            mPayType = (EShopPayType)br.ReadByte();

		}

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mItemProtoID);
            bw.Write(mItemIndex);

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
