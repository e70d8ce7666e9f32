/*
 * Server notice listing item changes, each an item paired with an operation code. A sender sets
 * the clear flag with FillWith and adds entries with AddItemDataAndOpr. On the wire the body is
 * the flag, an Int32 count, then for each entry the operation byte, the item's type and the item's
 * own data.
 */
namespace ClientNetMsg
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using DataDef;

    /// <summary>
    /// 物品数据通知.
    /// ClientServer->Client
    /// </summary>
    public class MsgItemDataNotice : BaseCommon.MsgBase
    {
        /// <summary>
        /// 是否先清除目前的本地数据.
        /// 测试时可设置为true(防止数据重复)
        /// 正式上线后设置为false
        /// </summary>
        public bool mCleanListFirst;

        public struct CDItemOpr
        {
            public CDItemBase mItemData;
            public byte mOpr;
        }

        /// <summary>
        /// 物品列表.
        /// </summary>
        public List<CDItemOpr> mItemList = new List<CDItemOpr>();

        public MsgItemDataNotice()
            : base((UInt16)EMessageDefine.MSG_HEAD_ITEM_DATA_NOTICE)
        {
        }

        public void FillWith(bool cleanLocalFirst)
        {
            mCleanListFirst = cleanLocalFirst;
        }

        public void AddItemDataAndOpr(CDItemBase item, EDataOpration opr)
        {
            CDItemOpr itemOpr = new CDItemOpr();
            itemOpr.mItemData = item;

            // EDataOpration is stored as a byte, so its values must fit in 0 to 255 to arrive
            // unchanged.
            itemOpr.mOpr = (byte)opr;
            mItemList.Add(itemOpr);
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mCleanListFirst);
            int size = mItemList.Count;
            bw.Write(size);
            for (int i = 0; i < size; i++)
            {
                CDItemOpr data = mItemList[i];
                bw.Write(data.mOpr);
                // The type goes before the item data because the reader reads it as one byte and
                // uses it to create the right concrete item before reading the rest. mType
                // therefore has to serialize to exactly one byte, or the reader falls out of
                // alignment.
                bw.Write(data.mItemData.mType);
                data.mItemData.WriteBinaryData(bw);
            }
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mCleanListFirst = br.ReadBoolean();
            int size = br.ReadInt32();
            for (int i = 0; i < size; i++)
            {
                CDItemOpr cditem = new CDItemOpr();
                cditem.mOpr = br.ReadByte();

                byte type = br.ReadByte();
                // ItemFactory.Create builds the object whose ReadBinaryData then consumes this
                // item's bytes.
                cditem.mItemData = ItemFactory.Create((GlobalDefine.EItemType)type);

                cditem.mItemData.ReadBinaryData(br);
                mItemList.Add(cditem);
            }
        }
    }
}
