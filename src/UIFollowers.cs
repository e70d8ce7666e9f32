/*
 * Shows the current hero's follower cards. OnRestart runs Init, which records the visit, sets the
 * title, shows the hero's level and name, and rebuilds the cards; FreshFollowers redoes only the
 * hero info and the cards. Each card is a prefab placed in the content child with the same index.
 * It loses its touch handling, gets a non-draggable CardItem and soldier card info, and shows an
 * upgrade effect when the upgrade is affordable. The followers dictionary owns the spawned objects
 * so the next rebuild can destroy them.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientNetMsg.DataDef;
using ClientNetMsg;
using UnityEngine.UI;
using Game;

public class UIFollowers : DevelopEngine.MonoSingleton<UIFollowers>,IUIBase
{

    public Text title;
    public Text notice;
    public Text heroLvl;
    public GameObject[] heroName;
    public Transform content;
    public GameObject followerPrefab;

    /// <summary>
    /// Maps each spawned card object to its data; all keys are destroyed and the map emptied before
    /// each rebuild.
    /// </summary>
    private Dictionary<GameObject, CDItemCard> followers = new Dictionary<GameObject, CDItemCard>();

    //初始化ui
    private void Init()
    {
        GameStatistics.mInstance.VisitInterface(EGameInterface.Follows);
        title.text = StrMgr.Get(217);
        InitHeroInfo();

        CreateFollowers();

        // Clears the flag that UIHero.ClickSwitchHero sets.
        UIHero.Instance.isChange = false;
    }

    //初始化当前英雄信息
    private void InitHeroInfo()
    {
        foreach (GameObject item in heroName)
        {
            item.SetActive(false);
        }

        UIHero.Instance.curHero = HeroMgr.GetInstance().GetCurHero();
        CDHero cdHero = UIHero.Instance.curHero;
        if (cdHero == null)
        {
            // With no current hero, every name object stays hidden and the level text keeps its
            // old value.
            return;
        }
        heroLvl.text = cdHero.mLevel.ToString();
        // One name object is picked by the last decimal digit of the proto ID; for example, a
        // proto ID ending in 2 shows heroName[2].
        heroName[cdHero.mProtoID % 10].SetActive(true);
    }

    //生成卡牌，当换英雄时，清除之前英雄当前英雄卡牌，重新生成新的角色的卡牌
    private void CreateFollowers()
    {
        // Old cards are destroyed before the current hero's cards are spawned into the slots.
        if (followers.Count != 0)
        {
            foreach (GameObject item in followers.Keys)
            {
                Destroy(item);
            }
            followers.Clear();
        }

        List<CDItemCard> list = HeroMgr.GetInstance().GetCurHeroCards();
        for (int i = 0; i < list.Count; i++)
        {
            // Card i goes into the i-th child of content, so content needs at least as many
            // children as the hero has cards.
            CreateCard(content.GetChild(i), list[i]);
        }
    }

    //生成卡牌
    private void CreateCard(Transform parent, CDItemCard cdItem)
    {
        GameObject go = Instantiate(followerPrefab);
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(1, 1, 1);

        // Destroy takes effect at the end of the frame, after this setup finishes; together with
        // canDrag false it removes the card's touch and drag handling.
        Destroy(go.GetComponent<GameCardTouch>());

        FollowersUI.CardItem cardItem = go.AddComponent<FollowersUI.CardItem>();
        cardItem.SetCDItemCard(cdItem);
        cardItem.canDrag = false;

        GameCardBase gcb = go.GetComponent<GameCardBase>();
        // A new GameCardObj with only the proto ID and the Soldier type set is enough for
        // SetCardInfo and ReceiveSkill to fill the card.
        GameCardObj gco = new GameCardObj();
        gco.mProtoID = cdItem.mProtoID;
        gco.mType = EGameObjType.Soldier;
        gcb.SetCardInfo(gco);
        gcb.ReceiveSkill();
        CardUIUPEffect(go, cdItem);
        // Sets the UI layer on the card and on every child, not only the root.
        UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(go, "UI");
        followers.Add(go, cdItem);
    }

    //判断卡牌是否需要显示升级效果
    public void CardUIUPEffect(GameObject card, CDItemCard cdItem)
    {
        // Indexing the config map throws if the card's proto ID has no entry.
        CardConfigData cardConfigData = StaticDataMgr.mInstance.cardConfigDataMa[cdItem.mProtoID];
        int nMaterialCnt = cdItem.mMaterialCardCount;
        int baseCnt = cardConfigData.UpgradeBaseCnt;
        // Cards with a nonzero mHookHeroID must also not exceed the current hero's quality; other
        // cards skip that test. For example, with enough money and material, a hooked card of
        // quality 2 below its highest shows the effect only if the hero's quality is 2 or more.
        if (cardConfigData.mHookHeroID != 0)
        {
            if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney >= cardConfigData.UpgradeCoinCnt &&  // 金币足够
                            nMaterialCnt >= baseCnt &&                                                          // 卡牌数目够
                            (int)HeroMgr.GetInstance().GetCurHero().mQuality >= (int)cardConfigData.mQuality &&      // 英雄的品质 >= 卡牌的品质
                            cardConfigData.mQuality < cardConfigData.mHighestQuality)                   // 卡牌的品质没到最高品质
            {
                card.GetComponent<SkillEffect>().ShowCardUp();
            }
            else
            {
                card.GetComponent<SkillEffect>().CloseCardUp();
            }
        }
        else
        {
            if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mMoney >= cardConfigData.UpgradeCoinCnt &&  // 金币足够
                         nMaterialCnt >= baseCnt &&                                                         // 卡牌数目够
                         cardConfigData.mQuality < cardConfigData.mHighestQuality) // 卡牌的品质没到最高品质
            {
                card.GetComponent<SkillEffect>().ShowCardUp();
            }
            else
            {
                card.GetComponent<SkillEffect>().CloseCardUp();
            }
        }
    }

    #region Button Event
    public void ClickBack()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
        // Closes only this sub-menu, unlike UIHero.ClickBack, which also quits to the main menu.
        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
    }
    #endregion

    #region 接口
    public GameObject GetCanvasObj()
    {
        return null;
    }

    public void OnQuit()
    {
    }

    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
        // Every reopen rebuilds the whole view through Init.
        Init();
    }

    public void FreshFollowers()
    {
        // Rebuilds the hero info and cards without the visit record, title or isChange reset that
        // Init performs.
        InitHeroInfo();
        CreateFollowers();
    }

    #endregion
}
