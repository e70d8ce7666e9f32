/*
 * Potion card view. It fills its texts and face picture from config plus the server's current
 * usage count, moves an enemy's potion onto the table, and plays a voice before the card is
 * removed. The other card hooks are left empty.
 */
using UnityEngine;

namespace Game
{
    public class GameCardDrug : GameCardBase
    {

        public TextMesh UseText;
        public GameObject Skillvoice;
        public EGameCardType cardtype = EGameCardType.Potion;
        public override void SetCardInfo(GameCardObj gamecard)
        {
            serverID = gamecard.mID;
            mProtoID = gamecard.mProtoID;



            // Loading config sets cardType to Potion and mExpendmagic to the config usage count.
            // The next line replaces that count with the server's value, so UseText shows the live
            // count.
            getCardInfoInXml(mProtoID, EGameObjType.Potion);

            mExpendmagic = gamecard.mExpendmagic;
            int num = 0;
            UseText.text = mExpendmagic.ToString();
            TextCardName.text = mName;

            // A card without a face mesh still gets its text updated.
            if (frontMesh != null)
            {

                var pic = frontMesh.GetComponent<CardPic>();
                pic.SetPic(mPicPath);
                pic.SetSkillDesc(mInfo);
                pic.SetCharacter(mCardcharacter, cardType,string.Empty);
                pic.ChangeShaderToNormal();
            }
        }
        public override void BreakThisCard()
        {
            GameObject voice = Instantiate(Skillvoice, new Vector3(0, 0, 0), Quaternion.identity);

            voice.GetComponent<SkillVoice>().PlayDrugVoice(this.mProtoID);
            // When a card manager exists the object is only deactivated, so existing references to
            // it still point at a live object. Without a manager it is destroyed.
            if (GameCardMgr.mInstance != null)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
        public override void PlaceCards(long SrcAccountID, byte SlotIndx, Vector3 pos)
        {


        }
        public override void PlaceCard(long SrcAccountID)
        {
            // Only the enemy's potion is animated. Over 0.2 seconds it moves to a fixed table
            // point, scales to 3 and turns to 90 degrees on x. A call for the local player does
            // nothing.
            if(SrcAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
            {
                iTween.MoveTo(this.gameObject, new Vector3(0, -0.763f, -6.863f), 0.2f);
                iTween.ScaleTo(this.gameObject, new Vector3(3f,3f,3f), 0.2f);
                iTween.RotateTo(this.gameObject, new Vector3(90f, 0, 0), 0.2f);
            }
           
        }
        public override void UpdateCardInfo()
        {
            
        }
        public override void ShowSkill()
        {
            
        }
        public override void ReceiveSkill()
        {
            
        }
        public override void ShowCardEdge()
        {
            if (this.frontMesh != null)
            {
                this.frontMesh.GetComponent<CardPic>().ShowCardEdge();
            }
        }
        public override void PackUpCardEdge()
        {
            if (this.frontMesh != null)
            {
                this.frontMesh.GetComponent<CardPic>().PackUpCardEdge();
            }
        }
        public override void AddSummonCard(GameCardObj cardobj, Vector3 pos)
        {

        }


    }
}
