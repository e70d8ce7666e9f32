/*
 * Holds one hero's configuration row. OnSetValue fills it column by column from text, and
 * ReadFromStream fills it from a binary record that WriteToStream produces in the same field
 * order. The display name and intro come from the Translation string table by numeric id, not from
 * the stored text fields. Image paths are built by joining a shared prefix with the picture path.
 */
using UnityEngine;
using Translation;

public class HeroConfigData : BaseDataObject
{
	/// <summary>
	/// Looked up on each read from name_s_id. The setter discards its value, so the text can change
	/// only through the id.
	/// </summary>
	public string Name
	{
		get { return StrMgr.Get(name_s_id); }
		private set { }
	}
	public string Intro
	{
		get { return StrMgr.Get(intro_s_id); }
		private set { }
	}

	public int mSort = 0;

	public GlobalDefine.EHeroChoose mInitCanBeSelected;

	private string mName = string.Empty;
	private string mPicPath = string.Empty;
	private string introduction = string.Empty;
	public string description = string.Empty;
	public string cartoonPath = string.Empty;
	public string audioPath = string.Empty;

	public string mCardpath = string.Empty;
	public string mHeroCardPath = string.Empty;

	public int name_s_id = 0;
	public int intro_s_id = 0;
	/// <summary>
	/// Gives the mesh name for the card; for example, mCardpath "A" gives "HeroCardMesh_A".
	/// </summary>
	public string GetCardMashCard()
	{
		return "HeroCardMesh_" + mCardpath;
	}

	/// <summary>
	/// The three image getters below share mPicPath and differ only in the prefix folder.
	/// </summary>
	public string GetCardUIImage()
	{
		return HeroImagePathPrefix.mCardUIImagePath + mPicPath;
	}

	public string GetUICenterImage()
	{
		return HeroImagePathPrefix.mUICenterPath + mPicPath;
	}

	public string GetSmallFrameImage()
	{
		return HeroImagePathPrefix.mSmallFramePath + mPicPath;
	}

	/// <summary>
	/// Columns without a case, such as column 2, leave the object unchanged. Numeric columns use
	/// int.Parse and byte.Parse without checks, so empty or non-numeric text throws.
	/// </summary>
	public override void OnSetValue(int colIdx, string strValue)
	{
		switch (colIdx)
		{
			case 1:
				{
					mID = int.Parse(strValue);
					break;
				}
			case 3:
				{
					mName = strValue;
					break;
				}
			case 4:
				{
					mPicPath = strValue;
					break;
				}
			case 5:
				{
					introduction = strValue;
					break;
				}
			case 6:
				{
					description = strValue;
					break;
				}
			case 7:
				{
					audioPath = strValue;
					break;
				}
			case 8:
				{
					cartoonPath = strValue;
					break;
				}
			case 9:
				{
					mSort = int.Parse(strValue);
					break;
				}
			case 10:
				{
					// Parsed as a byte, so text above 255 throws; this matches the single byte
					// written to the stream.
					mInitCanBeSelected = (GlobalDefine.EHeroChoose)byte.Parse(strValue);
					break;
				}
			case 11:
				{
					mCardpath = strValue;
					break;
				}
			case 12:
				{
					mHeroCardPath = strValue;
					break;
				}
			case 13:
				{
					name_s_id = int.Parse(strValue);
					break;
				}
			case 14:
				{
					intro_s_id = int.Parse(strValue);
					break;
				}
		}
	}

	/// <summary>
	/// The read order must mirror WriteToStream exactly. Strings are length-prefixed, so a single
	/// mismatch shifts every later field.
	/// </summary>
	public override void ReadFromStream(System.IO.BinaryReader br)
	{
		mID = br.ReadInt32();
		mName = br.ReadString();
		mPicPath = br.ReadString();
		introduction = br.ReadString();
		description = br.ReadString();
		audioPath = br.ReadString();
		cartoonPath = br.ReadString();
		mSort = br.ReadInt32();
		mInitCanBeSelected = (GlobalDefine.EHeroChoose)br.ReadByte();

		mCardpath = br.ReadString();
		mHeroCardPath = br.ReadString();
		name_s_id = br.ReadInt32();
		intro_s_id = br.ReadInt32();
	}

	public override void WriteToStream(System.IO.BinaryWriter bw)
	{
		bw.Write(mID);
		bw.Write(mName);
		bw.Write(mPicPath);
		bw.Write(introduction);
		bw.Write(description);
		bw.Write(audioPath);
		bw.Write(cartoonPath);
		bw.Write(mSort);
		bw.Write((byte)mInitCanBeSelected);
		bw.Write(mCardpath);
		bw.Write(mHeroCardPath);
		bw.Write(name_s_id);
		bw.Write(intro_s_id);
	}
}
