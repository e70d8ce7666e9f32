using UnityEngine;
using ClientNetMsg.DataDef;

namespace SkillUI
{
    /// <summary>
    /// Older skill screen: the current hero's owned skill cards as 3D cards, redrawn after an
    /// upgrade or a binding; it also answers which owned skill a leaf skill grows from.
    /// </summary>
    public class Skill : MonoBehaviour
    {
        static Skill instance;
        public Camera mCamera3dCard;
        public Transform cardsContent;
        public GameObject mCard3dPrefab;

        public static Skill GetInstance()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        public void OnRestart()
        {
            UIUtil.ClearAllChildren(cardsContent);
            foreach (CDItemSkill skill in HeroMgr.GetInstance().GetCurHeroOwnSkills())
            {
                GameObject cardObj = Instantiate(mCard3dPrefab);
                cardObj.transform.SetParent(cardsContent);
                cardObj.AddComponent<Skill3dItem>().SetCDItem(skill);
            }
        }

        /// <summary>
        /// A 201/202 skill is reached from the hero's owned skill of the same branch (200 or 201)
        /// one quality below it; null when the hero owns none.
        /// </summary>
        public CDItemSkill GetLeafSkillBaseSkill(SkillCardData leaf)
        {
            foreach (CDItemSkill skill in HeroMgr.GetInstance().GetCurHeroOwnSkills())
            {
                SkillCardData conf = StaticDataMgr.mInstance.skillCardDataMap[skill.mProtoID];
                if (conf.mHookHeroID == leaf.mHookHeroID && conf.mBranchID == leaf.mBranchID && conf.mSkillNum != 202
                    && (short)conf.mQuality + 1 == (short)leaf.mQuality)
                {
                    return skill;
                }
            }
            return null;
        }

        public void SkillUpgradeSuccess(CDItemSkill skill)
        {
            OnRestart();
        }

        public void BindSkillResponse(CDItemSkill skill)
        {
            OnRestart();
        }
    }
}
