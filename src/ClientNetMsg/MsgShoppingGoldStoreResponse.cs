/*
 * Answers a gold store purchase with one result byte, moved by the one-line read and write
 * methods.
 */
using System.IO;
using BaseCommon;
using UnityEngine;
using GeNetwork;
using Module.Log;
using GlobalDefine;

namespace ClientNetMsg
{
    public class MsgShoppingGoldStoreResponse : MsgBase
    {
        /// <summary>
        /// OK is 0 and the failures follow as 1 to 4 in declaration order.
        /// </summary>
        public enum EResult : byte
        {
            OK = 0,
            AccountNoteLogin,
            MoneyNotEnough,
            ItemPackageIDError,
            SystemError,
        }

        public EResult mResult;

        public MsgShoppingGoldStoreResponse()
            : base(118)
        {

        }

        protected override void ReadBinaryData(BinaryReader br) { mResult = (EResult)br.ReadByte(); }

        protected override void WriteBinaryData(BinaryWriter bw) { bw.Write((byte)mResult); }
    }
}
