/*
 * Holds one activity table row: a group ID, a claim time window kept as raw strings, three
 * condition/value pairs, coin and diamond rewards, and seven item reward slots of ID, type and
 * count. OnSetValue fills the row one text cell at a time by column index. ReadFromStream and
 * WriteToStream move the same fields through a binary stream. The read and write methods must keep
 * the same field order and widths, because the stream carries no field names or markers.
 */
using UnityEngine;
using System.IO;

public class ActivityData : BaseDataObject
{
    public int mGroupID;
    /// <summary>
    /// The start and end of the claim window are kept as the unparsed cell text, and this class
    /// never converts or checks them.
    /// </summary>
    public string mStartTime;
    public string mEndTime;
    /// <summary>
    /// Conditions 1 to 3 come in pairs of a condition code and its value, filled from columns 5 to
    /// 10 in that alternating order.
    /// </summary>
    public int mCondition1;
    public int mConditionValue1;
    public int mCondition2;
    public int mConditionValue2;
    public int mCondition3;
    public int mConditionValue3;
    public int mGift_Coin;
    public int mGift_Diamond;
    /// <summary>
    /// There are seven reward slots, each a triple of item ID, shop item type and count; slot n
    /// uses columns 13+3(n-1), 14+3(n-1) and 15+3(n-1), so slot 7 maps to columns 31, 32 and 33.
    /// </summary>
    public int mGift_ItemID1;
    public GlobalDefine.EShopItemType mGift_ItemType1;
    public int mGift_ItemNum1;
    public int mGift_ItemID2;
    public GlobalDefine.EShopItemType mGift_ItemType2;
    public int mGift_ItemNum2;
    public int mGift_ItemID3;
    public GlobalDefine.EShopItemType mGift_ItemType3;
    public int mGift_ItemNum3;
    public int mGift_ItemID4;
    public GlobalDefine.EShopItemType mGift_ItemType4;
    public int mGift_ItemNum4;
    public int mGift_ItemID5;
    public GlobalDefine.EShopItemType mGift_ItemType5;
    public int mGift_ItemNum5;
    public int mGift_ItemID6;
    public GlobalDefine.EShopItemType mGift_ItemType6;
    public int mGift_ItemNum6;
    public int mGift_ItemID7;
    public GlobalDefine.EShopItemType mGift_ItemType7;
    public int mGift_ItemNum7;
    /// <summary>
    /// Assigns one cell by its column index; column 0 and any index above 33 fall through the
    /// switch and are ignored. Every numeric column uses int.Parse, so an empty or non-numeric cell
    /// throws FormatException and a value beyond the int range throws OverflowException, leaving
    /// the columns handled before it already set.
    /// </summary>
    public override void OnSetValue(int colIdx, string strValue)
    {
        switch (colIdx)
        {
            case 1://编号
                mID = int.Parse(strValue);
                break;
            case 2://活动组ID
                mGroupID = int.Parse(strValue);
                break;
            case 3://领取开始时间

                mStartTime = strValue;
                break;
            case 4://领取结束时间

                mEndTime = strValue;
                break;
            case 5://产出条件1
                mCondition1 = int.Parse(strValue);
                break;
            case 6://条件1值
                mConditionValue1 = int.Parse(strValue);
                break;
            case 7://产出条件2
                mCondition2 = int.Parse(strValue);
                break;
            case 8://条件2值
                mConditionValue2 = int.Parse(strValue);
                break;
            case 9://产出条件3
                mCondition3 = int.Parse(strValue);
                break;
            case 10://条件3值
                mConditionValue3 = int.Parse(strValue);
                break;
            case 11://金币
                mGift_Coin = int.Parse(strValue);
                break;
            case 12://钻石
                mGift_Diamond = int.Parse(strValue);
                break;
            case 13://物品ID1
                mGift_ItemID1 = int.Parse(strValue);
                break;
            // Casting the parsed int to the enum does not check that the value is a defined
            // member, so a cell of 99, for example, is stored as (EShopItemType)99 without error.
            case 14:
                mGift_ItemType1 = (GlobalDefine.EShopItemType)int.Parse(strValue);
                break;
            case 15:
                mGift_ItemNum1 = int.Parse(strValue);
                break;
            case 16:
                mGift_ItemID2 = int.Parse(strValue);
                break;
            case 17:
                mGift_ItemType2 = (GlobalDefine.EShopItemType)int.Parse(strValue);
                break;
            case 18:
                mGift_ItemNum2 = int.Parse(strValue);
                break;
            case 19:
                mGift_ItemID3 = int.Parse(strValue);
                break;
            case 20:
                mGift_ItemType3 = (GlobalDefine.EShopItemType)int.Parse(strValue);
                break;
            case 21:
                mGift_ItemNum3 = int.Parse(strValue);
                break;
            case 22:
                mGift_ItemID4 = int.Parse(strValue);
                break;
            case 23:
                mGift_ItemType4 = (GlobalDefine.EShopItemType)int.Parse(strValue);
                break;
            case 24:
                mGift_ItemNum4 = int.Parse(strValue);
                break;
            case 25:
                mGift_ItemID5 = int.Parse(strValue);
                break;
            case 26:
                mGift_ItemType5 = (GlobalDefine.EShopItemType)int.Parse(strValue);
                break;
            case 27:
                mGift_ItemNum5 = int.Parse(strValue);
                break;
            case 28:
                mGift_ItemID6 = int.Parse(strValue);
                break;
            case 29:
                mGift_ItemType6 = (GlobalDefine.EShopItemType)int.Parse(strValue);
                break;
            case 30:
                mGift_ItemNum6 = int.Parse(strValue);
                break;
            case 31:
                mGift_ItemID7 = int.Parse(strValue);
                break;
            case 32:
                mGift_ItemType7 = (GlobalDefine.EShopItemType)int.Parse(strValue);
                break;
            case 33:
                mGift_ItemNum7 = int.Parse(strValue);
                break;
        }
    }

