/*
 * Requests a card draw. The stage ID, the item prototype ID and the draw count are written as
 * Int32, Int32 and one byte, and read back in that order.
 */
using System.IO;
using BaseCommon;
using GeNetwork;

namespace ClientNetMsg
{
	public class MsgDrawCardsRequest : MsgBase
	{
        /// <summary>
        /// Numbering starts at One = 1, so Five is 5. A fresh message leaves mDrawCardsTime at 0,
        /// which has no name here.
        /// </summary>
        public enum EDrawCardsTime : byte
        {
            One = 1,
            Two,
            Three,
            Four,
            Five,
        }

        public int mStageID;
        public int mItemProtoID;
        public EDrawCardsTime mDrawCardsTime;

		public MsgDrawCardsRequest()
            : base( 75 )
        {
        }

        protected override void ReadBinaryData( BinaryReader br )
        {
            mStageID = br.ReadInt32();
            mItemProtoID = br.ReadInt32();
            mDrawCardsTime = (EDrawCardsTime)br.ReadByte();
		}

		protected override void WriteBinaryData( BinaryWriter bw )
        {
            bw.Write(mStageID);
            bw.Write(mItemProtoID);
            bw.Write((byte)mDrawCardsTime);
		}
	}
}
