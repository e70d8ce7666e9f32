/*
 * Describes one online-time reward entry and serializes it as four Int32 values, a one-byte
 * Boolean claim flag and an Int32 online time, in the same order in both methods.
 */
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg.DataDef
{
    public class CDOnlineBonus : BaseCommon.MsgDataBase
    {
        public int mID;
        public EShopItemType mItemType;
        public int mItemID;
        public int mItemCount;
        public bool mIsGet;
        public int mOnlineTime;

        public override void ReadBinaryData(BinaryReader br)
        {
            mID = br.ReadInt32();
            mItemType = (EShopItemType)br.ReadInt32();
            mItemID = br.ReadInt32();
            mItemCount = br.ReadInt32();
            mIsGet = br.ReadBoolean();
            // The online time comes after the Boolean, so its position in the stream is 17 bytes
            // from the start of the record.
            mOnlineTime = br.ReadInt32();
        }

        public override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mID);
            bw.Write((int)mItemType);
            bw.Write(mItemID);
            bw.Write(mItemCount);
            bw.Write(mIsGet);
            bw.Write(mOnlineTime);
        }
    }
}
