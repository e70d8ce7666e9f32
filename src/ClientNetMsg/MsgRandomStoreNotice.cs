/*
 * Server notice listing the random store's items. The body is an Int32 count, then for each item
 * the Int32 proto ID, the item type as an Int32 and the bought flag as one byte. For example,
 * three items take 4 + 3 × 9 = 31 bytes.
 */
namespace ClientNetMsg
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using DataDef;
    using GlobalDefine;

    /// <summary>
    /// 随机商店.
    /// </summary>
    public class MsgRandomStoreNotice : BaseCommon.MsgBase
    {
        /// <summary>
        /// 物品列表.
        /// </summary>
        public List<ShopItem> mItemList = new List<ShopItem>();
        
        public MsgRandomStoreNotice() : base((UInt16)EMessageDefine.MSG_HEAD_RANDOM_STORE_NOTICE)
        {
        }        

        protected override void ReadBinaryData(BinaryReader br)
        {
            int size = br.ReadInt32();
            for (int i = 0; i < size; i++)
            {
                ShopItem Item = new ShopItem(); 
                Item.mItemProtoID = br.ReadInt32();
                // The type is widened to Int32 on write and cast back here without a range check.
                Item.mItemType = (EShopItemType)br.ReadInt32();
                Item.mAlreadyBuy = br.ReadBoolean();
                mItemList.Add(Item);
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mItemList.Count);
            for (int i = 0; i < mItemList.Count; i++)
            {
                bw.Write(mItemList[i].mItemProtoID);
                bw.Write((Int32)mItemList[i].mItemType);
                bw.Write(mItemList[i].mAlreadyBuy);
            }
        }
    }
}
