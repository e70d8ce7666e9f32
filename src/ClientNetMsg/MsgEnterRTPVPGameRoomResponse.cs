/*
 * Describes the room a player has entered: room ID, current account ID, exactly two player records
 * and a result byte. Each record is read as two 8-byte IDs, two 4-byte integers and a
 * length-prefixed nickname string.
 */
using System;
using BaseCommon;
using System.IO;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgEnterRTPVPGameRoomResponse : MsgBase
    {
        public enum EResult : byte
        {
            OK,
            SystemError,        // 系统错误
        }

        public int mGameRoomID;

        public Int64 mCurAccountID;

        /// <summary>
        /// Fixed at two slots, one per player. The slots start null and ReadBinaryData fills both,
        /// while WriteBinaryData dereferences both, so each must be set before writing.
        /// </summary>
        public ServerPlayerResponse[] mServerPlayerResponse = new ServerPlayerResponse[2];

        public EResult mResult;

        public MsgEnterRTPVPGameRoomResponse() : base((UInt16)MessageOpcode.EOpcode.EnterRTPVPGameRoomResponse) { }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mGameRoomID = br.ReadInt32();
            mCurAccountID = br.ReadInt64();
            // The loop bound 2 is hard-coded on both sides and no count is sent, so sender and
            // receiver must both assume exactly two players.
            for (int i = 0; i < 2; ++i)
            {
                ServerPlayerResponse tmpResponse = new ServerPlayerResponse();
                tmpResponse.mAccoutID = br.ReadInt64();
                tmpResponse.mHeroID = br.ReadInt64();
                tmpResponse.mHeroProtoID = br.ReadInt32();
                tmpResponse.mHeroLevel = br.ReadInt32();
                tmpResponse.mAccountNickName = br.ReadString();
                mServerPlayerResponse[i] = tmpResponse;
            }
            // The result byte comes last, after the player records, unlike most responses here
            // where it leads, so it cannot be checked before the records are parsed.
            mResult = (EResult)br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mGameRoomID);
            bw.Write(mCurAccountID);
            for (int i = 0; i < 2; ++i)
            {
                bw.Write(mServerPlayerResponse[i].mAccoutID);
                bw.Write(mServerPlayerResponse[i].mHeroID);
                bw.Write(mServerPlayerResponse[i].mHeroProtoID);
                bw.Write(mServerPlayerResponse[i].mHeroLevel);
                // BinaryWriter writes strings with a length prefix and throws on null, so each
                // nickname must be non-null.
                bw.Write((String)mServerPlayerResponse[i].mAccountNickName);
            }
            bw.Write((byte)mResult);
        }
 
    }
}
