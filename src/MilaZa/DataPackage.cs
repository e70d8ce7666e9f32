/*
 * Holds one framed message inside a slice of a pooled buffer. The 10-byte header is a 2-byte
 * prefix, a 4-byte total length that includes the header, a 2-byte dispatch id, a 1-byte outer
 * sign and a 1-byte cryption sign, and the payload follows it. On receive, TryReceiveData builds
 * the package chunk by chunk through the EPrefixState machine and throws once it turns
 * CheckedInvalid; on send, PackRawData writes the header and the payload. SetBuffer assigns the
 * slice and Reset clears it for reuse, and all multi-byte fields go through BitConverter, so they
 * follow the machine's byte order.
 */
using System;

namespace MilaZa
{
    /// <summary>
    /// 数据包
    /// 1. buffer引用自DataPackageMgr中的缓存
    /// 2. 收包时将具体缓存段以及缓存长度设定在数据包中
    /// 3. 收到包长为0的数据包时发送端主动关闭连接
    /// </summary>
    public class DataPackage
    {
        /// <summary>
        /// NewPackage comes before any byte, HeaderNotEnough holds while fewer than 10 header bytes
        /// have arrived, CheckedValid follows a header that passed, and CheckedInvalid follows a
        /// bad prefix or length.
        /// </summary>
        public enum EPrefixState
        {
            NewPackage = 0,
            HeaderNotEnough = 1,
            CheckedValid = 2,
            CheckedInvalid = 3,
        }

        /// <summary>
        /// Upper bound for a whole package including its header; NetMgr also uses it as the slice
        /// size for each pooled package.
        /// </summary>
        public const int DataPackageMaxLength = 4096;
        private const short Prefix = 0x65A4;
        private const int PrefixSize = sizeof(short);
        private const int PackageLengthSize = sizeof(int);
        private const int DispatchIDSize = sizeof(ushort);
        private const int OuterSignSize = sizeof(byte);
        private const int CryptionSignSize = sizeof(byte);

        /// <summary>
        /// 2 + 4 + 2 + 1 + 1 = 10 bytes, so the payload starts at this offset.
        /// </summary>
        public const int HeaderLength = PrefixSize + PackageLengthSize + DispatchIDSize + OuterSignSize + CryptionSignSize;

        public int PackageLength { get; protected set; }
        public ushort DispatchID { get; protected set; }
        public byte OuterSign { get; protected set; }
        public byte CryptionSign { get; protected set; }

        internal byte[] Buffer
        {
            get
            {
                return mBuffer;
            }
        }
        internal int BufferOffset
        {
            get
            {
                return mStartIdx;
            }
        }

        public DataPackage() { }
        /// <summary>
        /// Points the package at its slice of a shared buffer; every read and write is offset by
        /// startIdx, and a received package may not exceed length.
        /// </summary>
        public void SetBuffer(byte[] buffer, int startIdx, int length)
        {
            lock (mDataLock)
            {
                mBuffer = buffer;
                mStartIdx = startIdx;
                mBufferLength = length;
            }
        }

        /// <summary>
        /// Clears only this slice, then puts every parse field back to its start state so the
        /// package can take a new message.
        /// </summary>
        public void Reset()
        {
            lock (mDataLock)
            {
                if (mBuffer != null)
                {
                    Array.Clear(mBuffer, mStartIdx, mBufferLength);
                }
                mCurDataIdx = 0;
                PackageLength = 0;
                DispatchID = 0;
                OuterSign = 0;
                CryptionSign = 0;
                mNeedReadLength = -1;
                mReceiveFinished = 0;
                mPrefixCheckState = EPrefixState.NewPackage;
            }
        }

