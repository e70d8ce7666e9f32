/*
 * Answers a claim for an activity item with a single result code.
 */
using System.IO;
using BaseCommon;
using GeNetwork;

namespace ClientNetMsg
{
    public class MsgGetActivityItemResponse : MsgBase
    {
        /// <summary>
        /// Backed by int, so the code travels as four bytes rather than the single byte the other
        /// responses use. OK is 0 and the rest follow as 1 to 4.
        /// </summary>
        public enum EResult:int
        {
           OK = 0,
           AccountNotLogin,
           ActivityEnd,
           NotFoundActivityID,
           Failed,
        }
        public EResult mResult;
       

        public MsgGetActivityItemResponse()
            : base(121)
        {

        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mResult = (EResult)br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((int)mResult);
        }
    }
}
