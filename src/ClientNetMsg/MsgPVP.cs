/*
 * Defines the normal PVP messages: a notice carrying player entries, an empty entry request, a
 * fight request that names a player account, a finish report with a win or a loss, and single-byte
 * result responses. Player entries are written field by field here rather than by a method on
 * PlyerInfo. The five fields' order and widths therefore appear twice, in the read and in the
 * write, and the two must stay matched.
 */
namespace ClientNetMsg
{
    using BaseCommon;
    using global::GlobalDefine;
    using System.Collections.Generic;
    using System.IO;

    public class MsgNormalPVPListNotice : MsgBase
    {
        public List<global::GlobalDefine.PlyerInfo> mPlayerInfoList = new List<global::GlobalDefine.PlyerInfo>();

        public MsgNormalPVPListNotice() : base(0x66)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // Each entry holds the account id (8 bytes), hero proto id (4), hero level (4),
            // nickname string and score (8). A reused instance appends to its existing list.
            int num = br.ReadInt32();
            for (int i = 0; i < num; i++)
            {
                var item = new PlyerInfo();
                item.mAccountID = br.ReadInt64();
                item.mHeroProtoID = br.ReadInt32();
                item.mHeroLevel = br.ReadInt32();
                item.mAccountNickName = br.ReadString();
                item.mRTPVPScore = br.ReadInt64();
                this.mPlayerInfoList.Add(item);
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            // The count is taken once before the loop, so the list must not change while it is
            // being written.
            int count = this.mPlayerInfoList.Count;
            bw.Write(count);
            for (int i = 0; i < count; i++)
            {
                bw.Write(this.mPlayerInfoList[i].mAccountID);
                bw.Write(this.mPlayerInfoList[i].mHeroProtoID);
                bw.Write(this.mPlayerInfoList[i].mHeroLevel);
                bw.Write(this.mPlayerInfoList[i].mAccountNickName);
                bw.Write(this.mPlayerInfoList[i].mRTPVPScore);
            }
        }
    }

    /// <summary>
    /// Has no body in either direction.
    /// </summary>
    public class MsgToNormalPVPRequest : MsgBase
    {
        public MsgToNormalPVPRequest() : base(0x57)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }

    public class MsgToNormalPVPResponse : MsgBase
    {
        public EResult mResult;

        public MsgToNormalPVPResponse() : base(0x58)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mResult = (EResult) br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte) this.mResult);
        }

        public enum EResult : byte
        {
            OK,
            AccountNotLogin,
            SystemError
        }
    }

    public class MsgToPVPFightRequest : MsgBase
    {
        public long mPlayerAccountID;

        public MsgToPVPFightRequest() : base(0x59)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mPlayerAccountID = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mPlayerAccountID);
        }
    }

    public class MsgToPVPFightResponse : MsgBase
    {
        public EResult mResult;

        public MsgToPVPFightResponse() : base(90)
        {
        }

        /// <summary>
        /// Reads a signed byte and casts it to the byte-backed enum, while WriteBinaryData writes
        /// an unsigned byte. For the values 0 to 4 used here, both give the same bits.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mResult = (EResult) br.ReadSByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte) this.mResult);
        }

        public enum EResult : byte
        {
            OK,
            AccountNotLogin,
            AccountNotFound,
            EveryDayPVPTimeNotEnough,
            SystemError
        }
    }

    public class MsgNormalPVPFinishRequest : MsgBase
    {
        public EPVPFinishResult mPVPFinishResult;
        public long mPlayerAccountID;

        public MsgNormalPVPFinishRequest() : base(0x5b)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // Uses the same signed read against an unsigned write. Winning is 0 and Losing is 1,
            // and the player account id follows as eight bytes.
            this.mPVPFinishResult = (EPVPFinishResult) br.ReadSByte();
            this.mPlayerAccountID = br.ReadInt64();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte) this.mPVPFinishResult);
            bw.Write(this.mPlayerAccountID);
        }

        public enum EPVPFinishResult : byte
        {
            Winning,
            Losing
        }
    }
}
