/*
 * Keeps a pool of card objects keyed by server card ID. CreateCard starts InitCard, which builds
 * one object per library entry from the prefab for its type, fills it with SetCardInfo, stores it
 * in CardBox and deactivates it, waiting one fixed step between cards. CardPrototype reactivates
 * and refills a pooled card, or builds and stores a new one for an unknown ID. The card classes'
 * BreakThisCard deactivates rather than destroys while mInstance exists, so objects stay reusable.
 */
using System.Collections;
using System.Collections.Generic;
using Game;
using UnityEngine;

namespace Game
{
    public class GameCardMgr : MonoBehaviour
    {
        public static GameCardMgr mInstance;
        public GameObject solderCardPrefabs;
        public GameObject NeutraCardPrefabs;
        public GameObject skillCardPrefabs;
        public GameObject DrugCardPrefabs;

        Dictionary<long, GameObject> CardBox;
        private void Awake()
        {
            // Sets the static instance the card classes test before choosing to deactivate instead
            // of destroy.
            mInstance = this;
            CardBox = new Dictionary<long, GameObject>();
        }
        public void CreateCard(GameDateMgr gameDateMgr, List<LibCardObj> cardobj)
        {
            StartCoroutine(InitCard(gameDateMgr, cardobj));
            
        }

        /// <summary>
        /// Creating one card per fixed update spreads instantiation across frames; a duplicate mID
        /// makes Dictionary.Add throw and ends the coroutine.
        /// </summary>
        public IEnumerator InitCard(GameDateMgr gameDateMgr, List<LibCardObj> cardobj)
        {
            for (int i = 0; i < cardobj.Count; i++)
            {                
                GameObject card = null;


                // Card data is built for the account whose turn it currently is.
                GameCardObj cardinfo = gameDateMgr.CardObj(GameLogic.mInstance.netInterface.mCurTurnAccountID, cardobj[i].mID, cardobj[i].mProtoID, 0, cardobj[i].mType);
                switch (cardinfo.mType)
                {
                    case EGameObjType.Soldier:
                        card = GameObject.Instantiate(solderCardPrefabs);
                        break;
                    case EGameObjType.Neutra:
                        card = GameObject.Instantiate(NeutraCardPrefabs);
                        break;
                    case EGameObjType.Skill:
                        card = GameObject.Instantiate(skillCardPrefabs);
                        break;
                    case EGameObjType.Potion:
                        card = GameObject.Instantiate(DrugCardPrefabs);
                        break;
                }
                card.GetComponent<GameCardBase>().SetCardInfo(cardinfo);

          
                CardBox.Add(cardobj[i].mID,card);
                card.SetActive(false);
                yield return new WaitForFixedUpdate();
            }
            
        }

        public GameObject CardPrototype(GameCardObj cardobj)
        {
            try
            {
                // An ID missing from CardBox makes the indexer throw KeyNotFoundException, which
                // the catch turns into a new card.
                GameObject  card = CardBox[cardobj.mID];
                // A pooled object destroyed by Unity compares equal to null, so this branch logs
                // an error and the method returns null.
                if (card != null)
                {
                    card.SetActive(true);
                    card.GetComponent<GameCardBase>().SetCardInfo(cardobj);
                    return card;
                }
                else
                {
                    Debug.LogError("没有这张卡");
                }

            }
            catch
            {
                // The fallback fills the new card from the passed cardobj and stores it so the
                // next call finds it in the pool.
                GameCardObj cardinfo = GameLogic.mInstance.netInterface.gameDateMgr.CardObj(GameLogic.mInstance.netInterface.mCurTurnAccountID, cardobj.mID, cardobj.mProtoID, 0,cardobj.mType);
                GameObject card = null;
                switch (cardinfo.mType)
                {
                    case EGameObjType.Soldier:
                        card = GameObject.Instantiate(solderCardPrefabs);
                        break;
                    case EGameObjType.Neutra:
                        card = GameObject.Instantiate(NeutraCardPrefabs);
                        break;
                    case EGameObjType.Skill:
                        card = GameObject.Instantiate(skillCardPrefabs);
                        break;
                    case EGameObjType.Potion:
                        card = GameObject.Instantiate(DrugCardPrefabs);
                        break;
                }
                card.GetComponent<GameCardBase>().SetCardInfo(cardobj);

                CardBox.Add(cardinfo.mID, card);
                return card;
            }
            return null;
        }
    }

}
