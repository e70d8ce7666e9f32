/*
 * Runs the hero selection screen. Each reopen reads the current hero, builds one portrait per
 * selectable hero config, and unshades only the hero in use. A portrait click stores its dynamic
 * ID in curChooseHeroID. ClickSwitchHero then sends a choose-hero request when that ID differs
 * from the current hero, after first setting isChange and curHero. FreshChoseHeroUI redraws the
 * shades and background from the account's current hero ID, and the remaining buttons open the
 * followers, elite, skill and drug sub-menus.
 */
using UnityEngine;
using DevelopEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientNetMsg;
using ClientNetMsg.DataDef;

public class UIHero : MonoSingleton<UIHero>, IUIBase
{
    /// <summary>
    /// TitleWord
    /// </summary>
    public Text mTitle;
    /// <summary>
    /// 节点
    /// </summary>
    public Transform heroContent;
    /// <summary>
    /// 周平
    /// </summary>
    public GameObject heroPrefabZhou;
    /// <summary>
    /// 沙林
    /// </summary>
    public GameObject heroPrefabShalin;
    /// <summary>
    /// 托尔
    /// </summary>
    public GameObject heroPrefabStan;
   

    /// <summary>
    /// Dynamic ID of the picked hero; Init resets it to 0 until a portrait is clicked.
    /// </summary>
    public int curChooseHeroID;
    public CDHero curHero;

    /// <summary>
    /// Set by ClickSwitchHero and cleared by UIFollowers.Init.
    /// </summary>
    public bool isChange;
    /// <summary>
    /// Portraits from the last build; the list is emptied whenever heroContent is cleared.
    /// </summary>
    private List<HeroChosseItems> heroIcons = new List<HeroChosseItems>();
    //HeroBG
    public Image mHeroBG;
    public List<Sprite> mList_HeroBG = new List<Sprite>();
    //HeroList
    public List<GameObject> HeroList = new List<GameObject>();
    //按钮变色
    public List<GameObject> mBtn = new List<GameObject>();

    void Awake()
    {
        MonoSingleton<UIHero>.CreateInstance();
        mTitle.text = StrMgr.Get(211);

        //英文
        if (StrMgr.language == ELanType.ELT_EN)
        {
            // In English, each button loses its sprite renderer and animation and shows its
            // English sprite at native size and unit scale.
            for (int i = 0; i < mBtn.Count; i++)
            {
                Destroy(mBtn[i].GetComponent<SpriteRenderer>());
                mBtn[i].GetComponent<Animator>().enabled = false;
                mBtn[i].transform.localScale = new Vector3(1, 1, 1);
                mBtn[i].GetComponent<Image>().color = new Color(255, 255, 255, 255);
                mBtn[i].GetComponent<Image>().sprite = mBtn[i].GetComponent<AutoLanguageTexture>().spriteEN;
                mBtn[i].GetComponent<Image>().SetNativeSize();
            }
        }
    }

    #region 接口
    public GameObject GetCanvasObj()
    {
        return null;
    }

