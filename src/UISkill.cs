/*
 * Runs the skill screen: a fixed tree of slots for the current hero, a skill points label and the
 * SkillDetailItems panel. Awake loads the hero, quality and skill icon sprites once. Each
 * OnRestart clears the selection, refreshes points and rewrites every slot in place, from the
 * hero's owned skills or, for slots not held, from the static config. Picking a slot marks it and
 * hands it to the detail panel, and the upgrade callback rebuilds the tree, then redraws the
 * detail.
 */
using System.Collections.Generic;
using UnityEngine;
using DevelopEngine;
using UnityEngine.UI;
using ClientNetMsg.DataDef;

public class UISkill : MonoSingleton<UISkill>, IUIBase
{
    void Awake()
    {
        UISkill.CreateInstance();
        InitImage();
        mTitle.text = StrMgr.Get(213);
    }


    /// <summary>
    /// The highlighted slot, kept so its highlight can be turned off on the next pick or restart.
    /// </summary>
    SkillItems mChooseItems;

    public Image mHeroIcon;

    List<Sprite> mSprite_QIcon = new List<Sprite>();
    string mPath_QIcon = "Images/NewBarUI/Scene_Skill/pinzhi_";

    public GameObject mPrefab_SkillCard;

    List<Sprite> mSprite_HeroIcon = new List<Sprite>();
    string mPath_HeroIcon = "Images/NewBarUI/Scene_Skill/jinengtouxiang_";

    /// <summary>
    /// Skill icons keyed by hero number, then tree branch, then a list over slots.
    /// </summary>
    Dictionary<int, Dictionary<int, List<Sprite>>> mSprite_SkillIcon = new Dictionary<int, Dictionary<int, List<Sprite>>>();
    string mPath_SkillIcon = "Images/NewBarUI/Scene_Skill/";

    public Transform mContent_SkillTree;//固定位置技能展示部分

    public SkillDetailItems mSkillDetail;//技能详情部分

    public Text mSkillPoints;

    public Text mTitle;
    

    /// <summary>
    /// Owned skills of the current hero, reloaded by InitSkill and searched by GetCDSkill.
    /// </summary>
    List<CDItemSkill> cdItemSkills = new List<CDItemSkill>();

    Color grey = new Color(0.3f, 0.3f, 0.3f, 1); 
    Color white = new Color(1f, 1f, 1f, 1);

    public GameObject GetCanvasObj()
    {
        throw new System.NotImplementedException();
    }

