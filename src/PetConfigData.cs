/*
 * Holds one pet's configuration: quality, sort order, ids of its rules, maximum level, picture
 * path, and string-table ids for name, intro and description. OnSetValue fills it from text.
 * ReadFromStream and WriteToStream keep a binary record in the same order. The Name, Intro and
 * Desc properties resolve their text from the string table by id on each access.
 */
using Translation;
using UnityEngine;

internal struct PetCardImagePrefix
{
	public static string iconPrefix = "Images/UI/Pet/petCard/";
}
public class PetConfigData : BaseDataObject
{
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
	public string Desc
	{
		get { return StrMgr.Get(des_s_id); }
		private set { }
	}
	public PetQuality mQuality;
	public int mSortID = 0;
	public int mPetUpRuleID = 0;
	public int mAttrUpRuleID = 0;
	public int mMaxLevel = 0;
	public int mUpConsumeID = 0;

	public int name_s_id = 0;
	public int intro_s_id = 0;
	public int des_s_id = 0;

	private string mName = string.Empty;
	public string mPicPath = string.Empty;
	private string mIntro = string.Empty;
	private string mDescription = string.Empty;

	/// <summary>
	/// Joins the fixed pet card folder with mPicPath; for example, "cat" gives
	/// "Images/UI/Pet/petCard/cat".
	/// </summary>
	public string GetIconPath()
	{
		return PetCardImagePrefix.iconPrefix + mPicPath;
	}

	public override void OnSetValue(int colIdx, string strValue)
	{
		switch (colIdx)
		{
			case 1:
				{
					mID = int.Parse(strValue);
				}
				break;
			// Columns 2 and 3 are matched only to be ignored. Columns 13 to 15 and 17 to 19 are
			// ignored by having no case.
			case 2:
				{
					break;
				}
			case 3:
				{
					break;
				}
			case 4:
				{
					mName = strValue;
				}
				break;
			case 5:
				{
					mPicPath = strValue;
				}
				break;
			case 6:
				{
					mIntro = strValue;
				}
				break;
			case 7:
				{
					mDescription = strValue;
				}
				break;
			case 8:
				{
					// The quality text goes through MacroCfgMgr and is narrowed to short before
					// the enum cast. This matches the Int16 used in the stream.
					mQuality = (PetQuality)(short)(MacroCfgMgr.mInstance.GetValue(strValue));
				}
				break;
			case 9:
				{
					mSortID = int.Parse(strValue);
				}
				break;
			case 10:
				{
					mPetUpRuleID = int.Parse(strValue);
				}
				break;
			case 11:
				{
					mAttrUpRuleID = int.Parse(strValue);
				}
				break;
			case 12:
				{
					mMaxLevel = int.Parse(strValue);
				}
				break;
			case 16:
				{
					mUpConsumeID = int.Parse(strValue);
				}
				break;
			case 20:
				name_s_id = int.Parse(strValue);
				break;
			case 21:
				intro_s_id = int.Parse(strValue);
				break;
			case 22:
				des_s_id = int.Parse(strValue);
				break;
		}
	}

	public override void ReadFromStream(System.IO.BinaryReader br)
	{
		mID = br.ReadInt32();

		mName = br.ReadString();
		mPicPath = br.ReadString();
		mIntro = br.ReadString();
		mDescription = br.ReadString();
		// Read as two bytes, so it must stay in step with the (short) cast in WriteToStream.
		mQuality = (PetQuality)(br.ReadInt16());
		mSortID = br.ReadInt32();
		mPetUpRuleID = br.ReadInt32();
		mAttrUpRuleID = br.ReadInt32();
		mMaxLevel = br.ReadInt32();
		mUpConsumeID = br.ReadInt32();
		name_s_id = br.ReadInt32();
		intro_s_id = br.ReadInt32();
		des_s_id = br.ReadInt32();
	}

	public override void WriteToStream(System.IO.BinaryWriter bw)
	{
		bw.Write(mID);

		bw.Write(mName);
		bw.Write(mPicPath);
		bw.Write(mIntro);
		bw.Write(mDescription);
		bw.Write((short)mQuality);
		bw.Write(mSortID);
		bw.Write(mPetUpRuleID);
		bw.Write(mAttrUpRuleID);
		bw.Write(mMaxLevel);
		bw.Write(mUpConsumeID);
		bw.Write(name_s_id);
		bw.Write(intro_s_id);
		bw.Write(des_s_id);
	}
}
