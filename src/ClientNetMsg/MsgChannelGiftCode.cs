/*
 * Pairs a gift-code request, which holds the code text and the account source as one byte, with a
 * response that holds a one-byte result. Each class writes and reads its fields in the same order.
 */
namespace ClientNetMsg
{
    using BaseCommon;
    using GlobalDefine;
    using System.IO;

    public class MsgChannelGiftCodeRequest : MsgBase
    {
        public string mCode = string.Empty;
        public EAccountSrcType mAccountType = EAccountSrcType.Local;

        public MsgChannelGiftCodeRequest() : base(0x81)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mCode = br.ReadString();
            this.mAccountType = (EAccountSrcType) br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mCode);
            bw.Write((byte) this.mAccountType);
        }
    }

    public class MsgChannelGiftCodeResponse : MsgBase
    {
        public EResult mResult;

        public MsgChannelGiftCodeResponse() : base(130)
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

        /// <summary>
        /// Backed by byte, so the cast in WriteBinaryData loses nothing. Success is 0, which is
        /// also the value mResult has before any read.
        /// </summary>
        public enum EResult : byte
        {
            Success,
            CodeError,
            AccountNotLogin
        }
    }
}
