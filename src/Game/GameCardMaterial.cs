/*
 * Fills a material card from its prototype data: SetCardInfo loads the record with
 * getCardInfoInXml, writes and logs the name, and sets picture, description and normal shader on
 * an existing front mesh. Every other override is empty, so the card has no placement, damage or
 * break behaviour of its own.
 */
using UnityEngine;

namespace Game
{
    public class GameCardMaterial : GameCardBase
    {
        public GameCardMaterial()
        {

        }

        public override void SetCardInfo(GameCardObj gamecard)
        {
            serverID = gamecard.mID;
            mProtoID = gamecard.mProtoID;
            getCardInfoInXml(mProtoID, EGameObjType.Material);
            TextCardName.text = mName;
            GameTool.Log(mName + "-------name----------------");
            // No mesh is created here; without an existing frontMesh only the name text changes.
            if (frontMesh != null)
            {
                CardPic pic = frontMesh.GetComponent<CardPic>();
                GameTool.Log(mPicPath + "------mPicPath-----------------");
                pic.SetPic(mPicPath);
                pic.SetSkillDesc(mInfo);
                pic.ChangeShaderToNormal();
            }
        }
        public override void PlaceCard(long SrcAccountID)
        {
        }

        public override void UpdateCardInfo()
        {
        }

        public override void PlaceCards(long SrcAccoutID, byte SlotIndx, Vector3 pos)
        {
        }

        public override void BreakThisCard()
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
        }

        public override void PackUpCardEdge()
        {
        }

        public override void AddSummonCard(GameCardObj cardobj, Vector3 pos)
        {
        }


    }

}
