/*
 * Defines the common item header and five item kinds that append their own fields after it, plus a
 * factory that builds an empty item for a type code. Every subclass calls the base method before
 * handling its own fields, so the 17-byte header (Int64 ID, one-byte type, Int32 proto ID, Int32
 * count) always comes first. ItemFactory maps each EItemType, cast to a byte, to a constructor,
 * and Create returns a new instance or throws for a type without an entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BaseCommon;
using GlobalDefine;

namespace ClientNetMsg.DataDef
{
    public abstract class CDItemBase : BaseCommon.MsgDataBase
    {
        public long mID;
        /// <summary>
        /// Stored and serialized as a single byte, the same width ItemFactory uses for its keys.
        /// </summary>
        public byte mType;
        public int mProtoID;
        public int mCount;

        protected CDItemBase()
        {
            
        }

        public override void ReadBinaryData(BinaryReader br)
        {
            mID = br.ReadInt64();
            mType = br.ReadByte();
            mProtoID = br.ReadInt32();
            mCount = br.ReadInt32();
        }

        public override void WriteBinaryData(BinaryWriter bw)
        {
            bw.Write(mID);
            bw.Write(mType);
            bw.Write(mProtoID);
            bw.Write(mCount);
        }
    }

    public class ItemFactory
    {
        /// <summary>
        /// Public, static and mutable, with six entries that each map a type byte to a lambda
        /// returning a fresh instance.
        /// </summary>
        public static Dictionary<byte, Func<CDItemBase>> ItemMap = new Dictionary<byte, Func<CDItemBase>>()
        {
            {(byte)EItemType.Card, () => new CDItemCard()},
            {(byte)EItemType.Skill, () => new CDItemSkill()},
            {(byte)EItemType.Item, () => new CDItemItem()},
            {(byte)EItemType.Pet, () => new CDItemPet()},
            {(byte)EItemType.Potion, () => new CDItemPotion()},
            {(byte)EItemType.Material, () => new CDItemMaterial()},
        };

        public static CDItemBase Create(EItemType type)
        {
            // An unmapped type throws a plain Exception rather than returning null.
            if (!ItemMap.ContainsKey((byte)type))
            {
                throw new Exception("No Item Type in ItemFactory.ItemMap");
            }
            // Invokes the stored lambda, so each call yields a new, unread item.
            return ItemMap[(byte)type]();
        }
    }

    public class CDItemCard : CDItemBase
    {
        public int mMaterialCardCount;
        public bool mIsNew;

        public CDItemCard()
        {
            
        }

        public override void ReadBinaryData(BinaryReader br)
        {
            // Header first, then the material card count as an Int32 and the new flag as one byte.
            base.ReadBinaryData(br);
            mMaterialCardCount = br.ReadInt32();
            mIsNew = br.ReadBoolean();
        }

        public override void WriteBinaryData(BinaryWriter bw)
        {
            base.WriteBinaryData(bw);
            bw.Write(mMaterialCardCount);
            bw.Write(mIsNew);
        }
    }

    /// <summary>
    /// Adds no fields, so its stream record is only the 17-byte header.
    /// </summary>
    public class CDItemItem : CDItemBase
    {
        public CDItemItem()
        {
            
        }

        public override void ReadBinaryData(BinaryReader br)
        {
            base.ReadBinaryData(br);
        }

        public override void WriteBinaryData(BinaryWriter bw)
        {
            base.WriteBinaryData(bw);
        }
    }

    public class CDItemPet : CDItemBase
    {
        public long mTime;
        public int mExtent;
        public int mPetLevel;
        public int mAttributePoints;
        public int mBout;
        public int mBlood;
        public int mAttack;

        public CDItemPet()
        {
            
        }

        public override void ReadBinaryData(BinaryReader br)
        {
            base.ReadBinaryData(br);
            // The pet's extra data is one Int64 followed by six Int32 values, 32 bytes after the
            // header.
            mTime = br.ReadInt64();
            mExtent = br.ReadInt32();
            mPetLevel = br.ReadInt32();
            mAttributePoints = br.ReadInt32();
            mBout = br.ReadInt32();
            mBlood = br.ReadInt32();
            mAttack = br.ReadInt32();
        }

        public override void WriteBinaryData(BinaryWriter bw)
        {
            base.WriteBinaryData(bw);
            bw.Write(mTime);
            bw.Write(mExtent);
            bw.Write(mPetLevel);
            bw.Write(mAttributePoints);
            bw.Write(mBout);
            bw.Write(mBlood);
            bw.Write(mAttack);
        }
    }

    public class CDItemPotion : CDItemBase
    {
        /// <summary>
        /// Defaults to true until ReadBinaryData replaces it with the byte from the stream.
        /// </summary>
        public bool mIsNew = true;

        public CDItemPotion()
        {
            
        }

        public override void ReadBinaryData(BinaryReader br)
        {
            base.ReadBinaryData(br);
            mIsNew = br.ReadBoolean();
        }

        public override void WriteBinaryData(BinaryWriter bw)
        {
            base.WriteBinaryData(bw);
            bw.Write(mIsNew);
        }
    }

    /// <summary>
    /// Like CDItemItem, writes and reads only the shared header.
    /// </summary>
    public class CDItemSkill : CDItemBase
    {
        public CDItemSkill()
        {
            
        }

        public override void ReadBinaryData(BinaryReader br)
        {
            base.ReadBinaryData(br);
        }

        public override void WriteBinaryData(BinaryWriter bw)
        {
            base.WriteBinaryData(bw);
        }
    }
}
