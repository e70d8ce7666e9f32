/*
 * Holds a reward package: a name, up to eleven candidate items described as parallel lists of item
 * ID, item type and a float value, plus a separate sureItemID and sureItemType pair. Text columns
 * 3 to 35 are split into those lists three at a time. The binary form stores each list with its
 * own count prefix.
 */
using System;
using System.IO;
using System.Collections.Generic;


/// <summary>
/// 英雄商城静态数据类。
/// </summary>
public class ShopPackageData : BaseDataObject
{
    public String mName = String.Empty;

    /// <summary>
    /// Entry i of each list comes from the same column triple. The lists grow only by Add and are
    /// never cleared, so loading the same instance twice appends a second set.
    /// </summary>
    public List<int> itemIDList = new List<int>();

    public List<int> itemTypeList = new List<int>();

    public List<float> itemPerList = new List<float>();

    public int sureItemID;

    public int sureItemType;

    public ShopPackageData()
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
            case 37:
                this.sureItemID = int.Parse(strValue);
                break;
           case 38:
                this.sureItemType = int.Parse(strValue);
                break;
            default:
                break;

        }

        // Columns 3 to 35 form eleven triples, and (colIdx - 2) % 3 picks the list. For example,
        // column 3 gives 1 (ID), column 4 gives 2 (type), column 5 gives 0 (value), and column 35
        // gives 33 % 3 = 0. Column 36 is outside both switches and is ignored.
        if (colIdx >= 3 && colIdx <= 35)
        {
            switch ((colIdx - 2) % 3)
            {
                case 1:
                    itemIDList.Add(int.Parse(strValue));
                    break;
                case 2:
                    itemTypeList.Add(int.Parse(strValue));
                    break;
                case 0:
                    // float.Parse uses the current culture, so the decimal separator in the cell
                    // must match it.
                    itemPerList.Add(float.Parse(strValue));
                    break;
                default:
                    break;
            }
        }
    }


    public override void ReadFromStream(BinaryReader br)
    {
        this.mID = br.ReadInt32();
        this.mName = br.ReadString();
        // Each list is preceded by its own Int32 count, so the three lists may differ in length in
        // the file.
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            this.itemIDList.Add(br.ReadInt32());
        }
        count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            this.itemTypeList.Add(br.ReadInt32());
        }

        count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            this.itemPerList.Add(br.ReadSingle());
        }
        this.sureItemID = br.ReadInt32();
        this.sureItemType = br.ReadInt32();
    }

    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(this.mID);
        bw.Write(this.mName);
        int count = itemIDList.Count;
        bw.Write(count);
        foreach (int i in itemIDList)
        {
            bw.Write(i);
        }
        count = itemTypeList.Count;
        bw.Write(count);
        foreach (int i in itemTypeList)
        {
            bw.Write(i);
        }
        count = itemPerList.Count;
        bw.Write(count);
        foreach (float i in itemPerList)
        {
            bw.Write(i);
        }
        bw.Write(this.sureItemID);
        bw.Write(this.sureItemType);
    }
}
