/*
 * Sends a list of real-time PVP ranking entries followed by a boolean flag. Entry encoding is
 * delegated to CDRTPvpRankings' own read and write methods, with only the count and the flag
 * handled here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BaseCommon;
using ClientNetMsg.DataDef;

namespace ClientNetMsg
{
    public class MsgRTPvpRankingsNotice : MsgBase
    {
        public List<CDRTPvpRankings> mRTPvpRankings = new List<CDRTPvpRankings>();

        public bool mIsOver;

        public MsgRTPvpRankingsNotice() : base((UInt16)MessageOpcode.EOpcode.RTPvpRankingsNotice) { }

        protected override void ReadBinaryData(System.IO.BinaryReader br)
        {
            // Entries are appended to mRTPvpRankings, and a count of zero or less reads none
            // before the flag.
            int refData0 = br.ReadInt32();
            for (int i = 0; i < refData0; ++i )
            {
                CDRTPvpRankings tmp = new CDRTPvpRankings();
                tmp.ReadBinaryData(br);
                mRTPvpRankings.Add(tmp);
            }

            // The flag is read only after every entry, so each CDRTPvpRankings.ReadBinaryData call
            // must consume exactly what its writer produced.
            mIsOver = br.ReadBoolean();
        }

        protected override void WriteBinaryData(System.IO.BinaryWriter bw)
        {
            bw.Write((int)mRTPvpRankings.Count);
            for (int i = 0; i < mRTPvpRankings.Count; ++i )
            {
                mRTPvpRankings[i].WriteBinaryData(bw);
            }

            bw.Write(mIsOver);
        }
    }
}
