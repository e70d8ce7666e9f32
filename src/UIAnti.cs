/*
 * Modal notice about daily play-time limits. ShowAntiTip opens the panel, blocks map view movement
 * and clicks, pauses the camera animator and picks the text by identity state; ClickConfirm undoes
 * all of that and then, depending on the current stage and guide group, may fire the next tutorial
 * event and show the tutorial button. MoreThan18 opens the panel with whatever text it last held.
 */
using DevelopEngine;
using GlobalDefine;
using UnityEngine;
using UnityEngine.UI;

public class UIAnti : MonoSingleton<UIAnti>
{
    private void Awake()
    {
        CreateInstance();
    }

    public void ClickConfirm()
    {
        mAntiTip.SetActive(false);
        mIsAntiTipShow = false;
        FirstGoToMap.canMoveView = true;
        FirstGoToMap.canClick = true;
        mCameraAnimator.enabled = true;
        // Stage 0 at guide group 1 or below starts the first-fight tutorial and switches view
        // movement off again.
        if (StageMgr.GetInstance().mCurStageID == 0 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() <= 1)
        {
            FirstGoToMap.canMoveView = false;
            EventMgr.FireEvent("Event_FirstFighting", "Event_FirstFighting");
            FirstGoToMap.canMoveView = false;
            FirstGoToMap.GudieIsMove = false;
            MenuSkip.mInstance.ToturialBtnShow();
        }
        if (StageMgr.GetInstance().mCurStageID == 1)
        {
            // Stage 1 continues the follower tutorial when the guide group is 2 or the
            // skipped-tutorial group is 2.
            if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 2 || StageMgr.GetInstance().mSkipTutorialGroupID == 2)
            {
                FirstGoToMap.canMoveView = false;
                EventMgr.FireEvent("Event_GuideFollower", "Event_GuideFollower");
                FirstGoToMap.canMoveView = false;
                FirstGoToMap.GudieIsMove = false;
                MenuSkip.mInstance.ToturialBtnShow();
            }
        }
        if (StageMgr.GetInstance().mCurStageID == 1 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 2 && FirstGoToMap.GudieIsMove)
        {
            EventMgr.FireEvent("Event_GuideFollower", "Event_GuideFollower");
            FirstGoToMap.canMoveView = false;
            FirstGoToMap.GudieIsMove = false;
            MenuSkip.mInstance.ToturialBtnShow();
        }
        // Stage 2 at guide group 3 starts the drug-fox guide.
        if (StageMgr.GetInstance().mCurStageID == 2 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3)
        {
            EventMgr.FireEvent("Event_GuideDrugFox", "Event_GuideDrugFox");
            FirstGoToMap.canMoveView = false;
            FirstGoToMap.GudieIsMove = false;
            MenuSkip.mInstance.ToturialBtnShow();
        }
    }

    public void ShowAntiTip(EIdentityIDState state)
    {
        mAntiTip.SetActive(true);
        mIsAntiTipShow = true;
        FirstGoToMap.canMoveView = false;
        FirstGoToMap.canClick = false;
        mCameraAnimator.enabled = false;
        switch (state)
        {
            case EIdentityIDState.NoID:
                mAntiInfo.text = "您尚未通过实名验证，每天游戏在线3小时后收益减半，5小时后收益为零。为了不影响游戏体验，请尽快在登录界面进行验证。";
                break;
            case EIdentityIDState.LessThan18:
                mAntiInfo.text = "您未满18岁，每天游戏在线3小时后收益减半，5小时后收益为零。";
                break;
            case EIdentityIDState.MoreThan18:
                break;
        }
    }

    public GameObject mAntiTip;

    public Text mAntiInfo;

    /// <summary>
    /// True while the panel is up; both methods keep it in step.
    /// </summary>
    public bool mIsAntiTipShow;

    public Animator mCameraAnimator;
}
