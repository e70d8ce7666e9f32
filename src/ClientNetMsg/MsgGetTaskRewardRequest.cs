/*
 * Claims the reward for one task by sending only the Int32 mTaskID. ReadBinaryData restores it
 * from the same four bytes.
 */
using BaseCommon;
using GeNetwork;
using System.IO;
using GlobalDefine;

namespace ClientNetMsg
{
    /// <summary>
    /// 领取任务奖励
    /// </summary>
    public class MsgGetTaskRewardRequest : MsgBase
    {
        public int mTaskID;
        
        public MsgGetTaskRewardRequest()
            : base(83)
            
        {
        }
        protected override void ReadBinaryData(BinaryReader br)
        {
            mTaskID = br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mTaskID);
        }

    }
}
