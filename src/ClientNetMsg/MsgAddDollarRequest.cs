/*
 * Sends a single dollar amount. This class reads and writes it as one Int32, so its own payload is
 * exactly four bytes.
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
	public class MsgAddDollarRequest : MsgBase
	{
		public int mDollar;

		public MsgAddDollarRequest()
            : base( 112 )
        {
		}

		protected override void ReadBinaryData( BinaryReader br )
        {
            mDollar = br.ReadInt32();
		}

		protected override void WriteBinaryData( BinaryWriter bw )
        {
            bw.Write(mDollar);
		}
	}
}
