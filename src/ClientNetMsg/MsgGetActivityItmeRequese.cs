/*
 * Asks for the item of one activity. The whole payload is the Int32 mActivityID, written and read
 * as four bytes.
 */
using BaseCommon;
using GeNetwork;
using System.IO;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgGetActivityItmeRequese:MsgBase
    {
        public int mActivityID;
        
        public MsgGetActivityItmeRequese()
            : base(120)
            
        {
        }
        protected override void ReadBinaryData(BinaryReader br)
        {
            mActivityID = br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mActivityID);
        }

    }
}
