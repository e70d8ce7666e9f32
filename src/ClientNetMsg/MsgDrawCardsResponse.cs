/*
 * Returns the outcome of a card draw as one result byte followed by a single DropItems record.
 * That record is laid out as an Int64 mID, an Int32 mProtoID and a one-byte mDropType.
 */
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg
{
	public class MsgDrawCardsResponse : MsgBase
	{
        public enum EResult : byte
        {
            OK = 0,
            InvalidAccount,
            AccountDollarNotEnoughError,
            Error,
            SystemError,
        }

        public EResult mResult;

        public DropItems mDropItem = new DropItems();

		public MsgDrawCardsResponse()
            : base( 76 )
        {
            
        }

        /// <summary>
        /// The 13 bytes of drop fields follow the result byte whatever its value, so reader and
        /// writer stay in step only while both keep this fixed tail.
        /// </summary>
        protected override void ReadBinaryData( BinaryReader br )
        {
            mResult = (EResult)br.ReadByte();

            mDropItem.mID = br.ReadInt64();
            mDropItem.mProtoID = br.ReadInt32();
            mDropItem.mDropType = (EDropType)br.ReadByte();
		}

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);

            bw.Write(mDropItem.mID);
            bw.Write(mDropItem.mProtoID);
            bw.Write((byte)mDropItem.mDropType);
		}
	}
}
