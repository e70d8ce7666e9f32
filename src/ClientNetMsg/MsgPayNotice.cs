/*
 * Carries CDIsFirstBuyDollar records keyed by integer. They are written as an entry count, then
 * for each entry the Int32 key followed by the record's own binary form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using GeNetwork;
using BaseCommon;
using GlobalDefine;
using ClientNetMsg.DataDef;

namespace ClientNetMsg
{
    public class MsgPayNotice : MsgBase
    {
        public Dictionary<int, CDIsFirstBuyDollar> mPayDic = new Dictionary<int, CDIsFirstBuyDollar>();

        public MsgPayNotice() : base(114) { }

        /// <summary>
        /// Keys the record by its own mID, and Dictionary.Add throws if that ID is already present.
        /// </summary>
        public void FillWith(CDIsFirstBuyDollar cd)
        {
            mPayDic.Add(cd.mID, cd);
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            int count = br.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                // The key is read from the stream separately from the record, so a received key is
                // not checked against the record's mID.
                int key = br.ReadInt32();
                CDIsFirstBuyDollar information = new CDIsFirstBuyDollar();
                information.ReadBinaryData(br);
                mPayDic.Add(key, information);
            }

        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mPayDic.Count);
            foreach (KeyValuePair<int, CDIsFirstBuyDollar> pair in mPayDic)
            {
                bw.Write(pair.Key);
                pair.Value.WriteBinaryData(bw);
            }
        }
    }
}
