/*
 * Answers a random store refresh with one result byte.
 */
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg
{
	public class MsgRefreshRandomStoreResponse : MsgBase
	{
		/// <summary>
		/// Values follow declaration order, so MoneyNotEnough is 2 and RefreshTimeNotEnough is 3.
		/// Inserting a name shifts every later code on the wire.
		/// </summary>
		public enum EResult : byte
		{
			OK = 0,
            AccountNoteLogin,
            MoneyNotEnough,
            RefreshTimeNotEnough,
            SystemError,
        }

		public EResult mResult;

        public MsgRefreshRandomStoreResponse()
            : base( 108 )
        {

        }

        protected override void ReadBinaryData( BinaryReader br )
        {
            mResult = (EResult)br.ReadByte();
            
		}

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            
        }
	}
}
