/*
 * Holds one localized string row with Chinese and English text. While loading from text, it also
 * registers the row's text key in StrMgr.strKeyMap under the row ID. The binary form carries only
 * the ID and the two texts, so keys are registered only by the text path.
 */
using System;
using System.IO;

public class StringData : BaseDataObject
{
    public string mStr_cn = String.Empty;
    public String mStr_en = String.Empty;
    public StringData()
    {

    }
    public override void OnSetValue(int colIdx, String strValue)
    {
        switch (colIdx)
        {
            case 1:
                mID = int.Parse(strValue);
                break;
            case 2:
                strValue = strValue.Trim();
                // Registers the trimmed key against mID, which must already be set from column 1.
                // A blank key is skipped, and a repeated key keeps the first row's ID.
                if (!StrMgr.strKeyMap.ContainsKey(strValue)
                    && strValue != String.Empty)
                {
                    StrMgr.strKeyMap.Add(strValue, this.mID);
                }
                break;
            case 4:
                mStr_cn = strValue;
                // Turns the two-character sequence backslash-n from the cell into a real newline.
                mStr_cn = mStr_cn.Replace("\\n", "\n");
                break;
            case 5:
                mStr_en = strValue;
                mStr_en = mStr_en.Replace("\\n", "\n");
                break;
        }
    }
    /// <summary>
    /// Resets the row to defaults; strKeyMap entries added earlier stay in place.
    /// </summary>
    public void Clean()
    {
        mID = 0;
        mStr_cn = String.Empty;
        mStr_en = String.Empty;
    }

    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(mID);
        bw.Write(mStr_cn);
        bw.Write(mStr_en);
    }

    public override void ReadFromStream(BinaryReader br)
    {
        mID = br.ReadInt32();
        mStr_cn = br.ReadString();
        mStr_en = br.ReadString();
    }
}
