/*
 * Answers the animation-over request with a result byte, the current account ID and a
 * count-prefixed list of cards. Each card is an 8-byte ID, a 4-byte proto ID and its type as a
 * 4-byte integer. This is the same layout as MsgClientGetReadyResponse.
 */
using System;
using System.Collections.Generic;
using BaseCommon;
using System.IO;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgPlayAnimationOverResponse : MsgBase
    {
        public enum EResult : byte
        {
            OK,        
            SystemError,        // 系统错误
        }
        public EResult mResult;

        public List<PvpPlayerCardList> mGameCardObjs = new List<PvpPlayerCardList>();

        public Int64 mCurAccountID;

        public MsgPlayAnimationOverResponse() : base((UInt16)MessageOpcode.EOpcode.PlayAnimationOverResponse) { }

        /// <summary>
        /// Cards are appended to mGameCardObjs, so a fresh instance is expected per read. A count
        /// of zero or less reads no cards.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            mResult = (EResult)br.ReadByte();
            mCurAccountID = br.ReadInt64();

            Int32 refData = br.ReadInt32();
            for (int i = 0; i < refData; ++i)
            {
                PvpPlayerCardList tmpGameCardObj = new PvpPlayerCardList();
                tmpGameCardObj.mID = br.ReadInt64();
                tmpGameCardObj.mProtoID = br.ReadInt32();
                tmpGameCardObj.mType = (EServerGameObjType)br.ReadInt32();
                mGameCardObjs.Add(tmpGameCardObj);
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            bw.Write((Int64)mCurAccountID);
            // Example: three cards take 1 + 8 + 4 + 3 × 16 = 61 bytes.
            bw.Write((Int32)mGameCardObjs.Count);
            for (int i = 0; i < mGameCardObjs.Count; ++i)
            {
                bw.Write((Int64)mGameCardObjs[i].mID);
                bw.Write((Int32)mGameCardObjs[i].mProtoID);
                bw.Write((Int32)mGameCardObjs[i].mType);
            }
        }
    }
}
