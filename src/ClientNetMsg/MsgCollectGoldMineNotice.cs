/*
 * Maps gold mine IDs to 64-bit collection start times. Each entry is written as an Int32 key and
 * an Int64 value after an Int32 entry count, and ReadBinaryData rebuilds the map in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BaseCommon;
using GeNetwork;
using Module.Log;

namespace ClientNetMsg
{
    public class MsgCollectGoldMineNotice : MsgBase
    {
        public Dictionary<int, long> mStartCollectGoldMineTime = new Dictionary<int, long>();

        public MsgCollectGoldMineNotice()
            : base(78)
        {

        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // Each pair takes 12 bytes, so three mines give a 4-byte count plus 36 bytes. Pairs
            // are added to the existing map, and a mine ID repeated in the stream makes
            // Dictionary.Add throw.
            int nCount = br.ReadInt32();
            for (int i = 0; i < nCount; ++i)
            {
                int goldMindID = br.ReadInt32();
                long StartCollectGoldMineTime = br.ReadInt64();
                mStartCollectGoldMineTime.Add(goldMindID, StartCollectGoldMineTime);
            }

        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mStartCollectGoldMineTime.Count);
            foreach (KeyValuePair<int,long> pair in mStartCollectGoldMineTime)
            {
                bw.Write(pair.Key);
                bw.Write(pair.Value);
            }

        }

    }

}
