/*
 * Buys from the contribution store, sending the package ID and then the quantity, both as Int32.
 */
using System.IO;
using BaseCommon;
using UnityEngine;
using GeNetwork;
using Module.Log;

namespace ClientNetMsg
{
	public class MsgShoppingContributionStoreRequest : MsgBase
	{
        public int mItemPackageID;
        /// <summary>
        /// Defaults to 1, so a caller that sets only mItemPackageID asks for one package.
        /// ReadBinaryData overwrites it.
        /// </summary>
        public int mItemCount = 1;

		public MsgShoppingContributionStoreRequest()
            : base( 110 )
        {
        }

        protected override void ReadBinaryData( BinaryReader br )
        {
            mItemPackageID = br.ReadInt32();
            mItemCount = br.ReadInt32();
		}

		protected override void WriteBinaryData( BinaryWriter bw )
        {
            bw.Write(mItemPackageID);
            bw.Write(mItemCount);
		}
	}
}
