/*
 * Carries an announcement of one kind, with a title, a body, a display count and a list of string
 * parameters. Two overrides turn it into bytes and back, and they must keep the same field order
 * and widths. ReadBinaryData appends to the parameter list, so an instance that is read twice
 * keeps the earlier entries.
 */
namespace ClientNetMsg
{
    using BaseCommon;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class MsgAnnouncementNotice : MsgBase
    {
        public EType mType = EType.NoLoginNotice;

        public string mTitle = string.Empty;
        public string mContent = string.Empty;
        /// <summary>
        /// Sent as a signed two-byte value, and 1 when no sender sets it.
        /// </summary>
        public short mDisplayCount = 1;
        public List<string> mParams = new List<string>();

        public MsgAnnouncementNotice() : base(0x7d)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            // The kind travels as two bytes even though EType is int-backed, so a value above
            // 65535 could not round-trip; the eight members here span only 0 to 7.
            this.mType = (EType) br.ReadUInt16();
            this.mTitle = br.ReadString();
            this.mContent = br.ReadString();
            this.mDisplayCount = br.ReadInt16();
            ushort num = br.ReadUInt16();
            for (int i = 0; i < num; i++)
            {
                this.mParams.Add(br.ReadString());
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((ushort) this.mType);
            bw.Write(this.mTitle);
            bw.Write(this.mContent);
            bw.Write(this.mDisplayCount);
            // The count is cast to ushort, so at most 65535 parameters can be carried; the reader
            // loops exactly that many times.
            bw.Write((ushort) this.mParams.Count);
            foreach (string str in this.mParams)
            {
                bw.Write(str);
            }
        }

        public enum EType
        {
            PlainString,
            NoLoginNotice,
            LoginNotice,
            GetItemNotice,
            PVPPositionChangedNotice,
            PVPWillBeAvailableNotice,
            PVPIsAvailableNotice,
            ServerWillShutdown
        }
    }
}
