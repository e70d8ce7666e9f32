/*
 * Holds one skill effect's id, name, duration and position on the card, copied from
 * StaticDataMgr's skill effect table.
 */
using UnityEngine;
using System;

namespace Game
{
    public class SkillEffectAndTime
    {
        public int mID;
		public String mSkillEffectName = String.Empty;
		public double mSkillEffectTime;
		public EffectPos meffectpos;//特效播放在卡牌的位置

		public SkillEffectAndTime(int id)
		{
			// Id 0 skips the lookup and leaves all defaults, with an empty name.
			if (id != 0)
			{
				 SkillEffectConfigData mSkilldata = StaticDataMgr.mInstance.SkillEffectConfigDataMap[id];
                 mID = mSkilldata.mID;
                 mSkillEffectTime = mSkilldata.mSkillEffectTime;
                 mSkillEffectName = mSkilldata.mSkillEffectName;
                 // The stored number is cast directly to EffectPos, so it must match that enum's
                 // values.
                 meffectpos = (EffectPos) mSkilldata.mEffectpos;
			}
		}
    }

}
