/*
 * Replies to the add-dollar request with a one-byte result followed by an Int32 amount, read and
 * written in that same order.
 */
using System.IO;
using BaseCommon;
using UnityEngine;
using GeNetwork;
using Module.Log;

namespace ClientNetMsg
{
	/// <summary>
	/// 增加金钻
	/// </summary>
	public class MsgAddDollarResponse : MsgBase
	{

		/// <summary>
		/// Travels as a single byte. Success is 0 and the later names take 1, 2 and 3 in
		/// declaration order, so reordering them changes their wire values.
		/// </summary>
		public enum EResult : byte
		{
			Success = 0,
			Failed,
			AccountNotLogin,
			SystemError,
		}

		public EResult mResult;
        public int mDollar;

		public MsgAddDollarResponse()
            : base( 113 )
        {
            
		}

		protected override void ReadBinaryData( BinaryReader br )
        {
			mResult = (EResult)br.ReadByte();
            mDollar = br.ReadInt32();
		}

		protected override void WriteBinaryData( BinaryWriter bw )
        {
			bw.Write((byte)mResult);
            bw.Write(mDollar);
		}
	}
}
