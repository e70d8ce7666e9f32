/*
 * Holds one daily login reward row. OnSetValue sets it cell by cell from a text table,
 * ReadFromStream reads it from a binary stream, and WriteToStream emits the same field order that
 * ReadFromStream expects.
 */
using System.IO;

public class DailyLoginRewardData : BaseDataObject
{
	private int nType;

	public int nItemID;

	private int nCnt;

	public string strLabel = string.Empty;

	public string strName = string.Empty;

	public string strDisplayName = string.Empty;

	public string strNameEn = string.Empty;

	public DailyLoginRewardData()
	{
	}

	/// <summary>
	/// Columns 1 to 8 follow the same sequence the stream methods use; other columns are ignored,
	/// and the integer columns throw on non-numeric text.
	/// </summary>
	public override void OnSetValue(int colIdx, string strValue)
	{
		switch (colIdx)
		{
		case 1:
			this.mID = int.Parse(strValue);
			break;
		case 2:
			this.strLabel = strValue;
			break;
		case 3:
			this.strName = strValue;
			break;
		case 4:
			this.nType = int.Parse(strValue);
			break;
		case 5:
			this.nItemID = int.Parse(strValue);
			break;
		case 6:
			this.strDisplayName = strValue;
			break;
		case 7:
			this.nCnt = int.Parse(strValue);
			break;
		case 8:
			this.strNameEn = strValue;
			break;
		}
	}

	/// <summary>
	/// Any change to this order must be mirrored in WriteToStream, or every later field is misread.
	/// </summary>
	public override void ReadFromStream(BinaryReader br)
	{
		this.mID = br.ReadInt32();
		this.strLabel = br.ReadString();
		this.strName = br.ReadString();
		this.nType = br.ReadInt32();
		this.nItemID = br.ReadInt32();
		this.strDisplayName = br.ReadString();
		this.nCnt = br.ReadInt32();
		this.strNameEn = br.ReadString();
	}

	public override void WriteToStream(BinaryWriter bw)
	{
		bw.Write(this.mID);
		bw.Write(this.strLabel);
		bw.Write(this.strName);
		bw.Write(this.nType);
		bw.Write(this.nItemID);
		bw.Write(this.strDisplayName);
		bw.Write(this.nCnt);
		bw.Write(this.strNameEn);
	}
}
