/*
 * Drives the create-player flow: OnRestart collects selectable heroes from the static config,
 * InitHero builds one clickable card per hero, and the choice then moves through a confirm window
 * and a name window. Clicking an unlocked card stores its id in heroID through ChoseHero.
 * ClickConfirm opens the name step. ClickNameConfirm validates the name and sends it to the server
 * with the hero's dynamic id. Hero portraits are loaded once in Awake, so they exist before any
 * OnRestart builds cards.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientNetMsg;
using UnityEngine.UI;
using DevelopEngine;

/// <summary>
/// Per-card references on the hero prefab, which InitHero fills for each selectable hero.
/// </summary>
public class HeroItems : MonoBehaviour //继承
{
    public Sprite[] sprite_littleIcon;
    public Image heroIcon;
    public Image littleIcon;
    public Text info;
    public GameObject mLock;
    public int id;
}

public class UICreatePlayer : MonoSingleton<UICreatePlayer>, IUIBase
{
    //界面内容物
    public List<GameObject> prefab_HeroList = new List<GameObject>();
    public GameObject prefab_Hero;
    public Transform content;
    private int heroID;
    private List<HeroConfigData> mCanSelectHeros = new List<HeroConfigData>();
    public List<Sprite> sprite_Hero = new List<Sprite>();
    /// <summary>
    /// The language is read when the instance is created, so later language changes do not alter
    /// which portrait folder InitImage loads from.
    /// </summary>
    private string mPath_Hero = StrMgr.language == Language.Chinese ? "Images/NewBarUI/Scene_PVP/tiaozhan_" : "Images/NewBarUI/Scene_PVP/En/tiaozhan_";

    /// <summary>
    /// 选择英雄的窗口
    /// </summary>
    public GameObject window_CreateHero;
    /// <summary>
    /// 弹出的确认窗口
    /// </summary>
    public GameObject window_ChooseHeroConfirm;

    /// <summary>
    /// 输入名字窗口
    /// </summary>
    public GameObject window_ChooseName;

    /// <summary>
    /// 名字输入框
    /// </summary>
    public InputField nameIn;  
    
    /// <summary>
    /// 随机的名字
    /// </summary>
    [HideInInspector]
    public List<string> mTmpNickNames;
    /// <summary>
    /// Next position in mTmpNickNames that DisplayName will show. ClickRandomName wraps it back to
    /// 0.
    /// </summary>
    int mTmpNameIndex;

    void Awake()
    {
        // CreateInstance runs before InitImage, and InitImage fills sprite_Hero before any card is
        // built.
        CreateInstance();
        InitImage();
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
        // mCanSelectHeros is cleared first, so every OnRestart rebuilds the selectable heroes
        // from scratch.
        mCanSelectHeros.Clear();
        foreach (var item in StaticDataMgr.mInstance.heroConfigDataMap.Values)
        {
            // Heroes marked SeeAndUnChoose still pass this filter, so they appear as locked cards
            // rather than being hidden.
            if (item.mInitCanBeSelected != GlobalDefine.EHeroChoose.UnChoose)
            {
                mCanSelectHeros.Add(item);
            }
        }
        Init();
    }

    void Init()
    {
        InitHero();
        window_ChooseHeroConfirm.transform.GetChild(1).GetComponent<Text>().text = StrMgr.Get("HeroConfirm");
        window_ChooseName.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = StrMgr.Get("CreatePlayer");
    }

    /// <summary>
    /// 通过路径加载图片
    /// </summary>
    void InitImage()
    {
        // Tries indices 0 to 2. A missing resource or a duplicate sprite is skipped, so
        // sprite_Hero can end up holding fewer than three entries.
        for (int i = 0; i < 3; i++)
        {
            string SpritePath = mPath_Hero + i;
            Sprite Image = Resources.Load<Sprite>(SpritePath);
            if (Image != null)
            {
                if (!sprite_Hero.Contains(Image))
                {
                    sprite_Hero.Add(Image);
                }
            }
        }
    }

    /// <summary>
    /// 初始化选择英雄界面
    /// </summary>
    void InitHero()
    {
        // Removes the cards from the previous OnRestart before new ones are created.
        UIUtil.ClearAllChildren(content);
        foreach (var item in mCanSelectHeros)
        {
            HeroItems go = GameObject.Instantiate(prefab_Hero).GetComponent<HeroItems>();
            go.transform.SetParent(content);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(1, 1, 1);

            // The last decimal digit of the hero id picks both sprites and the info text, so a
            // hero with mID 1002 uses index 2.
            int imageIndex = item.mID % 10;

            go.heroIcon.sprite = sprite_Hero[imageIndex];
            go.heroIcon.SetNativeSize();
            go.littleIcon.sprite = go.sprite_littleIcon[imageIndex];
            go.littleIcon.SetNativeSize();

            if (item.mInitCanBeSelected != GlobalDefine.EHeroChoose.SeeAndUnChoose)
            {
                go.mLock.SetActive(false);
                // Copies the id for the click lambda, which passes it to ChoseHero; ChoseHero then
                // stores it in the heroID field.
                int heroID = item.mID;
                go.heroIcon.GetComponent<Button>().onClick.AddListener(() => { ChoseHero(heroID); });
            }
            else
            {
                go.mLock.SetActive(true);
                go.heroIcon.GetComponent<Button>().onClick.AddListener(() => { ShowTip.mInstance.Show(StrMgr.Get("NotOpen"), 1.0f); });
            }

            go.id = item.mID;

            // Indices 0 to 2 get a localized description. Index 3 and any other value keep the
            // prefab's existing text.
            switch (imageIndex)
            {
                case 0:
                    go.info.text = StrMgr.Get("Hero_Test1");
                    break;
                case 1:
                    go.info.text = StrMgr.Get("Hero_Test2");
                    break;
                case 2:
                    go.info.text = StrMgr.Get("Hero_Test3");
                    break;
                case 3:
                    break;
            }
            prefab_HeroList.Add(go.gameObject);
        }
    }

    /// <summary>
    /// 选择英雄
    /// </summary>
    public void ChoseHero(int id)
    {
        heroID = id;
        window_ChooseHeroConfirm.SetActive(true);
    }

    /// <summary>
    /// 点击确认按钮
    /// </summary>
    public void ClickConfirm()
    {
        window_CreateHero.SetActive(false);
        window_ChooseHeroConfirm.SetActive(false);
        window_ChooseName.SetActive(true);
    }

    public void ClickCancel()
    {
        window_ChooseHeroConfirm.SetActive(false);
    }

    /// <summary>
    /// 设置昵称以及确认首次选择英雄请求
    /// </summary>
    public void SetNickNameAndChoosenHeroRequest()
    {
        MsgSetNickNameAndFirstHeroRequest req = new MsgSetNickNameAndFirstHeroRequest();
        // The selection is stored by static config id and converted to the hero's dynamic id only
        // when the request is built.
        req.FillWith(nameIn.text, HeroMgr.GetInstance().GetDynamicIDByStaticID(heroID));

        ServerDataHandler.instance.SendMsg(req);
    }

    /// <summary>
    ///随机名字
    /// </summary>
    public void ClickRandomName()
    {
        // With no cached names, this click only sends a request and changes no text. With three
        // cached names, later clicks show names 0, 1, 2 and then 0 again.
        if (mTmpNickNames == null || mTmpNickNames.Count == 0)
            GetRandomNickNameRequest();
        else if (mTmpNameIndex < mTmpNickNames.Count)
            DisplayName();
        else
        {
            mTmpNameIndex = 0;
            DisplayName();
        }
    }

    public void DisplayName()
    {
        // Post-increment shows the current name and advances the index in one step.
        nameIn.text = mTmpNickNames[mTmpNameIndex++];
    }

    /// <summary>
    /// 随机名字请求
    /// </summary>
    public void GetRandomNickNameRequest()
    {
        MsgGetRandomNickNameRequest req = new MsgGetRandomNickNameRequest();
        ServerDataHandler.instance.SendMsg(req);
    }


    /// <summary>
    /// 点击名字确认
    /// </summary>
    public void ClickNameConfirm()
    {
        if (!CheckNickNameValid())
            return;

        SetNickNameAndChoosenHeroRequest();
    }

    /// <summary>
    /// 昵称是否合法
    /// </summary>
    /// <returns></returns>
    public bool CheckNickNameValid()
    {
        // Accepts lengths 3 to 8 inclusive, counted in UTF-16 characters. Any other length shows a
        // tip and blocks the request.
        if (nameIn.text.Length < 3 || nameIn.text.Length > 8)
        {
            ShowTip.mInstance.Show(StrMgr.Get("CreatePlayerTip"), 1.0f);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 关闭创建角色
    /// </summary>
    public void CloseCreatePlayer()
    {
        // Closes this screen first, then shows the announcement. After that it opens the daily
        // reward screen if a reward exists, and otherwise may start the first battle.
        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
        //新手玩家公告
        AnnouceMgr.GetInstance().ShowLoginAnnoucement();
        //每日奖励
        if (DailyLoginRewardMgr.GetInstance().ExistReward())
            MenuMgr.instance.SwitchToSubUIByID(UIID.DAILYLOGINREWARD);
        //新手教程
        else
        {
            //没有教程，没有奖励，自动进行战斗
            if(PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 0 && StageMgr.GetInstance().mCurStageID == 0)
            {
                GlobalDefine.EIdentityIDState IDState = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mIdentityIDState;
                // Accounts without an ID or under 18 return here and skip the automatic first
                // battle.
                if (IDState == GlobalDefine.EIdentityIDState.NoID || IDState == GlobalDefine.EIdentityIDState.LessThan18)
                    return;

                EventMgr.FireEvent("Event_FirstFighting", "Event_FirstFighting");
                FirstGoToMap.canMoveView = false;
                FirstGoToMap.GudieIsMove = false;
                MenuSkip.mInstance.ToturialBtnShow();
            }
        }
    }
}
