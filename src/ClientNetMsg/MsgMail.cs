/*
 * Carries mail data between the two sides. A list notice pairs each CDMail with a one-byte
 * operation code and adds a flag for clearing the list first. A request/response pair names one
 * mail operation by id and reports the outcome. Each class writes and reads its fields in one
 * fixed order, and the list notice writes the count before the entries so the reader knows how
 * many follow.
 */
namespace ClientNetMsg
{
    using BaseCommon;
    using global::ClientNetMsg.DataDef;
    using System.Collections.Generic;
    using System.IO;

    public class MsgMailListNotice : MsgBase
    {
        public bool mCleanListFirst;

        public List<CDMailOpr> mMailList = new List<CDMailOpr>();

        public MsgMailListNotice() : base(0x7e)
        {
        }

        /// <summary>
        /// Sets only the flag; entries are added one at a time through AddMailDataAndOpr.
        /// </summary>
        public void FillWith(bool cleanLocalFirst)
        {
            this.mCleanListFirst = cleanLocalFirst;
        }

        /// <summary>
        /// Stores the EDataOpration as a byte, so its values must fit 0 to 255. The CDMail is held
        /// by reference inside the struct.
        /// </summary>
        public void AddMailDataAndOpr(global::ClientNetMsg.DataDef.CDMail mail, EDataOpration opr)
        {
            var item = new CDMailOpr();
            item.mMailData = mail;
            item.mOpr = (byte) opr;
            this.mMailList.Add(item);
        }

        /// <summary>
        /// For each entry, the operation byte goes out before the mail body. ReadBinaryData reads
        /// that byte first, then creates a fresh CDMail and lets it read its own fields.
        /// </summary>
        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mCleanListFirst);
            int count = this.mMailList.Count;
            bw.Write(count);
            for (int i = 0; i < count; i++)
            {
                CDMailOpr mailOpr = this.mMailList[i];
                bw.Write(mailOpr.mOpr);
                mailOpr.mMailData.WriteBinaryData(bw);
            }
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mCleanListFirst = br.ReadBoolean();
            int num = br.ReadInt32();
            for (int i = 0; i < num; i++)
            {
                var item = new CDMailOpr();
                item.mOpr = br.ReadByte();
                item.mMailData = new global::ClientNetMsg.DataDef.CDMail();
                item.mMailData.ReadBinaryData(br);
                this.mMailList.Add(item);
            }
        }

        /// <summary>
        /// Because this is a struct, List indexing returns a copy, and assigning to a field of
        /// mMailList[i] does not compile. To change an entry, read it, change the copy and store it
        /// back.
        /// </summary>
        public struct CDMailOpr
        {
            public global::ClientNetMsg.DataDef.CDMail mMailData;
            public byte mOpr;
        }
    }

    public class MsgMailOprRequest : MsgBase
    {
        public EOperation mOperation;
        public long mMailID;
        public MsgMailOprRequest() : base(0x7f)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mOperation = (EOperation) br.ReadByte();
            this.mMailID = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte) this.mOperation);
            bw.Write(this.mMailID);
        }

        public enum EOperation
        {
            Read,
            TakeAward,
            TakeAll,
            DeleteAllTaken
        }
    }

    public class MsgMailOprResponse : MsgBase
    {
        public EOperation mOperation;
        public EResult mResult;
        public MsgMailOprResponse() : base(0x80)
        {
        }

        /// <summary>
        /// Reads the result as one byte and the operation as four bytes. MsgMailOprRequest, by
        /// contrast, sends its operation as one byte.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mResult = (EResult) br.ReadByte();
            this.mOperation = (EOperation) br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte) this.mResult);
            bw.Write((int) this.mOperation);
        }

        public enum EOperation
        {
            Read,
            TakeAward,
            TakeAll,
            DeleteAllTaken
        }

        public enum EResult
        {
            Success,
            Failed,
            SystemError
        }
    }
}
