/*
 * Frames messages for a binary protocol. Every message body is preceded by a fixed 8-byte header:
 * a magic value, the message code, the async callback ID and two flags. The subclass then writes
 * or reads its own fields. BuildBytesData serializes a message. ParseBytesData looks up the code
 * in a caller-supplied factory table, creates the subclass and lets it read the rest. Reading
 * order must mirror writing order field for field.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BaseCommon
{
    public abstract class MsgBase
    {
        public short mMsgCode; //2bytes for msg code
        public short mAsyncCallbackID; //2bytes
        public bool mNeedClear = false;

        /// <summary>
        /// Magic value written first; ParseBytesData returns null without reading further when the
        /// first two bytes differ from it.
        /// </summary>
        private const UInt16 cHeader = 0xa95e;

        public bool mIsOver = true;

        public MsgBase(int msgCode)
        {
            mMsgCode = (short)msgCode;
        }

        /// <summary>
        /// Layout for a message with a 4-byte body: 2 header + 2 code + 2 callback ID + 1 + 1 flags
        /// + 4 = 12 bytes. The stream is rewound before copying because the writer leaves its
        /// position at the end. Closing the writer also closes the stream.
        /// </summary>
        public byte[] BuildBytesData()
        {
            Stream dataStream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(dataStream);
            bw.Write(cHeader);
            bw.Write(mMsgCode);
            bw.Write(mAsyncCallbackID);
            bw.Write(mIsOver);
            bw.Write(mNeedClear);
            this.WriteBinaryData(bw);

            byte[] dataBytes = new byte[dataStream.Length];
            dataStream.Seek(0, SeekOrigin.Begin);
            int streamReadLen = dataStream.Read(dataBytes, 0, dataBytes.Length);
            if (streamReadLen != dataBytes.Length)
            {
                throw new Exception(this.GetType().Name + " BuildByteData：stream read error");
            }
            bw.Close();
            return dataBytes;
        }

        public static MsgBase ParseBytesData(byte[] bytesData, Dictionary<short, Func<MsgBase>> msgMapper)
        {
            Stream dataStream = new MemoryStream(bytesData);
            BinaryReader br = new BinaryReader(dataStream);

            MsgBase msgBaseObj = ParseBytesData(br, msgMapper);

            return msgBaseObj;
        }

        /// <summary>
        /// Closes the given reader when done, so a caller cannot keep reading from it afterwards.
        /// Any exception, including an unknown code or a truncated buffer, is printed and yields
        /// null, and so does a header mismatch. A message that failed midway is discarded rather
        /// than returned partly filled.
        /// </summary>
        public static MsgBase ParseBytesData(BinaryReader br, Dictionary<short, Func<MsgBase>> msgMapper)
        {
            MsgBase msgBaseObj = null;
            try
            {
                UInt16 header = br.ReadUInt16();
                if (header == cHeader)
                {
                    var msgCode = br.ReadInt16();
                    if (msgMapper.ContainsKey(msgCode))
                    {
                        msgBaseObj = msgMapper[msgCode].Invoke();
                        msgBaseObj.mAsyncCallbackID = br.ReadInt16();
                        msgBaseObj.mIsOver = br.ReadBoolean();
                        msgBaseObj.mNeedClear = br.ReadBoolean();
                        msgBaseObj.ReadBinaryData(br);
                    }
                    else
                    {
                        throw new System.Exception("No Msg Class creator found");
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            finally
            {
                br.Close();
            }

            return msgBaseObj;
        }

        /// <summary>
        /// Skips 0 when the counter wraps. The counter starts at 1, so the first value returned is
        /// 2, and after 32767 the short wraps to -32768.
        /// </summary>
        public static short NewAsyncCallbackID
        {
            get
            {
                if (++mNextAsyncCallBackID == 0)
                {
                    mNextAsyncCallBackID++;
                }
                return mNextAsyncCallBackID;
            }
        }

        /// <summary>
        /// Copies the request's callback ID so the receiver can pair this reply with its request.
        /// </summary>
        public void MarkAsReply(MsgBase srcMsg)
        {
            mAsyncCallbackID = srcMsg.mAsyncCallbackID;
        }

        protected abstract void WriteBinaryData(BinaryWriter bw);
        protected abstract void ReadBinaryData(BinaryReader br);

        private static volatile System.Int16 mNextAsyncCallBackID = 1;
    }

    /// <summary>
    /// Base for payload records that write and read only their own fields inside a message body,
    /// with no header of their own.
    /// </summary>
    public abstract class MsgDataBase
    {
        protected MsgDataBase()
        {
        }

        public abstract void WriteBinaryData(BinaryWriter bw);
        public abstract void ReadBinaryData(BinaryReader br);
    }
}
