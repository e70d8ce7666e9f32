/*
 * Defines the account and session messages: create, quick login by device id, binding, password
 * change, login, nickname and first hero, daily login and online bonuses, exit and identity
 * binding. Classes hold public fields, an optional FillWith that sets them, and a
 * ReadBinaryData/WriteBinaryData pair. Both methods of a pair must walk the same fields in the
 * same order and with the same widths, because BinaryWriter puts no markers between values beyond
 * the length prefix on each string. Several responses store their result as a raw byte, so the
 * byte and the nested EResult enum must agree on values.
 */
namespace ClientNetMsg
{
    using BaseCommon;
    using GlobalDefine;
    using System;
    using System.IO;

    public class MsgCreateAccountRequest : MsgBase
    {
        public int mCheckcode;
        public long mIdentityCardNum = 0L;
        public string mName = string.Empty;
        public int mNetMsgProtoVer = 0;
        public string mPassword = string.Empty;
        /// <summary>
        /// Is 1 when FillWith is never called. FillWith replaces it with the EAccountSrcType cast
        /// to a byte, so that enum's values must fit in 0 to 255.
        /// </summary>
        public byte mAccountType = 1;
        public string mSid = string.Empty;

        public MsgCreateAccountRequest() : base(13)
        {
        }

        /// <summary>
        /// Sets each field except mNetMsgProtoVer, which stays 0 unless a caller assigns it
        /// directly. The sid and identity arguments may be omitted, which leaves an empty string
        /// and 0.
        /// </summary>
        public void FillWith(string name, string psw, EAccountSrcType accountType, int checkcode, string sid = "",
            long identity = 0L)
        {
            this.mName = name;
            this.mPassword = psw;
            this.mAccountType = (byte) accountType;
            this.mCheckcode = checkcode;
            this.mSid = sid;
            this.mIdentityCardNum = identity;
        }

        /// <summary>
        /// Wire order: name, password, type byte, checkcode (4 bytes), protocol version (4 bytes),
        /// sid, identity (8 bytes). ReadBinaryData reads the same sequence, and changing one side
        /// alone shifts every later field.
        /// </summary>
        protected override void WriteBinaryData(BinaryWriter bw)
        {
            // BinaryWriter.Write(string) throws on null, so a null name or password passed to
            // FillWith fails here, not in FillWith.
            bw.Write(this.mName);
            bw.Write(this.mPassword);
            bw.Write(this.mAccountType);
            bw.Write(this.mCheckcode);
            bw.Write(this.mNetMsgProtoVer);
            bw.Write(this.mSid);
            bw.Write(this.mIdentityCardNum);
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mName = br.ReadString();
            this.mPassword = br.ReadString();
            this.mAccountType = br.ReadByte();
            this.mCheckcode = br.ReadInt32();
            this.mNetMsgProtoVer = br.ReadInt32();
            this.mSid = br.ReadString();
            this.mIdentityCardNum = br.ReadInt64();
        }
    }

    public class MsgCreateAccountResponse : MsgBase
    {
        public long mAccountID;
        /// <summary>
        /// Holds an EResult value as a raw byte. FillWith also takes a byte, so an EResult must be
        /// cast before it is passed in.
        /// </summary>
        public byte mResult;
        public byte mAccountType = 1;

        public MsgCreateAccountResponse() : base(14)
        {
        }

        public void FillWith(byte result, long accountID, EAccountSrcType accountType)
        {
            this.mResult = result;
            this.mAccountID = accountID;
            this.mAccountType = (byte) accountType;
        }

