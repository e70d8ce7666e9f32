/*
 * Shows an enlarged copy of a card on a panel and fills a skill-description text from the card's
 * GameCardBase info. ShowBigCard clones the card under mCardpos, and CloseBigCard destroys that
 * clone and hides the panel. The hand variant only updates the description, after a yielded frame.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace Game
{
    public class BigCard : MonoBehaviour
    {
        public GameObject mCardpos;
        GameObject mBigCard;
        public GameObject mSkillDesc;
        public void ShowBigCard(GameObject card)
        {
            // Instantiate copies the card and leaves the original untouched; the clone is then
            // reset to the parent's origin with no rotation and scaled by 450.
            mBigCard = Instantiate(card);
            mBigCard.SetActive(true);
            mBigCard.transform.SetParent(mCardpos.transform);
            mBigCard.transform.localPosition = new Vector3(0, 0, 0);
            mBigCard.transform.localScale = new Vector3(450, 450, 450);
            mBigCard.transform.localEulerAngles = new Vector3(0, 0, 0);
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(mBigCard, "UI3dCard");
            if (mSkillDesc != null)
            {
                mSkillDesc.GetComponent<Text>().text = card.GetComponent<GameCardBase>().mInfo;
            }
        }

        public void CloseBigCard()
        {
            if (mBigCard != null)
            {
                Destroy(mBigCard);
                mBigCard = null;
            }
            // Hides this panel whether or not a clone existed.
            gameObject.SetActive(false);
        }

        public void ShowHandBigCard(GameObject card)
        {
            StartCoroutine(BigCardMoveToCenter(card));
        }

        public IEnumerator BigCardMoveToCenter(GameObject card)
        {
            yield return new WaitForSeconds(0);
            if (mSkillDesc != null)
            {
                mSkillDesc.GetComponent<Text>().text = card.GetComponent<GameCardBase>().mInfo;
            }
        }
    }
}
