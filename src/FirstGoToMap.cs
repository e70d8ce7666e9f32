/*
 * Rotates a map view around its vertical axis when the player drags horizontally, and starts
 * tutorial guide events based on the current stage ID and the local player's guide group ID. Start
 * and OnInit check the static chapter-return flags and whether a daily login reward is pending,
 * then fire one guide event through EventMgr; each firing sets canMoveView false and shows the
 * tutorial button. GoToMap switches canMoveView back on. Update runs CameraMoveDirection every
 * frame outside stage 0; it turns mouse or first-touch movement into fixed yaw steps and sets the
 * shared static canClick flag, which separates a drag from a tap.
 */
using UnityEngine;
using DevelopEngine.Common.Const;
using System;
public class FirstGoToMap : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one referenced.
    /// </summary>
    public static FirstGoToMap mInstance;
    /// <summary>
    /// Goes false once a held press moves more than 20 pixels horizontally from where it began. It
    /// goes back to true on release unless the anti-addiction tip is showing.
    /// </summary>
    public static bool canClick = true;
    bool isPressDown = false;
    float record;
    /// <summary>
    /// Horizontal mouse movement in pixels since the previous frame of a drag. Only its sign is
    /// used, to pick the rotation direction.
    /// </summary>
    public float minutsValue = 0;
    Animator mAnimator;
    float maxValue = 380;
    float minValue = 345;
    /// <summary>
    /// Degrees of yaw applied per frame of dragging, no matter how far the pointer moved.
    /// </summary>
    float moveSpeed = 2;
    /// <summary>
    /// Gates all drag handling. It is false while a guide event runs and true after GoToMap.
    /// </summary>
    public static bool canMoveView = false;
    public GameObject mGuideMgr;
    public GameObject mGuideMgr1;
    /// <summary>
    /// Cleared when the PvP menu guide fires, so that guide fires at most once per instance.
    /// </summary>
    bool isCanTrigger = true;
    /// <summary>
    /// Reset in Start. It stops OnInit from firing the follower guide again once Start or an
    /// earlier OnInit has fired it.
    /// </summary>
    public static bool GudieIsMove = true;
    /// <summary>
    /// Update fires the PvP menu guide only while this is true, and clears it when the guide fires.
    /// </summary>
    public static bool isCanDrap = false;
    /// <summary>
    /// Set when GoToMap shows the anti-addiction tip. It makes OnInit skip every guide check.
    /// </summary>
    public bool ShowTIp = false;
    /// <summary>
    /// Press-start and current positions, for touch (_T) and mouse (_M), compared in
    /// CameraMoveDirection to decide canClick.
    /// </summary>
    Vector3 posDown_T;
    Vector3 posRecord_T;
    Vector3 posDown_M;
    Vector3 posRecord_M;
   
    void Awake()
    {
        mInstance = this;
        // This Animator is disabled later, by GoToMap and by the first drag press.
        mAnimator = transform.GetComponent<Animator>();
    }
    // Use this for initialization
    void Start()
    {
        GudieIsMove = true;
        ShowTIp = false;
        #region First Get ItemSuipian
        // On a chapter return with no pending daily reward, fires the follower guide for stage 1,
        // guide group 2. It then clears the flag so the guide starts only once per return.
        if (StaticDataMgr.isChapterBack && !DailyLoginRewardMgr.GetInstance().ExistReward())
        {
            if (StageMgr.GetInstance().mCurStageID == 1 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 2)
            {
                EventMgr.FireEvent("Event_GuideFollower", "Event_GuideFollower");
                canMoveView = false;
                GudieIsMove = false;
                MenuSkip.mInstance.ToturialBtnShow();
                StaticDataMgr.isChapterBack = false;
            }
        }
        // Same pattern for stage 2, guide group 3, using its own return flag.
        if (StaticDataMgr.isChapterBackStage2 && !DailyLoginRewardMgr.GetInstance().ExistReward())
        {
            if (StageMgr.GetInstance().mCurStageID == 2 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3)
            {
                EventMgr.FireEvent("Event_GuideDrugFox", "Event_GuideDrugFox");
                canMoveView = false;
                MenuSkip.mInstance.ToturialBtnShow();
                StaticDataMgr.isChapterBackStage2 = false;
            }
        }
        #endregion
    }

    /// <summary>
    /// For yaw readings under 180 degrees, returns true once y reaches 20.59. For example, 25 gives
    /// true and 10 gives false.
    /// </summary>
    bool GetEulerAngles()
    {
        if (transform.eulerAngles.y >= 180)
        {
            if (transform.eulerAngles.y >= 380.59f)
            {
                return true;
            }
            return false;
        }
        else
        {
            if (transform.eulerAngles.y >= 20.59f)
            {
                return true;
            }
            return false;
        }
    }
    void Update()
    {
        // Stage 0 skips both drag rotation and the PvP guide check.
        if (StageMgr.GetInstance().mCurStageID == 0)
        {
            return;
        }
        CameraMoveDirection();
        // Fires the PvP menu guide only in stage 1 with guide group 3, once the yaw threshold is
        // reached and both one-shot flags are still set.
        if (GetEulerAngles() && isCanTrigger && isCanDrap)
        {
            if (StageMgr.GetInstance().mCurStageID == 1 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3)
            {
                isCanTrigger = false;
                EventMgr.FireEvent("Event_GuidePvpMenu", "Event_GuidePvpMenu");
                isCanDrap = false;
            }
        }
    }
    public void GuideActive()
    {
    }
    /// <summary>
    /// Guide checks run in order and are not exclusive, so several events can fire in one call when
    /// their conditions overlap.
    /// </summary>
    public void OnInit()
    {
        Debug.Log(PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID());
        if (ShowTIp)
        {
            return;
        }

        // In stage 0 with guide group 1 or 0 and a non-zero current hero ID, starts the
        // first-fight guide.
        if (!DailyLoginRewardMgr.GetInstance().ExistReward() && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 1 && StageMgr.GetInstance().mCurStageID == 0 )
        {
            if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentHeroID() != 0)
            {
                EventMgr.FireEvent("Event_FirstFighting", "Event_FirstFighting");
                canMoveView = false;
                MenuSkip.mInstance.ToturialBtnShow();
            }
        }
        if (!DailyLoginRewardMgr.GetInstance().ExistReward() && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 0 && StageMgr.GetInstance().mCurStageID == 0 && StageMgr.GetInstance().mCurStageID == 0 )
        {
            if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentHeroID() != 0)
            {
                EventMgr.FireEvent("Event_FirstFighting", "Event_FirstFighting");
                canMoveView = false;
                MenuSkip.mInstance.ToturialBtnShow();
            }
        }
        // Handles the follower guide when not returning from a chapter, the case that Start does
        // not cover. GudieIsMove keeps it from firing twice.
        if (!StaticDataMgr.isChapterBack &&!DailyLoginRewardMgr.GetInstance().ExistReward() && StageMgr.GetInstance().mCurStageID == 1 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 2)
        {
            if (GudieIsMove)
            {
                EventMgr.FireEvent("Event_GuideFollower", "Event_GuideFollower");
                canMoveView = false;
                GudieIsMove = false;
                MenuSkip.mInstance.ToturialBtnShow();
            }
        }
        #region First Get ItemSuipian
        // Non-return counterpart of the stage 2 check in Start. No one-shot flag is set here.
        if (!StaticDataMgr.isChapterBackStage2 && !DailyLoginRewardMgr.GetInstance().ExistReward())
        {
            if (StageMgr.GetInstance().mCurStageID == 2 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3)
            {
                EventMgr.FireEvent("Event_GuideDrugFox", "Event_GuideDrugFox");
                canMoveView = false;
                MenuSkip.mInstance.ToturialBtnShow();
            }
        }
        #endregion
        #region StageOne Lost to Evobottle
        // In stage 1, guide group 3, clears the stage-lost flag without firing any event.
        if (StageMgr.GetInstance().mCurStageID == 1 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3 && StageMgr.GetInstance().mLost)
        {
            StageMgr.GetInstance().mLost = false;
        }
        #endregion
    }
    
    /// <summary>
    /// Switches the background music, enables dragging and runs the anti-addiction check. For the
    /// NoID or LessThan18 identity state it shows the tip, sets ShowTIp and returns with the
    /// Animator still enabled. Otherwise the Animator is disabled.
    /// </summary>
    public void GoToMap()
    {
        BgmCtrl.instance.SwitchBgmByIndex(EBgmIndex.BAR, 1);

        canMoveView = true;



        
        DevelopEngine.MonoSingleton<CheckAnti>.Instance.CheckAntiStateShowTip();
        GlobalDefine.EIdentityIDState state = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mIdentityIDState;
        FreshEmailandTaskTip.instance.FreshEmailandTaaskTip();
        if (state == GlobalDefine.EIdentityIDState.NoID || state == GlobalDefine.EIdentityIDState.LessThan18)
        {
            DevelopEngine.MonoSingleton<UIAnti>.Instance.ShowAntiTip(state);
            ShowTIp = true;
            return;
        }
        mAnimator.enabled = false;
    }
    public void ShowTopItem()
    {

    }
    void OnMouseDown()
    {
        isPressDown = true;
    }
    void OnMouseUp()
    {
        isPressDown = false;
    }
    /// <summary>
    /// On press start with dragging allowed, stores the x used for per-frame deltas and both start
    /// positions, and disables the Animator.
    /// </summary>
    void CameraMoveDirection()
    {
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            if (canMoveView)
            {
                record = Input.mousePosition.x;
                mAnimator.enabled = false;
                if (Input.touchCount > 0)
                {
                    posDown_T = Input.touches[0].position;
                }
                posDown_M = Input.mousePosition;
            }
        }
        if (Input.GetMouseButton(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved))
        {
            if (!canMoveView)
            {
                return;
            }
            if (Input.touchCount > 0)
            {
                posRecord_T = Input.touches[0].position;
            }

            posRecord_M = Input.mousePosition;
            // Either the touch or the mouse moving far enough marks a drag. For example, a start x
            // of 100 and a current x of 125 differ by 25, which is over 20, so canClick becomes
            // false.
            if (Math.Abs(posRecord_T.x - posDown_T.x) > 20 || Math.Abs(posRecord_M.x - posDown_M.x) > 20)
            {
                canClick = false;
            }
            else
            {
                canClick = true;
            }
            minutsValue = Input.mousePosition.x - record;
            // Stored so the next frame measures only new movement.
            record = Input.mousePosition.x;
            // && binds tighter than ||. A positive delta lowers yaw by moveSpeed while yaw is
            // above minValue (345) or in 0–100. For example, 10 becomes 8, and 0 becomes -2, which
            // eulerAngles reads back as 358. From 346 the view steps to 344 and then stops.
            if (minutsValue > 0 && transform.eulerAngles.y > minValue || (minutsValue > 0 && transform.eulerAngles.y >= 0 && transform.eulerAngles.y < 100 ))
            {
                if (StageMgr.GetInstance().mCurStageID == 1 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3)
                {
                    // During the stage 1, group 3 guide, this direction is blocked while
                    // ToturialMgr's mTouchType is non-zero.
                    if (ToturialMgr.mInstance.mTouchType != 0)
                    {
                        return;
                    }
                }
                transform.rotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x, transform.eulerAngles.y - moveSpeed, transform.eulerAngles.z));
            }
            // A negative delta raises yaw by moveSpeed while yaw is between 300 and maxValue, or
            // below 20. For example, 18 becomes 20, and then it stops because 20 is not below 20.
            if (minutsValue < 0 && (transform.eulerAngles.y < maxValue && transform.eulerAngles.y > 300) || (minutsValue < 0 && transform.eulerAngles.y < 20))
            {
                transform.rotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + moveSpeed, transform.eulerAngles.z));
            }
        }
        if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
        {
            // While the anti-addiction tip is up, canClick keeps whatever value the drag left.
            if (!DevelopEngine.MonoSingleton<UIAnti>.Instance.mIsAntiTipShow)
            {
                canClick = true;
            }
        }
    }
    void Turn()
    {
        canClick = true;
    }
}
