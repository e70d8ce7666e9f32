/*
 * Shows a neutral unit card. SetCardInfo loads the prototype for the server card, writes attack,
 * HP, cost and name, and records the loaded attack as baseline; it refreshes the front mesh only
 * if one exists. NeutraBeHurt goes through UpdateCardInfo, which redraws numbers and flags a boost
 * that Update animates while attack exceeds the baseline. PlaceCards and AddSummonCard tween the
 * card onto a slot, and BreakThisCard clears buffs and returns it to GameCardMgr's pool by
 * deactivating it.
 */
using UnityEngine;

namespace Game
{
    public class GameCardNeutra : GameCardBase
    {
        public EGameCardType cardtype = EGameCardType.Neutra;
        /// <summary>
        /// Baseline attack from SetCardInfo; an mAtk above it counts as boosted.
        /// </summary>
        private int akt;

        public GameCardNeutra()
        {

        }


        public override void BreakThisCard()
        {
            // Buffs are cleared before deactivation so the pooled object starts clean when
            // CardPrototype reactivates it; without a GameCardMgr it is destroyed.
            VoiceMgr.mInstance.CardDie();
            gameObject.GetComponent<SkillEffect>().InitCardBuff();
            if (GameCardMgr.mInstance != null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public override void PlaceCards(long SrcAccoutID, byte SlotIndx, Vector3 pos)
        {
            mSlotIdx = SlotIndx;
            // Local cards move, scale to 2 and lie flat in 0.2 s; enemy cards in 0.3 s. Other
            // account IDs only set the slot index.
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
            // Sound plays only when the saved MusicEffectIsOn flag is true, with a missing flag
            // read as off; the clip is loaded from Resources under the card's picture path.
            if (CryptoPrefs.GetBool("MusicEffectIsOn", false))
            {
                string voicepath = "AudioClip/CardAudio/" + mPicPath;
                transform.gameObject.GetComponent<AudioSource>().clip = Resources.Load(voicepath) as AudioClip;
                transform.gameObject.GetComponent<AudioSource>().Play();
            }

            // Placement clears the boost flags and buffs.
            isstrong = false;


            isRed = false;
            gameObject.GetComponent<SkillEffect>().InitCardBuff();
        }

        

        public override void SetCardInfo(GameCardObj gamecard)
        {
            serverID = gamecard.mID;
            mProtoID = gamecard.mProtoID;
            isSpy = gamecard.isSpy;
            getCardInfoInXml(mProtoID, EGameObjType.Neutra);
            akt = mAtk;
            TextAttick.text = mAtk.ToString();
            TextHp.text = mHp.ToString();
            TextCost.text = mExpendmagic.ToString();           
            TextCardName.text = mName;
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
           
                // No front mesh is built here; when none exists only the text meshes change.
                if (frontMesh != null)
                {
                    CardPic pic = frontMesh.GetComponent<CardPic>();
                    pic.SetPic(mPicPath);
                    pic.SetSkillDesc(mInfo);                   
                    pic.SetSkillName(mSkillName);
                    pic.SetCharacter(mCardcharacter, cardType,string.Empty);
                    pic.ChangeShaderToNormal();
                }

            // Removes any red tint left from an earlier boost, since a pooled card may be reused.
            this.TextAttick.GetComponent<MeshRenderer>().material.color = Color.white;
        }

        public void NeutraBeHurt(long SrcAccountID, int hp)
        {
            Vector3 HurtPos = transform.position;
            // hp is a signed change: mHp 4 with hp -6 gives -2, clamped to 0.
            mHp += hp;
            if (mHp < 0)
            {
                mHp = 0;
            }

            UpdateCardInfo();
        }

        public override void UpdateCardInfo()
        {
            if(mHp < 0)
            {
                mHp = 0;
            }
            TextAttick.text = mAtk.ToString();
            // Example: baseline 2 and mAtk 4 start the pulse; mAtk 2 or less stops it, resets the
            // timer to 1 and paints the text white.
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
            // Five-digit or larger values shrink to 0.008 so they fit the card face.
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


        public override void ShowSkill()
        {
        }


        public override void ReceiveSkill()
        {

        }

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
            SetCardInfo(cardobj);

            // The summoned card appears flat at scale 2, 0.75 units below the target, then rises
            // to it over 0.7 s; ReceiveSkill is empty here.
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

        public void Update()
        {
            // mChangeTime falls from 1 to 0, flips isRed, then rises back to 1; the color (1, t,
            // t) fades white to red and back.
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
