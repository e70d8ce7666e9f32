/*
 * A plain record for a library card: ID, prototype ID, type, an in-library flag that defaults to
 * 1, and a drug use count.
 */
namespace Game
{
    public class LibCardObj
    {
        public long mID;
        public int mProtoID;
        public EGameObjType mType;
        public byte mInLib;						//是否手牌库
        public int mDrugCanUseNum;				//药剂可使用次数

        public LibCardObj(long ID, int protoID, EGameObjType type, byte inLib = (byte)1)
        {
            mID = ID;
            mProtoID = protoID;
            mType = type;
            mInLib = inLib;
        }
    }
}
