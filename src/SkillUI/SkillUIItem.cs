/*
 * Flat UI entry for a skill card that opens the shared card-detail popup from its static config
 * alone, passing no scene object and no server item. One green-quality skill is checked first, as
 * described below.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg.DataDef;
using DetailUI;

namespace SkillUI
{ 
    public class SkillUIItem : MonoBehaviour
    {
        SkillCardData mSkillCard = null;
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void ClickItem()
        {
            #region 特殊处理
            /* PM ==> 绿色绿叶技能（Q_Green），技能绿叶（202）根据当前玩家技能情况，处理该技能不可点击
             * 因为该技能的替换下阶技能是动态的，点击会导致替换逻辑失败
             *  */
            if (this.Config.mQuality == SkillQuality.Q_Green && this.Config.mSkillNum == 202)
            {
                var _baseSkill = Skill.GetInstance().GetLeafSkillBaseSkill(Config);
                // Green skill 202 opens only when Skill can find a base skill for it; otherwise a
                // localized tip shows for one second and the popup stays closed.
                if (_baseSkill == null)
                {
                    ShowTip.mInstance.Show(StrMgr.Get(1345), 1f);
                    return;
                }
            }
            #endregion
            if (MenuMgr.instance.GetCardDetailUIEnable())
                return;
            MenuMgr.instance.ActiveCardDetailUI();
            CardDetail.instance.ShowSkillDetail(null, Skill.GetInstance().mCamera3dCard, null, mSkillCard, L_Type.SKILL);
        }

        public SkillCardData Config
        {

            set
            {
                mSkillCard = value;
            }

            get
            {
                return mSkillCard;
            }
        }

    }
}
