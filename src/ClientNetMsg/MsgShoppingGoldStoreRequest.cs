/*
 * Buys one gold store package, sending only its Int32 mItemPackageID.
 */
using System.IO;
using BaseCommon;
using GeNetwork;

namespace ClientNetMsg
{
	public class MsgShoppingGoldStoreRequest : MsgBase
	{
        public int mItemPackageID;

		public MsgShoppingGoldStoreRequest()
            : base( 117 )
        {
        }

        protected override void ReadBinaryData( BinaryReader br )
        {
            mItemPackageID = br.ReadInt32();
		}

		protected override void WriteBinaryData( BinaryWriter bw )
        {
            bw.Write(mItemPackageID);
		}
	}
}