        /// <summary>
        /// Writes type, id and then result, which differs from FillWith's parameter order.
        /// ReadBinaryData must keep this wire order, not the parameter order.
        /// </summary>
        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mAccountType);
            bw.Write(this.mAccountID);
            bw.Write(this.mResult);
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mAccountType = br.ReadByte();
            this.mAccountID = br.ReadInt64();
            this.mResult = br.ReadByte();
        }

        /// <summary>
        /// Values 0 to 4 run in sequence and SystemError jumps to 100; every value fits the byte
        /// field mResult.
        /// </summary>
        public enum EResult : byte
        {
            OK,
            AccountExistError,
            IlligalAccountError,
            InvalidCheckCode,
            NetMsgProtoVerError,
            SystemError = 100
        }
    }

    public class MsgQuickLoginRequest : MsgBase
    {
        public byte mAccountType;
        public int mCheckcode;
        public int mNetMsgProtoVer = 0;
        public string mUDID = string.Empty;
        public string mPassword = string.Empty;

        public MsgQuickLoginRequest() : base(0x16)
        {
        }

        /// <summary>
        /// The parameters have the same names as the fields, so the this. prefixes are what store
        /// each value in the field and not back into the parameter. mNetMsgProtoVer is not set here
        /// and stays 0.
        /// </summary>
        public void FillWith(string mUDID, string mPassword, byte mAccountType, int checkcode)
        {
            this.mUDID = mUDID;
            this.mPassword = mPassword;
            this.mAccountType = mAccountType;
            this.mCheckcode = checkcode;
        }

        /// <summary>
        /// Reads UDID, password, type byte, checkcode and protocol version, which is the order
        /// WriteBinaryData uses.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mUDID = br.ReadString();
            this.mPassword = br.ReadString();
            this.mAccountType = br.ReadByte();
            this.mCheckcode = br.ReadInt32();
            this.mNetMsgProtoVer = br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mUDID);
            bw.Write(this.mPassword);
            bw.Write(this.mAccountType);
            bw.Write(this.mCheckcode);
            bw.Write(this.mNetMsgProtoVer);
        }
    }

    public class MsgQuickLoginResponse : MsgBase
    {
        public byte mAccountType;
        public long mAccountID;
        public byte mResult;
        public string mUDID = string.Empty;

        public MsgQuickLoginResponse() : base(0x17)
        {
        }

        /// <summary>
        /// Reads the UDID first, then type, id and result. The result arrives as a plain byte, not
        /// as EResult.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mUDID = br.ReadString();
            this.mAccountType = br.ReadByte();
            this.mAccountID = br.ReadInt64();
            this.mResult = br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mUDID);
            bw.Write(this.mAccountType);
            bw.Write(this.mAccountID);
            bw.Write(this.mResult);
        }

        /// <summary>
        /// Int-backed, but mResult is a byte, so only values 0 to 255 can be carried. SystemError
        /// is fixed at 9, the slot it would take after NetMsgProtoVerError (8) in any case.
        /// </summary>
        public enum EResult
        {
            OK,
            UDIDNotMatchError,
            InvalidCheckCodeError,
            PwdNotMatchError,
            Locked,
            RegisterSuccess,
            ExistingRegistered,
            IlligalAccountOrPswError,
            NetMsgProtoVerError,
            SystemError = 9
        }
    }

    public class MsgBindUDIDAccountRequest : MsgBase
    {
        public int mCheckcode;
        public string mUDID = string.Empty;
        public string mName = string.Empty;
        public string mPassword = string.Empty;

        public MsgBindUDIDAccountRequest() : base(0x18)
        {
        }

        /// <summary>
        /// Uses the same parameter-and-field naming as the quick-login FillWith, where this.
        /// selects the field. This message has no account type or protocol version, so only these
        /// four values travel.
        /// </summary>
        public void FillWith(string mUDID, string mName, string mPassword, int checkcode)
        {
            this.mUDID = mUDID;
            this.mName = mName;
            this.mPassword = mPassword;
            this.mCheckcode = checkcode;
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mUDID = br.ReadString();
            this.mName = br.ReadString();
            this.mPassword = br.ReadString();
            this.mCheckcode = br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mUDID);
            bw.Write(this.mName);
            bw.Write(this.mPassword);
            bw.Write(this.mCheckcode);
        }
    }

    public class MsgBindUDIDAccountResponse : MsgBase
    {
        /// <summary>
        /// Typed as EResult but sent and read as a single byte. The enum's values run from 0 to 5.
        /// </summary>
        public EResult mResult;
        public long mAccountID;
        public byte mAccountType = 1;

        public MsgBindUDIDAccountResponse() : base(0x19)
        {
        }

        /// <summary>
        /// Reads the result and type bytes, then the eight-byte account id, in the order that
        /// WriteBinaryData writes them.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mResult = (EResult) br.ReadByte();
            this.mAccountType = br.ReadByte();
            this.mAccountID = br.ReadInt64();
        }

        /// <summary>
        /// Writes result, type and then id. Here the result goes first, while the create,
        /// quick-login and login responses put it last.
        /// </summary>
        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte) this.mResult);
            bw.Write(this.mAccountType);
            bw.Write(this.mAccountID);
        }

        public enum EResult
        {
            OK,
            UDIDAccountNotExistError,
            NewAccountExistError,
            IlligalAccountOrPswError,
            InvalidCheckCode,
            SystemError
        }
    }

    public class MsgChangePswRequest : MsgBase
    {
        public int mCheckcode;
        public string mName = string.Empty;
        public string mOldPassword = string.Empty;
        public string mNewPassword = string.Empty;

        public MsgChangePswRequest() : base(0x1a)
        {
        }

        /// <summary>
        /// The new password comes before the old one in the parameters but after it on the wire.
        /// Swapped arguments at a call site would therefore swap the two passwords without any
        /// error.
        /// </summary>
        public void FillWith(string name, string newpsw, string oldpsw, int checkcode)
        {
            this.mName = name;
            this.mNewPassword = newpsw;
            this.mOldPassword = oldpsw;
            this.mCheckcode = checkcode;
        }

        /// <summary>
        /// Reads name, old password, new password and then the four-byte checkcode, matching
        /// WriteBinaryData.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mName = br.ReadString();
            this.mOldPassword = br.ReadString();
            this.mNewPassword = br.ReadString();
            this.mCheckcode = br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mName);
            bw.Write(this.mOldPassword);
            bw.Write(this.mNewPassword);
            bw.Write(this.mCheckcode);
        }
    }

    public class MsgChangePswResponse : MsgBase
    {
        public EResult mResult;

        public MsgChangePswResponse() : base(0x1b)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mResult = (EResult) br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte) this.mResult);
        }

        /// <summary>
        /// Int-backed but carried as one byte. SystemError is 4 and InvalidCheckCode is 5.
        /// </summary>
        public enum EResult
        {
            OK,
            AccountNotExistError,
            OldPswError,
            NewPswFormateError,
            SystemError,
            InvalidCheckCode
        }
    }

    public class MsgLoginRequest : MsgBase
    {
        public int mCheckcode;
        public int mNetMsgProtoVer = 0;
        public string mName = string.Empty;
        public string mPassword = string.Empty;
        public byte mAccountType = 1;
        public string mSid = string.Empty;
        public string mUid = string.Empty;

        public MsgLoginRequest() : base(15)
        {
        }

        /// <summary>
        /// Sets each field except mNetMsgProtoVer, which stays 0 unless assigned. The sid and uid
        /// arguments default to empty strings.
        /// </summary>
        public void FillWith(string name, string psw, EAccountSrcType accountType, int checkcode, string sid = "",
            string uid = "")
        {
            this.mName = name;
            this.mPassword = psw;
            this.mAccountType = (byte) accountType;
            this.mCheckcode = checkcode;
            this.mSid = sid;
            this.mUid = uid;
        }

        /// <summary>
        /// The first five fields match MsgCreateAccountRequest. After them come sid and uid as
        /// strings, where the create request ends with an 8-byte identity number.
        /// </summary>
        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mName);
            bw.Write(this.mPassword);
            bw.Write(this.mAccountType);
            bw.Write(this.mCheckcode);
            bw.Write(this.mNetMsgProtoVer);
            bw.Write(this.mSid);
            bw.Write(this.mUid);
        }

        /// <summary>
        /// Reads the seven fields in write order. If the stream ends early, BinaryReader throws
        /// EndOfStreamException partway through, leaving earlier fields already set.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mName = br.ReadString();
            this.mPassword = br.ReadString();
            this.mAccountType = br.ReadByte();
            this.mCheckcode = br.ReadInt32();
            this.mNetMsgProtoVer = br.ReadInt32();
            this.mSid = br.ReadString();
            this.mUid = br.ReadString();
        }
    }

    public class MsgLoginResponse : MsgBase
    {
        public long mAccountID;
        public byte mResult;
        public string mName = string.Empty;
        public byte mAccountType = 1;

        public MsgLoginResponse() : base(0x10)
        {
        }

        /// <summary>
        /// Takes the result last and as a byte, so an EResult must be cast. The name is the first
        /// value on the wire.
        /// </summary>
        public void FillWith(string name, long accountID, EAccountSrcType accountType, byte result)
        {
            this.mName = name;
            this.mAccountType = (byte) accountType;
            this.mAccountID = accountID;
            this.mResult = result;
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mName);
            bw.Write(this.mAccountType);
            bw.Write(this.mAccountID);
            bw.Write(this.mResult);
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mName = br.ReadString();
            this.mAccountType = br.ReadByte();
            this.mAccountID = br.ReadInt64();
            this.mResult = br.ReadByte();
        }

        /// <summary>
        /// Values 0 to 6 run in sequence and SystemError jumps to 100. The byte backing matches
        /// mResult.
        /// </summary>
        public enum EResult : byte
        {
            OK,
            AccountNotExistError,
            PwdNotMatchError,
            InvalidCheckCodeError,
            EmptyAccountOrPwdError,
            Locked,
            NetMsgProtoVerError,
            SystemError = 100
        }
    }

    /// <summary>
    /// Has no fields: both overrides add no bytes, so the body is empty in each direction.
    /// </summary>
    public class MsgLoginFinishNotice : MsgBase
    {
        public MsgLoginFinishNotice() : base(0x11)
        {
        }

        public void FillWith()
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }
    }

    /// <summary>
    /// Also empty in both directions. Only the number passed to the MsgBase constructor sets it
    /// apart from MsgLoginFinishNotice.
    /// </summary>
    public class MsgGetRandomNickNameRequest : MsgBase
    {
        public MsgGetRandomNickNameRequest() : base(0x12)
        {
        }

        public void FillWith()
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }
    }

    public class MsgGetRandomNickNameResponse : MsgBase
    {
        public byte mResult;
        public System.Collections.Generic.List<string> mNameList = new System.Collections.Generic.List<string>();
        public MsgGetRandomNickNameResponse() : base(0x13)
        {
        }

        /// <summary>
        /// The list is taken only when the result is OK; otherwise mNameList keeps its current
        /// contents, which is an empty list for a new instance. The list is stored by reference,
        /// not copied, so later changes the caller makes to it show up in this message.
        /// </summary>
        public void FillWith(EResult result, System.Collections.Generic.List<string> namelist)
        {
            this.mResult = (byte) result;
            if (result == EResult.OK)
            {
                this.mNameList = namelist;
            }
        }

        /// <summary>
        /// Writes a four-byte int count and then each name as a length-prefixed string.
        /// ReadBinaryData reads the count first and loops that many times.
        /// </summary>
        protected override void WriteBinaryData(BinaryWriter bw)
        {
            int num = this.mNameList.Count;
            bw.Write(num);
            foreach (string str in this.mNameList)
            {
                bw.Write(str);
            }
        }

        /// <summary>
        /// Names are appended, so a reused instance keeps earlier names. A negative count read from
        /// the stream skips the loop and leaves the list as it was.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            int num = br.ReadInt32();
            for (int i = 0; i < num; i++)
            {
                this.mNameList.Add(br.ReadString());
            }
        }

        public enum EResult : byte
        {
            OK,
            Failed
        }
    }

    public class MsgSetNickNameAndFirstHeroRequest : MsgBase
    {
        public long mHeroID;
        public string mNickName = string.Empty;
        public MsgSetNickNameAndFirstHeroRequest() : base(20)
        {
        }

        public void FillWith(string nickName, long heroID)
        {
            this.mNickName = nickName;
            this.mHeroID = heroID;
        }

        /// <summary>
        /// Writes the nickname string and then an eight-byte hero id; ReadBinaryData reads the same
        /// two in order.
        /// </summary>
        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mNickName);
            bw.Write(this.mHeroID);
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mNickName = br.ReadString();
            this.mHeroID = br.ReadInt64();
        }
    }

    public class MsgSetNickNameAndFirstHeroResponse : MsgBase
    {
        public byte mResult;
        public string mNickName = string.Empty;
        public MsgSetNickNameAndFirstHeroResponse() : base(0x15)
        {
        }

        /// <summary>
        /// Stores the result as a byte. On the wire the result comes before the nickname.
        /// </summary>
        public void FillWith(EResult result, string nickName)
        {
            this.mResult = (byte) result;
            this.mNickName = nickName;
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mResult);
            bw.Write(this.mNickName);
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mResult = br.ReadByte();
            this.mNickName = br.ReadString();
        }

        /// <summary>
        /// SystemError jumps to 100 after the codes 0 to 5, and the byte cast in FillWith keeps
        /// every value intact.
        /// </summary>
        public enum EResult
        {
            OK,
            InvalidRequest,
            InvalidNicNameError,
            NickNameInUseError,
            InvalidHeroID,
            AccountNotLogin,
            SystemError = 100
        }
    }

    public class MsgDailyLoginNotice : MsgBase
    {
        public int mDayOfWeek = 1;
        /// <summary>
        /// Keys run from 1 to N in the order the items arrive, and WriteBinaryData depends on that
        /// numbering.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, global::ClientNetMsg.DataDef.CDDailyLoginItem>
            mDailyLoginItemList = new System.Collections.Generic.Dictionary<int, global::ClientNetMsg.DataDef.CDDailyLoginItem>();

        public MsgDailyLoginNotice() : base(0x1c)
        {
        }

        /// <summary>
        /// Each key is assigned from the item's position: the first item read gets key 1, the
        /// second key 2, and so on. Dictionary.Add throws ArgumentException on an existing key, so
        /// reading twice into the same instance fails on the first item.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mDayOfWeek = br.ReadInt32();
            int num = br.ReadInt32();
            for (int i = 1; i <= num; i++)
            {
                var data = new DataDef.CDDailyLoginItem();
                data.ReadBinaryData(br);
                this.mDailyLoginItemList.Add(i, data);
            }
        }

        /// <summary>
        /// Looks items up by keys 1 through Count rather than enumerating, so the dictionary must
        /// hold exactly those keys. With keys {1, 2, 4}, Count is 3 and the lookup of key 3 throws
        /// KeyNotFoundException after the count has already been written. The written order follows
        /// the keys, not the insertion order.
        /// </summary>
        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mDayOfWeek);
            bw.Write(this.mDailyLoginItemList.Count);
            for (int i = 1; i <= this.mDailyLoginItemList.Count; i++)
            {
                this.mDailyLoginItemList[i].WriteBinaryData(bw);
            }
        }
    }

    public class MsgDailyLoginItemRequest : MsgBase
    {
        public int mDailyLoginIndex;

        public MsgDailyLoginItemRequest() : base(0x1d)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mDailyLoginIndex = br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mDailyLoginIndex);
        }
    }

    public class MsgDailyLoginItemResponse : MsgBase
    {
        public EResult mResult;
        public int mDailyLoginIndex = 1;
        public MsgDailyLoginItemResponse() : base(30)
        {
        }

        /// <summary>
        /// Reads the result byte and then the four-byte index, the same order WriteBinaryData uses.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mResult = (EResult) br.ReadByte();
            this.mDailyLoginIndex = br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte) this.mResult);
            bw.Write(this.mDailyLoginIndex);
        }

        public enum EResult : byte
        {
            OK,
            Failed
        }
    }

    public class MsgOnlineBonusNotice : MsgBase
    {
        /// <summary>
        /// Sent as an eight-byte double after the bonus list.
        /// </summary>
        public double mTimeSpan = 0.0;
        public System.Collections.Generic.Dictionary<int, global::ClientNetMsg.DataDef.CDOnlineBonus>
            mOnlineBonusList =
                new System.Collections.Generic.Dictionary<int, global::ClientNetMsg.DataDef.CDOnlineBonus>();
        /// <summary>
        /// Is true by default and sent as a single byte after mTimeSpan.
        /// </summary>
        public bool mNeedCreate = true;

        public MsgOnlineBonusNotice() : base(0x21)
        {
        }

        /// <summary>
        /// Unlike MsgDailyLoginNotice, the list comes first and the two scalar values follow it, so
        /// each side must finish the list before it reaches mTimeSpan. Keys are numbered 1 to N by
        /// position, and reuse of an instance hits the same duplicate-key exception.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            int num = br.ReadInt32();
            for (int i = 1; i <= num; i++)
            {
                var data = new DataDef.CDOnlineBonus();
                data.ReadBinaryData(br);
                this.mOnlineBonusList.Add(i, data);
            }
            this.mTimeSpan = br.ReadDouble();
            this.mNeedCreate = br.ReadBoolean();
        }

        /// <summary>
        /// Follows the same 1-to-Count lookup rule as MsgDailyLoginNotice. The keys must be exactly
        /// 1 through Count, or the write throws partway through, after the count is already out.
        /// </summary>
        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mOnlineBonusList.Count);
            for (int i = 1; i <= this.mOnlineBonusList.Count; i++)
            {
                this.mOnlineBonusList[i].WriteBinaryData(bw);
            }
            bw.Write(this.mTimeSpan);
            bw.Write(this.mNeedCreate);
        }
    }

    public class MsgOnlineBonusRequest : MsgBase
    {
        public int mID;

        public MsgOnlineBonusRequest() : base(0x1f)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mID = br.ReadInt32();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mID);
        }
    }

    public class MsgOnlineBonusResponse : MsgBase
    {
        public EResult mResult;

        public MsgOnlineBonusResponse() : base(0x20)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mResult = (EResult) br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte) this.mResult);
        }

        public enum EResult : byte
        {
            OK,
            Error
        }
    }

    /// <summary>
    /// Has no body in either direction.
    /// </summary>
    public class MsgExitGameRequest : MsgBase
    {
        public MsgExitGameRequest() : base(0x88)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
        }
    }

    public class MsgIdentityBindingRequest : MsgBase
    {
        public string mAccountName = string.Empty;
        public string mPassWord = string.Empty;
        public string mIDNum = string.Empty;
        public MsgIdentityBindingRequest() : base(0x22)
        {
        }

        /// <summary>
        /// Reads three length-prefixed strings in write order: account name, password, id number.
        /// Here the id number is text, while MsgCreateAccountRequest carries its identity number as
        /// a long.
        /// </summary>
        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mAccountName = br.ReadString();
            this.mPassWord = br.ReadString();
            this.mIDNum = br.ReadString();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(this.mAccountName);
            bw.Write(this.mPassWord);
            bw.Write(this.mIDNum);
        }
    }

    public class MsgIdentityBindingResponse : MsgBase
    {
        public EResult mResult;

        public MsgIdentityBindingResponse() : base(0x23)
        {
        }

        protected override void ReadBinaryData(BinaryReader br)
        {
            this.mResult = (EResult) br.ReadByte();
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write((byte) this.mResult);
        }

        public enum EResult : byte
        {
            OK,
            Failed
        }
    }
}
