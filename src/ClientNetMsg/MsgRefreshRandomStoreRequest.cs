/*
 * Asks for a random store refresh, carrying one flag written as a single boolean byte.
 */
using System.IO;
using BaseCommon;
using GeNetwork;

namespace ClientNetMsg
{
	public class MsgRefreshRandomStoreRequest : MsgBase
	{
        /// <summary>
        /// False by default, so a message built without setting it sends 0.
        /// </summary>
        public bool mManuallyRefreshStore;  // 手动点击刷新货物
		public MsgRefreshRandomStoreRequest()
            : base( 107 )
        {
        }

        protected override void ReadBinaryData( BinaryReader br )
        {
            mManuallyRefreshStore = br.ReadBoolean();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mManuallyRefreshStore);
		}
	}
}
