/*
 * Drives a hero card on the table. SetCardInfo takes the IDs, HP and slot from the server object,
 * loads the rest with getCardInfoInXml, fills the text meshes and builds the front mesh once.
 * HeroBeHurt applies HP changes and calls UpdateCardInfo, which redraws the numbers and flags a
 * boosted attack; Update then pulses the attack text while that flag holds. BreakThisCard marks
 * the hero dead, clears GameLogic.isConPlay and hands the object to ShakeCamera. SetCardInfo must
 * run first, since the other methods read its text meshes and stats.
 */
using UnityEngine;

namespace Game
{
    public class GameCardHero : GameCardBase
    {
        public EGameCardType cardtype;
        /// <summary>
        /// Baseline attack captured in SetCardInfo; UpdateCardInfo treats any later mAtk above it
        /// as a boost.
        /// </summary>
        public int akt;
        /// <summary>
        /// Set by HeroBeHurt when a change takes HP to zero or below; it is a separate field from
        /// the isDie tested in UpdateCardInfo.
        /// </summary>
        public bool isdie;
        long HeroID = 122;

        public GameCardHero()
        {

        }

        public override void SetCardInfo(GameCardObj gamecard)
        {
            mProtoID = gamecard.mProtoID;
            serverID = gamecard.mID;
            getCardInfoInXml(mProtoID, EGameObjType.Hero);
            // HP comes from the server object, so damage already taken carries over; attack is not
            // copied from gamecard.
            mHp = gamecard.mHp;
            mSlotIdx = gamecard.mSlotIdx;
            TextHp.text = mHp.ToString();
            akt = mAtk;

            TextAttick.text = mAtk.ToString();
            TextCardName.text = mName;
            // Values above 9999 have five or more digits, so the text is scaled to 0.008 instead
            // of 0.01 to stay on the card.
            if (mAtk > 9999)
            {
                TextAttick.gameObject.transform.localScale = new Vector3(0.008f, 0.008f, 0.008f);
            }
            else
            {
                TextAttick.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            }

            if (mHp > 9999)
            {
                TextHp.gameObject.transform.localScale = new Vector3(0.008f, 0.008f, 0.008f);
            }
            else
            {
                TextHp.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            }
            // The front mesh is built only on the first call, parented under CardMesh with a
            // zeroed local transform; later calls reuse it.
            if (frontMesh == null)
            {
                GameObject cardMeshRes = H.GetResource(mCardMeshPath, "CardMesh") as GameObject;

                
                frontMesh = GameObject.Instantiate(cardMeshRes, new Vector3(0, 0, 0), Quaternion.identity);
                frontMesh.transform.SetParent(CardMesh);
                frontMesh.transform.localPosition = new Vector3(0, 0, 0);
                frontMesh.transform.localEulerAngles = new Vector3(0, 0, 0);
                frontMesh.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            CardPic VCardPic = frontMesh.GetComponent<CardPic>();
            VCardPic.setHerpPic(mPicPath);
            VCardPic.SetSkillDesc(mInfo);
            VCardPic.SetSkillName(mSkillName);
            VCardPic.ChangeColorNormal();

            // Example: mHp 4500 gives season 2500 and Qualitys index 1; mHp 1500 stays 1500 and
            // gives index 0.
            int season = mHp;
            if (mHp >= 2000)
            {
                season = season - 2000;
            }
            string upgradecolorstr = ((Qualitys)(season / 2000)).ToString();



            
            VCardPic.SetCharacter(mCardcharacter, cardType, mPicPath);
        }

        public void ShowCard()
        {

        }

        public override void PlaceCard(long SrcAccountID)
        {
        }

        public override void UpdateCardInfo()
        {
                      
            if(mHp < 0)
            {
                mHp = 0;
            }
            TextHp.text = mHp.ToString();
            // Once isDie is set only the HP text is refreshed; attack text and scales keep their
            // last values.
            if (!isDie)
            {
                TextAttick.text = mAtk.ToString();

                // Example: baseline akt 3 and mAtk 5 sets isstrong so Update pulses the text; mAtk
                // back to 3 resets the timer to 1 and the color to white at once.
                if (mAtk > akt)
                {
                    isstrong = true;
                }
                else
                {
                    isstrong = false;
                    mChangeTime = 1;
                    isRed = false;
                    this.TextAttick.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f, 1);
                }

                if (mAtk > 9999)
                {
                    TextAttick.gameObject.transform.localScale = new Vector3(0.008f, 0.008f, 0.008f);
                }
                else
                {
                    TextAttick.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                }

                if (mHp > 9999)
                {
                    TextHp.gameObject.transform.localScale = new Vector3(0.008f, 0.008f, 0.008f);
                }
                else
                {
                    TextHp.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                }

            }
        }

