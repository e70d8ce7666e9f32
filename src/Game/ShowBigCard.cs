/*
 * Routes requests to show a large card to one of three BigCard panels, and allows only one display
 * until closeBigCard is called. Hero cards go to the hero panel, desk cards go left or right by
 * their slot index, and hand cards always use the left panel. closeBigCard resets the guard and
 * closes all three panels, each of which destroys its copy and hides itself.
 */
using UnityEngine;

namespace Game
{
    public class ShowBigCard : MonoBehaviour
    {
        public GameObject leftbigcard;
        public GameObject rightbigcard;
        public GameObject HeroBigCard;

        private BigCard left;
        private BigCard right;
        private BigCard hero;

        /// <summary>
        /// Guard against overlapping displays. It is set before the card is checked, so a desk card
        /// whose slot matches no case still blocks further displays until closeBigCard.
        /// </summary>
        private bool isShowBigCard = false;

        public static ShowBigCard mInstance;

        void Awake()
        {
            mInstance = this;
            // The three panel objects must carry a BigCard component, which is looked up once
            // here.
            left = leftbigcard.GetComponent<BigCard>();
            right = rightbigcard.GetComponent<BigCard>();
            hero = HeroBigCard.GetComponent<BigCard>();
        }

        public void ShowDeskBigCard(GameObject card)
        {
            if (isShowBigCard == false)
            {
                isShowBigCard = true;
                GameCardBase mybase = card.GetComponent<GameCardBase>();
                if (mybase.cardType == ECardType.Hero)
                {
                    HeroBigCard.SetActive(true);
                    hero.ShowBigCard(card);
                }
                else
                {
                    switch (mybase.mSlotIdx)
                    {
                        case (int)EBattleCardType.EBCT_Zhanshu_1:
                        case (int)EBattleCardType.EBCT_Zhanshu_2:
                        case (int)EBattleCardType.EBCT_Zhiliao_1:
                        case (int)EBattleCardType.EBCT_Zhiliao_2:
                            rightbigcard.SetActive(true);
                            right.ShowBigCard(card);
                            break;
                        case (int)EBattleCardType.EBCT_Fashu_1:
                        case (int)EBattleCardType.EBCT_Fashu_2:
                        case (int)EBattleCardType.EBCT_Qiyi_1:
                        case (int)EBattleCardType.EBCT_Qiyi_2:
                            leftbigcard.SetActive(true);
                            left.ShowBigCard(card);
                            break;
                    }
                }
            }
        }

        public void ShowHandBigcard(GameObject card)
        {
            if (isShowBigCard == false)
            {
                isShowBigCard = true;
                leftbigcard.SetActive(true);
                // Unlike the desk path, the hand path makes no copy of the card; the left panel
                // only updates its description text.
                left.ShowHandBigCard(card);
            }
        }

        public void closeBigCard()
        {
            isShowBigCard = false;
            left.CloseBigCard();
            right.CloseBigCard();
            hero.CloseBigCard();
        }
    }
}
