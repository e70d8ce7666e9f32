/*
 * Carries an activity's ID, group ID and state, and both methods serialize them as three Int32
 * values in the same order, with the state enum cast to and from its integer value.
 */
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg.DataDef
{
    public class CDActivity : BaseCommon.MsgDataBase
    {
        public int mID;
        public int mGroupID;
        public EActivityState mState;

        public override void ReadBinaryData(BinaryReader br)
        {
            this.mID = br.ReadInt32();
            this.mGroupID = br.ReadInt32();
            this.mState = (EActivityState)br.ReadInt32();
        }

        public override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mID);
            bw.Write(this.mGroupID);
            bw.Write((int)this.mState);
        }
    }
}