        public override void PlaceCards(long SrcAccountID, byte SlotIdx, Vector3 pos)
        {
            mSlotIdx = SlotIdx;
            // The local hero snaps into place in 0.05 s; the enemy's takes 0.3 s and is also laid
            // flat. Other account IDs only update mSlotIdx.
            if (SrcAccountID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                iTween.MoveTo(gameObject, pos, 0.05f);
                iTween.ScaleTo(gameObject, new Vector3(2, 2, 2), 0.05f);
            }
            else if (SrcAccountID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
            {
                iTween.MoveTo(gameObject, pos, 0.3f);
                iTween.ScaleTo(gameObject, new Vector3(2, 2, 2), 0.3f);
                iTween.RotateTo(gameObject, new Vector3(90f, 0f, 0f), 0.3f);
            }
        }

        /// <summary>
        /// hp is a signed change added to mHp, so damage is negative. Example: mHp 10 and hp -12
        /// give -2, which sets isdie and mHp 0.
        /// </summary>
        public void HeroBeHurt(long SrcAccountID, int hp)
        {
            ShakeCamera.mInstance.HeroShake();
            if (mHp + hp <= 0 || mHp<0)
            {
                isdie = true;
                mHp = 0;


            }
            else
            {
                mHp += hp;
            }

            // A hero marked dead by an earlier call stays at 0 HP even when a positive change
            // arrives.
            if (isdie)
            {
                mHp = 0;
            }
            UpdateCardInfo();
        }

        public override void BreakThisCard()
        {
            // isDie is set before UpdateCardInfo so that call only redraws HP.
            isDie = true;
           GameLogic.mInstance.isConPlay = false;
            mHp = 0;
            TextHp.text = mHp.ToString();
            UpdateCardInfo();
            ShakeCamera.mInstance.HeroDieShake(gameObject.GetComponent<GameCardBase>().serverID, gameObject);
        }

        public override void ShowSkill()
        {
        }


        public override void ReceiveSkill()
        {
        }

        /// <summary>
        /// Forwarded to the front mesh's CardPic and skipped if SetCardInfo has not built the mesh
        /// yet.
        /// </summary>
        public override void ShowCardEdge()
        {
            if (frontMesh != null)
            {
                frontMesh.GetComponent<CardPic>().ShowCardEdge();
            }
        }

        public override void PackUpCardEdge()
        {
            if (frontMesh != null)
            {
                frontMesh.GetComponent<CardPic>().PackUpCardEdge();
            }
        }

        public override void AddSummonCard(GameCardObj cardobj, Vector3 pos)
        {
        }

        public void Update()
        {
            // Each frame a non-positive HP is pinned to 0 and both texts rewritten, so HP never
            // shows below zero.
            if (mHp <= 0)
            {
                mHp = 0;
                TextHp.text = mHp.ToString();
                TextAttick.text = mAtk.ToString();
            }
            // mChangeTime falls from 1 to 0, flips isRed, then climbs back to 1, about a second
            // each way; the color (1, t, t) goes white, red, white.
            if (isstrong)
            {
                if (!isRed)
                {
                    if (mChangeTime > 0)
                    {
                        mChangeTime -= Time.deltaTime;
                    }
                    else
                    {
                        isRed = true;
                    }
                }
                else if (mChangeTime < 1)
                {
                    mChangeTime += Time.deltaTime;
                }
                else
                {
                    isRed = false;
                }
                
                this.TextAttick.GetComponent<MeshRenderer>().material.color = new Color(1f, mChangeTime, mChangeTime, 1);
            }
        }
    }
}