    public void OnQuit()
    {
        // Only hides the object; fields and portraits remain until the next Init.
        gameObject.SetActive(false);
    }

    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
        Init();
    }
    #endregion

    #region 初始化

    private void Init()
    {
        curHero = HeroMgr.GetInstance().GetCurHero();
        // Resets the selection, so a switch needs a new portrait click after reopening.
        curChooseHeroID = 0;
        CreateHeroIcons();
        FreshChoseHeroUI();
    }

    //碰伤盒
    public void HeroColllider(bool tag)
    {
    }

    //创建人物头像
    private void CreateHeroIcons()
    {
        if (heroContent.childCount != 0)
        {
            UIUtil.ClearAllChildren(heroContent);
            heroIcons.Clear();
        }

        Dictionary<long, CDHero> heroList = HeroMgr.GetInstance().mHeroList;
        //英雄表
        Dictionary<int, HeroConfigData> heroConfigDataMap = StaticDataMgr.mInstance.heroConfigDataMap;
        HeroChosseItems item = null;

        //Size 用于可下拉滑动条
        heroContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 116 * heroList.Count);

        foreach (var data in heroConfigDataMap.Values)
        {
            //是否可被选择
            if (data.mInitCanBeSelected == 0)
            {
                continue;
            }

            // Each of these three config IDs has its own prefab; any other ID instantiates
            // nothing, and item keeps whatever it held before.
            switch (data.mID)
            {
                case 300000:
                    item = Instantiate(heroPrefabZhou).GetComponent<HeroChosseItems>();
                    break;
                case 300001:
                    item = Instantiate(heroPrefabShalin).GetComponent<HeroChosseItems>();
                    break;
                case 300002:
                    item = Instantiate(heroPrefabStan).GetComponent<HeroChosseItems>();
                    break;
                default:
                    break;
            }

            //储存英雄的GameObject，用于动态开启可以交互的英雄头像
            HeroList.Add(item.gameObject);

            item.transform.SetParent(heroContent);
            item.transform.localScale = new Vector3(1, 1, 1);
            item.transform.localPosition = Vector3.zero;
            // Stores the dynamic ID matching the static config ID, which the click handlers and
            // the switch request use.
            item.heroID = (int)HeroMgr.GetInstance().GetDynamicIDByStaticID(data.mID);
            item.choose.SetActive(false);

            // Owned heroes show their level, unlocked, and are unshaded only when in use; unowned
            // heroes show level 0, locked and shaded.
            if (HeroMgr.GetInstance().GetCDHeroByStaticID(data.mID) != null)
            {
                item.lvl.text = HeroMgr.GetInstance().GetCDHeroByStaticID(data.mID).mLevel.ToString();
                item.locking.SetActive(false);

                CheckWhetherCurHero(data.mID, item, true);

            }
            else
            {
                item.lvl.text = "0";
                item.locking.SetActive(true);

                CheckWhetherCurHero(data.mID, item, false);

            }

            heroIcons.Add(item);
        }

    }

    /// <summary>
    /// Unshades the portrait only for an owned hero whose dynamic ID equals the account's
    /// mCurHeroID; passing isCheck false always shades it.
    /// </summary>
    private void CheckWhetherCurHero(int id, HeroChosseItems heroItems, bool isCheck = true)
    {

        if (!isCheck)
        {
            heroItems.shade.SetActive(true);
            return;
        }

        int nNowHeroID = (int)(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID);
        if (nNowHeroID == HeroMgr.GetInstance().GetDynamicIDByStaticID(id))
        {
            heroItems.shade.SetActive(false);
        }
        else
        {
            heroItems.shade.SetActive(true);
        }
    }

    #endregion

    #region Button Event
    public void ClickBack()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
        // Quits to the main menu first, then disables the current sub-menu.
        MenuMgr.instance.QuitCurSubUI(UIQuitType.Q_MAIN, UIID.EMPTY);
        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
    }

    /// <summary>
    /// 点击人物头像
    /// </summary>
    /// <param name="items"></param>
    public void CLickHeroIcon(HeroChosseItems items)
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
        curChooseHeroID = items.heroID;

        foreach (var item in heroIcons)
        {
            item.choose.SetActive(item == items);
        }
    }

    /// <summary>
    /// 切换人物
    /// </summary>
    public void ClickSwitchHero()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
        // Picking the hero that is already in use returns before anything is sent.
        if (curChooseHeroID == HeroMgr.GetInstance().GetCurHero().mID)
        {
            return;
        }

        // Both fields are set here, before any reply arrives; the account's mCurHeroID that
        // FreshChoseHeroUI reads is not changed in this method.
        isChange = true;
        curHero = HeroMgr.GetInstance().GetCDHeroByDynamicID(curChooseHeroID);

        MsgChooseHeroRequest msg = new MsgChooseHeroRequest();
        msg.mHeroID = curChooseHeroID;
        ServerDataHandler.instance.SendMsg(msg);

    }
    #endregion

    #region 刷新英雄选择界面显示
    public void FreshChoseHeroUI()
    {
        int nNowHeroID = (int)(PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID);
        foreach (var item in heroIcons)
        {
            item.choose.SetActive(false);
            // Every choose marker is cleared, and only the portrait whose dynamic ID matches the
            // account's hero is unshaded.
            if (nNowHeroID == item.heroID)
            {
                item.shade.SetActive(false);
            }
            else
            {
                item.shade.SetActive(true);
            }
        }
        // The background is picked by the last digit of the current hero's proto ID; for example,
        // an ID ending in 1 uses mList_HeroBG[1].
        mHeroBG.sprite = mList_HeroBG[HeroMgr.GetInstance().GetCurHero().mProtoID%10];
    }

    public void ClickFollowers()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
        MenuMgr.instance.SwitchToSubUIByID(UIID.Followers);
    }
    public void ClickElite()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");

        MenuMgr.instance.SwitchToSubUIByID(UIID.Elite);
    }
    public void ClickSkill()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");

        MenuMgr.instance.SwitchToSubUIByID(UIID.SKILL);
    }
    public void ClickDrug()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");

        MenuMgr.instance.SwitchToSubUIByID(UIID.DRUG);

    }
    #endregion
}
