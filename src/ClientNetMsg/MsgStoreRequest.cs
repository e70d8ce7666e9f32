/*
 * Asks to buy a store package, carrying only the Int32 mItemPackageID.
 */
using System.IO;
using BaseCommon;
using GeNetwork;

namespace ClientNetMsg
{
	public class MsgStoreRequest : MsgBase
	{
        public int mItemPackageID;

		public MsgStoreRequest()
            : base( 103 )
        {
        }

        protected override void ReadBinaryData( BinaryReader br )
        {
            mItemPackageID = br.ReadInt32();
		}

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mItemPackageID);
		}
	}
}
