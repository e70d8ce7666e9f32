/*
 * Asks to open shop card packages of one type, sending mPackageType as an Int32 and then mCount.
 */
using System.IO;
using BaseCommon;
using GeNetwork;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgOpenShopCardPackageRequest : MsgBase
    {
        /// <summary>
        /// Cast through int in both directions, so the enum's numeric value, not its name, is what
        /// crosses the wire.
        /// </summary>
        public EShopItemType mPackageType;
        public int mCount;

        public MsgOpenShopCardPackageRequest()
            : base(115)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mPackageType = (EShopItemType)br.ReadInt32();
            mCount = br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((int)mPackageType);
            bw.Write(mCount);
        }
    }
}
