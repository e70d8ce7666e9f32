using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg.DataDef;

namespace HeroUI
{
    /// <summary>
    /// Older hero screen: the current hero's follower cards as 3D cards with their upgrade mark,
    /// and a level-up notice when a card upgrade raised the hero's level.
    /// </summary>
    public class Hero : MonoBehaviour
    {
        public static Hero instance;
        public Camera mCamera3dCard;
        public Transform cardsContent;
        public GameObject mCard3dPrefab;
        public GameObject levelUpTip;
        public Text levelUpText;
        [HideInInspector]
        public CDHero beforeCD;

        public static Hero GetInstance()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        public void OnRestart()
        {
            beforeCD = null;
            DisplayCards();
        }

        public void DisplayCards()
        {
            UIUtil.ClearAllChildren(cardsContent);
            foreach (CDItemCard card in HeroMgr.GetInstance().GetCurHeroCards())
            {
                GameObject cardObj = Instantiate(mCard3dPrefab);
                cardObj.transform.SetParent(cardsContent);
                cardObj.AddComponent<CardItem>().SetCDItemCard(card);
                CardUIUPEffect(cardObj, card);
            }
        }

        public void CardUIUPEffect(GameObject card, CDItemCard cdItem)
        {
            CardConfigData data = StaticDataMgr.mInstance.cardConfigDataMa[cdItem.mProtoID];
            if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney >= data.UpgradeCoinCnt &&
                cdItem.mMaterialCardCount >= data.UpgradeBaseCnt && data.mQuality < data.mHighestQuality)
            {
                card.GetComponent<Game.SkillEffect>().ShowCardUp();
            }
            else
            {
                card.GetComponent<Game.SkillEffect>().CloseCardUp();
            }
        }

        /// <summary>
        /// beforeCD is the hero record taken when the upgrade was asked; a hero update replaces the
        /// record, so a higher level on the current one means the upgrade levelled the hero.
        /// </summary>
        public void JudgeHeroLevelUp(GameObject detailBackground)
        {
            CDHero cur = HeroMgr.GetInstance().GetCurHero();
            if (beforeCD != null && cur.mLevel > beforeCD.mLevel)
            {
                levelUpText.text = cur.mLevel.ToString();
                levelUpTip.SetActive(true);
            }
            beforeCD = null;
        }
    }
}
