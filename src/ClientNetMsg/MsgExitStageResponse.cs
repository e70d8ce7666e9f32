/*
 * Reports the end of a stage: a result byte, the stage ID, and a counted list of dropped items.
 * Each item is written as an Int64 mID, an Int32 mProtoID and a one-byte mDropType. The read and
 * write loops share this per-item layout, so a field added to one must be added to the other.
 */
using System.Collections.Generic;
using System.IO;
using BaseCommon;
using UnityEngine;
using GeNetwork;
using Module.Log;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgExitStageResponse : MsgBase
    {
        public enum EResult : byte
        {
            OK = 0,
            InvalidAccount,
            Error,
            SystemError,
        }

        /// <summary>
        /// Starts as OK, so a response sent without setting mResult reports success.
        /// </summary>
        public EResult mResult = EResult.OK;
        public int mStageID;
        public List<DropItems> mDropItems = new List<DropItems>();

        public MsgExitStageResponse()
            : base( 74 )
        {
        }

        protected override void ReadBinaryData( BinaryReader br )
        {
            mResult = (EResult)br.ReadByte();
            mStageID = br.ReadInt32();

            // Two drops give a count of 2 and 2 × 13 = 26 item bytes. Items are appended to
            // mDropItems, which is not cleared before reading.
            int nCount = br.ReadInt32();
            for (int i = 0; i < nCount; ++ i )
            {
                DropItems ddata = new DropItems();
                ddata.mID = br.ReadInt64();
                ddata.mProtoID = br.ReadInt32();
                ddata.mDropType = (GlobalDefine.EDropType)br.ReadByte();
                mDropItems.Add(ddata);
            }
        }

        protected override void WriteBinaryData( BinaryWriter bw )
        {
            bw.Write( (byte)mResult );
            bw.Write(mStageID);

            int nCount = mDropItems.Count;
            bw.Write(nCount);
            for (int i = 0; i < nCount; ++i)
            {
                DropItems ddata = mDropItems[i];
                bw.Write(ddata.mID);
                bw.Write(ddata.mProtoID);
                bw.Write((byte)ddata.mDropType);
            }
           
        }
    }
}
