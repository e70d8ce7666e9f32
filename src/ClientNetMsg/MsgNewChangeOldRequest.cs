/*
 * Sends a list of card ids together with an item type: a four-byte count, each id as eight bytes,
 * and then the type as a four-byte int.
 */
namespace ClientNetMsg
{
    using BaseCommon;
    using global::GlobalDefine;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class MsgNewChangeOldRequest : MsgBase
    {
        public List<long> mCardList = new List<long>();
        public global::GlobalDefine.EItemType type;
        public MsgNewChangeOldRequest() : base(70)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // Ids are appended, and the type is read only after the whole list. A count that does
            // not match what the writer sent therefore misreads the type.
            int num = br.ReadInt32();
            for (int i = 0; i < num; i++)
            {
                long item = br.ReadInt64();
                this.mCardList.Add(item);
            }
            this.type = (global::GlobalDefine.EItemType) br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mCardList.Count);
            foreach (long num in this.mCardList)
            {
                bw.Write(num);
            }
            bw.Write((int) this.type);
        }
    }
}
