/*
 * Server notice listing feature switches, each an EFunctionSwitch key paired with a bool. The body
 * is an Int32 count, then for each entry the key as an Int32 and the bool as one byte. For
 * example, two entries take 4 + 2 × 5 = 14 bytes.
 */
namespace ClientNetMsg
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using GlobalDefine;

    /// <summary>
    /// 功能开关通知.
    /// 收到登陆消息后，服务器通知客户端记录下来
    /// ClientServer->Client
    /// </summary>
    public class MsgFunctionSwitchNotice : BaseCommon.MsgBase
    {
        public Dictionary<EFunctionSwitch, bool> mFunctionSwitchList = new Dictionary<EFunctionSwitch, bool>();
        
        public MsgFunctionSwitchNotice()
            : base((UInt16)EMessageDefine.MSG_HEAD_FUNCTION_SWITCH_NOTICE)
        {
        }
        
        protected override void ReadBinaryData(BinaryReader br)
        {
            int size = br.ReadInt32();

            for (int i=0; i<size; i++)
            {
                EFunctionSwitch functionSwitch = (EFunctionSwitch)br.ReadInt32();
                bool playerDo = br.ReadBoolean();

                // Add throws on a key that appears twice in the stream or that already sits in the
                // dictionary.
                mFunctionSwitchList.Add(functionSwitch, playerDo);
            }
        }

        protected override void WriteBinaryData(BinaryWriter bw)
        {
            int size = mFunctionSwitchList.Count;
            bw.Write(size);

            foreach(var v in mFunctionSwitchList)
            {
                bw.Write((int)v.Key);
                bw.Write(v.Value);
            }
        }
    }
}
