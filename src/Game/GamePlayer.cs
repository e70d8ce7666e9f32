/*
 * Tracks one player's cards and crystals on the table and animates them. Incoming cards go into
 * HandCard when they are Soldier or Neutra, and into othercard otherwise. Each add or remove
 * starts UpdateHandCardPos, which tweens both lists into one row from firstHandCard's position,
 * HandCard first. SetCardInfo spawns the hero card after a delay, adds it to DeskCard and shows
 * the cost panel. Crystal counts live in crystalNum and are pushed to the Cost component on
 * costBg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class GamePlayer : MonoBehaviour
    {
        [HideInInspector]
        public long mAccountID;

        [HideInInspector]
        public PlayerInfo mPlayerInfo;

        public GameObject HeroCardPrefabs; //npc card

        public GameObject firstHandCard;//The card you can use

        [HideInInspector]
        public GameObject HeroCard;//player's hero card

        public GameObject canvas;//invalid

        /// <summary>
        /// AddHeroCard appends the hero card here, so this list's count includes the hero.
        /// </summary>
        [HideInInspector]
        public List<GameObject> DeskCard;//all the cards in desk

        public List<GameObject> HandCard = new List<GameObject>();//all the cards in handcard

        [HideInInspector]
        public List<GameObject> othercard = new List<GameObject>();//the cards is not neutra and not soldier

        public bool islocal;

        //magic crystal num
        [HideInInspector]
        public int crystalNum;

        //the position of the text of crystal num in player's cost which update
        public Transform EffectPos;

        public GameObject crystalEffect;

        //the prefabs of player's cost
        public GameObject costBg;
        public GameObject bar;

        public void SetCardInfo()
        {
            StartCoroutine(AddHeroCard());
        }

        //add the card to handcard and update handcard poes
        public void AddHandCard(GameObject NewCard, long mCurAccountID)
        {
            // Soldier and Neutra cards share HandCard; every other type goes to othercard, which
            // the layout places after HandCard.
            if (NewCard.GetComponent<GameCardBase>().cardType == EGameObjType.Soldier)
            {
                HandCard.Add(NewCard);
            }
            else if(NewCard.GetComponent<GameCardBase>().cardType == EGameObjType.Neutra)
            {
                HandCard.Add(NewCard);
            }
            else
            {
                othercard.Add(NewCard);
            }
            // Zero delay after an add, while a removal waits 0.2 s before the layout runs.
            StartCoroutine(UpdateHandCardPos(mCurAccountID, 0));
        }

        //remove the card from handcard 
        public void RemoveHandCard(GameObject removecard, long mCurAccountID)
        {
            // Cards are matched by GameCardBase.serverID, not by object reference, and only the
            // first match is removed. If no entry matches, the list is unchanged but the layout
            // still runs.
            if (removecard.GetComponent<GameCardBase>().cardType == EGameObjType.Neutra
                ||removecard.GetComponent<GameCardBase>().cardType == EGameObjType.Soldier)
            {
                // -1 marks that no card with the same serverID was found, in which case nothing is
                // removed.
                int m = -1;
                for (int i = 0; i < HandCard.Count; i++)
                {
                    if (removecard.GetComponent<GameCardBase>().serverID == HandCard[i].GetComponent<GameCardBase>().serverID)
                    {
                        HandCard[i].GetComponent<GameCardTouch>().isCanTouch = false;
                        m = i;
                        break;
                    }
                }
                if (m != -1)
                {
                    HandCard.RemoveAt(m);
                }
            }
            else
            {
                int m = -1;
                for (int i = 0; i < othercard.Count; i++)
                {
                    if (removecard.GetComponent<GameCardBase>().serverID == othercard[i].GetComponent<GameCardBase>().serverID)
                    {
                        othercard[i].GetComponent<GameCardTouch>().isCanTouch = false;
                        
                        m = i;
                        break;
                    }
                }
                if (m != -1)
                {
                    othercard.RemoveAt(m);
                    // Only othercard removals call BreakThisCard, and they call it on the
                    // passed-in object rather than on the list entry.
                    removecard.GetComponent<GameCardBase>().BreakThisCard();
                }
            }

            StartCoroutine(UpdateHandCardPos(mCurAccountID, 0.2f));
        }

        public void updatePos(long mCurAccountID, float Delaytime)
        {
            StartCoroutine(UpdateHandCardPos(mCurAccountID, Delaytime));
        }

        public IEnumerator UpdateHandCardPos(long mCurAccountID, float Delaytime)
        {
            // The root position is read before the delay, but the card counts are read after it,
            // so cards added during the wait are laid out too.
            Vector3 TmpHandCardRoot = firstHandCard.transform.position;
            float mLocalCardDistance = 0.65f;
            float mEnemyCardDistance = 0.25f;

            yield return new WaitForSeconds(Delaytime);

            for (int i = 0; i < HandCard.Count; i++)
            {
                // Local cards are centred on the root. Example: 2 hand cards and 1 other card at
                // spacing 0.65 give a start x of root.x - 0.5 * 0.65 * 2 = root.x - 0.65. The
                // cards then land at root.x - 0.65, root.x and root.x + 0.65.
                Vector3 StartHandCardPos = new Vector3(TmpHandCardRoot.x - 0.5f * mLocalCardDistance * (HandCard.Count + othercard.Count - 1), TmpHandCardRoot.y, TmpHandCardRoot.z);

                if (islocal)
                {
                    iTween.MoveTo(HandCard[i], new Vector3(StartHandCardPos.x + mLocalCardDistance * i, StartHandCardPos.y, StartHandCardPos.z), 0.2f);
                }
                else
                {
                    // Enemy cards are not centred: each steps 0.25 further left of the root,
                    // starting at the root for index 0.
                    iTween.MoveTo(HandCard[i], new Vector3(TmpHandCardRoot.x - mEnemyCardDistance * i, TmpHandCardRoot.y, TmpHandCardRoot.z), 0.2f);
                }
                iTween.ScaleTo(HandCard[i], firstHandCard.transform.localScale, 0.2f);
                iTween.RotateTo(HandCard[i], firstHandCard.transform.eulerAngles, 0.2f);
            }
            for (int j = 0; j < othercard.Count; j++)
            {
                Vector3 StartHandCardPos = new Vector3(TmpHandCardRoot.x - 0.5f * mLocalCardDistance * (HandCard.Count + othercard.Count - 1), TmpHandCardRoot.y, TmpHandCardRoot.z);

                if (islocal)
                {
                    // Other cards continue the same row after the HandCard entries, at index
                    // HandCard.Count + j.
                    iTween.MoveTo(othercard[j], new Vector3(StartHandCardPos.x + mLocalCardDistance * (HandCard.Count + j), TmpHandCardRoot.y, TmpHandCardRoot.z), 0.2f);
                }
                else
                {
                    iTween.MoveTo(othercard[j], new Vector3(TmpHandCardRoot.x - mEnemyCardDistance * (HandCard.Count + j), TmpHandCardRoot.y, TmpHandCardRoot.z), 0.2f);
                }
                iTween.ScaleTo(othercard[j], firstHandCard.transform.localScale, 0.2f);
                iTween.RotateTo(othercard[j], firstHandCard.transform.eulerAngles, 0.2f);
            }
        }

        //create hero card
        private IEnumerator AddHeroCard()
        {
            // Waits 2 s, then places the hero card on the desk slot object at the hero's mSlotIdx,
            // rotated 90 degrees about X.
            yield return new WaitForSeconds(2);

            Vector3 m = GameLogic.mInstance.deskIndx[mPlayerInfo.mHeroInfo.mSlotIdx].GetComponent<Transform>().position;
            HeroCard = Instantiate(HeroCardPrefabs, m, Quaternion.AngleAxis(90, new Vector3(1, 0, 0)));

            VoiceMgr.mInstance.PlaceCard();
            GameObject E = PrestrainEffect.mInstance.OriginalEffects("zhujiangchuchang");
            E.transform.position = m;
            HeroCard.GetComponent<Transform>().localScale = new Vector3(2.1f, 2.1f, 2.1f);
            HeroCard.GetComponent<GameCardHero>().SetCardInfo(mPlayerInfo.mHeroInfo);
            HeroCard.GetComponent<GameCardHero>().ShowCard();
            DeskCard.Add(HeroCard);
            costBg.SetActive(true);
            costBg.GetComponent<Cost>().SetPortrait(StaticDataMgr.mInstance.heroConfigDataMap[mPlayerInfo.mHeroInfo.mProtoID].mCardpath);
            bar.GetComponent<Animator>().Play("start");
        }

        //add crystal num and play the effect
        public void AddStalNum(int num, GameObject Effpos)
        {
            // crystalNum changes at once; the shown count changes only when the fly-in effect
            // ends, about 0.5 s later.
            crystalNum = num;
            StartCoroutine(AddeffectAction(num, Effpos));
        }

        //the coroutine effect of add crptal num
        public IEnumerator AddeffectAction(int num, GameObject Effpos)
        {
            GameObject effect = Instantiate(crystalEffect, new Vector3(Effpos.transform.position.x, Effpos.transform.position.y + 0.5f, Effpos.transform.position.z), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(effect, EffectPos.position, 0.3f);
            yield return new WaitForSeconds(0.3f);
            // Passes the field rather than num, so a value set during the wait is the one that is
            // shown.
            SetStalNum(crystalNum,true);
            Destroy(effect);
        }

        //set crystal num
        public void SetStalNum(int num,bool isskilladd)
        {
            crystalNum = num;
            costBg.GetComponent<Cost>().UpdateCostNum(num,isskilladd);
        }

        //init the crystal num
        public void InitStalNum(int num)
        {
            // Sets the panel through InitCost rather than UpdateCostNum.
            crystalNum = num;
            costBg.GetComponent<Cost>().InitCost(num);
        }
    }
}
