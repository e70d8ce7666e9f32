/*
 * Sends an ordered list of stage states, each EStageState written as an Int32 after an Int32
 * count. No stage ID travels with a state, so its position in the list is all a reader has to go
 * by.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg
{
    /// 关卡状态通知
    public class MsgStageStatusNotice : MsgBase
    {
        public List<EStageState> mStageStatus = new List<EStageState>();

        public MsgStageStatusNotice()
            : base(81)
        {

        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // Read states are appended to mStageStatus rather than replacing its contents.
            int len = br.ReadInt32();

            for (int i = 0; i < len; ++i )
            {
                mStageStatus.Add((EStageState)br.ReadInt32());
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mStageStatus.Count);

            for (int i = 0; i < mStageStatus.Count; ++i)
            {
                bw.Write((int)mStageStatus[i]);
            }
            

        }
    }
}
