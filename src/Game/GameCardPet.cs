/*
 * Handles a pet card that is shown from its loaded data and removed once placed. SetCardInfo loads
 * the prototype and writes cost, name, attack and HP; PlaceCards calls BreakThisCard, which
 * destroys the object instead of returning it to GameCardMgr's pool.
 */
using UnityEngine;

namespace Game
{
    public class GameCardPet : GameCardBase
    {
        public EGameCardType cardtype = EGameCardType.Pet;
        public GameCardPet()
        {

        }

        public override void SetCardInfo(GameCardObj gamecard)
        {
            serverID = gamecard.mID;
            mProtoID = gamecard.mProtoID;
            // Loaded as the Potion type, the type GameCardMgr maps to its drug card prefab.
            getCardInfoInXml(mProtoID, EGameObjType.Potion);
            TextCost.text = mExpendmagic.ToString();
            TextCardName.text = mName;
            TextAttick.text = mAtk.ToString();
            TextHp.text = mHp.ToString();
        }

        public override void PlaceCards(long SrcAccountID, byte SlotIdx, Vector3 pos)
        {
            BreakThisCard();
        }

        public override void UpdateCardInfo()
        {
        }



        public override void BreakThisCard()
        {       
            Destroy(gameObject);
        }

        public override void ShowSkill()
        {
        }


        public override void ReceiveSkill()
        {
        }

        public override void ShowCardEdge()
        {
        }

        public override void PackUpCardEdge()
        {
        }

        public override void AddSummonCard(GameCardObj cardobj, Vector3 pos)
        {

        }

        public override void PlaceCard(long SrcAccountID)
        {
        }




    }
}
