/*
 * Serializes one member update as a key byte, then the value's type name as a string, then the
 * value itself. The value's encoding is chosen by comparing that name with the names of eleven
 * built-in types. ReadBinaryData reads the name first and uses the same comparisons to pick the
 * matching Read call, so both sides agree on the value's size.
 */
namespace ClientNetMsg
{
	using System;
	using System.IO;
	using BaseCommon;
	using global::ClientNetMsg.DataDef;

	public class MemberUpdateData : MsgDataBase
	{
		public MemberUpdateData()
		{
		}

		public override void WriteBinaryData(BinaryWriter bw)
		{
			bw.Write(mMemberKey);
			// The name is the full type name, such as System.Int32. For example, key 3 with Int32
			// value 5 takes 1 key byte, 13 bytes for the name (a length byte plus 12 characters)
			// and 4 value bytes, 18 in all.
			bw.Write(mDataType.ToString());
			// mData must box exactly the named type, since unboxing to any other type throws. A
			// name that matches no branch writes no value bytes, and the reader then reads none.
			if (mDataType == typeof(Int64).ToString())
				bw.Write((Int64)mData);
			else if (mDataType == typeof(UInt64).ToString())
				bw.Write((UInt64)mData);
			else if (mDataType == typeof(Int32).ToString())
				bw.Write((Int32)mData);
			else if (mDataType == typeof(UInt32).ToString())
				bw.Write((UInt32)mData);
			else if (mDataType == typeof(Int16).ToString())
				bw.Write((Int16)mData);
			else if (mDataType == typeof(UInt16).ToString())
				bw.Write((UInt16)mData);
			else if (mDataType == typeof(byte).ToString())
				bw.Write((byte)mData);
			else if (mDataType == typeof(char).ToString())
				bw.Write((char)mData);
			else if (mDataType == typeof(float).ToString())
				bw.Write((float)mData);
			else if (mDataType == typeof(double).ToString())
				bw.Write((double)mData);
			else if (mDataType == typeof(string).ToString())
				bw.Write((string)mData);
		}

		public override void ReadBinaryData(BinaryReader br)
		{
			mMemberKey = br.ReadByte();
			mDataType = br.ReadString();
			if (mDataType == typeof(Int64).ToString())
				mData = br.ReadInt64();
			else if (mDataType == typeof(UInt64).ToString())
				mData = br.ReadUInt64();
			else if (mDataType == typeof(Int32).ToString())
				mData = br.ReadInt32();
			else if (mDataType == typeof(UInt32).ToString())
				mData = br.ReadUInt32();
			else if (mDataType == typeof(Int16).ToString())
				mData = br.ReadInt16();
			else if (mDataType == typeof(UInt16).ToString())
				mData = br.ReadUInt16();
			else if (mDataType == typeof(byte).ToString())
				mData = br.ReadByte();
			else if (mDataType == typeof(char).ToString())
				mData = br.ReadChar();
			else if (mDataType == typeof(float).ToString())
				mData = br.ReadSingle();
			else if (mDataType == typeof(double).ToString())
				mData = br.ReadDouble();
			else if (mDataType == typeof(string).ToString())
				mData = br.ReadString();
		}

		public byte mMemberKey;
		public string mDataType;
		public System.Object mData;
	}
}
