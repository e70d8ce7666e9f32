using System.Collections.Generic;
using UnityEngine;
using ClientNetMsg.DataDef;

namespace DrugUI
{
    /// <summary>
    /// One potion kind shown as a single card over its stack of items; the equip mark follows
    /// whether the current hero carries any of them.
    /// </summary>
    public class DrugDrag : MonoBehaviour
    {
        public List<CDItemPotion> MCDItems = new List<CDItemPotion>();

        public void FreshInfo()
        {
            MCDItems.RemoveAll(item => !ItemMgr.GetInstance().cdItemPotions.ContainsKey(item.mID));
        }

        public void RenderSelf()
        {
            if (MCDItems.Exists(item => HeroMgr.GetInstance().JudgeHeroHookinPotion(item.mID)))
            {
                GetComponent<Game.SkillEffect>().ShowEquip();
            }
            else
            {
                GetComponent<Game.SkillEffect>().CloseEquip();
            }
        }
    }
}
