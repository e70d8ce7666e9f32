/*
 * Defines three small messages: a ping with no payload, a kick-off notice carrying one reason
 * byte, and a command carrying one string. Each Write method and its matching Read method handle
 * the same fields in the same order.
 */
namespace ClientNetMsg
{
	using System.IO;
	using BaseCommon;

	//heartbeat ping
	public class MsgHearBeatPing : MsgBase
	{
		public MsgHearBeatPing() : base(7) { }

		public void FillWith()
		{
		}

		/// <summary>
		/// Nothing is written, so the ping body is empty and the reader consumes nothing.
		/// </summary>
		protected override void WriteBinaryData(BinaryWriter bw)
		{
		}

		protected override void ReadBinaryData(BinaryReader br)
		{
		}
	}

	//kickoff by server
	public class MsgKickOffByServerNotice : MsgBase
	{
		/// <summary>
		/// The values are sent as one byte: 0 is shutdown, 1 is another login and 2 is idle for 3 minutes.
		/// </summary>
		public enum EReason : byte
		{
			ServerShutingdown = 0,
			AnotherLogin,
			OutFor3Minute,
		}

		public MsgKickOffByServerNotice() : base(8) { }

		public void FillWith(MsgKickOffByServerNotice.EReason reason)
		{
			mReason = (byte)reason;
		}

		protected override void WriteBinaryData(BinaryWriter bw)
		{
			bw.Write(mReason);
		}

		protected override void ReadBinaryData(BinaryReader br)
		{
			// Any received byte is stored, including values outside EReason.
			mReason = br.ReadByte();
		}

		public byte mReason;
	}

	public class MsgDebugCmd : MsgBase
	{
		public MsgDebugCmd() : base(9) { }

		public void FillWith(string cmd)
		{
			mStrCmd = cmd;
		}

		protected override void ReadBinaryData(BinaryReader br)
		{
			mStrCmd = br.ReadString();
		}

		protected override void WriteBinaryData(BinaryWriter bw)
		{
			// The string is written length-prefixed, and BinaryWriter throws on a null string, so
			// FillWith must not be given null.
			bw.Write(mStrCmd);
		}

		public string mStrCmd = string.Empty;
	}
}
