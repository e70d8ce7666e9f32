/*
 * Answers a gold mine collection with one result byte.
 */
using System.IO;
using BaseCommon;
using GeNetwork;

namespace ClientNetMsg
{
    public class MsgCollectGoldMineResponse : MsgBase
    {
        /// <summary>
        /// Only 0 means OK and Error is 1. Any other byte read from the stream still casts to
        /// EResult without being rejected.
        /// </summary>
        public enum EResult : byte
        {
            OK = 0,
            Error,
        }

        public EResult mResult;

        public MsgCollectGoldMineResponse()
            : base(80)
        {

        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mResult = (EResult)br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
        }
    }
}
