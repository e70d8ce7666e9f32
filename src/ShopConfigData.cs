/*
 * Holds one row of shop configuration: which item is sold, in which shop, its coin and diamond
 * prices, discount window, purchase limit, reset period and reward package. A row is filled either
 * cell by cell from text through OnSetValue or in one pass from binary through ReadFromStream.
 * WriteToStream emits the same fields in exactly the order ReadFromStream consumes them. The
 * display name is not stored as text; only a string ID is kept, and it is resolved on each read of
 * Name.
 */
using System;
using System.IO;

/// <summary>
///  商店静态数据类。
/// </summary>
public class ShopConfigData : BaseDataObject
{
    //道具类型，0-金币商店，1-钻石商店，2-荣誉商店，3-公会商店
    public byte mItemType = 0;

    //道具ID（特殊：对应以上道具类型，0-Default,1-Coin,2-Diamond,3-Honor）
    public int mItemID = 0;

    /// <summary>
    /// String ID of the display name. In the text path it comes from StrMgr.GetValueByStrKey, and
    /// in the binary path it is read back as the already resolved integer.
    /// </summary>
    int name_id;
    /// <summary>
    /// Looks the name up through StrMgr on every access, so it follows whichever string table is
    /// loaded at that moment. The empty setter discards any assigned value.
    /// </summary>
    public String Name { get { return StrMgr.Get(name_id); } private set { } }

    public string mPic = String.Empty;

    public byte mPos = 0;
    public byte mEnable = 0;
    /// <summary>
    /// 折扣
    /// </summary>
    public short discount;
    /// <summary>
    /// 开始销售时间
    /// </summary>
    public long discountBegin;
    /// <summary>
    /// 结束销售时间
    /// </summary>
    public long discountEnd;
    /// <summary>
    /// 金币现价
    /// </summary>
    public int consume_coin;
    /// <summary>
    /// 钻石现价
    /// </summary>
    public int consume_diamond;
    /// <summary>
    /// 金币原价
    /// </summary>
    public int discount_coin;
    /// <summary>
    /// 钻石原价
    /// </summary>
    public int discount_diamond;
    /// <summary>
    /// 购买次数，0为不限购
    /// </summary>
    public int mTimes;
    /// <summary>
    /// 重置类型，0每日，1永久，2每周，3每月
    /// </summary>
    public byte fix;
    /// <summary>
    /// 公会贡献度
    /// </summary>
    public int contributeValue;
    /// <summary>
    /// 奖励ID
    /// </summary>
    public int packageID;
    /// <summary>
    /// 特价卡随机道具条数
    /// </summary>
    public int packageCnt;
    /// <summary>
    /// 奖励类型，0通用，1特价卡，2随机卡，3奖池
    /// </summary>
    public int mRewardType = 0;
    /// <summary>
    /// 数量
    /// </summary>
    public int mItemNum = 0;
    /// <summary>
    /// 排序
    /// </summary>
    public int mSortID;

    public ShopConfigData()
    {
    }

    /// <summary>
    /// Parses one cell, keyed by its column index; column 2 and any column past 23 fall to default
    /// and are ignored. int.Parse, short.Parse and long.Parse throw on an empty or non-numeric
    /// cell, and Convert.ToByte throws for text outside 0 to 255, so every handled column needs a
    /// valid value.
    /// </summary>
    public override void OnSetValue(int colIdx, String strValue)
    {
        switch (colIdx)
        {
            case 1:
                // mID is declared on BaseDataObject, not in this class.
                this.mID = int.Parse(strValue);
                break;
            case 3:
                this.mItemType = Convert.ToByte(strValue);
                break;
            case 4:
                this.mItemID = int.Parse(strValue);
                break;
            case 5:
                // Converts the text key to its numeric string ID at load time, so only the number
                // is kept and serialized.
                name_id = StrMgr.GetValueByStrKey(strValue);
                break;
            case 6:
                this.mPic = strValue;
                break;
            case 7:
                this.mPos = Convert.ToByte(strValue);
                break;
            case 8:
                this.mEnable = Convert.ToByte(strValue);
                break;
            case 9:
                this.discount = short.Parse(strValue);
                break;
            case 10:
                this.discountBegin = long.Parse(strValue);
                break;
            case 11:
                this.discountEnd = long.Parse(strValue);
                break;
            case 12:
                this.consume_coin = int.Parse(strValue);
                break;
            case 13:
                this.consume_diamond = int.Parse(strValue);
                break;
            case 14:
                this.discount_coin = int.Parse(strValue);
                break;
            case 15:
                this.discount_diamond = int.Parse(strValue);
                break;
            case 16:
                this.mTimes = int.Parse(strValue);
                break;
            case 17:
                this.fix = Convert.ToByte(strValue);
                break;
            case 18:
                this.contributeValue = int.Parse(strValue);
                break;
            case 19:
                this.packageID = int.Parse(strValue);
                break;
            case 20:
                this.packageCnt = int.Parse(strValue);
                break;
            case 21:
                this.mRewardType = int.Parse(strValue);
                break;
            case 22:
                this.mItemNum = int.Parse(strValue);
                break;
            case 23:
                this.mSortID = int.Parse(strValue);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reads fields in a fixed order and width: a byte for item type, position, enable flag and
    /// reset type, Int16 for discount, Int64 for the two times, Int32 for the rest, and a
    /// length-prefixed string for mPic. Any change here must be mirrored in WriteToStream, or every
    /// later field and record is misread.
    /// </summary>
    public override void ReadFromStream(BinaryReader br)
    {
        this.mID = br.ReadInt32();
        this.mItemType = br.ReadByte();
        this.mItemID = br.ReadInt32();
        name_id = br.ReadInt32();
        this.mPic = br.ReadString();
        this.mPos = br.ReadByte();
        this.mEnable = br.ReadByte();
        this.discount = br.ReadInt16();
        this.discountBegin = br.ReadInt64();
        this.discountEnd = br.ReadInt64();
        this.consume_coin = br.ReadInt32();
        this.consume_diamond = br.ReadInt32();
        this.discount_coin = br.ReadInt32();
        this.discount_diamond = br.ReadInt32();
        this.mTimes = br.ReadInt32();
        this.fix = br.ReadByte();
        this.contributeValue = br.ReadInt32();
        this.packageID = br.ReadInt32();
        this.packageCnt = br.ReadInt32();
        this.mRewardType = br.ReadInt32();
        this.mItemNum = br.ReadInt32();
        this.mSortID = br.ReadInt32();
    }

    /// <summary>
    /// Writes the same sequence as ReadFromStream. Each bw.Write overload is chosen by the field's
    /// declared type, so changing a field's type also changes its width in the file.
    /// </summary>
    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(this.mID);
        bw.Write(this.mItemType);
        bw.Write(this.mItemID);
        bw.Write(name_id);
        bw.Write(this.mPic);
        bw.Write(this.mPos);
        bw.Write(this.mEnable);
        bw.Write(this.discount);
        bw.Write(this.discountBegin);
        bw.Write(this.discountEnd);
        bw.Write(this.consume_coin);
        bw.Write(this.consume_diamond);
        bw.Write(this.discount_coin);
        bw.Write(this.discount_diamond);
        bw.Write(this.mTimes);
        bw.Write(this.fix);
        bw.Write(this.contributeValue);
        bw.Write(this.packageID);
        bw.Write(this.packageCnt);
        bw.Write(this.mRewardType);
        bw.Write(this.mItemNum);
        bw.Write(this.mSortID);
    }
}
