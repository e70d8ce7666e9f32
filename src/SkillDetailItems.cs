/*
 * Shows the detail panel for one skill-tree slot and sends learn/upgrade or equip requests for it.
 * UISkill sets mItems and calls ShowDetail. ShowDetail clears the card mount, toggles widgets
 * through OpenSelf, spawns a 3D card from UISkill's prefab, and then fills the text, points bar
 * and button handlers in SetUISkillCardDetailInfo. That method stores the skill and config in
 * tableSkill and tableConfig and sets mCanUpgrade; the button handlers read all three at click
 * time. OnEnable blanks the panel until the next ShowDetail.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg.DataDef;

public class SkillDetailItems : MonoBehaviour
{
    public static SkillDetailItems mInstance;

    void Awake()
    {
        mInstance = this;
    }


    public Text mTitle;

    public Transform mCardPos;

    public Text mSliderPercent;

    public Button mButton_Upgrade;

    public Text mUpgradeCostNum;
    public Text mUpgradeInfo;

    public Button mButton_Equip;

    public CDItemSkill tableSkill;
    public SkillCardData tableConfig;

    [HideInInspector]
    public SkillItems mItems;

    /// <summary>
    /// Set by SetUISkillCardDetailInfo when the held points cover the cost; SendLearnSkillRequest
    /// only sends while it is true.
    /// </summary>
    bool mCanUpgrade;
    /// <summary>
    /// True only when the shown skill's quality is below the current hero's quality, as worked out
    /// at the end of SetUISkillCardDetailInfo.
    /// </summary>
    bool mQualityPermit;


    void OnEnable()
    {
        InitSelf();


    }


    /// <summary>
    /// Hides the title, bar, upgrade button, cost and intro groups and removes any spawned card;
    /// the equip button keeps its last state.
    /// </summary>
    void InitSelf()
    {
        mTitle.gameObject.SetActive(false);
        UIUtil.ClearAllChildren(mCardPos);
        mSliderPercent.transform.parent.gameObject.SetActive(false);
        mButton_Upgrade.gameObject.SetActive(false);
        mUpgradeCostNum.transform.parent.gameObject.SetActive(false);
        mUpgradeInfo.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Slots with mSkillNum 200 show only the title; all others show every group, though
    /// SetUISkillCardDetailInfo then hides the cost group again.
    /// </summary>
    void OpenSelf(SkillCardData data)
    {
        if (data.mSkillNum == 200)
        {
            mTitle.gameObject.SetActive(true);
            mSliderPercent.transform.parent.gameObject.SetActive(false);
            mButton_Upgrade.gameObject.SetActive(false);
            mUpgradeCostNum.transform.parent.gameObject.SetActive(false);
            mUpgradeInfo.transform.parent.gameObject.SetActive(false);
            mButton_Equip.gameObject.SetActive(false);
        }
        else
        {
            mTitle.gameObject.SetActive(true);
            mSliderPercent.transform.parent.gameObject.SetActive(true);
            mButton_Upgrade.gameObject.SetActive(true);
            mUpgradeCostNum.transform.parent.gameObject.SetActive(true);
            mUpgradeInfo.transform.parent.gameObject.SetActive(true);
            mButton_Equip.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns unchanged until UISkill has set mItems; owned slots fetch the held skill record so
    /// the panel can show the next level, while unowned ones pass null.
    /// </summary>
    public void ShowDetail()
    {
        if (mItems == null)
        {
            return;
        }

        if (mCardPos.childCount != 0)
        {
            UIUtil.ClearAllChildren(mCardPos);
        }

        var mcurSkillConf = mItems.mSkillData;
        var misOwnCurSkill = mItems.mIsOwn;



        OpenSelf(mcurSkillConf);

        GameObject card = GameObject.Instantiate(UISkill.Instance.mPrefab_SkillCard);
        card.transform.SetParent(mCardPos);
        card.transform.localPosition = new Vector3(0, 0, 0);
        card.transform.localScale = new Vector3(300, 300, 300);
        UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(card, "UI3dCardFloat");
        Game.GameCardBase c = card.GetComponent<Game.GameCardBase>();
        // The card shows the slot's config id as a skill: the proto id and type go on a new
        // GameCardObj before SetCardInfo and ReceiveSkill.
        var gameObj = new Game.GameCardObj();
        gameObj.mProtoID = mcurSkillConf.mID;
        gameObj.mType = Game.EGameObjType.Skill;
        c.SetCardInfo(gameObj);
        c.ReceiveSkill();

        if (!misOwnCurSkill)
        {
            SetUISkillCardDetailInfo(null, mcurSkillConf);
        }
        else
        {
            var mCDSkill = HeroMgr.GetInstance().GetCDSkillByConf(mcurSkillConf);
            SetUISkillCardDetailInfo(mCDSkill, mcurSkillConf);
        }
        
    }

    void SetUISkillCardDetailInfo(CDItemSkill mCDSkill, SkillCardData mSkillConf)
    {
        // The bar is the Image on the first child of the points text's parent, driven by
        // fillAmount rather than a Slider.
        var sliderImage = mSliderPercent.transform.parent.GetChild(0).GetComponent<Image>();
        tableSkill = mCDSkill;
        tableConfig = mSkillConf;

        // ShowDetail runs on every pick and every upgrade refresh, so old listeners are cleared or
        // each click would fire once per earlier showing.
        mButton_Equip.onClick.RemoveAllListeners();
        mButton_Upgrade.onClick.RemoveAllListeners();

        mTitle.text = mSkillConf.Name;
        int mhaveSkillPoints = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mSkillPoints;
        int mneedSkillPoints = 0;


        // Unowned: cost and intro come from this slot's own config, and equip only shows a tip.
        if (mCDSkill == null)
        {
            mneedSkillPoints = mSkillConf.mConsumePoint;

            mUpgradeCostNum.transform.parent.gameObject.SetActive(false);
            mUpgradeInfo.text = mSkillConf.CardIntro();
            mButton_Equip.onClick.AddListener(() =>
            {
                ShowTip.mInstance.Show(StrMgr.Get(1358), 1);
            });
        }
        else
        {
            // At the highest quality there is no next skill: its own cost and intro stand.
            SkillCardData next = HeroMgr.GetInstance().GetNextSkillCardConf(mCDSkill, mSkillConf) ?? mSkillConf;
            // Owned: cost and intro come from the next config up, so the panel shows what
            // upgrading gives.
            mneedSkillPoints = next.mConsumePoint;

            mUpgradeCostNum.transform.parent.gameObject.SetActive(false);
            mUpgradeInfo.text = next.CardIntro();

            mButton_Equip.onClick.AddListener(() =>
            {
                SendBindSkillRequest(tableSkill, tableConfig);
            });
        }

        // The handlers read tableSkill and tableConfig when clicked, so they use whatever the
        // latest call stored.
        mButton_Upgrade.onClick.AddListener(() =>
        {
            SendLearnSkillRequest(tableSkill, tableConfig);
        });


        // Integer division: 25 points against a cost of 10 gives 2, so the bar is full and
        // upgrading is allowed; 7 against 10 gives 0, so the fill is 7f/10f = 0.7 and mCanUpgrade
        // is false.
        if (mhaveSkillPoints / mneedSkillPoints >= 1)
        {
            sliderImage.fillAmount = 1;
            mCanUpgrade = true;
        }
        else
        {
            mCanUpgrade = false;
            sliderImage.fillAmount = ((float)mhaveSkillPoints / (float)mneedSkillPoints);
        }
        mSliderPercent.text = mhaveSkillPoints.ToString() + " / " + mneedSkillPoints;

        if ((short)mSkillConf.mQuality >= (int)HeroMgr.GetInstance().GetCurHero().mQuality)
        {
            mQualityPermit = false;
        }
        else
        {
            mQualityPermit = true;
        }
    }


    /// <summary>
    /// Unowned 200 sends its own id with Top, and unowned 201 or 202 send the id from
    /// GetLeafSkillBaseSkill with Left or Rigth. Owned skills send the held id with Left for 200
    /// and 201 and Rigth otherwise.
    /// </summary>
    public void SendLearnSkillRequest(CDItemSkill mCDSkill, SkillCardData mSkillConf)
    {
        if (mCanUpgrade)
        {
            ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest req = new ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest();
            if (mCDSkill == null)
            {
                if (mSkillConf.mSkillNum == 200)
                {
                    req.mSkillID = mSkillConf.mID;
                    req.mBranch = ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest.EBranch.Top;
                }
                else if (mSkillConf.mSkillNum == 201)
                {
                    req.mSkillID = SkillUI.Skill.GetInstance().GetLeafSkillBaseSkill(mSkillConf).mID;
                    req.mBranch = ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest.EBranch.Left;
                }
                else if (mSkillConf.mSkillNum == 202)
                {
                    req.mSkillID = SkillUI.Skill.GetInstance().GetLeafSkillBaseSkill(mSkillConf).mID;
                    req.mBranch = ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest.EBranch.Rigth;
                }
            }
            else
            {
                req.mSkillID = mCDSkill.mID;

                if (mSkillConf.mSkillNum == 200 || mSkillConf.mSkillNum == 201)
                {
                    req.mBranch = ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest.EBranch.Left;
                }
                else
                {
                    req.mBranch = ClientNetMsg.MsgSkillCardUpgradeOrDeblockingRequest.EBranch.Rigth;
                }
            }
            ServerDataHandler.instance.SendMsg(req);
        }
        else
        {
            ShowTip.mInstance.Show(StrMgr.Get(780), 1);
        }
    }

    /// <summary>
    /// Checks stop at the first failure, each with its own tip: skill not held, already bound to
    /// the current hero, or mSkillNum 200.
    /// </summary>
    void SendBindSkillRequest(CDItemSkill mCDSkill, SkillCardData mSkillConf)
    {
        //判断玩家是否拥有该技能
        if (mCDSkill == null)//如果玩家没有拥有技能
        {
            ShowTip.mInstance.Show(StrMgr.Get(1358), 1);
            return;
        }

        if (HeroMgr.GetInstance().JudgeCurHeroBindSkill(mCDSkill.mID))
        {
            ShowTip.mInstance.Show(StrMgr.Get(1359), 1);
            return;
        }

        if (mSkillConf.mSkillNum == 200)
        {
            ShowTip.mInstance.Show(StrMgr.Get(1360), 1);
            return;
        }

        ClientNetMsg.MsgChangeHeroSkillCardRequest req = new ClientNetMsg.MsgChangeHeroSkillCardRequest();
        req.mSkillID = mCDSkill.mID;

        if (HeroMgr.GetInstance().JudgeCurHeroBindSkill(mCDSkill.mID))
        {
            ShowTip.mInstance.Show(StrMgr.Get(1361), 1);
            return;
        }

        // The location is the config's branch less one: mBranchID 1 gives location 0 and mBranchID
        // 3 gives 2.
        req.mLocation = (ClientNetMsg.MsgChangeHeroSkillCardRequest.ELocation)(short)(mSkillConf.mBranchID - 1);
        ServerDataHandler.instance.SendMsg(req);
    }


    public void SliderValueChanged(float value)
    {
    }
}
