/*
 * Buys from the random store, writing the item prototype ID and then its index as Int32s and
 * reading them back in that order.
 */
using System.IO;
using BaseCommon;
using GeNetwork;

namespace ClientNetMsg
{
	public class MsgShoppingRandomStoreRequest : MsgBase
	{
        public int mItemProtoID;
        public int mItemIndex;

		public MsgShoppingRandomStoreRequest()
            : base( 105 )
        {
        }

        protected override void ReadBinaryData( BinaryReader br )
        {
            mItemProtoID = br.ReadInt32();
            mItemIndex = br.ReadInt32();
		}

		protected override void WriteBinaryData( BinaryWriter bw )
        {
            bw.Write(mItemProtoID);
            bw.Write(mItemIndex);
		}
	}
}
