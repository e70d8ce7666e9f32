/*
 * Holds one buff's effect name and duration, copied from StaticDataMgr's buff table by id.
 */
using UnityEngine;
using System;

namespace Game
{
    public class BuffEffectAndTime
    {
        public int mID;
        public double mBuffTime;

        public String mBuffName = String.Empty;
        
        public BuffEffectAndTime(int id)
        {
            // Id 0 skips the lookup and leaves mID 0, an empty name and time 0.
            if (id != 0)
            {
                mID = id;
                BuffConfigDate buffData = StaticDataMgr.mInstance.buffConfigDataMap[mID];
                mBuffName = buffData.mBuffeffectName;
                mBuffTime = buffData.mBufftime;
            }
        }
    }
}