    /// <summary>
    /// Reads fields in exactly the order WriteToStream writes them: ten Int32 values around the two
    /// length-prefixed strings, then seven slots of Int32 ID, Int16 type and Int32 count, for 40 +
    /// 70 = 110 bytes plus the strings.
    /// </summary>
    public override void ReadFromStream(BinaryReader br)
    {
        mID = br.ReadInt32();
        mGroupID = br.ReadInt32();
        mStartTime = br.ReadString();
        mEndTime = br.ReadString();
        mCondition1 = br.ReadInt32();
        mConditionValue1 = br.ReadInt32();
        mCondition2 = br.ReadInt32();
        mConditionValue2 = br.ReadInt32();
        mCondition3 = br.ReadInt32();
        mConditionValue3 = br.ReadInt32();
        mGift_Coin = br.ReadInt32();
        mGift_Diamond = br.ReadInt32();
        mGift_ItemID1 = br.ReadInt32();
        // Item types take two bytes (Int16) in the binary form, unlike the int used in the text
        // form, so any reader of this data must use the same width here.
        mGift_ItemType1 = (GlobalDefine.EShopItemType)br.ReadInt16();
        mGift_ItemNum1 = br.ReadInt32();
        mGift_ItemID2 = br.ReadInt32();
        mGift_ItemType2 = (GlobalDefine.EShopItemType)br.ReadInt16();
        mGift_ItemNum2 = br.ReadInt32();
        mGift_ItemID3 = br.ReadInt32();
        mGift_ItemType3 = (GlobalDefine.EShopItemType)br.ReadInt16();
        mGift_ItemNum3 = br.ReadInt32();
        mGift_ItemID4 = br.ReadInt32();
        mGift_ItemType4 = (GlobalDefine.EShopItemType)br.ReadInt16();
        mGift_ItemNum4 = br.ReadInt32();
        mGift_ItemID5 = br.ReadInt32();
        mGift_ItemType5 = (GlobalDefine.EShopItemType)br.ReadInt16();
        mGift_ItemNum5 = br.ReadInt32();
        mGift_ItemID6 = br.ReadInt32();
        mGift_ItemType6 = (GlobalDefine.EShopItemType)br.ReadInt16();
        mGift_ItemNum6 = br.ReadInt32();
        mGift_ItemID7 = br.ReadInt32();
        mGift_ItemType7 = (GlobalDefine.EShopItemType)br.ReadInt16();
        mGift_ItemNum7 = br.ReadInt32();
    }
    /// <summary>
    /// Writes the layout that ReadFromStream reads back; changing, adding or reordering a field
    /// here needs the same change there, or every later field is misread.
    /// </summary>
    public override void WriteToStream(BinaryWriter bw)
    {
        bw.Write(mID);
        bw.Write(mGroupID);
        // BinaryWriter.Write(string) throws ArgumentNullException on null, so both time strings
        // must be set, from columns 3 and 4 or a prior read, before writing.
        bw.Write(mStartTime);
        bw.Write(mEndTime);
        bw.Write(mCondition1);
        bw.Write(mConditionValue1);
        bw.Write(mCondition2);
        bw.Write(mConditionValue2);
        bw.Write(mCondition3);
        bw.Write(mConditionValue3);
        bw.Write(mGift_Coin);
        bw.Write(mGift_Diamond);
        bw.Write(mGift_ItemID1);
        // The (short) cast keeps only the low 16 bits, so only type values from -32768 to 32767
        // come back unchanged after a write and read.
        bw.Write((short)mGift_ItemType1);
        bw.Write(mGift_ItemNum1);
        bw.Write(mGift_ItemID2);
        bw.Write((short)mGift_ItemType2);
        bw.Write(mGift_ItemNum2);
        bw.Write(mGift_ItemID3);
        bw.Write((short)mGift_ItemType3);
        bw.Write(mGift_ItemNum3);
        bw.Write(mGift_ItemID4);
        bw.Write((short)mGift_ItemType4);
        bw.Write(mGift_ItemNum4);
        bw.Write(mGift_ItemID5);
        bw.Write((short)mGift_ItemType5);
        bw.Write(mGift_ItemNum5);
        bw.Write(mGift_ItemID6);
        bw.Write((short)mGift_ItemType6);
        bw.Write(mGift_ItemNum6);
        bw.Write(mGift_ItemID7);
        bw.Write((short)mGift_ItemType7);
        bw.Write(mGift_ItemNum7);
    }
}
