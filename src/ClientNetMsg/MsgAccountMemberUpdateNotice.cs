/*
 * Carries a variable set of account field changes, each keyed by an EMember byte. A sender fills
 * mDataDic through SetValue, which stores the boxed value together with its runtime type name. A
 * receiver fills mDataDic through ReadBinaryData and pulls typed values out with GetValue. On the
 * wire the body is an Int32 count followed by each MemberUpdateData serialized by itself. Each
 * entry carries its own key, so the reader rebuilds the dictionary from the entries alone.
 */
namespace ClientNetMsg
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 账号成员数据改变消息。
    /// </summary>
    public class MsgAccountMemberUpdateNotice : BaseCommon.MsgBase
    {
        /// <summary>
        /// No member has an explicit value, so mAccountExp is byte 0, mAccountLevel is 1, and so on
        /// up to mConStoreDailyBuyNum at 20. Inserting or reordering a member shifts every later
        /// key on the wire.
        /// </summary>
        public enum EMember : byte
        {
            /// <summary>
            /// 玩家经验值1.
            /// </summary>
            mAccountExp,

            /// <summary>
            /// 玩家等级 2.
            /// </summary>
            mAccountLevel,

            /// <summary>
            /// 金币 3.
            /// </summary>
            mMoney,

            /// <summary>
            /// 钻石 4.
            /// </summary>
            mDollar,

            /// <summary>
            /// 战宠ID 5.
            /// </summary>
            mCurPetID,

            /// <summary>
            /// 当前英雄ID 6.
            /// </summary>
            mCurHeroID,

            /// <summary>
            /// 当前英雄卡组ID 7.
            /// </summary>
            mCurCardGroupID,

            /// <summary>
            /// 每日普通pvp次数 8.
            /// </summary>
            mEveryDayNormalPVPTime,

            /// <summary>
            /// 上次手动刷新商店时间 9.
            /// </summary>
            mLastManuallyRefreshStoreTime,

            /// <summary>
            /// 贡献值 10.
            /// </summary>
            mContributionValue,

            /// <summary>
            /// 技能点 11.
            /// </summary>
            mSkillPoints,

            /// <summary>
            /// 我在游戏里充值的总钻石 12.
            /// </summary>
            mPaymentDollar,

            /// <summary>
            /// 随机商店刷新次数 13.
            /// </summary>
            mRandomStoreRefreshNum,

            /// <summary>
            /// 剩余分享次数。 14.
            /// </summary>
            mDailyShareNum,

            /// <summary>
            /// 防沉迷标志 1-能玩，0-被防沉迷。 15.
            /// </summary>
            mFangChenMi,

            /// <summary>
            /// 用户身份证ID。 16.
            /// </summary>
            mIdentityIDState,

            /// <summary>
            /// 与服务器通信同步的指引索引。 17.
            /// </summary>
            mCurGuideIndex,

            /// <summary>
            /// 卡包商店每日购买次数 18.
            /// </summary>
            mCardStoreDailyBuyNum,

            /// <summary>
            /// 每日活动充值RMB 19.
            /// </summary>
            mEveryActivePaymentRMB,

            /// <summary>
            /// 随机商店每日购买次数 20.
            /// </summary>
            mRandomStoreDailyBuyNum,

            /// <summary>
            /// 消耗商店每日购买次数 21.
            /// </summary>
            mConStoreDailyBuyNum
        }

        /// <summary>
        /// 成员更新数据集合。
        /// </summary>
        public Dictionary<byte, MemberUpdateData> mDataDic = new Dictionary<byte, MemberUpdateData>();
        
        public MsgAccountMemberUpdateNotice()
            : base((UInt16)EMessageDefine.MSG_HEAD_ACCOUNT_INFO_NOTICE)
        {
        }
                
        /// <summary>
        /// 设置更新成员。
        /// </summary>
        public void SetValue(EMember key, object value)
        {
            // A null value throws here at GetType, before any check runs. Only value types such as
            // int, long, bool or an enum pass the next test.
            Type valueType = value.GetType();
            if (!valueType.IsValueType) 
                throw new Exception("Only value types supported!");

            MemberUpdateData updateData = new MemberUpdateData();
            updateData.mMemberKey = (byte)key;
            // The stored name is the full runtime type name, for example "System.Int32" for an
            // int, and GetValue compares against it exactly.
            updateData.mDataType = valueType.ToString();
            updateData.mData = value;
            // Dictionary.Add throws if this key was already set on the message, so each member can
            // be set only once per instance.
            mDataDic.Add((byte)key, updateData);
        }

        /// <summary>
        /// 获取数据。
        /// </summary>
        public T GetValue<T>(EMember key)
        {
            if( mDataDic.ContainsKey((byte)key) )
            {
                MemberUpdateData data = mDataDic[(byte)key];

                // The types must match exactly, not merely convert. A value stored as an int is
                // recorded as "System.Int32", so GetValue<long> on it fails this test and returns
                // 0.
                if( typeof(T).ToString() == data.mDataType )
                {
                    return (T)data.mData;
                }
            }

            // Both an absent key and a type mismatch end here, so a returned default (0, false or
            // null) cannot be told apart from a real zero value.
            return default(T);
        }
        
        protected override void ReadBinaryData(BinaryReader br)
        {
            int size = br.ReadInt32();
            for (int i = 0; i < size; i++)
            {
                MemberUpdateData data = new MemberUpdateData();
                data.ReadBinaryData(br);

                // The entry's own key is used here. A stream holding the same key twice makes Add
                // throw, and new entries are added to whatever the dictionary already holds.
                mDataDic.Add(data.mMemberKey, data);
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mDataDic.Count);
            foreach (var v in mDataDic)
            {
                v.Value.WriteBinaryData(bw);
            }
        }
    }
}
