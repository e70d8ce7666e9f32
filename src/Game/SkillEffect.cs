using UnityEngine;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// The effects of one card: one-shot effects taken from PrestrainEffect's pool, the lasting
    /// effect of each buff it carries, and its marks (ready, selected, asleep, upgradable, equipped,
    /// strengthened, flame, picked) as child objects shown or hidden. A hit also lowers the card's HP.
    /// </summary>
    public class SkillEffect : MonoBehaviour
    {
        public GameObject ReadyAttack;
        public GameObject Selected;
        public GameObject Sleep;
        public GameObject CardUp;
        public GameObject Equip;
        public GameObject Intensify;
        public GameObject Flame;
        public GameObject Choose;
        public GameObject SpecialChoose;
        private Dictionary<string, GameObject> buffs = new Dictionary<string, GameObject>();

        public void SoliderReadyAttack()
        {
            ReadyAttack.SetActive(true);
        }

        public void ActiveActions(string effectName, byte targetSlot, int changeNum, long accountID)
        {
            ReadyAttack.SetActive(false);
            PlayEffect(effectName, transform.position);
        }

        /// <summary>
        /// changeNum is the signed HP change of the hit.
        /// </summary>
        public void PassiveActions(long accountID, string effectName, int changeNum)
        {
            PlayEffect(effectName, transform.position);
            switch (GetComponent<GameCardBase>())
            {
                case GameCardHero hero:
                    hero.HeroBeHurt(accountID, changeNum);
                    break;
                case GameCardSoldier soldier:
                    soldier.SoldierBeHurt(accountID, changeNum);
                    break;
                case GameCardNeutra neutra:
                    neutra.NeutraBeHurt(accountID, changeNum);
                    break;
            }
        }

        public void SkillAndBuffEffect(string effectName)
        {
            PlayEffect(effectName, transform.position);
        }

        public void PlaceCardEffect(string effectName, Vector3 pos)
        {
            PlayEffect(effectName, pos);
        }

        public void UseSkillAction(string effectName, long accountID)
        {
            PlayEffect(effectName, transform.position);
        }

        public void CardDisappearAction()
        {
            PlayEffect("xiaoshi", transform.position);
        }

        public void Addbuff(string buffName)
        {
            if (!buffs.ContainsKey(buffName))
            {
                GameObject effect = PrestrainEffect.mInstance.OriginalEffects(buffName);
                if (effect != null)
                {
                    effect.transform.SetParent(transform);
                    effect.transform.localPosition = new Vector3(0, 0, 0);
                    buffs.Add(buffName, effect);
                }
            }
        }

        public void removebuff(string buffName)
        {
            GameObject effect;
            if (buffs.TryGetValue(buffName, out effect))
            {
                effect.SetActive(false);
                buffs.Remove(buffName);
            }
        }

        /// <summary>
        /// Drops every buff effect, so a card reused from the pool starts clean.
        /// </summary>
        public void InitCardBuff()
        {
            foreach (GameObject effect in buffs.Values)
            {
                effect.SetActive(false);
            }
            buffs.Clear();
        }

        public void CardSleep()
        {
            Sleep.SetActive(true);
        }

        public void RemoveCardSleepEffect()
        {
            Sleep.SetActive(false);
        }

        public void ShowSelected()
        {
            Selected.SetActive(true);
        }

        public void closeSelected()
        {
            Selected.SetActive(false);
        }

        /// <summary>
        /// layer names the render layer the mark is drawn in, for cards shown over the UI.
        /// </summary>
        public void ShowCardUp(string layer = null)
        {
            CardUp.SetActive(true);
            if (layer != null)
            {
                CardUp.layer = LayerMask.NameToLayer(layer);
            }
        }

        public void CloseCardUp()
        {
            CardUp.SetActive(false);
        }

        public void ShowEquip()
        {
            Equip.SetActive(true);
        }

        public void CloseEquip()
        {
            Equip.SetActive(false);
        }

        public void IntensifyCardEffect(bool show)
        {
            Intensify.SetActive(show);
        }

        public void FloatFlame(float scale)
        {
            Flame.SetActive(true);
            Flame.transform.localScale = new Vector3(scale, scale, scale);
        }

        public void RemoveFlame()
        {
            Flame.SetActive(false);
        }

        /// <summary>
        /// A picked prize card; a non-zero id marks the special prize.
        /// </summary>
        public void ChooseCardEffect(int id)
        {
            Choose.SetActive(id == 0);
            SpecialChoose.SetActive(id != 0);
        }

        private void PlayEffect(string effectName, Vector3 pos)
        {
            GameObject effect = PrestrainEffect.mInstance.OriginalEffects(effectName);
            if (effect != null)
            {
                effect.transform.position = pos;
            }
        }
    }
}
