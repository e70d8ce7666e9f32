/*
 * Sends hero HP values keyed by account ID as a count followed by pairs of an 8-byte key and a
 * 4-byte value.
 */
using System;
using System.Collections.Generic;
using BaseCommon;
using System.IO;

namespace ClientNetMsg
{
    public class MsgUpdateRTPvpHeroHPNotice : MsgBase
    {
        public Dictionary<Int64, int> mPlayer = new Dictionary<Int64, int>();

        public MsgUpdateRTPvpHeroHPNotice() : base((UInt16)MessageOpcode.EOpcode.UpdateRTPvpHeroHPNotice) { }

        /// <summary>
        /// Dictionary.Add throws if a key repeats, whether within one message or against an entry
        /// already in mPlayer, so each account may appear only once.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            int refData0 = br.ReadInt32();
            for (int i = 0; i < refData0; ++i)
            {
                Int64 key = br.ReadInt64();
                int value = br.ReadInt32();
                mPlayer.Add(key, value);
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            // Pairs follow the dictionary's enumeration order. Example: two players take 4 + 2 ×
            // 12 = 28 bytes.
            bw.Write((int)mPlayer.Count);
            foreach (var data in mPlayer)
            {
                bw.Write((Int64)data.Key);
                bw.Write((int)data.Value);
            }
        }
    }
}
