/*
 * Controls a soldier card from creation to removal. SetCardInfo loads the prototype, writes the
 * text meshes, stores the loaded attack as baseline, builds or reuses the front mesh and clears
 * leftover buffs and tint, so it can refill a pooled object. SoldierBeHurt applies a signed HP
 * change and calls UpdateCardInfo, which redraws numbers and flags a boost when attack exceeds the
 * baseline; Update pulses the attack text while that flag holds. PlaceCards and AddSummonCard move
 * the card onto a slot, and BreakThisCard clears buffs and deactivates or destroys it.
 */
using UnityEngine;

namespace Game
{
    public class GameCardSoldier : GameCardBase
    {
        public EGameCardType cardtype = EGameCardType.Soldier;
        /// <summary>
        /// Baseline attack from the last SetCardInfo; UpdateCardInfo compares mAtk against it.
        /// </summary>
        private int akt;


        public GameCardSoldier()
        {

        }

        

        public override void SetCardInfo(GameCardObj gamecard)
        {
            serverID = gamecard.mID;
            mProtoID = gamecard.mProtoID;
            isSpy = gamecard.isSpy;
            getCardInfoInXml(mProtoID, EGameObjType.Soldier);
            akt = mAtk;
            TextAttick.text = mAtk.ToString();
            TextHp.text = mHp.ToString();

            // Five-digit or larger numbers are scaled to 0.008 instead of 0.01 so they stay within
            // the card.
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
            TextCost.text = mExpendmagic.ToString();
            TextCardName.text = mName;

            // The mesh is only created once. The picture is set on every call so a reused card shows
            // the current card's picture.
            if (frontMesh == null)
            {                
                GameObject cardMeshRes = H.GetResource(mCardMeshPath, "CardMesh") as GameObject;


                frontMesh = GameObject.Instantiate(cardMeshRes, new Vector3(0, 0, 0), Quaternion.identity);
                frontMesh.transform.SetParent(CardMesh);
                frontMesh.transform.localPosition = new Vector3(0, 0, 0);
                frontMesh.transform.localEulerAngles = new Vector3(0, 0, 0);
                frontMesh.transform.localScale = new Vector3(1f, 1f, 1f);

            }

            CardPic pic = frontMesh.GetComponent<CardPic>();
            pic.SetPic(mPicPath);
            pic.SetSkillDesc(mInfo);
            pic.SetSkillName(mSkillName);
            // mHookHero goes in the third argument, where the spell and neutral cards pass an
            // empty string.
            pic.SetCharacter(mCardcharacter, cardType, mHookHero);

            // A reused card may still carry a boost, red tint or buffs from its last use;
            // resetting them starts it white and unbuffed.
            isstrong = false;
            isRed = false;
            this.gameObject.GetComponent<SkillEffect>().InitCardBuff();
            this.TextAttick.GetComponent<MeshRenderer>().material.color = Color.white;
            pic.ChangeShaderToNormal();
        }

        public override void UpdateCardInfo()
        {            
            if(mHp <= 0)
            {
                mHp = 0;
            }
           
                TextAttick.text = mAtk.ToString();

            // Example: baseline 3 and mAtk 6 set isstrong; a later value of 3 clears it, resets
            // mChangeTime to 1 and paints the text white.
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

            TextHp.text = mHp.ToString();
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

        public void Update()
        {
            // mChangeTime falls from 1 to 0, flips isRed, then rises back to 1 and flips again,
            // about a second each way; the color (1, t, t) goes white, red, white.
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




        public override void PlaceCards(long SrcAccoutID, byte SlotIndx, Vector3 pos)
        {
            mSlotIdx = SlotIndx;
            // Local cards move, scale to 2 and lie flat in 0.2 s, enemy cards in 0.3 s; other IDs
            // only change mSlotIdx.
            if (SrcAccoutID == GameLogic.mInstance.localPlayerinfo.mAccountID)
            {
                iTween.MoveTo(gameObject, pos, 0.2f);
                iTween.ScaleTo(gameObject, new Vector3(2, 2, 2), 0.2f);
                iTween.RotateTo(gameObject, new Vector3(90f, 0f, 0f), 0.2f);
            }
            else if (SrcAccoutID == GameLogic.mInstance.enemyPlayerinfo.mAccountID)
            {
                iTween.MoveTo(gameObject, pos, 0.3f);
                iTween.ScaleTo(gameObject, new Vector3(2, 2, 2), 0.3f);
                iTween.RotateTo(gameObject, new Vector3(90f, 0f, 0f), 0.3f);
            }
            // Audio plays only if the stored MusicEffectIsOn flag is true, false when absent; the
            // clip is loaded from Resources using the picture path as its name.
            if (CryptoPrefs.GetBool("MusicEffectIsOn", false))
            {
                string voicepath = "AudioClip/CardAudio/" + mPicPath;
                transform.gameObject.GetComponent<AudioSource>().clip = Resources.Load(voicepath) as AudioClip;
                transform.gameObject.GetComponent<AudioSource>().Play();
            }
        }

        public void SoldierBeHurt(long SrcAccountID, int hp)
        {
            Vector3 HurtPos = transform.position;
            // hp is added, so damage is negative: mHp 5 with hp -7 gives -2, clamped to 0 before
            // the redraw.
            mHp += hp;
            if (mHp < 0)
            {
                mHp = 0;
            }

            UpdateCardInfo();
        }

        public override void BreakThisCard()
        {
            // Buffs are cleared before deactivation so the pooled object comes back clean through
            // GameCardMgr.CardPrototype; with no manager it is destroyed.
            gameObject.GetComponent<SkillEffect>().InitCardBuff();
            VoiceMgr.mInstance.CardDie();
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
            // Relies on frontMesh, which SetCardInfo creates when missing, so SetCardInfo must run
            // first.
            frontMesh.GetComponent<CardPic>().ShowSkillDesc();
        }


        public override void ReceiveSkill()
        {
            frontMesh.GetComponent<CardPic>().ReceiveSkillDesc();
        }

        public override void ShowCardEdge()
        {
        }

        public override void PackUpCardEdge()
        {
        }

        public override void AddSummonCard(GameCardObj cardobj, Vector3 pos)
        {
            SetCardInfo(cardobj);

            // The summoned card is placed flat at scale 2, 0.75 units below the target, then rises
            // to it over 0.7 s; ReceiveSkill then shows the received-skill description.
            gameObject.transform.eulerAngles = new Vector3(90, 0, 0);
            gameObject.transform.localScale = new Vector3(2, 2, 2);
            gameObject.transform.position = new Vector3(pos.x, pos.y - 0.75f, pos.z);
            iTween.MoveTo(gameObject, pos, 0.7f);
            mSlotIdx = cardobj.mSlotIdx;


            ReceiveSkill();
        }

        public override void PlaceCard(long SrcAccountID)
        {
        }



    }
}
