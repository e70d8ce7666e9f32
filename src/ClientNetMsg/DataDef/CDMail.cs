/*
 * Represents a mail with a title, content, state, type and a list of attached items, serialized by
 * its own methods because it does not derive from MsgDataBase. The layout is an Int64 send time,
 * state and type as one byte each, title, content, an Int32 item count, then each CDMailItem's own
 * 9-byte record. The send time also serves as the mail's ID.
 */
using System.Collections.Generic;
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg.DataDef
{
    public class CDMail
    {
        public enum EType
        {
            System,
            User
        }

        public enum EState
        {
            Unread,
            ReadButNotTakeAward,
            AlreadyTakeAward,
        }

        public long mSendTime;
        public string mTitle = string.Empty;
        public string mContent = string.Empty;
        public List<CDMailItem> mItemList = new List<CDMailItem>();
        public EState mState;
        public EType mType;

        /// <summary>
        /// Returns the send time, so two mails sent at the same tick report the same ID.
        /// </summary>
        public long ID
        {
            get { return mSendTime; }
        }

        public void WriteBinaryData(BinaryWriter bw)
	    {
            bw.Write(mSendTime);
            // Enums are narrowed to a single byte here and widened back when read, so each costs
            // one byte on the wire.
            bw.Write((byte)mState);
            bw.Write((byte)mType);
            bw.Write(mTitle);
            bw.Write(mContent);
            bw.Write(mItemList.Count);
            foreach (CDMailItem item in mItemList)
            {
                item.WriteBinaryData(bw);
            }
	    }

        internal void ReadBinaryData(BinaryReader br)
        {
            mSendTime = br.ReadInt64();
            mState = (EState)br.ReadByte();
            mType = (EType)br.ReadByte();
            mTitle = br.ReadString();
            mContent = br.ReadString();
            int count = br.ReadInt32();
            // Clearing first means a second read replaces the attachments instead of appending to
            // them.
            mItemList.Clear();
            for (int i = 0; i < count; ++i)
            {
                CDMailItem item = new CDMailItem();
                item.ReadBinaryData(br);
                mItemList.Add(item);
            }
        }

        public class CDMailItem
        {
            public EMailItemType mItemType;
            public int mItemProtoID;
            public int mItemCount;

            internal void WriteBinaryData(BinaryWriter bw)
            {
                // Each attachment is a one-byte type followed by two Int32 values, 9 bytes in
                // total.
                bw.Write((byte)mItemType);
                bw.Write(mItemProtoID);
                bw.Write(mItemCount);
            }

            internal void ReadBinaryData(BinaryReader br)
            {
                mItemType = (EMailItemType)br.ReadByte();
                mItemProtoID = br.ReadInt32();
                mItemCount = br.ReadInt32();
            }
        }
    }
}
