/*
 * Answers a share request with a single result byte, 0 for OK and 1 for Error. Read and write move
 * only that byte.
 */
using System.IO;
using BaseCommon;
using UnityEngine;
using GeNetwork;
using Module.Log;

namespace ClientNetMsg
{
    public class MsgShareResponse : MsgBase
    {

        public enum EResult : byte
        {
            OK = 0,
            Error,
        }

        public EResult mResult;

        public MsgShareResponse()
            : base(135)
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
