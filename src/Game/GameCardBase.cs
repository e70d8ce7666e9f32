/*
 * Holds one scene card's display and game data and defines the actions every concrete card type
 * must implement. Data comes in through a subclass's SetCardInfo: the potion subclass copies IDs
 * from the server snapshot, calls getCardInfoInXml to load static config by prototype ID, then
 * overwrites the live values. CardInfo reads the server-relevant fields back out as a new
 * GameCardObj when a request must be sent. The abstract members are the hooks the game flow calls
 * to place, reveal, break or animate a card.
 */
using UnityEngine;
using GlobalDefine;
using System.Xml.Serialization;

namespace Game
{
    public abstract class GameCardBase : MonoBehaviour
    {
        /// <summary>
        /// Becomes mID in CardInfo and is compared with the hero card's ID when a death is
        /// reported, so it must equal the server's ID for this card.
        /// </summary>
        [HideInInspector]
        public long serverID;//卡牌渲染ID等于服务端ID
        /// <summary>
        /// Board slot of the card; CardInfo copies it into the snapshot used for place requests.
        /// </summary>
        [HideInInspector]public byte mSlotIdx = 11;//卡角标
        [HideInInspector]public string mName = string.Empty;
        [HideInInspector]
        public string mInfo = string.Empty;
        [HideInInspector]
        public string mSkillName = string.Empty;//技能名
        [HideInInspector]
        public int mProtoID;
        [HideInInspector]
        public string mPicPath = string.Empty;//图片
        [HideInInspector]
        public string mCardMeshPath = string.Empty;//模型
        [HideInInspector]
        public string mCardcharacter = string.Empty;//角色
        [HideInInspector]
        public string mHookHero = string.Empty;//相关角色
        [HideInInspector]
        public int mHp;
        [HideInInspector]
        public int mAtk;
        /// <summary>
        /// Holds the cost for soldier, neutral and skill cards but the usage count for potions,
        /// which config loads from mUsageCount.
        /// </summary>
        [HideInInspector]
        public int mExpendmagic;
        [HideInInspector]
        public float mChangeTime = 1;
        [HideInInspector]
        public bool isSpy;
        [HideInInspector]
        public Quality mCardQuality;

