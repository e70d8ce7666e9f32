/*
 * Asks to collect one gold mine, identified by the single Int32 mGoldMineID that makes up this
 * class's whole payload.
 */
using System.IO;
using BaseCommon;
using GeNetwork;

namespace ClientNetMsg
{
    public class MsgCollectGoldMineRequest : MsgBase
    {
        public int mGoldMineID;

        public MsgCollectGoldMineRequest()
            : base(79)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mGoldMineID = br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mGoldMineID);
        }
    }
}
