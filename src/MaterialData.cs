/*
 * Holds one material's configuration: id, name, picture file names and string-table ids.
 * OnSetValue maps text columns to fields, and ReadFromStream and WriteToStream handle binary
 * records in matching order. The display text and icon paths are computed on each read from the
 * ids and the shared prefixes.
 */
using UnityEngine;
using Translation;

internal struct MaterialImgPathPrefix
{
	/// <summary>
	/// The vivid and dim icon prefixes point at the same folder. The two icons differ only by file
	/// name, mPicPath versus mDimPic.
	/// </summary>
	public static string mVividIconPath = "Images/NewBarUI/Scene_Compose/Material/";
	public static string mDimIconPath = "Images/NewBarUI/Scene_Compose/Material/";
	public static string mCardPath = "publicpeople/";
}


public class MaterialData : BaseDataObject
{

	/// <summary>
	/// Reads from the string table through name_s_id, not from mName. The empty setter ignores
	/// assignments.
	/// </summary>
	public string Name
	{
		get { return StrMgr.Get(name_s_id); }
		private set { }
	}
	public string Desc
	{
		get { return StrMgr.Get(des_s_id); }
		private set { }
	}
	public string VividImgIcon
	{
		get { return MaterialImgPathPrefix.mVividIconPath + mPicPath; }
		private set { }
	}
	/// <summary>
	/// Uses the same mPicPath as VividImgIcon, but under the card folder.
	/// </summary>
	public string CardPicPath
	{
		get { return MaterialImgPathPrefix.mCardPath + mPicPath; }
		private set { }
	}
	public string DimImgIcon
	{
		get { return MaterialImgPathPrefix.mDimIconPath + mDimPic; }
		private set { }
	}

	public string mName = string.Empty;
	public string mPicPath = string.Empty;
	private string mDescription = string.Empty;
	private string mDimPic = string.Empty;
	public int name_s_id = 0;
	public int des_s_id = 0;

	public override void OnSetValue(int colIdx, string strValue)
	{
		// Columns 5, 6 and 9, and any others not listed, are skipped.
		switch (colIdx)
		{
			case 1:
				{
					mID = int.Parse(strValue);
					break;
				}
			case 2:
				{
					mName = strValue;
					break;
				}
			case 3:
				{
					mPicPath = strValue;
					break;
				}
			case 4:
				{
					mDescription = strValue;
					break;
				}
			case 7:
				{
					name_s_id = int.Parse(strValue);
					break;
				}
			case 8:
				{
					des_s_id = int.Parse(strValue);
					break;
				}
			case 10:
				{
					mDimPic = strValue;
					break;
				}
		}
	}

	/// <summary>
	/// mDimPic is read last even though its text column is 10, so the binary order follows this
	/// method, not the column order.
	/// </summary>
	public override void ReadFromStream(System.IO.BinaryReader br)
	{
		mID = br.ReadInt32();
		mName = br.ReadString();
		mPicPath = br.ReadString();
		mDescription = br.ReadString();
		name_s_id = br.ReadInt32();
		des_s_id = br.ReadInt32();
		mDimPic = br.ReadString();
	}

	public override void WriteToStream(System.IO.BinaryWriter bw)
	{
		bw.Write(mID);
		bw.Write(mName);
		bw.Write(mPicPath);
		bw.Write(mDescription);
		bw.Write(name_s_id);
		bw.Write(des_s_id);
		bw.Write(mDimPic);
	}
}
