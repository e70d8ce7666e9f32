/*
 * Represents one played card in the battle record strip as a small coin, and shows a full-size
 * card while the pointer or VR gaze is over it. SetCardInfo must run first: it stores the card
 * data, picks the side background and loads the portrait. Entering the coin calls AddBigCard,
 * which instantiates a prefab chosen by card type under the object tagged ForUI and fills the
 * shared description panel owned by PlayRecordsMgr. Leaving calls RemoveBigCard, which hides that
 * panel and destroys the copy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace Game
{
    public class CardCoin : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Set once by the first SetCardInfo call; later calls keep it but still redraw the
        /// background and portrait from the card they are given.
        /// </summary>
        private GameCardObj cardinfo;
        public GameObject BigSoliderCardPerfab;
        public GameObject BigSkillCardPerfab;
        public GameObject BigDrugCardPerfab;
        public GameObject BigNeutralpeffab;
        GameObject BigCard;
        public Transform BigCardPos;
        public Sprite[] cardbg;
        public GameObject mCardCoinbg;
        public GameObject mCardCoin;
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (BigCard == null)
            {
                AddBigCard();
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (BigCard != null)
            {
                RemoveBigCard();
            }
        }
        /// <summary>
        /// VR counterpart of OnPointerEnter, with the same guard against stacking a second big
        /// card.
        /// </summary>
        public void VROnIn()
        {
            if (BigCard == null)
            {
                AddBigCard();
            }
        }

        public void VROut()
        {
            if (BigCard != null)
            {
                RemoveBigCard();
            }
        }

        public void SetCardInfo(GameCardObj card, long SrcAccountID)
        {
            if (cardinfo == null)
            {
                cardinfo = card;
            }

            // Background index 0 marks the local player's card and 1 the enemy's; any other
            // account leaves the current sprite.
            if (SrcAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                mCardCoinbg.GetComponent<Image>().sprite = cardbg[0];
            }
            else if (SrcAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
            {
                mCardCoinbg.GetComponent<Image>().sprite = cardbg[1];
            }

            // If no texture exists at this Resources path, the coin keeps its current portrait.
            string path = "Images/BattleUi/SmallCardPeople/" + card.mPicPath;
            Texture2D mytex = Resources.Load(path) as Texture2D;
            if (mytex != null)
            {
                // The sprite covers the whole texture, with its pivot at the centre.
                Sprite mysprite = Sprite.Create(mytex, new Rect(0, 0, mytex.width, mytex.height), new Vector2(0.5f, 0.5f));
                mCardCoin.GetComponent<Image>().sprite = mysprite;
            }
        }
        public void AddBigCard()
        {
            if (BigCard == null)
            {
                // The card must be one of these four types; any other leaves BigCard null for the
                // lines below.
                switch (cardinfo.mType)
                {
                    case EGameObjType.Soldier:
                        BigCard = Instantiate(BigSoliderCardPerfab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        break;
                    case EGameObjType.Neutra:
                        BigCard = Instantiate(BigNeutralpeffab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        break;
                    case EGameObjType.Skill:
                        BigCard = Instantiate(BigSkillCardPerfab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        break;
                    case EGameObjType.Potion:
                        BigCard = Instantiate(BigDrugCardPerfab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        break;
                }
                BigCard.GetComponent<GameCardBase>().SetCardInfo(cardinfo);

                GameObject mRoot = GameObject.FindGameObjectWithTag("ForUI");
                BigCard.transform.SetParent(mRoot.transform);
                BigCard.transform.localPosition = new Vector3(0, 0, 0);
                BigCard.transform.localScale = new Vector3(1, 1, 1);
                // The description panel is shared by all coins through PlayRecordsMgr, so it shows
                // the text of the most recently hovered card.
                PlayRecordsMgr.mInstance.CardDescBg.SetActive(true);
                PlayRecordsMgr.mInstance.CardDesc.GetComponent<Text>().text = BigCard.GetComponent<GameCardBase>().mInfo;
                UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(BigCard, "UI3dCard");
            }

        }

        public void RemoveBigCard()
        {
            // Hides the shared panel even when this coin has no big card.
            PlayRecordsMgr.mInstance.CardDescBg.SetActive(false);
            if (BigCard != null)
            {
                Destroy(BigCard);
                BigCard = null;
            }
        }
    }
}
