/*
 * Sends one account record by handing both directions to CDAccount's own binary methods.
 */
namespace ClientNetMsg
{
	using System.IO;
	using BaseCommon;
	using global::ClientNetMsg.DataDef;

	public class MsgAccountDataNotice : MsgBase
	{
		public MsgAccountDataNotice() : base(37) { }

		public void FillWith(CDAccount account)
		{
			mAccount = account;
		}

		protected override void WriteBinaryData(BinaryWriter bw)
		{
			mAccount.WriteBinaryData( bw );
		}

		protected override void ReadBinaryData(BinaryReader br)
		{
			// Reads into the instance that is already held, either the one created at construction
			// or the one given to FillWith.
			mAccount.ReadBinaryData( br );
		}

		public CDAccount mAccount = new CDAccount();
	}
}
