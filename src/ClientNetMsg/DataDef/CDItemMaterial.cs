/*
 * Extends the shared item header with a material count. The base fields are read or written first
 * and then one Int32, so the count always follows the header in the stream.
 */
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg.DataDef
{
    public class CDItemMaterial : CDItemBase
    {
        /// <summary>
        /// Starts at 1 and is overwritten by ReadBinaryData.
        /// </summary>
        public int mMaterialCount = 1;

        public CDItemMaterial()
        {
        }

        public override void ReadBinaryData(BinaryReader br)
        {
            base.ReadBinaryData(br);
            mMaterialCount = br.ReadInt32();
        }

        public override void WriteBinaryData(BinaryWriter bw)
        {
            base.WriteBinaryData(bw);
            bw.Write(mMaterialCount);
        }
    }
}
