/*
 * Holds a row made of an ID and a raw name, taken from columns 1 and 2 or from a binary record
 * that WriteToStream writes in that same order.
 */
using System;
using System.IO;

/// <summary>
/// 英雄商城静态数据类。
/// </summary>
public class ShopFollowerData : BaseDataObject
{
    /// <summary>
    /// Has no initializer, so it stays null until column 2 or ReadFromStream sets it.
    /// </summary>
    public String mName;
  
    public ShopFollowerData()
    {
    }

    public override void OnSetValue(int colIdx, string strValue)
    {
        switch (colIdx)
        {
            case 1:
                this.mID = int.Parse(strValue);
                break;
            case 2:
                this.mName = strValue;
                break;
            default:
                break;
        }
    }

    public override void ReadFromStream(BinaryReader br)
    {
        this.mID = br.ReadInt32();
        this.mName = br.ReadString();
    }

    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(this.mID);
        bw.Write(this.mName);
    }
}
