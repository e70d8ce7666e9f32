/*
 * Answers the end of a turn with a result byte, the now-current account ID and a count-prefixed
 * list of play actions. Each action has a fixed header, an optional list of destination IDs
 * guarded by a 1/0 presence flag, four more scalar fields and a count-prefixed list of summoned
 * cards. The reader rebuilds each ServerPlayAction in the exact order the writer emits it, so a
 * change to one side must be mirrored on the other or every later field will be misread.
 */
using System;
using System.Collections.Generic;
using BaseCommon;
using System.IO;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgEndOfTurnResponse : MsgBase
    {
        public enum EResult : byte
        {
            OK,
            GameRoomNotFoundError,        // 房间找不到
            SystemError,                  // 系统错误
        }

        public Int64 mCurAccountID;

        public EResult mResult;

        public List<ServerPlayAction> mPlayActions = new List<ServerPlayAction>();

        public MsgEndOfTurnResponse() : base((UInt16)MessageOpcode.EOpcode.EndOfTurnResponse) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mResult = (EResult)br.ReadByte();
            mCurAccountID = br.ReadInt64();

            // Actions are appended to mPlayActions, so a fresh instance is expected per read. A
            // count of zero or less leaves the list unchanged.
            Int32 refData0 = br.ReadInt32();
            for (int i = 0; i < refData0; ++i)
            {
                ServerPlayAction tmpPlayAction = new ServerPlayAction();
                tmpPlayAction.mtype = (EServerGameObjType)br.ReadInt32();
                tmpPlayAction.mActionType = (EServerActionType)br.ReadInt32();
                // mActionEffect travels as a 2-byte Int16, unlike the other enums in the action,
                // which take 4 bytes each.
                tmpPlayAction.mActionEffect = (EServerSkillEffect)br.ReadInt16();
                tmpPlayAction.mSrcAccountID = br.ReadInt64();
                tmpPlayAction.mSrcCardID = br.ReadInt32();

                // Presence flag for mDestIDs. Only the exact value 1 makes the reader read a count
                // and IDs; any other value skips straight to mSkillOrBuffProtoID, leaving mDestIDs
                // as the new action holds it.
                Int32 refData1 = br.ReadInt32();
                if (refData1 == 1)
                {
                    Int32 refData2 = br.ReadInt32();
                    // A new list is built and assigned, so a flag of 1 with count 0 yields an
                    // empty, non-null list.
                    List<Int32> data = new List<Int32>();
                    for (int j = 0; j < refData2; ++j)
                    {
                        data.Add(br.ReadInt32());
                    }
                    tmpPlayAction.mDestIDs = data;
                }

                tmpPlayAction.mSkillOrBuffProtoID = br.ReadInt32();
                tmpPlayAction.mSlotIdx = br.ReadByte();
                tmpPlayAction.mChangeNum = br.ReadInt32();
                tmpPlayAction.mID = br.ReadInt32();

                // Summoned cards are appended to the action's existing SummonCard list. Each entry
                // takes 8 + 4 + 4 + 1 = 17 bytes.
                Int32 refData3 = br.ReadInt32();
                for (int j = 0; j < refData3; ++j)
                {
                    ServerGameCardObj tmpGameCardObj = new ServerGameCardObj();
                    tmpGameCardObj.mID = br.ReadInt64();
                    tmpGameCardObj.mProtoID = br.ReadInt32();
                    tmpGameCardObj.mType = (EServerGameObjType)br.ReadInt32();
                    tmpGameCardObj.mSlotIdx = br.ReadByte();
                    tmpPlayAction.SummonCard.Add(tmpGameCardObj);
                }

                mPlayActions.Add(tmpPlayAction);
            }
        }

        /// <summary>
        /// The action header takes 4 + 4 + 2 + 8 + 4 = 22 bytes. It is followed by the destination
        /// block and then by 13 bytes for proto ID, slot, change number and ID.
        /// </summary>
        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResult);
            bw.Write((Int64)mCurAccountID);
            bw.Write((Int32)mPlayActions.Count);
            for (int i = 0; i < mPlayActions.Count; ++i)
            {
                bw.Write((Int32)mPlayActions[i].mtype);
                bw.Write((Int32)mPlayActions[i].mActionType);
                bw.Write((Int16)mPlayActions[i].mActionEffect);
                bw.Write((Int64)mPlayActions[i].mSrcAccountID);
                bw.Write((Int32)mPlayActions[i].mSrcCardID);
                // A null list is written as a single 0 flag. An empty list is still written as
                // flag 1 with count 0, so null and empty remain distinct after a round trip.
                if (mPlayActions[i].mDestIDs != null)
                {
                    bw.Write((Int32)1);
                    Int32 Count = mPlayActions[i].mDestIDs.Count;
                    bw.Write(Count);
                    for (int j = 0; j < Count; ++j)
                    {
                        bw.Write((Int32)mPlayActions[i].mDestIDs[j]);
                    }
                }
                else
                {
                    bw.Write((Int32)0);
                }

                bw.Write((Int32)mPlayActions[i].mSkillOrBuffProtoID);
                bw.Write((byte)mPlayActions[i].mSlotIdx);
                bw.Write((Int32)mPlayActions[i].mChangeNum);
                bw.Write((Int32)mPlayActions[i].mID);
                // Example: an action with destination IDs [5, 7] and one summoned card takes 22 +
                // (4 + 4 + 8) + 13 + 4 + 17 = 72 bytes. SummonCard must be non-null here because
                // its Count is read.
                Int32 refData3 = mPlayActions[i].SummonCard.Count;
                bw.Write((Int32)refData3);
                for (int j = 0; j < refData3; ++j)
                {
                    bw.Write((Int64)mPlayActions[i].SummonCard[j].mID);
                    bw.Write((Int32)mPlayActions[i].SummonCard[j].mProtoID);
                    bw.Write((Int32)mPlayActions[i].SummonCard[j].mType);
                    bw.Write((byte)mPlayActions[i].SummonCard[j].mSlotIdx);
                }
            }
        }
    }
}
