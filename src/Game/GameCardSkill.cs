/*
 * Presents a spell card. SetCardInfo loads the prototype and writes cost, name and, on an existing
 * front mesh, picture and description. PlaceCard shows an enemy's card at a fixed spot at scale 3,
 * PlaceCards tweens either side's card onto the board, and BreakThisCard plays the card's voice
 * through a spawned Skillvoice object before pooling or destroying it. ChangeColorToGray and
 * ChangeColorToNormal set a grey shader value on each object in Positive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class GameCardSkill : GameCardBase
    {
        public EGameCardType cardtype = EGameCardType.Skill;
        public GameObject Skillvoice;

        /// <summary>
        /// Objects whose material has a _grey float; each needs a MeshRenderer.
        /// </summary>
        public List<GameObject> Positive;

        public GameCardSkill()
        {

        }

        public override void SetCardInfo(GameCardObj gamecard)
        {
            serverID = gamecard.mID;
            mProtoID = gamecard.mProtoID;
            getCardInfoInXml(mProtoID, EGameObjType.Skill);
            TextCost.text = mExpendmagic.ToString();
            TextCardName.text = mName;
            if (frontMesh != null)
            {
                CardPic pic = frontMesh.GetComponent<CardPic>();
                pic.SetPic(mPicPath);
                pic.SetSkillDesc(mInfo);                               
                pic.SetCharacter(mCardcharacter, cardType, string.Empty);
                pic.ChangeShaderToNormal();
            }
        }

        public override void UpdateCardInfo()
        {
        }


        public override void PlaceCards(long SrcAccountID, byte SlotIdx, Vector3 pos)
        {
            if (SrcAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                // The card stops 0.1 units above the slot; enemy cards move in 0.2 s but scale and
                // rotate over 0.3 s.
                iTween.MoveTo(gameObject, new Vector3(pos.x,pos.y + 0.1f,pos.z), 0.2f);
                iTween.ScaleTo(gameObject, new Vector3(2, 2, 2), 0.2f);
                iTween.RotateTo(gameObject, new Vector3(90f, 0f, 0f), 0.2f);
            }
            else if (SrcAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
            {
                iTween.MoveTo(gameObject, new Vector3(pos.x, pos.y + 0.1f, pos.z), 0.2f);
                iTween.ScaleTo(gameObject, new Vector3(2, 2, 2), 0.3f);
                iTween.RotateTo(gameObject, new Vector3(90f, 0f, 0f), 0.3f);
            }
        }
        public override void BreakThisCard()
        {

           
            // The voice prefab is created at the origin and given mProtoID, so the sound is chosen
            // per prototype.
            GameObject sk = GameObject.Instantiate(Skillvoice, new Vector3(0, 0, 0), Quaternion.identity);
            sk.GetComponent<SkillVoice>().PlaySkillVoice(mProtoID);
            // Deactivating keeps the object in GameCardMgr's pool for CardPrototype to reuse;
            // without a manager it is destroyed.
            if (GameCardMgr.mInstance != null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                Destroy(gameObject);
            }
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


        public void ChangeColorToGray()
        {
            foreach (GameObject item in Positive)
            {
                // 1 makes the shader grey; ChangeColorToNormal writes 0 to restore it.
                item.GetComponent<MeshRenderer>().material.SetFloat("_grey", 1);
            }
        }

        public void ChangeColorToNormal()
        {
            foreach (GameObject item in Positive)
            {
                item.GetComponent<MeshRenderer>().material.SetFloat("_grey", 0);
            }
        }

        public override void PlaceCard(long SrcAccountID)
        {
            // Only the enemy's played card is moved here; the local player's card stays put.
            if (SrcAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
            {
                iTween.MoveTo(gameObject, new Vector3(0f, -0.763f, -6.863f), 0.1f);
                iTween.ScaleTo(gameObject, new Vector3(3, 3, 3), 0.1f);
                iTween.RotateTo(gameObject, new Vector3(90f, 0f, 0f), 0.1f);
            }
        }

    }
}
