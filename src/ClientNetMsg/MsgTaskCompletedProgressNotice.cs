/*
 * Carries task progress as two parts written in order: a map from task ID to a progress string,
 * then a separate list of task IDs. Each part is prefixed with its Int32 count. The strings use
 * BinaryWriter's length-prefixed encoding, so they must be read back with ReadString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ClientNetMsg
{
    /// <summary>
    /// 任务完成进度通知
    /// </summary>
    public class MsgTaskCompletedProgressNotice : BaseCommon.MsgBase
    {
        //所有的活动任务的完成进度
        public Dictionary<int,string> mTaskCompletedProgress = new Dictionary<int, string>();

        /// <summary>
        /// Sent after the progress map as its own count-prefixed Int32 list. It is not checked
        /// against the map's keys, and its order is kept as sent.
        /// </summary>
        public List<int> mTaskCompletedProgressSquence = new List<int>();
        
        public MsgTaskCompletedProgressNotice()
            : base(85)
            
        {
        }
        protected override void ReadBinaryData(BinaryReader br)
        {

            // Entries are added to the existing map, and a task ID repeated in the stream makes
            // Dictionary.Add throw.
            int mTaskCompletedProgressCount=br.ReadInt32();
            for (int i = 0; i < mTaskCompletedProgressCount; ++i)
            {
                int mTaskID = br.ReadInt32();
                string mTaskCompletedProgressValue = br.ReadString();
                mTaskCompletedProgress.Add(mTaskID, mTaskCompletedProgressValue);
            }
            int mTaskCompletedProgressSquenceCount=br.ReadInt32();
            for (int j = 0; j < mTaskCompletedProgressSquenceCount; ++j)
            {
                int mTaskId=br.ReadInt32();
                mTaskCompletedProgressSquence.Add(mTaskId);
			}
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mTaskCompletedProgress.Count);     
            foreach (KeyValuePair<int, string> copletedValue in mTaskCompletedProgress)
            {
                bw.Write(copletedValue.Key);
                // Write(string) puts the string's byte length, 7-bit encoded, in front of its
                // UTF-8 bytes. A null value throws here.
                bw.Write(copletedValue.Value);
            }
            bw.Write(mTaskCompletedProgressSquence.Count);
            for (int i = 0; i < mTaskCompletedProgressSquence.Count; ++i)
            {
                bw.Write(mTaskCompletedProgressSquence[i]);
            }
        }
    }

}
