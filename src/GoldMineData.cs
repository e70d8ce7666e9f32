/*
 * Holds one level's production settings for two resources: each resource's name, type ID and
 * production speed, plus the cap on accumulation time in hours. OnSetValue fills it from table
 * columns and skips several of them, while ReadFromStream and WriteToStream share one field order.
 */
using Table = System.Collections.Generic.Dictionary<string, int>;
using System.Collections.Generic;
using System.IO;

public class GoldMineData : BaseDataObject
{
    #region member variables
    public int mLevelID;
    // 资源 A
    public string mName_1 = string.Empty;
    // 资源 A 对应的类型
    public int mTypeID_1;
    // 资源 A 的生产速度
    public int mSpeed_1;

    // 资源 B
    public string mName_2 = string.Empty;
    // 资源 B 对应的类型
    public int mTypeID_2;
    // 资源 B 的生产速度
    public int mSpeed_2;

    // 累计最大产量时间，单位 小时
    public int mMaxTime;
    #endregion

    public GoldMineData()
        : base()
    {
    }

    /// <summary>
    /// Columns 2, 5, 6, 10 and 11 are read and discarded, as is any column past 13; the type, speed
    /// and time columns throw from int.Parse on non-integer text.
    /// </summary>
    public override void OnSetValue(int colIdx, string strValue)
    {
        switch (colIdx)
        {
            case 1:
                mID = int.Parse(strValue);
                break;
            case 2:
                break;
            case 3:
                mName_1 = strValue;
                break;
            case 4:
                mTypeID_1 = int.Parse(strValue);
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                mSpeed_1 = int.Parse(strValue);
                break;

            case 8:
                mName_2 = strValue;
                break;
            case 9:
                mTypeID_2 = int.Parse(strValue);
                break;
            case 10:
                break;
            case 11:
               break;
            case 12:
                mSpeed_2 = int.Parse(strValue);
                break;
            case 13:
                mMaxTime = int.Parse(strValue);
                break;
        }
    }

    // 序列化和反序列化
    public override void ReadFromStream(BinaryReader br)
    {
        mID = br.ReadInt32();
        mLevelID = br.ReadInt32();
        mName_1 = br.ReadString();
        mTypeID_1 = br.ReadInt32();
        mSpeed_1 = br.ReadInt32();
        mName_2 = br.ReadString();
        mTypeID_2 = br.ReadInt32();
        mSpeed_2 = br.ReadInt32();
        mMaxTime = br.ReadInt32();
    }

    /// <summary>
    /// Must stay in step with ReadFromStream; inserting a field on only one side shifts every later
    /// read.
    /// </summary>
    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(mID);
        bw.Write(mLevelID);
        bw.Write(mName_1);
        bw.Write(mTypeID_1);
        bw.Write(mSpeed_1);
        bw.Write(mName_2);
        bw.Write(mTypeID_2);
        bw.Write(mSpeed_2);
        bw.Write(mMaxTime);
    }
}