        public EGameObjType cardType;//卡牌类型
        public GameObject frontMesh;//前面的mesh
        public GameObject backMesh;//背面靠mesh
        public Transform CardMesh;
        public TextMesh TextCardName;
        public TextMesh TextAttick;//攻击力
        public TextMesh TextHp;//血量
        public TextMesh TextCost;//价格
        [HideInInspector]
        public bool isbechoose;//是否被选中 
        [HideInInspector]
        public bool isDie;
        [HideInInspector]
        public bool isstrong;
        [HideInInspector]
        public bool isRed;
        /// <summary>
        /// Copies only the fields the server needs. Name, description, skill and mesh data are left
        /// out, so a receiver that needs them must reload them from config by mProtoID.
        /// </summary>
        public GameCardObj CardInfo()
        {
            GameCardObj cardInfo = new GameCardObj
            {
                mID = this.serverID,
                mProtoID = this.mProtoID,
                mHp = this.mHp,
                mAtk = this.mAtk,
                mExpendmagic = this.mExpendmagic,
                mType = this.cardType,
                mSlotIdx = this.mSlotIdx,
                isSpy = this.isSpy,
                mPicPath = this.mPicPath,
            };
            return cardInfo;
        }
        /// <summary>
        /// Sets cardType first and then switches on it to copy config for ProtoID. Each case fills
        /// only some fields, and a field that a case does not assign keeps its earlier value. A
        /// type with no case changes nothing except cardType.
        /// </summary>
        public void getCardInfoInXml(int ProtoID,EGameObjType CardType)
        {

            cardType = CardType;
            switch(cardType)
            {
                case EGameObjType.Hero:
                    // Hero cards take only picture, mesh and name from config, and their quality
                    // frame is the fixed value White. Hp, attack and cost are not touched.
                    var herocard = StaticDataMgr.mInstance.heroConfigDataMap[ProtoID];
                    mPicPath = herocard.mCardpath;
                    mCardMeshPath = herocard.GetCardMashCard();
                    mCardcharacter = "White";
                    mName = herocard.Name;
                break;
                // Neutral and Soldier cards read the same card config map, but only the Soldier
                // case sets mHookHero.
                case EGameObjType.Neutra:
                    var card1 = StaticDataMgr.mInstance.cardConfigDataMa[ProtoID];
                    mHp = card1.mHp;
                    mAtk = card1.mAttack;
                    mExpendmagic = card1.mCost;
                    mName = card1.Name;
                    mSkillName = card1.SkillName;
                    mInfo = card1.CardIntro();
                    mPicPath = card1.GetCardPath();
                    mCardMeshPath = card1.GetCardMashCard();
                    mCardcharacter = card1.mQualityPath;
                    mCardQuality = (Quality)card1.mQuality;

                    break;
                case EGameObjType.Potion:
                    var card2 = StaticDataMgr.mInstance.drugConfigDataMap[ProtoID];
                    // The cost field gets the potion's usage count, so the potion subclass's
                    // UseText shows uses rather than a mana cost.
                    mExpendmagic = card2.mUsageCount;
                    mName = card2.Name;
                    mInfo = card2.CardIntro();
                    mPicPath = card2.Cardpic();
                    mCardQuality = (Quality)card2.mQuality;
                    mCardcharacter = card2.mQualityPath;
                    break;
                case EGameObjType.Skill:
                    var card3 = StaticDataMgr.mInstance.skillCardDataMap[ProtoID];
                    mExpendmagic = card3.mCost;
                    mName = card3.Name;
                    mInfo = card3.CardIntro();
                    mCardcharacter = card3.mQualityPath;
                    mCardQuality = (Quality)card3.mQuality;
                    mPicPath = card3.GetCardPath();
                    break;
                case EGameObjType.Soldier:
                    var card4 = StaticDataMgr.mInstance.cardConfigDataMa[ProtoID];
                    mHp = card4.mHp;
                    mAtk = card4.mAttack;
                    mExpendmagic = card4.mCost;
                    mSkillName = card4.SkillName;
                    mName = card4.Name;
                    mInfo = card4.CardIntro();
                    mPicPath = card4.GetCardPath();
                    mCardMeshPath = card4.GetCardMashCard();
                    mCardQuality = (Quality)card4.mQuality;
                    mHookHero = card4.GetHookHero();
                    mCardcharacter = card4.mQualityPath;
                    break;
                case EGameObjType.Material:
                    // Material cards set only name, description and picture. They get no mesh,
                    // quality or stats.
                    var card5 = StaticDataMgr.mInstance.materialDataMap[ProtoID];
                    mName = card5.Name;
                    mInfo = card5.Desc;
                    mPicPath = card5.CardPicPath;
                    break;
            }
           

        }
        public abstract void SetCardInfo(GameCardObj gamecard);
        /// <summary>
        /// PlaceCards takes an explicit slot and world position, while PlaceCard only receives the
        /// source account. A subclass may leave either one empty.
        /// </summary>
        public abstract void PlaceCards(long SrcAccountID, byte SlotIndx, Vector3 pos);
        //敌方摆牌动作
        /// <summary>
        /// 手牌移动到桌子上的对方玩家区
        /// </summary>
        /// <param name="SrcAccountID"></param>
        public abstract void PlaceCard(long SrcAccountID);
        public abstract void UpdateCardInfo();
        public abstract void BreakThisCard();
        public abstract void ShowSkill();
        public abstract void ReceiveSkill();
        public abstract void ShowCardEdge();
        public abstract void PackUpCardEdge();
        public abstract void AddSummonCard(GameCardObj cardobj, Vector3 pos);

    }
}
