/*
 * Answers a task reward claim with one result byte.
 */
using System.IO;
using BaseCommon;
using GeNetwork;

namespace ClientNetMsg
{
    /// <summary>
    ///领取任务奖励
    /// </summary>
    public class MsgGetTaskRewardResponse : MsgBase
    {
        /// <summary>
        /// Unlike the other result enums in these messages, 0 here is AccountNotLogin and OK is 1,
        /// so a success check must compare with OK rather than with zero.
        /// </summary>
        public enum EResult:byte
        {
            AccountNotLogin=0,
            OK, //成功
            TaskStateError,
            SystemError
        }
        public EResult mResult;
       

        public MsgGetTaskRewardResponse()
            : base(84)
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
