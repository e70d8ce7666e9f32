/*
 * Spawns dealt cards at the local or enemy deal anchor and hands them to a player's hand. Awake
 * publishes the instance in a static field, so any code can reach it once the scene object has
 * awakened. Licensing creates and positions the card, and CardAddPlayerHand then registers it with
 * a player.
 */
using UnityEngine;

namespace Game
{
    public class GameCardBox : MonoBehaviour
    {
        public static GameCardBox mInstance;
        //发牌1阶段的发牌操作
        public GameObject LocalDealPosition;
        public GameObject EnemyDealPosition;

        private void Awake()
        {
            mInstance = this;
        }
        //发牌1
        public GameObject Licensing(long mSrcAccountID, GameCardObj cardobj)
        {
           
            GameObject card = GameCardMgr.mInstance.CardPrototype(cardobj);

            Vector3 pos = new Vector3(0, 0, 0);
            Quaternion qua = Quaternion.identity;
            // An account ID that matches neither player leaves the card at the world origin with
            // no rotation, though the deal sound still plays.
            if (mSrcAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                pos = LocalDealPosition.GetComponent<Transform>().position;
                qua = LocalDealPosition.GetComponent<Transform>().rotation;
            }
            else if (mSrcAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
            {
                pos = EnemyDealPosition.GetComponent<Transform>().position;
                qua = EnemyDealPosition.GetComponent<Transform>().rotation;
            }
            card.transform.position = pos;
            card.transform.rotation = qua;
            VoiceMgr.mInstance.DealCard();
            return card;
        }
        public void CardAddPlayerHand(long mSrcAccountID, GameObject card)//卡牌入玩家抽卡数组
        {
            //加入技能
            card.GetComponent<GameCardBase>().ReceiveSkill();
            // ReceiveSkill runs before the hand is updated, for local and enemy cards alike.
            if (mSrcAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                GameLogic.mInstance.localPlayerinfo.AddHandCard(card,
                GameLogic.mInstance.localPlayerinfo.mAccountID);
            }
            else
            {
                GameLogic.mInstance.enemyPlayerinfo.AddHandCard(card,
                GameLogic.mInstance.localPlayerinfo.mAccountID);
             }

        }







    }
   
}
