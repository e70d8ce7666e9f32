/*
 * Carries an ID, which defaults to 1 until a read replaces it, and a purchase flag, serialized as
 * an Int32 followed by a one-byte Boolean.
 */
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg.DataDef
{
    public class CDIsFirstBuyDollar : BaseCommon.MsgDataBase
    {
        public int mID = 1;
        public bool mIsBuy;

        public override void ReadBinaryData(BinaryReader br)
        {
            mID = br.ReadInt32();
            mIsBuy = br.ReadBoolean();
        }

        public override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mID);
            bw.Write(mIsBuy);
        }
    }
}
