/*
 * Shows an enlarged copy of a follower card, elite card or potion with its stats, and sends
 * upgrade or decompose requests to the server. A caller passes the source object and its item data
 * to ShowFollowerCard or ShowDrugDetail. These clone the object under cardPos, store the data and
 * kind, and call SetInfo. SetInfo looks up the static config and starts two coroutines; one frame
 * later they fill the clone's battle data and the panel's texts, icons and buttons.
 * FreshCardUIInfo sets three flags that ClickUpgrade reads, so the panel must have been filled
 * before an upgrade click. FreshDetail and DiComposeEndFreshDetail reload the item after an
 * upgrade or decompose and refresh the panel and related lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using Game;
using System.Xml.Serialization;
using DevelopEngine;
using FollowersUI;


/// <summary>
/// Of the IUIBase members, GetCanvasObj returns null, OnQuit does nothing and OnRestart only calls
/// the empty Init.
/// </summary>
public class UIDetail : MonoSingleton<UIDetail>, IUIBase
{
    public Text title;
    public Text skillInfoTitle;
    /// <summary>
    /// Index 0 holds attack, 1 holds HP and 2 holds the intro text; Awake writes the matching
    /// labels onto their parent objects, the grandparent for index 2.
    /// </summary>
    public Text[] curInfoTitle;
    public Text[] nextInfoTitle;
    public Text[] curInfo;
    public Text[] nextInfo;
    public Image curQ;
    public Image nextQ;
    public Text cardNumber;
    public Text upgradeCost;
    public Text skillName;
    public Text skillInfo;
    public Transform cardPos;
    [HideInInspector]
    public GameObject floatCard;
    /// <summary>
    /// The object the clone was made from; for elites FreshDetail pushes refreshed data back onto
    /// its CardItem.
    /// </summary>
    public GameObject mOrignCard;
    CDItemCard mCDItemCard;
    CDItemPotion mCDItemPotion;

    public CardConfigData mCardConfig;
    public DrugConfigData mDrugConfig;

    /// <summary>
    /// Chooses the config table in SetInfo, the object type in FreshCardInfo and the branch taken
    /// in the click handlers.
    /// </summary>
    L_Type mLType;

    public GameObject mButton_Upgrade;
    public GameObject mButton_Dicompose;

    public  GameObject arrow;

    /// <summary>
    /// These three flags are written by FreshCardUIInfo and read by ClickUpgrade and by the CardUp
    /// glow on the clone.
    /// </summary>
    bool mQualityPermit;
    bool mCanUpgrade;
    bool mMoneyEnough;

    /// <summary>
    /// The quality number plus one is appended, so quality 2 loads the sprite at this path followed
    /// by 3.
    /// </summary>
    string qualityPath = "Images/NewBarUI/Scene_Followers/quality/dengjixing0";

    // 是否参与升级
    bool isOwn = true;

    /// <summary>
    /// Each label sits on an ancestor of its value Text, so this depends on the prefab layout:
    /// curQ's parent, curInfo[2]'s grandparent and skillInfo's first sibling must each carry a
    /// Text.
    /// </summary>
    void Awake()
    {

        title.text = StrMgr.Get(1328);
        curQ.transform.parent.GetComponent<Text>().text = StrMgr.Get(849);
        nextQ.transform.parent.GetComponent<Text>().text = StrMgr.Get(850);
        curInfo[0].transform.parent.GetComponent<Text>().text = StrMgr.Get(243);
        nextInfo[0].transform.parent.GetComponent<Text>().text = StrMgr.Get(243);
        curInfo[1].transform.parent.GetComponent<Text>().text = StrMgr.Get(240);
        nextInfo[1].transform.parent.GetComponent<Text>().text = StrMgr.Get(240);
        curInfo[2].transform.parent.parent.GetComponent<Text>().text = StrMgr.Get(213);
        nextInfo[2].transform.parent.parent.GetComponent<Text>().text = StrMgr.Get(213);
        skillInfo.transform.parent.GetChild(0).GetComponent<Text>().text = StrMgr.Get(1307);
    }


    public GameObject GetCanvasObj()
    {
        return null;
    }

    public void OnQuit()
    {
    }

    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
        Init();
    }

    void Init()
    {

    }

    /// <summary>
    /// Passing needReOrignCard as false keeps mOrignCard on the list card when the clone itself is
    /// passed back in, as FreshDetail does for elites.
    /// </summary>
    public void ShowFollowerCard(GameObject card, CDItemCard mData, L_Type cardType, bool own, bool needReOrignCard = true)
    {
        if (floatCard != null)
        {
            Destroy(floatCard);
        }
        // When FreshDetail passes the current floatCard as card, this still works because Unity's
        // Destroy takes effect only at the end of the frame.
        floatCard = Instantiate(card);
        floatCard.transform.SetParent(cardPos);
        floatCard.transform.localScale = new Vector3(450f, 450f, 450f);
        floatCard.transform.localPosition = Vector3.zero;

        // 换层级
        UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(floatCard, "UI3dCardFloat");

        // 删除脚本
        if (floatCard.GetComponent<CardItem>() != null)
        {
            // Only the clone loses its CardItem; the source object keeps it, which FreshDetail
            // uses for elites.
            Destroy(floatCard.GetComponent<CardItem>());
        }


        if (needReOrignCard)
            mOrignCard = card;
        mCDItemCard = mData;
        mLType = cardType;

        isOwn = own;

        SetInfo();
    }

    /// <summary>
    /// Unlike ShowFollowerCard, this leaves mOrignCard and isOwn unchanged and keeps CardItem on
    /// the clone.
    /// </summary>
    public void ShowDrugDetail(GameObject card, CDItemPotion mData, L_Type cardType)
    {
        if (floatCard != null)
        {
            Destroy(floatCard);
        }
        floatCard = Instantiate(card);
        floatCard.transform.SetParent(cardPos);
        floatCard.transform.localScale = new Vector3(450f,450f,450f);
        floatCard.transform.localPosition = Vector3.zero;
        // 换层级
        UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(floatCard, "UI3dCardFloat");
        mCDItemPotion = mData;
        mLType = cardType;
        SetInfo();
    }

    /// <summary>
    /// Cards and elites both read the card config by proto ID. If the item data is null, it returns
    /// before starting any refresh, so the panel keeps its previous contents.
    /// </summary>
    void SetInfo()
    {
        switch (mLType)
        {
            case L_Type.CARD:
                if (mCDItemCard == null)
                {
                    return;
                }
                mCardConfig = StaticDataMgr.mInstance.cardConfigDataMa[mCDItemCard.mProtoID];

                break;
            case L_Type.ELITE:
                if (mCDItemCard == null)
                {
                    return;
                }
                mCardConfig = StaticDataMgr.mInstance.cardConfigDataMa[mCDItemCard.mProtoID];
                break;
            case L_Type.SKILL:
                break;
            case L_Type.DRUG:
                if (mCDItemPotion == null)
                {
                    return;
                }
                mDrugConfig = StaticDataMgr.mInstance.drugConfigDataMap[mCDItemPotion.mProtoID];
                break;
        }
        // Both coroutines yield one frame before working, so they run on the next frame, in the
        // order started.
        StartCoroutine(FreshCardInfo());        
        StartCoroutine(FreshCardUIInfo());
    }

    /// <summary>
    /// Builds a GameCardObj by kind: cards become Soldier, elites Neutra, and potions Potion with
    /// mExpendmagic taken from the potion's usage count. It then calls SetCardInfo before
    /// ReceiveSkill; floatCard must carry a GameCardBase.
    /// </summary>
    IEnumerator FreshCardInfo()
    {
        yield return null;
        // 更新卡片战斗数据
        GameCardBase gameconfig = floatCard.GetComponent<GameCardBase>();
        GameCardObj objCfg = new GameCardObj();
        switch (mLType)
        {
            case L_Type.CARD:
                objCfg.mProtoID = mCDItemCard.mProtoID;
                objCfg.mType = EGameObjType.Soldier;
                break;
            case L_Type.ELITE:
                objCfg.mProtoID = mCDItemCard.mProtoID;
                objCfg.mType = EGameObjType.Neutra;
                break;
            case L_Type.DRUG:
                objCfg.mProtoID = mCDItemPotion.mProtoID;
                objCfg.mType = EGameObjType.Potion;
                objCfg.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[objCfg.mProtoID].mUsageCount;
                break;
        }
        gameconfig.SetCardInfo(objCfg);
        gameconfig.ReceiveSkill();
    }

    IEnumerator FreshCardUIInfo()
    {
        yield return null;
        // The flags are cleared first so that values from the previously shown item cannot carry
        // over.
        mCanUpgrade = false;
        mQualityPermit = false;
        mMoneyEnough = false;
        // Potions have no upgrade path, so the stat rows, arrow, card count and cost are hidden
        // and only the decompose button is shown.
        if (mLType == L_Type.DRUG)
        {
            mButton_Upgrade.SetActive(false);
            nextInfo[0].transform.parent.parent.gameObject.SetActive(false);
            curInfo[0].transform.parent.gameObject.SetActive(false);
            curInfo[1].transform.parent.gameObject.SetActive(false);
            arrow.SetActive(false);
            cardNumber.transform.parent.gameObject.SetActive(false);
            upgradeCost.transform.parent.parent.gameObject.SetActive(false);
            mButton_Dicompose.SetActive(true);

            curQ.sprite = H.GetResourceSprite(qualityPath+(mDrugConfig.mQuality+1), "");
            curQ.SetNativeSize();
            curInfo[2].text = mDrugConfig.CardIntro();
            skillName.text = mDrugConfig.Name;
            skillInfo.text = mDrugConfig.CardIntro();
        }
        else
        {
            // The config decides the kind here, overwriting the type the caller passed, so the
            // click handlers follow the config: a non-zero hook hero ID means CARD, zero means
            // ELITE.
            if (mCardConfig.mHookHeroID != 0)
            {
                mLType = L_Type.CARD;
                mButton_Dicompose.SetActive(!(mCardConfig.mHookHeroID == 0));
                mButton_Upgrade.SetActive(true);
                // For example, card quality 2, hero quality 3 and highest 4 give false on both
                // tests, so the card is permitted; card 3 and hero 2 gives true, so it is refused.
                if ((short)mCardConfig.mQuality > (ushort)HeroMgr.GetInstance().GetCurHero().mQuality || (short)mCardConfig.mQuality >= (short)mCardConfig.mHighestQuality)
                {
                    // 卡片品质大于当前英雄品质 则不可升级
                    mQualityPermit = false;
                }
                else
                {
                    mQualityPermit = true;
                }
            }
            else
            {
                mLType = L_Type.ELITE;
                mButton_Dicompose.SetActive(!(mCardConfig.mHookHeroID == 0));
                // For elites, the upgrade button shows only when the owned flag passed to
                // ShowFollowerCard is true.
                mButton_Upgrade.SetActive(mCardConfig.mHookHeroID==0 && isOwn);
                mQualityPermit = true;
            }
            nextInfo[0].transform.parent.parent.gameObject.SetActive(true);
            curInfo[0].transform.parent.gameObject.SetActive(true);
            curInfo[1].transform.parent.gameObject.SetActive(true);
            arrow.SetActive(true);
            cardNumber.transform.parent.gameObject.SetActive(true);
            upgradeCost.transform.parent.parent.gameObject.SetActive(true);

            curQ.sprite = H.GetResourceSprite(qualityPath+((short)mCardConfig.mQuality+1), "");
            curQ.SetNativeSize();
            curInfo[0].text = mCardConfig.mAttack.ToString();
            curInfo[1].text = mCardConfig.mHp.ToString();
            curInfo[2].text = mCardConfig.CardIntro();
            skillName.text = mCardConfig.SkillName;
            skillInfo.text = mCardConfig.CardIntro();
            cardNumber.text = "x" + mCDItemCard.mMaterialCardCount.ToString();
            // At top quality there is no next step, so the next column and the cost are hidden and
            // both flags are cleared.
            if (mCardConfig.mQuality == mCardConfig.mHighestQuality)
            {
                nextInfoTitle[0].transform.parent.gameObject.SetActive(false);
                upgradeCost.transform.parent.parent.gameObject.SetActive(false);
                mCanUpgrade = false;
                mQualityPermit = false;
            }
            else
            {
                // The next column shows the higher config's stats; its quality sprite uses that
                // config's quality plus one, as above.
                CardConfigData higherCard = mCardConfig.GetHigherQualityConfig();
                short nextQType = (short)higherCard.mQuality;
                nextQType += 1;
                nextQ.sprite = H.GetResourceSprite(qualityPath + (nextQType), "");
                nextQ.SetNativeSize();
                nextInfo[0].text = higherCard.mAttack.ToString();
                nextInfo[1].text = higherCard.mHp.ToString();
                nextInfo[2].text = higherCard.CardIntro();
                upgradeCost.text = mCardConfig.UpgradeCoinCnt.ToString();
            }
            int cardCurrentCount = mCDItemCard.mMaterialCardCount;
            int cardTotalNumber = mCardConfig.UpgradeBaseCnt;

            // Integer division: a count of 7 with a base of 5 gives 1, so the card can upgrade; a
            // count of 4 gives 0, so it cannot. For a positive base this means count is at least
            // base.
            if(mCardConfig.mQuality != mCardConfig.mHighestQuality && cardCurrentCount / cardTotalNumber >= 1)
            {
                mCanUpgrade = true;
            }
            else
            {
                mCanUpgrade = false;
            }

            // The account's money is compared with this card's coin cost, so 100 against a cost of
            // 100 counts as enough.
            if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney < mCardConfig.UpgradeCoinCnt)
            {
                mMoneyEnough = false;
            }
            else
            {
                mMoneyEnough = true;
            }
            // 升级按钮
            if (mQualityPermit)
            {
                if (mCanUpgrade)
                {
                    if (mMoneyEnough)
                    {
                        floatCard.GetComponent<SkillEffect>().CardUp.SetActive(true);
                    }
                    else
                    {
                        floatCard.GetComponent<SkillEffect>().CardUp.SetActive(false);
                    }
                }
                else
                {
                    floatCard.GetComponent<SkillEffect>().CardUp.SetActive(false);
                }
            }
            else
            {
                floatCard.GetComponent<SkillEffect>().CardUp.SetActive(false);
            }
            // This runs last, so the decompose button ends hidden for every card and elite,
            // whatever was set above.
            mButton_Dicompose.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the stored item data and resets isOwn to its default of true after closing the detail
    /// view.
    /// </summary>
    public void ClickBack()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
        MenuMgr.instance.CloseCardDetail();
        mCDItemCard = null;
        mCDItemPotion = null;
        isOwn = true;
    }

    /// <summary>
    /// Checks quality, then card count, then money, and shows the tip for the first check that
    /// fails. If all pass, it sends MsgUpgradeItemRequest with the item's instance ID. The elite
    /// branch skips the quality check.
    /// </summary>
    public void ClickUpgrade()
    {
        if (mLType == L_Type.CARD)
        {
            // || 卡片品质大于当前英雄品质 则不可升级
            if (mQualityPermit)
            {
                if (mCanUpgrade)
                {
                    if (mMoneyEnough)
                    {
                        MsgUpgradeItemRequest upgradeCard = new MsgUpgradeItemRequest();
                        upgradeCard.mItemID = mCDItemCard.mID;
                        ServerDataHandler.instance.SendMsg(upgradeCard);
                    }
                    else
                    {
                        ShowTip.mInstance.Show(StrMgr.Get(791), 1f);
                    }
                }
                else
                {
                    ShowTip.mInstance.Show(StrMgr.Get(856), 1f);
                }
            }
            else
            {
                ShowTip.mInstance.Show(StrMgr.Get(857), 1f);
            }
        }
        else
            if (mLType == L_Type.ELITE)
            {
                if (mCanUpgrade)
                {
                    if (mMoneyEnough)
                    {
                        MsgUpgradeItemRequest upgradeCard = new MsgUpgradeItemRequest();
                        upgradeCard.mItemID = mCDItemCard.mID;
                        ServerDataHandler.instance.SendMsg(upgradeCard);
                    }
                    else
                    {
                        ShowTip.mInstance.Show(StrMgr.Get(791), 1f);
                    }
                }
                else
                {
                    ShowTip.mInstance.Show(StrMgr.Get(856), 1f);
                }
            }
    }
    /// <summary>
    /// The visit is recorded for any kind, but only potions lead on. The confirm tip's callback
    /// sends a Resolve request for one unit, keyed by the potion config's ID.
    /// </summary>
    public void ClickDicompose()
    {
        GameStatistics.mInstance.VisitInterface(EGameInterface.Decompose);
        if (mLType == L_Type.DRUG)
        {
            if (mDrugConfig != null)
            {
                ShowTip.mInstance.ShowConsumeTip(StrMgr.Get(1368), delegate {
                    MsgMetallurgyRequest msgdeposit = new MsgMetallurgyRequest();
                    msgdeposit.mRequestType = MsgMetallurgyRequest.ERequestType.Resolve;
                    msgdeposit.mDrugProtoID = mDrugConfig.mID;
                    msgdeposit.mCount = 1;
                    ServerDataHandler.instance.SendMsg(msgdeposit);
                });
            }
        }
    }

    /// <summary>
    /// Reloads the item from ItemMgr by instance ID and shows it again, using the current clone as
    /// the source. Cards flag the hero UI as changed and refresh the follower list. Elites first
    /// update the source CardItem, keep mOrignCard, and refresh the elite list for that ID. Both
    /// paths play the upgrade sound and effect.
    /// </summary>
    public void FreshDetail()
    {
        switch (mLType)
        {
            case L_Type.CARD:
                ShowFollowerCard(floatCard, ItemMgr.GetInstance().cdItemCards[mCDItemCard.mID], mLType,isOwn);
                UIHero.Instance.isChange = true;
                UIFollowers.Instance.FreshFollowers();
                break;
            case L_Type.ELITE:
                // 更新数据
                mOrignCard.GetComponent<CardItem>().SetCDItemCard(ItemMgr.GetInstance().cdItemEliteCards[mCDItemCard.mID]);
                ShowFollowerCard(floatCard, ItemMgr.GetInstance().cdItemEliteCards[mCDItemCard.mID], mLType,isOwn, false);
                UIElite.Instance.FreshElite(mCDItemCard.mID);
                break;
        }
        BgmCtrl.instance.effectCtrl.PlayEffect("followerUpgrade");
        if (floatCard.GetComponent<SkillEffect>() != null)
        {
            floatCard.GetComponent<SkillEffect>().IntensifyCardEffect(false);
        }
    }

    /// <summary>
    /// Acts only for potions: it restarts the potion UI and lists any materials received. If a
    /// potion with the same static ID still exists, the panel stays open; otherwise it closes as
    /// ClickBack does, but isOwn is not reset.
    /// </summary>
    public void DiComposeEndFreshDetail(Dictionary<int, int> diCompose = null)
    {
        if (mLType == L_Type.DRUG)
        {
            UIDrug.Instance.OnRestart(0, UIID.EMPTY, 0);

            // 显示分解获得的材料
            if (diCompose != null)
            {
                string tempshow = StrMgr.Get(1388);
                foreach (int materialID in diCompose.Keys)
                {
                    // Each material goes on its own line as its name and count, so an entry with
                    // count 3 adds "Name x3".
                    tempshow += "\r\n" + StaticDataMgr.mInstance.materialDataMap[materialID].Name + " x" + diCompose[materialID];
                }
                ShowTip.mInstance.ShowConfirmTip(tempshow);
            }
            if (ItemMgr.GetInstance().GetCDPotionByStaticID(mDrugConfig.mID) != null)
            {
                // 如果存在 说明是分解了部分 不进行下面关闭
            }
            else
            {
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
                MenuMgr.instance.CloseCardDetail();
                mCDItemCard = null;
                mCDItemPotion = null;
            }
            BgmCtrl.instance.effectCtrl.PlayEffect("drugBreakdown");
        }
    }
}
