/*
 * Carries a checkcode request and its response over binary streams. The request sends one usage
 * byte. The response sends that usage byte followed by a four-byte checkcode. Each Read method
 * must consume fields in the same order its Write method emits them.
 */
namespace ClientNetMsg
{
	using System.IO;
	using BaseCommon;
	using global::ClientNetMsg.DataDef;

	// checkcode request
	public class MsgCheckcodeRequest : MsgBase
	{
		public MsgCheckcodeRequest() : base(11) { }

		public void FillWith( ECheckcodeType usage )
		{
			mUsage = (byte)usage;
		}

		protected override void ReadBinaryData(BinaryReader br)
		{
			// The raw byte is kept as is, with no check that it names a defined ECheckcodeType.
			mUsage = br.ReadByte();
		}

		protected override void WriteBinaryData(BinaryWriter bw)
		{
			bw.Write(mUsage);
		}

		public byte mUsage; //usage. see ECheckcodeType
	}

	// checkcode response
	public class MsgCheckcodeResponse : MsgBase
	{
		public MsgCheckcodeResponse() : base(12) { }

		public void FillWith( int checkcode, ECheckcodeType usage )
		{
			mUsage = (byte)usage;
			mCheckCode = checkcode;
		}

		protected override void WriteBinaryData(BinaryWriter bw)
		{
			bw.Write(mUsage);
			bw.Write(mCheckCode);
		}

		protected override void ReadBinaryData(BinaryReader br)
		{
			mUsage = br.ReadByte();
			mCheckCode = br.ReadInt32();
		}

		public byte mUsage; //usage. see ECheckcodeType
		public int mCheckCode; //checkcode		
	}
}
