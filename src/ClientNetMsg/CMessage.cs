/*
 * Messages for universal card groups: a notice carrying a list of groups each tagged with an
 * operation, a request that sets one group, and a response with a result code. Each class passes
 * its code to MsgBase and only writes or reads its body; the 8-byte header comes from the base
 * class. Operations and results travel as single bytes.
 */
using BaseCommon;
using ClientNetMsg.DataDef;
using System.Collections.Generic;
using System.IO;

namespace ClientNetMsg
{
    public class MsgUniCardGroupDataNotice : MsgBase
    {
        /// <summary>
        /// Pairs a group with an operation byte. Being a struct, it is copied into the list, while
        /// the group inside stays a shared reference.
        /// </summary>
        public struct CDCardGroupOpr
        {
            public CDUniversalCardGroup mCardGroupData;
            public byte mOpr;
        }

        public bool mCleanListFirst;
        public List<CDCardGroupOpr> mCardGroupList = new List<CDCardGroupOpr>();

        public MsgUniCardGroupDataNotice()
            : base((int)EClientMsgCode.UniCardGroupDataNotice)
        {
        }

        /// <summary>
        /// Only sets the clean flag; entries are added through AddCardGroupDataAndOpr.
        /// </summary>
        public void FillWith(bool cleanLocalFirst)
        {
            mCleanListFirst = cleanLocalFirst;
        }

        public void AddCardGroupDataAndOpr(CDUniversalCardGroup cardgroup, EDataOpration opr)
        {
            CDCardGroupOpr cardGroupOpr;
            cardGroupOpr.mCardGroupData = cardgroup;
            cardGroupOpr.mOpr = (byte)opr;
            mCardGroupList.Add(cardGroupOpr);
        }

        /// <summary>
        /// The body is a bool, an Int32 count, then for each entry one operation byte followed by
        /// the group's own bytes.
        /// </summary>
        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mCleanListFirst);

            int count = mCardGroupList.Count;
            bw.Write(count);

            for (int i = 0; i < count; i++)
            {
                CDCardGroupOpr cardgroupOpr = mCardGroupList[i];
                bw.Write(cardgroupOpr.mOpr);
                cardgroupOpr.mCardGroupData.WriteBinaryData(bw);
            }
        }

        /// <summary>
        /// A fresh group is created for each entry before reading, so entries never share one
        /// instance.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            mCleanListFirst = br.ReadBoolean();

            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                CDCardGroupOpr cardgroupOpr;
                cardgroupOpr.mOpr = br.ReadByte();
                cardgroupOpr.mCardGroupData = new CDUniversalCardGroup();
                cardgroupOpr.mCardGroupData.ReadBinaryData(br);
                mCardGroupList.Add(cardgroupOpr);
            }
        }
    }

    public class MsgSetUniCardGroupRequest : MsgBase
    {
        public EDataOpration mOpr;
        public CDUniversalCardGroup mCardGroup = new CDUniversalCardGroup();

        public MsgSetUniCardGroupRequest()
            : base((int)EClientMsgCode.SetUniCardGroupRequest)
        {
        }

        /// <summary>
        /// Stores the caller's group object itself, replacing the default instance.
        /// </summary>
        public void FillWith(EDataOpration opr, CDUniversalCardGroup cardgroup)
        {
            mOpr = opr;
            mCardGroup = cardgroup;
        }

        /// <summary>
        /// Reads into the current mCardGroup instance, so a group passed to FillWith earlier is
        /// overwritten in place.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            mOpr = (EDataOpration)br.ReadByte();
            mCardGroup.ReadBinaryData(br);
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mOpr);
            mCardGroup.WriteBinaryData(bw);
        }
    }

    public class MsgSetUniCardGroupResponse : MsgBase
    {
        /// <summary>
        /// Sent as one byte: OK is 0 and SystemError is 4.
        /// </summary>
        public enum EResult
        {
            OK,
            ListFull,
            CardGroupNotFound,
            ContainsInvalidCard,
            SystemError
        }

        public EResult mResult;
        public EDataOpration mOpr;
        public CDUniversalCardGroup mCardGroup = new CDUniversalCardGroup();

        public MsgSetUniCardGroupResponse()
            : base((int)EClientMsgCode.SetUniCardGroupResponse)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mResult = (EResult)br.ReadByte();
            mOpr = (EDataOpration)br.ReadByte();
            mCardGroup.ReadBinaryData(br);
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            bw.Write((byte)mOpr);
            mCardGroup.WriteBinaryData(bw);
        }
    }
}
