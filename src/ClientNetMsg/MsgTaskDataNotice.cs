/*
 * Server notice with one state byte per task and the IDs of tasks that were newly finished. The
 * body is an Int32 count and that many state bytes, then an Int32 count and that many Int32 task
 * IDs.
 */
namespace ClientNetMsg
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using DataDef;

    /// <summary>
    /// 任务数据通告.
    /// </summary>
    public class MsgTaskDataNotice : BaseCommon.MsgBase
    {
        /// <summary>
        /// 任务状态列表.
        /// </summary>
        public byte[] mTaskStateList = new byte[400];

        /// <summary>
        /// 本次请求刷新任务状态时新完成的任务列表
        /// </summary>
        public List<int> mNewFinishTaskList = new List<int>();

        public MsgTaskDataNotice()
            : base((UInt16)EMessageDefine.MSG_HEAD_TASK_DATA_NOTICE)
        {
        }

        public void FillWith(byte[] taskStateList)
        {
            // After this call the writer's count follows the given array's length, not 400, and a
            // later read fills this same array.
            mTaskStateList = taskStateList;
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            int size = br.ReadInt32();
            for (int i = 0; i < size; i++)
            {
                byte state = br.ReadByte();
                // Every sent byte is read to keep the stream aligned, but only as many as the
                // array holds are stored. For example, with 450 bytes sent into the 400-entry
                // array, the last 50 are dropped.
                if (i < mTaskStateList.Length)
                {
                    mTaskStateList[i] = state;
                }
            }

            size = br.ReadInt32();
            for (int i = 0; i < size; i++)
            {
                // Task IDs are appended, so reading into an instance whose list is not empty keeps
                // the older IDs in front.
                mNewFinishTaskList.Add(br.ReadInt32());
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            int size = mTaskStateList.Length;
            bw.Write(size);
            for (int i = 0; i < size; i++)
            {
                bw.Write(mTaskStateList[i]);
            }

            bw.Write(mNewFinishTaskList.Count);
            for (int i = 0; i < mNewFinishTaskList.Count; i++)
            {
                bw.Write(mNewFinishTaskList[i]);
            }
        }
    }
}
