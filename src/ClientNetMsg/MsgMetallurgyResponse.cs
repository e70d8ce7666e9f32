/*
 * Server reply to a potion break-down or combine, carrying the request type, the result, each
 * affected hero's potion slots and the material counts that changed. The body starts with two
 * bytes for type and result. Next comes an Int32 count of hero entries; each entry is an Int64
 * hero ID, an Int32 slot count and that many Int64 potion IDs. Last comes an Int32 count of
 * material entries, each made of two Int32 values. Unlike the potion request, the slot count
 * travels with each hero, so the reader can handle arrays of any length.
 */
namespace ClientNetMsg
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 炼金结果.
    /// ClientServer->Client
    /// </summary>
    public class MsgMetallurgyResponse : BaseCommon.MsgBase
    {
        /// <summary>
        /// 请求类型.
        /// </summary>
        public enum ERequestType : byte
        {
            /// <summary>
            /// 分解.
            /// </summary>
            Resolve = 0,

            /// <summary>
            /// 合成.
            /// </summary>
            Compound = 1,
        }

        /// <summary>
        /// 请求类型.
        /// </summary>
        public ERequestType mResponseType;

        /// <summary>
        /// 请求结果.
        /// </summary>
        public enum EResult : byte
        {
            /// <summary>
            /// 成功.
            /// </summary>
            OK = 0,

            /// <summary>
            /// 账户不存在.
            /// </summary>
            InvalidAccount = 1,

            /// <summary>
            /// 材料不足.
            /// </summary>
            MaterialNotEnough = 2,

            /// <summary>
            /// 药水数量不足.
            /// </summary>
            DurgNotEnough = 3,

            /// <summary>
            /// 无效药水.
            /// </summary>
            InvalidDurg = 4,

            /// <summary>
            /// 系统错误.
            /// </summary>
            SystemError = 5,
        }

        /// <summary>
        /// 请求结果.
        /// </summary>
        public EResult mResult;
        
        /// <summary>
        /// Key:英雄ID，Val:药水UID.
        /// </summary>
        public Dictionary<Int64, Int64[]> mHeroAndHeroPotionList = new Dictionary<Int64, Int64[]>();

        /// <summary>
        /// Key:物品ProtoID，Val:物品数量.
        /// </summary>
        public Dictionary<Int32, Int32> mMaterialChangeValue = new Dictionary<int, int>();

        public MsgMetallurgyResponse()
            : base((UInt16)EMessageDefine.MSG_HEAD_METALLURGY_RESPONSE)
        {
        }

        public void AddMaterialChangeValue(Int32 key, Int32 val)
        {
            // Add throws if that proto ID already has an entry, so each material can be reported
            // only once per message.
            mMaterialChangeValue.Add(key, val);
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            mResponseType = (ERequestType)br.ReadByte();
            mResult = (EResult)br.ReadByte();

            int size = br.ReadInt32();
            for( int i = 0; i < size; i++ )
            {
                Int64 heroID = br.ReadInt64();
                // Each hero gets a fresh array of MsgSetPotionRequest.POTION_NUM slots, which is
                // 9, whatever count the sender wrote.
                Int64[] potions = new Int64[MsgSetPotionRequest.POTION_NUM];

                int num = br.ReadInt32();
                for (int j = 0; j < num; j++)
                {
                    Int64 potion = br.ReadInt64();
                    // Every sent value is read to keep the stream aligned, but only the first 9
                    // are kept. With num = 11 the last two are read and dropped; with num = 3,
                    // slots 3 to 8 stay 0.
                    if (j < potions.Length)
                    {
                        potions[j] = potion;
                    }
                }

                // A hero ID repeated in the stream makes Add throw.
                mHeroAndHeroPotionList.Add(heroID, potions);
            }

            int miscount = br.ReadInt32();
            for (int i = 0; i < miscount; i++)
            {
                int key = br.ReadInt32();
                int val = br.ReadInt32();

                mMaterialChangeValue.Add(key, val);
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte)mResponseType);
            bw.Write((byte)mResult);

            int size = mHeroAndHeroPotionList.Count;
            bw.Write(size);

            foreach (var v in mHeroAndHeroPotionList)
            {
                bw.Write(v.Key);
                // The writer sends the array's real length, so an array longer than 9 arrives
                // truncated after the reader's cut.
                int num = v.Value.Length;
                bw.Write(num);
                for (int i = 0; i < num; i++)
                {
                    bw.Write(v.Value[i]);
                }
            }

            int miscount = mMaterialChangeValue.Count;
            bw.Write(miscount);

            foreach (var v in mMaterialChangeValue)
            {
                bw.Write(v.Key);
                bw.Write(v.Value);
            }
        }
    }
}