        /// <summary>
        /// Only check prefix, not package total length.
        /// </summary>
        /// <param name="bufferlength">real length of the data buffer</param>
        public static bool IsPrefix(byte[] databuffer, int offset, int bufferlength)
        {
            if (bufferlength < PrefixSize || databuffer.Length < PrefixSize)
            {
                return false;
            }
            // Read with BitConverter, so the two bytes are compared in the machine's byte order.
            short prefix = BitConverter.ToInt16(databuffer, offset);
            if (prefix != Prefix)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Reverses SetCryptionInfo by inverting the stored byte: when the top bit is set it
        /// returns the low seven bits minus 3, otherwise -1. For example, stored 0x77 inverts to
        /// 0x88, the top bit is set, and 0x08 - 3 gives index 5.
        /// </summary>
        public int GetCryptionInfo()
        {
            int ret = -1;
            byte outerCs = (byte)(~CryptionSign);
            byte isEncryp = (byte)(outerCs >> 7);
            if (isEncryp > 0)
            {
                ret = outerCs & 0x7F;
                ret -= 3;
            }
            return ret;
        }

        public void SetCryptionInfo(int idx)
        {
            // Any negative index is stored as 20, which inverts to 0xEB and reads back as -1; an
            // index i is stored as i + 3 with the top bit set, then inverted, so only 0 to 124 fit
            // the seven low bits and round-trip.
            if (idx < 0)
            {
                CryptionSign = 20;// set a even number
            }
            else
            {
                // set the last bit to 1 indicate the rest part is encrypted.
                CryptionSign = (byte)((idx + 3) | (byte)0x80);
            }
            //reverse the crypto bits
            CryptionSign = (byte)~CryptionSign;
            // GetBytes of the short yields two bytes and only the first is copied, which is the
            // value byte on a little-endian machine; it lands at header offset 9.
            System.Buffer.BlockCopy(BitConverter.GetBytes((short)CryptionSign), 0, mBuffer, mStartIdx + PrefixSize + PackageLengthSize + DispatchIDSize + OuterSignSize, CryptionSignSize);
        }

        /// <summary>
        /// Be used in ClientPeer's receive thread.
        /// </summary>
        public int TryReceiveData(byte[] data, int offset, int length)
        {

            // Takes bytes from data starting at offset and returns how many it used, never more
            // than this package still needs, so the caller hands the rest of the read to a new
            // package.
            lock (mDataLock)
            {
                int useLength = 0;
                switch (mPrefixCheckState)
                {
                    case EPrefixState.NewPackage:
                        {
                            // A chunk that holds the whole header is checked in place; a shorter
                            // one is stored and completed later in HeaderNotEnough.
                            if (length >= HeaderLength)
                            {
                                if (IsPrefix(data, offset, length))
                                {
                                    mPrefixCheckState = EPrefixState.CheckedValid;
                                    // The total size includes the header, so it is also the number
                                    // of bytes this package still needs; outside 10 to the smaller
                                    // of 4096 and the slice length the package turns
                                    // CheckedInvalid and throws.
                                    mNeedReadLength = BitConverter.ToInt32(data, offset + PrefixSize);
                                    if (!IsValidPackageLength(mNeedReadLength))
                                    {
                                        mPrefixCheckState = EPrefixState.CheckedInvalid;
                                        Console.WriteLine("DataPackage Length Error");
                                        throw new Exception("DataPackage Length Error");
                                    }
                                    this.PackageLength = mNeedReadLength;
                                    this.DispatchID = BitConverter.ToUInt16(data, offset + PrefixSize + PackageLengthSize);
                                    this.OuterSign = data[offset + PrefixSize + PackageLengthSize + DispatchIDSize];
                                    this.CryptionSign = data[offset + PrefixSize + PackageLengthSize + DispatchIDSize + OuterSignSize];
                                    useLength = Math.Min(mNeedReadLength, length);
                                }
                                else
                                {
                                    mPrefixCheckState = EPrefixState.CheckedInvalid;
                                    Console.WriteLine("DataPackage Prefix Error");
                                    throw new Exception("DataPackage Prefix Error");
                                }
                            }
                            else
                            {
                                // The partial header stays in the slice through the copy below,
                                // and the length fields stay zero until the header is complete.
                                mPrefixCheckState = EPrefixState.HeaderNotEnough;
                                mNeedReadLength = 0;
                                this.PackageLength = 0;
                                this.DispatchID = 0;
                                useLength = length;
                            }
                            break;
                        }
                    case EPrefixState.HeaderNotEnough:
                        {
                            // The header is rebuilt from the stored bytes plus the first bytes of
                            // this chunk. For example, with 4 stored bytes and a 30-byte package,
                            // 6 bytes complete the header, mNeedReadLength becomes 30 - 4 = 26,
                            // and at most 26 bytes of this chunk are used.
                            if (mCurDataIdx + length >= HeaderLength)
                            {
                                byte[] dataPref = new byte[HeaderLength];
                                System.Buffer.BlockCopy(mBuffer, mStartIdx, dataPref, 0, mCurDataIdx);
                                System.Buffer.BlockCopy(data, offset, dataPref, mCurDataIdx, HeaderLength - mCurDataIdx);
                                if (IsPrefix(dataPref, 0, dataPref.Length))
                                {
                                    mPrefixCheckState = EPrefixState.CheckedValid;
                                    int packageLength = BitConverter.ToInt32(dataPref, PrefixSize);
                                    if (!IsValidPackageLength(packageLength))
                                    {
                                        mPrefixCheckState = EPrefixState.CheckedInvalid;
                                        Console.WriteLine("DataPackage Length Error");
                                        throw new Exception("DataPackage Length Error");
                                    }
                                    PackageLength = packageLength;
                                    mNeedReadLength = PackageLength - mCurDataIdx;
                                    DispatchID = BitConverter.ToUInt16(dataPref, PrefixSize + PackageLengthSize);
                                    OuterSign = dataPref[PrefixSize + PackageLengthSize + DispatchIDSize];
                                    CryptionSign = dataPref[PrefixSize + PackageLengthSize + DispatchIDSize + OuterSignSize];
                                    useLength = Math.Min(mNeedReadLength, length);
                                }
                                else
                                {
                                    mPrefixCheckState = EPrefixState.CheckedInvalid;
                                    Console.WriteLine("DataPackage Prefix Error");
                                    throw new Exception("DataPackage Prefix Error");
                                }
                            }
                            else
                            {
                                // Still fewer than 10 bytes in total, so all of them are kept and
                                // the package waits for more.
                                useLength = length;
                            }
                            break;
                        }
                    case EPrefixState.CheckedValid:
                        {
                            useLength = Math.Min(mNeedReadLength, length);
                            break;
                        }
                    // Nothing is used here, so useLength stays 0.
                    case EPrefixState.CheckedInvalid:
                        {
                            //already check failed
                            break;
                        }
                }

                // Bytes are appended after those already held, whatever the state.
                System.Buffer.BlockCopy(data, offset, mBuffer, (mStartIdx + mCurDataIdx), useLength);

                mCurDataIdx += useLength;
                // Only a validated package counts down; when it reaches zero it is marked finished
                // for ClientPeer to queue.
                if (mPrefixCheckState == EPrefixState.CheckedValid)
                {
                    mNeedReadLength -= useLength;
                    if (mNeedReadLength == 0)
                    {
                        mReceiveFinished = (byte)1;
                    }
                }
                return useLength;
            }
        }


        /// <param name="rawDataBuffer">raw data buffer(without header)</param>
        /// <param name="bufferStartIdx">raw data start index</param>
        /// <param name="dataLength">raw data length</param>
        /// <param name="isOuter">outer sign.</param>
        /// <param name="cryptIdx">crypt idx, if >=0 , crypting data, else normal data</param>
        public void PackRawData(byte[] rawDataBuffer, int bufferStartIdx, int dataLength, bool isOuter = false, int cryptIdx = -1)
        {
            // Writes the prefix, the total length, the outer sign and the cryption byte, then the
            // payload at offset 10; the dispatch id bytes are written only by SetDispatchID.
            // Payloads over 4096 - 10 = 4086 bytes throw before anything is written.
            lock (mDataLock)
            {
                if (dataLength + HeaderLength > DataPackageMaxLength)
                {
                    throw new Exception("PackRawData: Data size is larger than DataPackageMaxLength!!");
                }
                System.Buffer.BlockCopy(BitConverter.GetBytes(Prefix), 0, mBuffer, mStartIdx, PrefixSize);
                PackageLength = HeaderLength + dataLength;
                System.Buffer.BlockCopy(BitConverter.GetBytes(PackageLength), 0, mBuffer, (mStartIdx + PrefixSize), PackageLengthSize);
                this.SetOuterSign(isOuter);
                this.SetCryptionInfo(cryptIdx);
                System.Buffer.BlockCopy(rawDataBuffer, bufferStartIdx, mBuffer, (mStartIdx + HeaderLength), dataLength);
            }
        }

        /// <summary>
        /// Accepts 10 to 4096 bytes and never more than the slice given to SetBuffer, so a received
        /// package cannot run past its slice.
        /// </summary>
        private bool IsValidPackageLength(int packageLength)
        {
            return packageLength >= HeaderLength
                && packageLength <= DataPackageMaxLength
                && packageLength <= mBufferLength;
        }

        /// <summary>
        /// Writes the id at header offset 6 and keeps the property in step with it.
        /// </summary>
        public void SetDispatchID(ushort dispatchID)
        {
            DispatchID = dispatchID;
            System.Buffer.BlockCopy(BitConverter.GetBytes(DispatchID), 0, mBuffer, (mStartIdx + PrefixSize + PackageLengthSize), DispatchIDSize);
        }
        /// <summary>
        /// Header offset 8 holds 1 for outer and 0 otherwise.
        /// </summary>
        public void SetOuterSign(bool outer)
        {
            if (outer)
            {
                mBuffer[mStartIdx + PrefixSize + PackageLengthSize + DispatchIDSize] = (byte)0X01;
            }
            else
            {
                mBuffer[mStartIdx + PrefixSize + PackageLengthSize + DispatchIDSize] = 0X0;
            }
        }

        

        //package raw data
        private byte[] mBuffer;

        //User data offset[Read/Write]
        private int mStartIdx;

        //User data length
        private int mBufferLength;

        /// <summary>
        /// Guards the slice and the parse state; SetOuterSign and SetCryptionInfo take no lock of
        /// their own and run under PackRawData's lock.
        /// </summary>
        private object mDataLock = new Object();

        //current raw data length.
        private int mCurDataIdx;
        /// <summary>
        /// -1 until a header is parsed, then the number of bytes this package still needs.
        /// </summary>
        private int mNeedReadLength = -1;

        /// <summary>
        /// Set to 1 when the last byte arrives; ClientPeer reads it to decide whether to queue the
        /// package.
        /// </summary>
        public byte mReceiveFinished = 0;

        /// <summary>
        /// Public so ClientPeer can tell finished, pending and rejected packages apart.
        /// </summary>
        public EPrefixState mPrefixCheckState = EPrefixState.NewPackage;
    }
}
