/*
 * Carries lists of CDActivity records grouped under integer keys. The wire layout is a count of
 * groups, then for each group its key, its record count and each record's own binary form.
 * WriteBinaryData and ReadBinaryData walk this layout in the same order, so a change to one must
 * be made in the other. FillWhth lets a sender build the dictionary before writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BaseCommon;
using GeNetwork;
using ClientNetMsg.DataDef;
using GlobalDefine;

namespace ClientNetMsg
{
    /// <summary>
    /// 活动通知
    /// </summary>
    public class MsgActivityNotice : MsgBase
    {
        public Dictionary<int,List<CDActivity>> mActivityList = new Dictionary<int,List<CDActivity>>();

        public MsgActivityNotice() : base(119) { }
        /// <summary>
        /// Replaces any list already stored under key, so the last call for a key wins. The list is
        /// stored by reference, so later changes to it by the caller show up in the message.
        /// </summary>
        public void FillWhth(int key ,List<CDActivity> list)
        {
            if (mActivityList.ContainsKey(key))
            {
                mActivityList.Remove(key);
                mActivityList.Add(key, list);
            }
            else
            {
                mActivityList.Add(key, list);
            }
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // Groups are added to whatever mActivityList already holds. A key repeated in the
            // stream, or one already present, makes Dictionary.Add throw.
            int mCount=br.ReadInt32();
            for (int i=0;i<mCount;++i)
            {
                List<CDActivity> cdList = new List<CDActivity>();
                int key=br.ReadInt32();
                int activityCount=br.ReadInt32();
                for (int j = 0; j < activityCount; ++j){
                    CDActivity information=new CDActivity();
                    information.ReadBinaryData(br);
                    cdList.Add(information);
                }
                mActivityList.Add(key, cdList);
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mActivityList.Count);
            foreach (KeyValuePair<int, List<CDActivity>> pair in mActivityList)
            {
                bw.Write(pair.Key);
                bw.Write(pair.Value.Count);
                foreach (CDActivity information in pair.Value)
                {
                    information.WriteBinaryData(bw);
                }
            }
        }
    }
}
