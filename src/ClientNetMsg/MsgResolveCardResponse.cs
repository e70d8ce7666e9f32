/*
 * Reports the outcome of a card-resolve request as a single result byte, read and written the same
 * way.
 */
namespace ClientNetMsg
{
    using BaseCommon;
    using System.IO;

    public class MsgResolveCardResponse : MsgBase
    {
        public EResult mResult;
        public MsgResolveCardResponse() : base(0x2f)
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
        /// Byte-backed, so the cast on write keeps OK through Error (0 to 3) intact.
        /// </summary>
        public enum EResult : byte
        {
            OK,
            AccountNotLogin,
            CardIDNotFound,
            Error
        }
    }
}