    public void OnQuit()
    {
        return;
    }

    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
        Init();
    }

    /// <summary>
    /// Hero icons use suffixes 0–2 and quality frames 0–7; a sprite that fails to load or repeats
    /// is left out, so list positions match suffixes only when every file loads.
    /// </summary>
    void InitImage()
    {
        for (int i = 0; i < 3; ++i)
        {
            string path = mPath_HeroIcon + i;
            Sprite sprite = Resources.Load<Sprite>(path);
            if (sprite != null)
            {
                if (!mSprite_HeroIcon.Contains(sprite))
                {
                    mSprite_HeroIcon.Add(sprite);
                }
            }
        }

        for (int i = 0; i < 8; ++i)
        {
            string path = mPath_QIcon + i;
            Sprite sprite = Resources.Load<Sprite>(path);
            if (sprite != null)
            {
                if (!mSprite_QIcon.Contains(sprite))
                {
                    mSprite_QIcon.Add(sprite);
                }
            }
        }

        for (int i = 0; i < 3; ++i)
        {
            mSprite_SkillIcon.Add(i, new Dictionary<int, List<Sprite>>());
            string iconsName = string.Empty;
            if (i == 0)
            {
                iconsName = "zhouxinglong";
            }
            else if (i == 1)
            {
                iconsName = "shalin";
            }
            else if (i == 2)
            {
                iconsName = "sitan";
            }
            for (int j = 0; j < 4; ++j)
            {
                mSprite_SkillIcon[i].Add(j, new List<Sprite>());
                for (int k = 0; k < 3; ++k)
                {
                    // File numbers start at 1: branch j = 1 and slot k = 2 load the path ending in
                    // the hero's name followed by "2_3".
                    string path = mPath_SkillIcon + iconsName + "/" + iconsName + (j + 1) + "_" + (k + 1);
                    Sprite sprite = Resources.Load<Sprite>(path);
                    if (sprite != null)
                    {
                        if (!mSprite_SkillIcon[i][j].Contains(sprite))
                        {
                            mSprite_SkillIcon[i][j].Add(sprite);
                        }
                    }
                }
            }

        }

    }

    void Init()
    {
        // The old highlight is turned off before the field is cleared, so no slot stays marked
        // after a restart.
        if (mChooseItems != null)
        {
            mChooseItems.Choose(false);
            mChooseItems = null;
        }
        FreshCurAccountSkillPoints();
        InitSkill();

    }

    void InitSkill()
    {
        cdItemSkills = HeroMgr.GetInstance().GetCurHeroOwnSkills();

        //该为树形图显示
        ClientNetMsg.DataDef.CDHero mCurrentHeroData = HeroMgr.GetInstance().GetCurHero();
        if (mCurrentHeroData == null)
        {
            return;
        }
        // The last decimal digit of the hero's proto id picks the icon set: proto id 1012 gives
        // hero number 2.
        CreateHeroSkillTree(mCurrentHeroData.mProtoID % 10);
    }

    void CreateHeroSkillTree(int heroNum)
    {

        mHeroIcon.sprite = mSprite_HeroIcon[heroNum];//选择载入的头像

        // Children of mContent_SkillTree are branches and their children are slots; branch i and
        // slot j match mBranchID i+1 and mSkillNum 200+j, so branch 2, slot 1 means mBranchID 3
        // and mSkillNum 201.
        for (int i = 0; i < mContent_SkillTree.childCount; i++)
        {
            Transform skillBranch = mContent_SkillTree.GetChild(i);
            for (int j = 0; j < skillBranch.childCount; j++)
            {
                SkillItems mButton = skillBranch.GetChild(j).GetComponent<SkillItems>();



                CDItemSkill mCDSkill = GetCDSkill(i, j);

                SkillCardData mSkillConf = null;
                if (mCDSkill != null)
                {
                    // A held skill takes its config by proto id; otherwise the config for the
                    // current hero at the same branch and slot is used.
                    mSkillConf = StaticDataMgr.mInstance.skillCardDataMap[mCDSkill.mProtoID];
                }
                else
                {
                    mSkillConf = GetSkillCardConfigAtNullCDItem(i, j);
                }
                //查表获取信息
                mButton.mSkillIcon.sprite = mSprite_SkillIcon[heroNum][i][j];
                // The quality enum value indexes the frame list directly.
                mButton.mSkillQ.sprite = mSprite_QIcon[(short)mSkillConf.mQuality];
                mButton.mSkillData = mSkillConf;

                if (mCDSkill == null)
                {
                    mButton.mIsOwn = false;
                }
                else
                {
                    mButton.mIsOwn = true;
                }

                // Held skills get a white icon and others grey; the equipped mark follows
                // JudgeCurHeroBindSkill for held skills and is off otherwise.
                CheckSkillOwnState(mButton);

                if (mCDSkill != null)
                {
                    mButton.mIsEquiping = HeroMgr.GetInstance().JudgeCurHeroBindSkill(mCDSkill.mID);
                }
                else
                {
                    mButton.mIsEquiping = false;
                }

                CheckSkillEquipState(mButton);
            }
        }
    }

    void CheckSkillOwnState(SkillItems items)
    {
        if (items.mIsOwn)
        {
            items.mSkillIcon.color = white;
        }
        else
        {
            items.mSkillIcon.color = grey;
        }
    }

    void CheckSkillEquipState(SkillItems items)
    {
        items.mIsEquip.SetActive(items.mIsEquiping);
    }


    /// <summary>
    /// Returns the first owned skill whose config sits at this branch and slot, or null.
    /// </summary>
    CDItemSkill GetCDSkill(int branchID, int sordID)
    {
        foreach (var skill in cdItemSkills)
        {
            var tableSkill = StaticDataMgr.mInstance.skillCardDataMap[skill.mProtoID];
            if (tableSkill.mBranchID == (branchID + 1) && tableSkill.mSkillNum == (200 + sordID))
            {
                return skill;
            }
        }

        return null;
    }

    /// <summary>
    /// Scans every config for one hooked to the current hero's proto id at this branch and slot,
    /// returning null if none matches.
    /// </summary>
    SkillCardData GetSkillCardConfigAtNullCDItem(int branchID, int sordID)
    {
        foreach (var skill in StaticDataMgr.mInstance.skillCardDataMap.Values)
        {
            if (((HeroMgr.GetInstance().GetCurHero().mProtoID == skill.mHookHeroID)) && (skill.mBranchID == (branchID + 1) && skill.mSkillNum == (200 + sordID)))
            {
                return skill;
            }
        }

        return null;
    }

    /// <summary>
    /// mItems is set before ShowDetail because ShowDetail returns early while it is null.
    /// </summary>
    public void ShowSkillCardDetail(SkillItems items)
    {
        mSkillDetail.mItems = items;
        if (mChooseItems != null)
        {
            mChooseItems.Choose(false);
        }
        mChooseItems = items;
        mChooseItems.Choose(true);
        mSkillDetail.ShowDetail();
    }

    //刷新当前账户
    public void FreshCurAccountSkillPoints()
    {
        // The label keeps its old text when there is no account.
        CDAccount mAccount = PlayerMgr.GetInstance().mLocalPlayer.GetAccount();
        if (mAccount != null)
        {
            mSkillPoints.text = mAccount.mSkillPoints.ToString();
        }

        return;
    }

    //刷新当前账户技能界面和下方面板(升级回调函数)
    public void FreshSkillTreeandSkillDetail()
    {
        // CreateHeroSkillTree rewrites the same SkillItems objects, so the detail panel's mItems
        // already holds the refreshed data when ShowDetail redraws.
        InitSkill();
        mSkillDetail.ShowDetail();
        BgmCtrl.instance.effectCtrl.PlayEffect("skillUpgrade", false);
    }
    public void ClickBack()
    {
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false);
        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
    }
}
