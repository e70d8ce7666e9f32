/*
 * Carries an IP string, written length-prefixed, and a four-byte port. Reading must follow the
 * same order.
 */
namespace ClientNetMsg
{
	using System.IO;
	using BaseCommon;

	public class MsgRedirectNotice : MsgBase
	{
		public MsgRedirectNotice() : base(3) { }

		protected override void ReadBinaryData(BinaryReader br)
		{
			mIP = br.ReadString();
			mPort = br.ReadInt32();
		}

		protected override void WriteBinaryData(BinaryWriter bw)
		{
			bw.Write(mIP);
			bw.Write(mPort);
		}

		public string mIP = string.Empty;
		public int mPort;
	}
}
