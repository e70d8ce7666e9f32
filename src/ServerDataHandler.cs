/*
 * Receives the server messages the client handles and turns each one into updates to the data
 * managers, UI refreshes, tips and statistics calls. It also builds and sends the client's account
 * requests. OnEnable binds each message code to its handler through NetMgr, and OnDisable unbinds
 * the same list. Codes registered with the extra true flag also get SetHookInNet, which reopens
 * the send gate that SendMsg closes on each gated send, so only one gated request waits for its
 * reply at a time. A checkcode reply chooses which account request to send, and a successful login
 * starts the heartbeat. A time notice starts a local clock that also counts online minutes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ClientNetMsg;
using sfsdb;
using DevelopEngine;

/// <summary>
/// One component of this type is expected in the scene. Start stores it in the static instance, and
/// several handlers read their managers through instance, so they depend on Start having run before
/// their message arrives.
/// </summary>
public class ServerDataHandler : MonoBehaviour
{
    public static ServerDataHandler instance = null;
    /// <summary>
    /// These manager references are filled by initDataMgrs from each manager's GetInstance.
    /// Handlers write incoming data into them, for example mItemMgr for item notices and mEmailMgr
    /// for the mail list.
    /// </summary>
    public PlayerMgr mPlayrMgr;
    public HeroMgr mHeroMgr;
    public ItemMgr mItemMgr;
    public WarDataMgr mWarDataMgr;
    public StageMgr mStageMgr;
    public StoreMgr mStoreMgr;
    public AnnouceMgr mAnnounceMgr;
    public EmailMgr mEmailMgr;
    public TaskMgr mTaskMgr;
    public RankMgr mRankMgr;
    public DailyLoginRewardMgr mDailyLoginRewardMgr;
    public OnlineRewardMgr mOnlineRewardMgr;
    /// <summary>
    /// This is the local estimate of the server clock. SynchronizeServerTimeHandle sets it,
    /// GameOclockFly advances it one second at a time, and it is read through MRemoteTime.
    /// </summary>
    DateTime mRemoteTime;
    /// <summary>
    /// Stays false until the first time notice arrives. Until then, neither the server clock nor
    /// the online-minute count advances.
    /// </summary>
    private bool mOclockFly = false;
    /// <summary>
    /// Holds the fraction of a second that has not yet been added to mRemoteTime. Whole seconds are
    /// taken out one per frame.
    /// </summary>
    private float mTimeElapsed = 0;
    /// <summary>
    /// Static, so any code can read it without an instance. CaculateMin adds whole minutes to it,
    /// and MsgOnlineBonusNoticeHandler adds an offset from the server.
    /// </summary>
    public static int onlineMinutes = 0;
    /// <summary>
    /// Holds the seconds below one minute that have not yet been turned into onlineMinutes. It
    /// stays below 60 after each CaculateMin call.
    /// </summary>
    private double onlineSeconds = 0;

    // Hook out of the net so as to avoid the sending & receiving of the unnecessary net messages.
    bool mHookInNet = true;
    /// <summary>
    /// These public fields keep the last received message of their kind for other code to read.
    /// stageDataNotice and PVPDateNotice are replaced by every notice. EnterRTPVPGameRoomResponse
    /// is replaced only on an OK result. HeroDeadResponse is kept only when forwarding the message
    /// throws.
    /// </summary>
    public ClientNetMsg.MsgStageDataNotice stageDataNotice;
    public ClientNetMsg.MsgPVPDataNotice PVPDateNotice;
    public ClientNetMsg.MsgEnterRTPVPGameRoomResponse EnterRTPVPGameRoomResponse;
    public ClientNetMsg.MsgHeroDeadResponse HeroDeadResponse;

    #region Setup

    /// <summary>
    /// Registers every handler each time the component is enabled. Notices are registered without
    /// the flag, so they never reopen the send gate; most replies to client requests pass true.
    /// </summary>
    void OnEnable()
    {
        // The first block holds account, hero, item and card-group data pushes. They do not reopen
        // the gate because the client did not request them.
        AddNetResponseWork(EMsgCode.KickOffByServerNotice, BeKickAFKByServer);
        AddNetResponseWork(EMsgCode.AccountDataNotice, AccountDataNoticeResponse);
        AddNetResponseWork(EMsgCode.HeroDataNotice, HeroDataNoticeResponse);
        AddNetResponseWork(EMsgCode.ItemDataNotice, ItemDataNoticeResponse);
        AddNetResponseWork(EMsgCode.UniCardGroupDataNotice, UniCardGroupDataNoticeHandle);
        AddNetResponseWork(EMsgCode.AccountMemberUpdateNotice, MemberUpdateDataHandle);

        // Each account flow reply passes true, so its arrival reopens the gate closed by the
        // matching request in GetCheckCodeResponse's dispatch.
        AddNetResponseWork(EMsgCode.CheckcodeResponse, GetCheckCodeResponse, true);
        AddNetResponseWork(EMsgCode.CreateAccountResponse, RegisterResponse, true);
        AddNetResponseWork(EMsgCode.LoginResponse, LoginResponse, true);
        AddNetResponseWork(EMsgCode.QuickLoginResponse, QuickLoginResponse, true);
        // LoginFinishNotice has no flag. The gate is reopened by LoginResponse or
        // QuickLoginResponse, which come before it.
        AddNetResponseWork(EMsgCode.LoginFinishNotice, GetGameInfoFinsh);
        AddNetResponseWork(EMsgCode.ChangePasswordResponse, ResetPasswordResponse, true);
        AddNetResponseWork(EMsgCode.BindUDIDAccountResponse, BindAccountResponse, true);

        AddNetResponseWork(EMsgCode.GetRandomNickNameResponse, GetRandomNickNameResponse, true);
        AddNetResponseWork(EMsgCode.SetNickNameAndFirstHeroResponse, SetNickNameAndChoosenHeroResponse, true);
        AddNetResponseWork(EMsgCode.UpgradeCardResponse, CardUpgradeRequestResponse, true);
        AddNetResponseWork(EMsgCode.SetUniCardGroupResponse, SetUniCardGroupResponse, true);
        AddNetResponseWork(EMsgCode.ChangeCardGroupResponse, SetCurUniCardGroupDefaultResponse, true);

        AddNetResponseWork(EMsgCode.SkillCardUpgradeOrDeblockingResponse, SkillCardUpgradeResponse, true);
        AddNetResponseWork(EMsgCode.ChangeHeroSkillCardResponse, SkillCardBindHeroResponse, true);

        AddNetResponseWork(EMsgCode.SetPotionResponse, PoitionHookinHeroResponse, true);
        // The time notice is not a reply, so it does not touch the gate. Every arrival resets the
        // local clock.
        AddNetResponseWork(EMsgCode.GetSystemTimeNotice, SynchronizeServerTimeHandle);

        AddNetResponseWork(EMsgCode.UpgradePetResponse, FeedPetResponse, true);
        AddNetResponseWork(EMsgCode.UpgradePetAttributeResponse, UpgradePetAttrResponse, true);
        AddNetResponseWork(EMsgCode.ChangePetResponse, PetHookinHeroResponse, true);

        AddNetResponseWork(EMsgCode.ResetPetCDTimeResponse, DebugResetPetFeedTimeResponse, true);

        AddNetResponseWork(EMsgCode.ToStageResponse, EnterStageResponse, true);
        // StageDataNotice only stores the message in stageDataNotice. The reply to the stage
        // request reopens the gate and changes scene.
        AddNetResponseWork(EMsgCode.StageDataNotice, InitStageAndHeroInfo);
        AddNetResponseWork(EMsgCode.ExitStageResponse, EnterResultStage, true);
        AddNetResponseWork(EMsgCode.DrawCardsResponse, ShowChooseCardresult, true);
        AddNetResponseWork(EMsgCode.MetallurgyResponse, ComOrResolveResultResponse, true);
        AddNetResponseWork(EMsgCode.TaskDataNotice, TaskNoticeHandle);
        AddNetResponseWork(EMsgCode.GetTaskRewardResponse, GetTaskRewardResponseHandler, true);
        AddNetResponseWork(EMsgCode.ToNormalPVPResponse, PVPMatchResponseHandler, true);
        AddNetResponseWork(EMsgCode.NormalPVPListNotice, PVPMatchNoticeHandler);

        AddNetResponseWork(EMsgCode.ToPVPFightResponse, PVPFightResponseHandler, true);
        AddNetResponseWork(EMsgCode.PVPDataNotice, InitPvPHeroAndCardInfo);
        AddNetResponseWork(EMsgCode.NormalPVPFinishResponse, NormalPVPFinishResponseHandler, true);

        AddNetResponseWork(EMsgCode.StoreResponse, StoreConsumeResponseHandler, true);
        AddNetResponseWork(EMsgCode.BuyNormalPVPTimeResponse, ResetPVPMatchTimesResponseHandler, true);

        AddNetResponseWork(EMsgCode.ChooseHeroResponse, ChooseHeroResponseHandler, true);

        AddNetResponseWork(EMsgCode.RefreshRandomStoreResponse, FreshRandomStoreResponseHandler, true);
        AddNetResponseWork(EMsgCode.RandomStoreNotice, RandomStoreNoticeHandler);
        AddNetResponseWork(EMsgCode.ShoppingRandomStoreResponse, BuyRandomGoodsResponseHandler, true);
        AddNetResponseWork(EMsgCode.ShoppingGoldStoreResponse, BuyCoinResponseHandler, true);
        AddNetResponseWork(EMsgCode.ShoppingContributionStoreResponse, BuyContributeGoodsResponseHandler, true);
        AddNetResponseWork(EMsgCode.AnnouncementNotice, AnnouncementNoticeHandler);

        AddNetResponseWork(EMsgCode.AddDollarResponse, AddDollarResponseHandler, true);

        AddNetResponseWork(EMsgCode.MailListNotice, EmailListNoticeHandler);
        AddNetResponseWork(EMsgCode.MailOprResponse, MsgMailOprResponseHandler, true);

        AddNetResponseWork(EMsgCode.ChooseHeroEliteCardsResponse, MsgHeroEliteChangeResponseHandler, true);

        // The room-created notice leaves the gate alone. The enter-room reply and each turn reply
        // below reopen it, so each step of a live match can send its next request only after the
        // previous reply.
        AddNetResponseWork(EMsgCode.RTPVPCreateGameRoomNotice, MsgRTPVPCreateGameRoomNoticeHandler);
        AddNetResponseWork(EMsgCode.EnterRTPVPGameRoomResponse, MsgEnterRTPVPGameRoomResponseHandler, true);

        AddNetResponseWork(EMsgCode.ClientGetReadyResponse, MsgClientGetReadyResponseHandler, true);
        AddNetResponseWork(EMsgCode.IssueCardOverResponse, MsgIssueCardOverResponseHandler, true);
        AddNetResponseWork(EMsgCode.PlaceCardResponse, MsgPlaceCardResponseHandler, true);
        AddNetResponseWork(EMsgCode.PlaceCardOverResponse, MsgPlaceCardOverResponseHandler, true);
        AddNetResponseWork(EMsgCode.EndOfTurnResponse, MsgEndOfTurnResponseHandler, true);
        AddNetResponseWork(EMsgCode.PlayAnimationOverResponse, MsgPlayAnimationOverResponseHandler, true);
        AddNetResponseWork(EMsgCode.HeroDeadResponse, MsgHeroDeadResponseHandler, true);

        AddNetResponseWork(EMsgCode.HeroLevelPositionChangeNotice, MsgHeroLevelRankHandler);
        AddNetResponseWork(EMsgCode.RTPvpRankingsNotice, MsgRankListHandler);

        // PayNotice is a push and carries no flag, while PaymentResponse reopens the gate.
        AddNetResponseWork(EMsgCode.PayNotice, MsgPayNoticeHandler);
        AddNetResponseWork(EMsgCode.PaymentResponse, MsgPaymentResponseHandler, true);

        AddNetResponseWork(EMsgCode.DailyLoginNotic, MsgDailyLoginRewardNoticeHandler);
        AddNetResponseWork(EMsgCode.DailyLoginResponse, MsgDailyLoginRewardResponseHandler, true);

        AddNetResponseWork(EMsgCode.OnlineBonusNotice, MsgOnlineBonusNoticeHandler);
        AddNetResponseWork(EMsgCode.OnlineBonusResponse, MsgOnlineBonusResponseHandler, true);

        AddNetResponseWork(EMsgCode.StageStatusNotice, MsgStageStatusNoticeHandler);

        AddNetResponseWork(EMsgCode.CollectGoldMineNotice, MsgCollectGoldMineNoticeHandler);
        AddNetResponseWork(EMsgCode.CollectGoldMineResponse, MsgCollectGoldMineResponseHandler, true);

        AddNetResponseWork(EMsgCode.CancelEnemyResponse, MsgCancelEnemyResponseHandler, true);
        AddNetResponseWork(EMsgCode.TalkResponse, MsgTalkResponseHandler, true);
        AddNetResponseWork(EMsgCode.UpdateRTPvpHeroHPNotice, MsgUpdateHeroHp);

        AddNetResponseWork(EMsgCode.ResolveCardResponse, MsgResolveCardResponseHandler, true);

        AddNetResponseWork(EMsgCode.IdentityBindingResponse, MsgBindIDResponseHandler, true);
        AddNetResponseWork(EMsgCode.OpenShopCardPackageResponse, MsgOpenPackageResponseHandler, true);

        AddNetResponseWork(EMsgCode.TaskCompletedProgressNotice, MsgTashNotice);
        AddNetResponseWork(EMsgCode.ChannelGiftCodeResponse, MsgCheckGiftCodeAndGet, true);

        AddNetResponseWork(EMsgCode.FunctionSwitchNotice, MsgAllFunctionSwitchNotice);

        AddNetResponseWork(EMsgCode.ActivityNotice, MsgActivityNotice);
        AddNetResponseWork(EMsgCode.GetActivityItemResponse, MsgGetActivityRewardResponse, true);
    }

    /// <summary>
    /// Unbinds every handler when the component is disabled. The order differs from OnEnable, but
    /// each removal is keyed by code and delegate, so the order does not matter.
    /// </summary>
    void OnDisable()
    {
        // Each removal must pass the same flag as its registration in OnEnable. A gated code
        // removed with false would leave SetHookInNet attached to that message code in NetMgr.
        RemoveNetResponseWork(EMsgCode.KickOffByServerNotice, BeKickAFKByServer);
        RemoveNetResponseWork(EMsgCode.AccountDataNotice, AccountDataNoticeResponse);
        RemoveNetResponseWork(EMsgCode.HeroDataNotice, HeroDataNoticeResponse);
        RemoveNetResponseWork(EMsgCode.ItemDataNotice, ItemDataNoticeResponse);
        RemoveNetResponseWork(EMsgCode.UniCardGroupDataNotice, UniCardGroupDataNoticeHandle);
        RemoveNetResponseWork(EMsgCode.AccountMemberUpdateNotice, MemberUpdateDataHandle);

        RemoveNetResponseWork(EMsgCode.CheckcodeResponse, GetCheckCodeResponse, true);
        RemoveNetResponseWork(EMsgCode.CreateAccountResponse, RegisterResponse, true);
        RemoveNetResponseWork(EMsgCode.LoginResponse, LoginResponse, true);
        RemoveNetResponseWork(EMsgCode.QuickLoginResponse, QuickLoginResponse, true);
        RemoveNetResponseWork(EMsgCode.BindUDIDAccountResponse, BindAccountResponse, true);
        RemoveNetResponseWork(EMsgCode.LoginFinishNotice, GetGameInfoFinsh);

        RemoveNetResponseWork(EMsgCode.GetRandomNickNameResponse, GetRandomNickNameResponse, true);
        RemoveNetResponseWork(EMsgCode.SetNickNameAndFirstHeroResponse, SetNickNameAndChoosenHeroResponse, true);
        RemoveNetResponseWork(EMsgCode.UpgradeCardResponse, CardUpgradeRequestResponse, true);
        RemoveNetResponseWork(EMsgCode.SetUniCardGroupResponse, SetUniCardGroupResponse, true);
        RemoveNetResponseWork(EMsgCode.ChangeCardGroupResponse, SetCurUniCardGroupDefaultResponse, true);
        RemoveNetResponseWork(EMsgCode.ChangePasswordResponse, ResetPasswordResponse, true);

        RemoveNetResponseWork(EMsgCode.SkillCardUpgradeOrDeblockingResponse, SkillCardUpgradeResponse, true);
        RemoveNetResponseWork(EMsgCode.ChangeHeroSkillCardResponse, SkillCardBindHeroResponse, true);

        RemoveNetResponseWork(EMsgCode.SetPotionResponse, PoitionHookinHeroResponse, true);
        RemoveNetResponseWork(EMsgCode.GetSystemTimeNotice, SynchronizeServerTimeHandle);

        RemoveNetResponseWork(EMsgCode.UpgradePetResponse, FeedPetResponse, true);
        RemoveNetResponseWork(EMsgCode.UpgradePetAttributeResponse, UpgradePetAttrResponse, true);
        RemoveNetResponseWork(EMsgCode.ChangePetResponse, PetHookinHeroResponse, true);

        RemoveNetResponseWork(EMsgCode.ResetPetCDTimeResponse, DebugResetPetFeedTimeResponse, true);

        RemoveNetResponseWork(EMsgCode.ToStageResponse, EnterStageResponse, true);
        RemoveNetResponseWork(EMsgCode.StageDataNotice, InitStageAndHeroInfo);
        RemoveNetResponseWork(EMsgCode.ExitStageResponse, EnterResultStage, true);
        RemoveNetResponseWork(EMsgCode.DrawCardsResponse, ShowChooseCardresult, true);
        RemoveNetResponseWork(EMsgCode.MetallurgyResponse, ComOrResolveResultResponse, true);
        RemoveNetResponseWork(EMsgCode.TaskDataNotice, TaskNoticeHandle);
        RemoveNetResponseWork(EMsgCode.GetTaskRewardResponse, GetTaskRewardResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.ToNormalPVPResponse, PVPMatchResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.NormalPVPListNotice, PVPMatchNoticeHandler);
        RemoveNetResponseWork(EMsgCode.ToPVPFightResponse, PVPFightResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.PVPDataNotice, InitPvPHeroAndCardInfo);
        RemoveNetResponseWork(EMsgCode.NormalPVPFinishResponse, NormalPVPFinishResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.StoreResponse, StoreConsumeResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.BuyNormalPVPTimeResponse, ResetPVPMatchTimesResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.ChooseHeroResponse, ChooseHeroResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.RefreshRandomStoreResponse, FreshRandomStoreResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.RandomStoreNotice, RandomStoreNoticeHandler);
        RemoveNetResponseWork(EMsgCode.ShoppingGoldStoreResponse, BuyCoinResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.ShoppingRandomStoreResponse, BuyRandomGoodsResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.ShoppingContributionStoreResponse, BuyContributeGoodsResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.AnnouncementNotice, AnnouncementNoticeHandler);

        RemoveNetResponseWork(EMsgCode.AddDollarResponse, AddDollarResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.MailListNotice, EmailListNoticeHandler);
        RemoveNetResponseWork(EMsgCode.MailOprResponse, MsgMailOprResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.ChooseHeroEliteCardsResponse, MsgHeroEliteChangeResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.RTPVPCreateGameRoomNotice, MsgRTPVPCreateGameRoomNoticeHandler);
        RemoveNetResponseWork(EMsgCode.EnterRTPVPGameRoomResponse, MsgEnterRTPVPGameRoomResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.ClientGetReadyResponse, MsgClientGetReadyResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.IssueCardOverResponse, MsgIssueCardOverResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.PlaceCardResponse, MsgPlaceCardResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.PlaceCardOverResponse, MsgPlaceCardOverResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.EndOfTurnResponse, MsgEndOfTurnResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.PlayAnimationOverResponse, MsgPlayAnimationOverResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.HeroDeadResponse, MsgHeroDeadResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.HeroLevelPositionChangeNotice, MsgHeroLevelRankHandler);
        RemoveNetResponseWork(EMsgCode.RTPvpRankingsNotice, MsgRankListHandler);

        RemoveNetResponseWork(EMsgCode.PayNotice, MsgPayNoticeHandler);
        RemoveNetResponseWork(EMsgCode.PaymentResponse, MsgPaymentResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.DailyLoginNotic, MsgDailyLoginRewardNoticeHandler);
        RemoveNetResponseWork(EMsgCode.DailyLoginResponse, MsgDailyLoginRewardResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.OnlineBonusNotice, MsgOnlineBonusNoticeHandler);
        RemoveNetResponseWork(EMsgCode.OnlineBonusResponse, MsgOnlineBonusResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.StageStatusNotice, MsgStageStatusNoticeHandler);

        RemoveNetResponseWork(EMsgCode.CollectGoldMineNotice, MsgCollectGoldMineNoticeHandler);
        RemoveNetResponseWork(EMsgCode.CollectGoldMineResponse, MsgCollectGoldMineResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.CancelEnemyResponse, MsgCancelEnemyResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.TalkResponse, MsgTalkResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.UpdateRTPvpHeroHPNotice, MsgUpdateHeroHp);

        RemoveNetResponseWork(EMsgCode.ResolveCardResponse, MsgResolveCardResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.IdentityBindingResponse, MsgBindIDResponseHandler, true);
        RemoveNetResponseWork(EMsgCode.OpenShopCardPackageResponse, MsgOpenPackageResponseHandler, true);

        RemoveNetResponseWork(EMsgCode.TaskCompletedProgressNotice, MsgTashNotice);
        RemoveNetResponseWork(EMsgCode.ChannelGiftCodeResponse, MsgCheckGiftCodeAndGet, true);

        RemoveNetResponseWork(EMsgCode.FunctionSwitchNotice, MsgAllFunctionSwitchNotice);

        RemoveNetResponseWork(EMsgCode.ActivityNotice, MsgActivityNotice);
        RemoveNetResponseWork(EMsgCode.GetActivityItemResponse, MsgGetActivityRewardResponse, true);
    }

    #endregion

    /// <summary>
    /// Sets instance first, then initialises the managers, then hooks the SDK delegates. A logout
    /// leads to OnExitAccount, and a later login success leads to OnExitGame1.
    /// </summary>
    void Start()
    {
        instance = this;
        initDataMgrs();
        SdkDelegateMgr.mInstance.LogoutSuccessDelegateHandler += OnExitAccount;
        SdkDelegateMgr.mInstance.LoginSuccessDelegateHandler += OnExitGame1;
    }

    /// <summary>
    /// Runs when the SDK reports a logout. It logs the tutorial out if one exists and tells the
    /// server the client is leaving.
    /// </summary>
    void OnExitAccount()
    {
        if (ToturialMgr.mInstance != null)
        {
            ToturialMgr.mInstance.LogoutGame();
        }
        // The flag is set before the exit request. This lets OnExitGame1 recognise the next SDK
        // login as a re-login and reopen the gate.
        StaticDataMgr.mInstance.reLogintag = true;
        ClientNetMsg.MsgExitGameRequest ReConnPmsg = new ClientNetMsg.MsgExitGameRequest();
        // Uses SendMsg with its defaults. If connected and the gate is open, this send closes the
        // gate. No handler in this class is registered for a reply to the exit request.
        SendMsg(ReConnPmsg);
    }

    /// <summary>
    /// Runs on SDK login success. The sid array is not read. Only when OnExitAccount set reLogintag
    /// does it reopen the gate and clear the tag, so each logout allows one reopen.
    /// </summary>
    void OnExitGame1(String[] sid)
    {
        if (StaticDataMgr.mInstance.reLogintag)
        {
            mHookInNet = true;
            StaticDataMgr.mInstance.reLogintag = false;
        }
    }


    /// <summary>
    /// Called from Start and again from ReConnectNet. Each call fetches the twelve manager
    /// singletons and calls Init on each, in the order shown, before any handler uses them.
    /// </summary>
    public void initDataMgrs()
    {
        mPlayrMgr = PlayerMgr.GetInstance();
        mPlayrMgr.Init();

        mHeroMgr = HeroMgr.GetInstance();
        mHeroMgr.Init();
        
        mItemMgr = ItemMgr.GetInstance();
        mItemMgr.Init();

        mWarDataMgr = WarDataMgr.GetInstance();
        mWarDataMgr.Init();

        mStageMgr = StageMgr.GetInstance();
        mStageMgr.Init();

        mStoreMgr = StoreMgr.GetInstance();
        mStoreMgr.Init();

        mAnnounceMgr = AnnouceMgr.GetInstance();
        mAnnounceMgr.Init();

        mEmailMgr = EmailMgr.GetInstance();
        mEmailMgr.Init();

        mTaskMgr = TaskMgr.GetInstance();
        mTaskMgr.Init();

        mRankMgr = RankMgr.GetInstance();
        mRankMgr.Init();

        mDailyLoginRewardMgr = DailyLoginRewardMgr.GetInstance();
        mDailyLoginRewardMgr.Init();

        mOnlineRewardMgr = OnlineRewardMgr.GetInstance();
        mOnlineRewardMgr.Init();
    }

    /// <summary>
    /// Returns the client to the login screen. Outside the Menu scene it loads Menu with the BAR
    /// and LOGIN UIs. Inside Menu it closes the top menu if it is open, then switches to login. In
    /// both cases it calls initDataMgrs afterwards.
    /// </summary>
    public void ReConnectNet()
    {
        // The scene name must match "Menu" exactly, including case, for the in-place switch to be
        // used.
        if (GSceneMgr.instance.mCurSceneName != "Menu")
        {
            GSceneMgr.instance.GoToNextScene("Menu", UIID.BAR, UIID.LOGIN);
        }
        else
        {
            // The top menu is quit first so that the switch to LOGIN does not leave it showing
            // above the login UI.
            if (MenuMgr.instance.IsTopMenuActive())
            {
                TopMenuUI.TopMenu.instance.OnQuit();
            }

            MenuMgr.instance.SwitchToSubUIByID(UIID.LOGIN);
        }

        initDataMgrs();
    }

    /// <summary>
    /// 驱动服务器系统时钟 - 一秒一次
    /// </summary>
    void Update()
    {
        // Runs every frame. GameOclockFly does nothing until a time notice has set mOclockFly.
        GameOclockFly();
    }

    /// <summary>
    /// 计算服务器最新时间
    /// </summary>
    void GameOclockFly()
    {
        // Both the server clock and the online-minute count advance only after the first time
        // sync.
        if (mOclockFly)
        {
            mTimeElapsed += Time.deltaTime;
            CaculateMin();
            // The test is strictly greater than one. For example, 0.99 + 0.02 = 1.01 adds one
            // second and leaves 0.01. Only one second is added per frame, so a 2.5 s frame adds
            // one second and carries 1.5 into the next frames.
            if (mTimeElapsed > 1.0f)
            {
                mRemoteTime=mRemoteTime.AddSeconds(1);
                mTimeElapsed--;
            }
        }
    }

    /// <summary>
    ///计算在线时间
    /// </summary>
    void CaculateMin()
    {
        // Accumulates frame time. For example, 59.99 + 0.02 = 60.01 adds one minute and leaves
        // 0.01. A single frame longer than a minute still adds only one minute.
        onlineSeconds += Time.deltaTime;
        if (onlineSeconds >= 60)
        {
            onlineSeconds -= 60;
            onlineMinutes++;
        }
    }

    /// <summary>
    /// Returns the estimated server time. Before the first time notice it holds the default
    /// DateTime value.
    /// </summary>
    public DateTime MRemoteTime
    {
        get
        {
            return mRemoteTime;
        }
        private set
        {
        }
    }

    #region Communication

    /// <summary>
    /// Sends are gated by mHookInNet. If the client is not connected, or a gated request is still
    /// waiting for its reply, the message is dropped without error. needHookOut true closes the
    /// gate after sending; false sends without closing it.
    /// </summary>
    public void SendMsg(BaseCommon.MsgBase msg, bool needHookOut = true, bool encrypt = true, bool relieable = true, byte channel = 0)
    {
        // With no connection, the message is dropped and the gate keeps its state.
        if (!PlayerMgr.GetInstance().mConnected)
        {
            return;
        }

        // While the gate is closed, every message is dropped, including those with needHookOut
        // false. Only a reply registered with the flag, or OnExitGame1, opens it again.
        if (mHookInNet)
        {
            if (needHookOut)
            {
                UIUtil.Log("===HooK OUT NEt==");
                mHookInNet = false;
            }
            UIUtil.Log("====SendMsg========" + (EMsgCode)msg.mMsgCode);
            // The encryption, reliability and channel arguments go to NetMgr unchanged. This is
            // the only send path in the class apart from SendHeartbeat.
            NetMgr.mInstance.SendMsg(msg, encrypt, relieable, channel);
        }
    }

    /// <summary>
    /// The message is ignored. The signature only has to match NetMsgHandler so this method can be
    /// registered for any reply code.
    /// </summary>
    public void SetHookInNet(BaseCommon.MsgBase msg)
    {
        mHookInNet = true;
    }

    /// <summary>
    /// When needHookInNet is true, SetHookInNet is added for the code before the handler, so a
    /// reply both reopens the gate and runs its handler.
    /// </summary>
    public void AddNetResponseWork(EMsgCode msgID, NetMsgHandler handler, bool needHookInNet = false)
    {
        if (needHookInNet)
        {
            NetMgr.mInstance.AddNetMsgHandler(msgID, SetHookInNet);
        }
        NetMgr.mInstance.AddNetMsgHandler(msgID, handler);
    }

    /// <summary>
    /// Mirrors AddNetResponseWork. The flag decides whether SetHookInNet is also detached from the
    /// code.
    /// </summary>
    public void RemoveNetResponseWork(EMsgCode msgID, NetMsgHandler handler, bool needRemoveHookIn = false)
    {
        if (needRemoveHookIn)
        {
            NetMgr.mInstance.RemoveNetMsgHandler(msgID, SetHookInNet);
        }
        NetMgr.mInstance.RemoveNetMsgHandler(msgID, handler);
    }

    /// <summary>
    /// The first heartbeat goes out after 1 s, then one every 30 s. Each call replaces the schedule a
    /// previous login started. Both LoginResponse and QuickLoginResponse call it on OK.
    /// </summary>
    public void InvokeSendHeartbeat()
    {
        CancelInvoke("SendHeartbeat");
        InvokeRepeating("SendHeartbeat", 1.0f, 30.0f);
        UIUtil.Log("-------InvokeSendHeartbeat-----");
    }

    /// <summary>
    /// Called by name through InvokeRepeating. It sends straight through NetMgr, skipping the
    /// connection check and the gate, so heartbeats continue while a gated request waits.
    /// </summary>
    public void SendHeartbeat()
    {
        UIUtil.Log("-------SendHeartbeat-----");
        MsgHearBeatPing msg = new MsgHearBeatPing();
        NetMgr.mInstance.SendMsg(msg, true, true);
    }

    /// <summary>
    /// Every handler casts with as, which gives null when the message is of another type. Here only
    /// the two listed reasons show a tip; any other reason shows nothing, and this method does not
    /// disconnect.
    /// </summary>
    public void BeKickAFKByServer(BaseCommon.MsgBase msg)
    {
        MsgKickOffByServerNotice recvMsg = msg as MsgKickOffByServerNotice;
        UIUtil.Log("===BeKickAFKByServer===");
        switch (recvMsg.mReason)
        {
            case (int)MsgKickOffByServerNotice.EReason.AnotherLogin:
                ShowTip.mInstance.Show(StrMgr.Get(752));
                break;
            case (int)MsgKickOffByServerNotice.EReason.OutFor3Minute:
                ShowTip.mInstance.Show(StrMgr.Get(753));
                break;
        }
    }

    /// <summary>
    /// Stores the account first, because the channel SDK calls and FreshNumber below read account
    /// data through the managers.
    /// </summary>
    public void AccountDataNoticeResponse(BaseCommon.MsgBase msg)
    {
        MsgAccountDataNotice recvMsg = msg as MsgAccountDataNotice;
        instance.mPlayrMgr.SetLocalCDAccount(recvMsg.mAccount);

        // Registers the analytics profile using the account ID as a string.
        Umeng.GA.ProfileSignIn(recvMsg.mAccount.mAccountID.ToString());

        // Only these four version types notify the channel SDK. YJ and YJ_YY pass the same user
        // info, LorvitorPay passes null, and every other type skips the call.
        switch (StaticDataMgr.mInstance.eversionType)
        {
            case mEversionType.Quick:
                object[] param= {StaticDataMgr.mInstance.GetUserInfo()};
                ChannelsSdkMgr.GetInstance().EnterGame(param);
                break;
            case mEversionType.YJ:
                object[] param1 = { StaticDataMgr.mInstance.SFOnineUserinfo() };
                ChannelsSdkMgr.GetInstance().EnterGame(param1);
                break;
            case mEversionType.YJ_YY:
                object[] param4 = { StaticDataMgr.mInstance.SFOnineUserinfo() };
                ChannelsSdkMgr.GetInstance().EnterGame(param4);
                break;
            case mEversionType.LorvitorPay:
                ChannelsSdkMgr.GetInstance().EnterGame(null);
                break;
        }

        EventMgr.FireEvent("CheckWhetherFB");
        TopItemNumber.instance.FreshNumber();
        UIUtil.Log("----------AccountDataNoticeResponse-mAccountName---" + recvMsg.mAccount.mAccountName + "======" + recvMsg.mAccount.mCurHeroID);
    }

    /// <summary>
    /// Passes the clean-first flag and the hero list to HeroMgr unchanged. The log reads
    /// mHeroList.Count, so the list must be present.
    /// </summary>
    public void HeroDataNoticeResponse(BaseCommon.MsgBase msg)
    {
        MsgHeroDataNotice recvMsg = msg as MsgHeroDataNotice;
        instance.mHeroMgr.SetMsgHeroData(recvMsg.mCleanListFirst, recvMsg.mHeroList);

        UIUtil.Log("----------HeroDataNoticeResponse--herocnt--" + recvMsg.mHeroList.Count);
    }

    /// <summary>
    /// Passes the clean-first flag and the item list to ItemMgr unchanged.
    /// </summary>
    public void ItemDataNoticeResponse(BaseCommon.MsgBase msg)
    {
        UIUtil.Log("======ItemDataNoticeResponse==");
        MsgItemDataNotice recvMsg = msg as MsgItemDataNotice;
        mItemMgr.SetMsgBaseItemData(recvMsg.mCleanListFirst, recvMsg.mItemList);
    }

    /// <summary>
    /// Passes the clean-first flag and the card-group list to PlayerMgr.
    /// </summary>
    public void UniCardGroupDataNoticeHandle(BaseCommon.MsgBase msg)
    {
        UIUtil.Log("=====UniCardGroupDataNoticeHandle=====");
        MsgUniCardGroupDataNotice recvMsg = msg as MsgUniCardGroupDataNotice;
        mPlayrMgr.SetLocalCDCardGroups(recvMsg.mCleanListFirst, recvMsg.mCardGroupList);
    }

    /// <summary>
    /// Applies the member update before checking the first-buy state, so the check sees the updated
    /// account.
    /// </summary>
    public void MemberUpdateDataHandle(BaseCommon.MsgBase msg)
    {
        UIUtil.Log("----------MemberUpdateDataHandle-------------------");
        mPlayrMgr.UpdateLocalAccountMember(msg as MsgAccountMemberUpdateNotice);

        // Acts only when the bar exists and isFB is true. The button's visibility reads isFB again
        // after the event fires.
        if (BarUI.Bar.instance && BarUI.Bar.isFB)
        {
            EventMgr.FireEvent("CheckWhetherFB");
            BarUI.Bar.instance.button_FirstBuy.gameObject.SetActive(BarUI.Bar.isFB);
        }
    }

    /// <summary>
    /// Receives the checkcode the server issued for one account flow and sends that flow's request
    /// with it. The usage byte selects the flow.
    /// </summary>
    public void GetCheckCodeResponse(BaseCommon.MsgBase msg)
    {
        UIUtil.Log("-------GetCheckCodeResponse------" + msg.mMsgCode + "---mUsage---" + (ECheckcodeType)(((MsgCheckcodeResponse)msg).mUsage) + "-checkCode-" + ((MsgCheckcodeResponse)msg).mCheckCode);
        int checkCode = ((MsgCheckcodeResponse)msg).mCheckCode;
        byte usage = ((MsgCheckcodeResponse)msg).mUsage;
        // A zero code is only logged. The switch below still runs and sends the request with 0.
        if (checkCode == 0)
        {
            UIUtil.Log("--GetCheckCodeResponse fail-----");
        }
        // A usage value that matches no case sends nothing.
        switch ((ECheckcodeType)usage)
        {
            case ECheckcodeType.CreateAccount:
                RegisterRequest(checkCode);
                break;
            case ECheckcodeType.Login:
                LoginRequest(checkCode);
                break;
            case ECheckcodeType.QuickLogin:
                QuickRequest(checkCode);
                break;

            case ECheckcodeType.ChangePsw:
                ResetPassword(checkCode);
                break;
            case ECheckcodeType.BindAccount:
                BindAccount(checkCode);
                break;
               
            // Identity binding does not use the checkcode. It sends the name, password and ID
            // fields from the login UI.
            case ECheckcodeType.IdentityBinding:
                SendBindIDRequest();
                break;
        }
    }

    /// <summary>
    /// Copies the name_v, passwd_v and id_v fields from the login UI into the request. It is sent
    /// through the gate, and MsgBindIDResponseHandler handles the reply.
    /// </summary>
    void SendBindIDRequest()
    {
        MsgIdentityBindingRequest msg = new MsgIdentityBindingRequest();
        msg.mAccountName = UILogIn.Instance.name_v;
        msg.mPassWord = UILogIn.Instance.passwd_v;
        msg.mIDNum = UILogIn.Instance.id_v;

        SendMsg(msg);
    }
    
    /// <summary>
    /// sfid stays -1 when the id field is empty. A final check character X is sent as 0, as
    /// UILogIn.CheckIDCard18 reads it.
    /// </summary>
    private void RegisterRequest(int checkCode)
    {
        var msg = new MsgCreateAccountRequest();
        long sfid=-1;
        // String.Empty is compared by value. A field holding only spaces is not empty and goes on
        // to Parse.
        if (UILogIn.Instance.id_r != String.Empty)
        {
            // Lowercase x is also mapped to 0. For example, "12345678901234567X" becomes
            // 123456789012345670. Any other non-digit makes Int64.Parse throw a FormatException,
            // and more than 19 digits can overflow it.
            sfid = Int64.Parse(UILogIn.Instance.id_r.Replace('x', '0').Replace('X', '0'));
        }
        // Registers a Local account from the name_r and passwd_r fields, with an empty string in
        // the argument where login passes the SDK sid.
        msg.FillWith(UILogIn.Instance.name_r, UILogIn.Instance.passwd_r, GlobalDefine.EAccountSrcType.Local, checkCode, String.Empty, sfid);
        // Register, login and quick login set the protocol version to 5. The login replies show a
        // low-version tip on NetMsgProtoVerError.
        msg.mNetMsgProtoVer = 5;
        SendMsg(msg);
    }

    private void LoginRequest(int checkCode)
    {
        var msg = new MsgLoginRequest();
        msg.mNetMsgProtoVer = 5;
        
        // Each SDK version type sends empty name and password plus its own account source and the
        // SDK sid. Xq and Youyi leave the uid empty; the other SDK types pass mUid.
        switch (StaticDataMgr.mInstance.eversionType)
        {
            case mEversionType.Xq:
                msg.FillWith(string.Empty, string.Empty, GlobalDefine.EAccountSrcType.Xiao7_Android, checkCode, UILogIn.Instance.mSid, string.Empty);
                break;
            case mEversionType.Youyi:
                msg.FillWith(string.Empty, string.Empty, GlobalDefine.EAccountSrcType.YouYi_Android, checkCode, UILogIn.Instance.mSid, string.Empty);
                break;
            case mEversionType.Quick:
                msg.FillWith(string.Empty, string.Empty, GlobalDefine.EAccountSrcType.Quick_Android, checkCode, UILogIn.Instance.mSid, UILogIn.Instance.mUid);
                break;
            case mEversionType.YJ:
                msg.FillWith(string.Empty, string.Empty, GlobalDefine.EAccountSrcType.YiJie_Android, checkCode, UILogIn.Instance.mSid, UILogIn.Instance.mUid);
                break;
            case mEversionType.YJ_YY:
                msg.FillWith(string.Empty, string.Empty, GlobalDefine.EAccountSrcType.YouYi_YiJie, checkCode, UILogIn.Instance.mSid, UILogIn.Instance.mUid);
                break;
            case mEversionType.LorvitorPay:
                msg.FillWith(string.Empty, string.Empty, GlobalDefine.EAccountSrcType.LorvitorPaySDK, checkCode, UILogIn.Instance.mSid, UILogIn.Instance.mUid);
                break;
            case mEversionType.InTouch:
                msg.FillWith(string.Empty, string.Empty, GlobalDefine.EAccountSrcType.InTouch, checkCode, UILogIn.Instance.mSid, UILogIn.Instance.mUid);
                break;
            default:
                // Any version type not listed logs in as a Local account with the name_s and
                // passwd_s fields and no sid or uid.
                msg.FillWith(UILogIn.Instance.name_s, UILogIn.Instance.passwd_s, GlobalDefine.EAccountSrcType.Local, checkCode, string.Empty, string.Empty);
                msg.mNetMsgProtoVer = 5;
                break;
        }
     
        SendMsg(msg);
    }

    private void QuickRequest(int checkCode)
    {
        var msg = new MsgQuickLoginRequest();
        // The UDID field joins the device identifier and the language with a bar. For example,
        // device "abc" and language "en" give "abc|en". The password is the bare device
        // identifier.
        msg.mUDID = SystemInfo.deviceUniqueIdentifier+"|"+StrMgr.language;
        msg.mPassword = SystemInfo.deviceUniqueIdentifier;
        msg.mCheckcode = checkCode;
        msg.mNetMsgProtoVer = 5;
        SendMsg(msg);
    }

    /// <summary>
    /// Sends the name, old password and new password from the reset fields of the login UI. No
    /// protocol version is set here.
    /// </summary>
    private void ResetPassword(int checkCode)
    {
        var msg = new MsgChangePswRequest();
        msg.mCheckcode = checkCode;
        msg.mName = UILogIn.Instance.name_reset;
        msg.mOldPassword = UILogIn.Instance.passwd_reset;
        msg.mNewPassword = UILogIn.Instance.newpasswd_reset;
        SendMsg(msg);
    }

    private void BindAccount(int checkCode)
    {
        // Binds the device's quick-login identity to the name_r and passwd_r fields. Here the UDID
        // is the bare device identifier, without the language suffix that QuickRequest adds.
        var msg = new MsgBindUDIDAccountRequest();
        msg.mCheckcode = checkCode;
        msg.mName = (String)UILogIn.Instance.name_r;
        msg.mPassword = (String)UILogIn.Instance.passwd_r;
        msg.mUDID = SystemInfo.deviceUniqueIdentifier;
        SendMsg(msg);
    }

    /// <summary>
    /// On OK, saves the credentials and returns the UI to account login. Every error result only
    /// shows its tip.
    /// </summary>
    public void RegisterResponse(BaseCommon.MsgBase msg)
    {
        MsgCreateAccountResponse recvMsg = msg as MsgCreateAccountResponse;
        UIUtil.Log("----------RegisterResponse--------" + recvMsg.mResult);

        switch ((MsgCreateAccountResponse.EResult)recvMsg.mResult)
        {
            case MsgCreateAccountResponse.EResult.OK:
                ShowTip.mInstance.Show(StrMgr.Get(754)/* "注册成功"*/);
                // The saved credentials come from the create-account scene's text fields, not from
                // the name_r and passwd_r fields used to build the request.
                CryptoPrefs.SetString("Account", UILogIn.Instance.scene_CreateAccount.account.text);
                CryptoPrefs.SetString("Password", UILogIn.Instance.scene_CreateAccount.password.text);
                // The method is invoked by name after 0.1 s, so the string must stay equal to the
                // method's name.
                Invoke("RegistSucceed", 0.1f);
                break;
            case MsgCreateAccountResponse.EResult.AccountExistError:
                ShowTip.mInstance.Show(StrMgr.Get(766)/*"账号已存在"*/);
                break;
            case MsgCreateAccountResponse.EResult.IlligalAccountError:
                ShowTip.mInstance.Show(StrMgr.Get(755)/*"非法账号"*/);
                break;
            case MsgCreateAccountResponse.EResult.InvalidCheckCode:
                ShowTip.mInstance.Show(StrMgr.Get(756)/*"验证码错误"*/);
                break;
            case MsgCreateAccountResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757)/*"系统错误"*/);
                break;
        }
    }

    /// <summary>
    /// Invoked by name from RegisterResponse after 0.1 s and from BindAccountResponse after 0.5 s.
    /// </summary>
    public void RegistSucceed()
    {
        UILogIn.Instance.SwitchToAccountLoginFromRegOrBind();
    }

    /// <summary>
    /// Invoked by name from ResetPasswordResponse after 0.1 s.
    /// </summary>
    public void ResetSucceed()
    {
        UILogIn.Instance.SwitchToAccountLoginFromReset();
       
    }

    /// <summary>
    /// On OK, it records the sign-in for statistics, clears the camera dim, starts the heartbeat
    /// and initialises the UI system. Other results only show a tip.
    /// </summary>
    public void LoginResponse(BaseCommon.MsgBase msg)
    {
        MsgLoginResponse recvMsg = msg as MsgLoginResponse;
        UIUtil.Log("loginresponse----------------" + (MsgLoginResponse.EResult)recvMsg.mResult);

        switch ((MsgLoginResponse.EResult)recvMsg.mResult)
        {
            case MsgLoginResponse.EResult.OK:
                GameStatistics.mInstance.SignIn(UILogIn.Instance.name_s);

                MenuMgr.instance.ChangeCameraDimEffect(false);
                ShowTip.mInstance.Show(StrMgr.Get(758)/*"Login Sucess" */);

                InvokeSendHeartbeat();
                print("---------------------------Login Sucess");
                MenuMgr.instance.InitUISystemOnFirst();
                break;
            case MsgLoginResponse.EResult.AccountNotExistError:
                ShowTip.mInstance.Show(StrMgr.Get(759));
                break;
            case MsgLoginResponse.EResult.PwdNotMatchError:
                ShowTip.mInstance.Show(StrMgr.Get(760)/*"密码不正确"*/);
                break;
            case MsgLoginResponse.EResult.InvalidCheckCodeError:
                ShowTip.mInstance.Show(StrMgr.Get(756)/*"验证码错误"*/);
                break;
            case MsgLoginResponse.EResult.EmptyAccountOrPwdError:
                ShowTip.mInstance.Show(StrMgr.Get(761)/*"账号或密码为空"*/);
                break;
            case MsgLoginResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757)/*"系统错误 "*/);
                break;
			// A protocol version mismatch shows the low-version tip through GameTip instead of
			// ShowTip.
			case MsgLoginResponse.EResult.NetMsgProtoVerError:
                    Game.GameTip.instance.ShowTip(Game.ETipType.LowVersion);
			    break;
        }
    }

    /// <summary>
    /// Only OK starts the heartbeat. RegisterSuccess and ExistingRegistered show a tip and go no
    /// further.
    /// </summary>
    public void QuickLoginResponse(BaseCommon.MsgBase msg)
    {
        MsgQuickLoginResponse recvMsg = msg as MsgQuickLoginResponse;
        UIUtil.Log("QuickLoginResponse----------------" + (MsgLoginResponse.EResult)recvMsg.mResult);
        switch ((MsgQuickLoginResponse.EResult)recvMsg.mResult)
        {
            case MsgQuickLoginResponse.EResult.OK:
                MenuMgr.instance.ChangeCameraDimEffect(false);
                ShowTip.mInstance.Show(StrMgr.Get(758)/*"Login Sucess" */);
                // The device-identifier key records that this device has a quick-login account.
                // BindAccountResponse sets it back to false after a bind.
                if (!CryptoPrefs.GetBool(SystemInfo.deviceUniqueIdentifier, false))
                    CryptoPrefs.SetBool(SystemInfo.deviceUniqueIdentifier, true);
                InvokeSendHeartbeat();
                break;
            case MsgQuickLoginResponse.EResult.InvalidCheckCodeError:
                ShowTip.mInstance.Show(StrMgr.Get(762)/*"验证码错误"*/);
                break;
            case MsgQuickLoginResponse.EResult.Locked:
                ShowTip.mInstance.Show(StrMgr.Get(763)/*"被锁定"*/);
                break;
            case MsgQuickLoginResponse.EResult.RegisterSuccess:
                ShowTip.mInstance.Show(StrMgr.Get(764)/*"快速注册成功"*/);
                break;
            case MsgQuickLoginResponse.EResult.PwdNotMatchError:
                ShowTip.mInstance.Show(StrMgr.Get(765)/*"密码不正确"*/);
                break;
            case MsgQuickLoginResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757)/*"系统错误"*/);
                break;
            case MsgQuickLoginResponse.EResult.ExistingRegistered:
                ShowTip.mInstance.Show(StrMgr.Get(766)/*"快速登录已注册"*/);
                break;
			case MsgQuickLoginResponse.EResult.NetMsgProtoVerError:
                    Game.GameTip.instance.ShowTip(Game.ETipType.LowVersion);
			    break;
        }
    }

    /// <summary>
    /// On OK it shows the tip and switches to account login after 0.1 s. Error results only show
    /// their tips.
    /// </summary>
    public void ResetPasswordResponse(BaseCommon.MsgBase msg)
    {
        MsgChangePswResponse recvMsg = msg as MsgChangePswResponse;
        UIUtil.Log("ResetPasswordResponse----------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgChangePswResponse.EResult.OK:
                ShowTip.mInstance.Show(StrMgr.Get(767)/*"更改密码成功*/);
                Invoke("ResetSucceed", 0.1f);
                break;
            case MsgChangePswResponse.EResult.AccountNotExistError:
                ShowTip.mInstance.Show(StrMgr.Get(768)/*"账号不存在"*/);
                break;
            case MsgChangePswResponse.EResult.InvalidCheckCode:
                ShowTip.mInstance.Show(StrMgr.Get(769)/*"验证码错误"*/);
                break;
            case MsgChangePswResponse.EResult.NewPswFormateError:
                ShowTip.mInstance.Show(StrMgr.Get(770)/*"新密码错误"*/);
                break;
            case MsgChangePswResponse.EResult.OldPswError:
                ShowTip.mInstance.Show(StrMgr.Get(771)/*"旧密码错误"*/);
                break;
            case MsgChangePswResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757)/*"系统错误"*/);
                break;

        }
    }

    /// <summary>
    /// On OK, it clears the quick-login flag, shows the tip, and returns to account login after 0.5
    /// s.
    /// </summary>
    public void BindAccountResponse(BaseCommon.MsgBase msg)
    {
        MsgBindUDIDAccountResponse recvMsg = msg as MsgBindUDIDAccountResponse;
        UIUtil.Log("BindAccountResponse----------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgBindUDIDAccountResponse.EResult.OK:
                CryptoPrefs.SetBool(SystemInfo.deviceUniqueIdentifier, false);
                Invoke("RegistSucceed", 0.5f);
                ShowTip.mInstance.Show(StrMgr.Get(772)/*"Bindind SUCESS"*/);
                break;
            case MsgBindUDIDAccountResponse.EResult.NewAccountExistError:
                ShowTip.mInstance.Show(StrMgr.Get(773)/*"绑定账号已存在"*/);
                break;
            case MsgBindUDIDAccountResponse.EResult.IlligalAccountOrPswError:
                ShowTip.mInstance.Show(StrMgr.Get(774)/*"非法账号或密码"*/);
                break;
            case MsgBindUDIDAccountResponse.EResult.InvalidCheckCode:
                ShowTip.mInstance.Show(StrMgr.Get(769)/*"验证码错误"*/);
                break;
            case MsgBindUDIDAccountResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757)/*"系统错误"*/);
                break;

        }
    }

    /// <summary>
    /// Runs when the server has finished sending login data. It saves or clears the stored
    /// credentials, marks the first login, and moves the UI from the login screen to the bar.
    /// </summary>
    public void GetGameInfoFinsh(BaseCommon.MsgBase msg)
    {
        UIUtil.Log("======GetGameInfoFinsh=======");
       
        // With the remember flag set, the credentials come from the account-manage scene.
        // Otherwise both stored values are overwritten with empty strings.
        if (CryptoPrefs.GetBool("ReminePW", false))
        {
            CryptoPrefs.SetString("Account", UILogIn.Instance.scene_AccountMange.account.text);
            CryptoPrefs.SetString("Password", UILogIn.Instance.scene_AccountMange.password.text);
        }
        else
        {
            CryptoPrefs.SetString("Account", string.Empty);
            CryptoPrefs.SetString("Password", string.Empty);
        }

        if (!CryptoPrefs.GetBool("NotFirstLogin", false))
        {
            CryptoPrefs.SetBool("NotFirstLogin", true);
        }

        UILogIn.Instance.NoteNearestServer();
        MenuMgr.instance.SetOpeningTitle(false);

        // The callback is registered before the camera is triggered, so GoToNextSystem is in place
        // for the ToNormal transition.
        BarUI.BarNormalStateListener.mInstance.SetEventCallBack(GoToNextSystem);
        BarUI.Bar.instance.TriggerSelfCarema("ToNormal");
        BgmCtrl.instance.effectCtrl.PlayEffect("intoBar");

        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
        print("----------------------LoginFinishNotice");
    }

    public void GoToCreatePlayer()
    {
        MenuMgr.instance.SwitchToSubUIByID(UIID.CREATEPLAYER);
    }

    /// <summary>
    /// The param argument is not read. Only an account whose mCurHeroID is 0 is sent to
    /// create-player, after 0.4 s by name; any other account stays where it is.
    /// </summary>
    public void GoToNextSystem(object param)
    {
        if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID == 0)
        {
            Invoke("GoToCreatePlayer", 0.4f);
            return;
        }
    }

    public void GetRandomNickNameResponse(BaseCommon.MsgBase msg)
    {
        MsgGetRandomNickNameResponse recvMsg = msg as MsgGetRandomNickNameResponse;
        UIUtil.Log("----GetRandomNickNameResponse---");
        switch ((MsgGetRandomNickNameResponse.EResult)recvMsg.mResult)
        {
            case MsgGetRandomNickNameResponse.EResult.OK:
                // The name list replaces the create-player UI's cached names before DisplayName
                // reads them. A Failed result changes nothing.
                UICreatePlayer.Instance.mTmpNickNames = recvMsg.mNameList;
                UICreatePlayer.Instance.DisplayName();
                break;
            case MsgGetRandomNickNameResponse.EResult.Failed:
                break;
        }

    }

    public void SetNickNameAndChoosenHeroResponse(BaseCommon.MsgBase msg)
    {
        MsgSetNickNameAndFirstHeroResponse recvMsg = msg as MsgSetNickNameAndFirstHeroResponse;

        UIUtil.Log("----SetNickNameAndChoosenHeroResponse---" + (MsgSetNickNameAndFirstHeroResponse.EResult)recvMsg.mResult);
        switch ((MsgSetNickNameAndFirstHeroResponse.EResult)recvMsg.mResult)
        {
            case MsgSetNickNameAndFirstHeroResponse.EResult.OK:
                // The nickname is written locally only on OK. It is written before the SDK calls
                // below, which read it back from the account.
                instance.mPlayrMgr.mLocalPlayer.GetAccount().mNickName = recvMsg.mNickName;
                UICreatePlayer.Instance.CloseCreatePlayer();

                switch (StaticDataMgr.mInstance.eversionType)
                {
                    case mEversionType.Youyi:
                        // Youyi reports six strings in this order: server id, server name, current
                        // hero id, nickname, account level, and an empty string.
                        object[] param ={StaticDataMgr.mInstance.curServerInfo.id.ToString(),StaticDataMgr.mInstance.curServerInfo.name,
                              PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID.ToString(), PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mNickName,
                              PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mAccountLevel.ToString(), ""
                               };
                        ChannelsSdkMgr.GetInstance().Summit(param);
                        break;

                    case mEversionType.Quick:
                        object[] param1 = { StaticDataMgr.mInstance.GetUserInfo() };
                        ChannelsSdkMgr.GetInstance().CreateRole(param1);
                        break;

                    case mEversionType.YJ:
                        object[] param4 = { StaticDataMgr.mInstance.SFOnineUserinfo() };
                        ChannelsSdkMgr.GetInstance().CreateRole(param4);
                        break;
                    case mEversionType.YJ_YY:
                        object[] param5 = { StaticDataMgr.mInstance.SFOnineUserinfo() };
                        ChannelsSdkMgr.GetInstance().CreateRole(param5);
                        break;
                    case mEversionType.LorvitorPay:
                        ChannelsSdkMgr.GetInstance().CreateRole(null);
                        break;
                }               
                break;
            case MsgSetNickNameAndFirstHeroResponse.EResult.InvalidNicNameError:
                ShowTip.mInstance.Show(StrMgr.Get(775)/*无效的主角名字*/);
                break;
            case MsgSetNickNameAndFirstHeroResponse.EResult.NickNameInUseError:
                ShowTip.mInstance.Show(StrMgr.Get(776)/*主角名字重用*/);
                break;
            case MsgSetNickNameAndFirstHeroResponse.EResult.InvalidHeroID:
                ShowTip.mInstance.Show(StrMgr.Get(777)/*无效的英雄ID*/);
                break;
            case MsgSetNickNameAndFirstHeroResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757)/*"系统错误"*/);
                break;
        }
    }

    public void CardUpgradeRequestResponse(BaseCommon.MsgBase msg)
    {
        MsgUpgradeItemResponse recvMsg = msg as MsgUpgradeItemResponse;
        switch (recvMsg.mResult)
        {
            case MsgUpgradeItemResponse.EResult.OK:
                ShowTip.mInstance.Show(StrMgr.Get(1333));
                GameStatistics.mInstance.CustomStatistics(ECustomEvents.StrengthenFollower);
                UIDetail.Instance.FreshDetail();
                break;
            // NotEnoughMoney, InvalidItem and SystemError reset isIntensify on the card detail. OK
            // and NotEnoughMaterial leave it unchanged.
            case MsgUpgradeItemResponse.EResult.NotEnoughMoney:
                UIUtil.Log("==not enoughmoney==");
                DetailUI.CardDetail.instance.isIntensify = false;
                break;
            case MsgUpgradeItemResponse.EResult.NotEnoughMaterial:
                UIUtil.Log("==not enoughmaterial==");
                break;
            case MsgUpgradeItemResponse.EResult.InvalidItem:
                UIUtil.Log("==invalid==");
                DetailUI.CardDetail.instance.isIntensify = false;
                break;
            case MsgUpgradeItemResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757));
                DetailUI.CardDetail.instance.isIntensify = false;
                break;
        }
    }

    public void SetUniCardGroupResponse(BaseCommon.MsgBase msg)
    {
        MsgSetUniCardGroupResponse recvMsg = msg as MsgSetUniCardGroupResponse;
        UIUtil.Log("----------MsgSetUniCardGroupResponse----------" + recvMsg.mOpr+"===result=="+recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgSetUniCardGroupResponse.EResult.OK:
                // On OK, mOpr chooses the change. Add and Update pass the whole group and send it
                // with their event. Remove passes only the group's mID and sends its event without
                // data.
                switch (recvMsg.mOpr)
                {
                    case EDataOpration.Add:
                        PlayerMgr.GetInstance().mLocalPlayer.AddACDCardGroup(recvMsg.mCardGroup);
                        EventMgr.FireEvent("AddCardGroupSuccess", recvMsg.mCardGroup);
                        break;
                    case EDataOpration.Remove:
                        PlayerMgr.GetInstance().mLocalPlayer.RemoveCDCardGroup(recvMsg.mCardGroup.mID);
                        EventMgr.FireEvent("RemoveCardGroupSuccess");
                        break;
                    case EDataOpration.Update:
                        PlayerMgr.GetInstance().mLocalPlayer.UpdateCDCardGroup(recvMsg.mCardGroup);
                        EventMgr.FireEvent("UpdateCardGroupSuccess", recvMsg.mCardGroup);
                        break;
                }

                break;
            case MsgSetUniCardGroupResponse.EResult.ListFull:
                ShowTip.mInstance.Show(StrMgr.Get(1334));
                break;
            case MsgSetUniCardGroupResponse.EResult.CardGroupNotFound:
                ShowTip.mInstance.Show(StrMgr.Get(1335));
                break;
            case MsgSetUniCardGroupResponse.EResult.ContainsInvalidCard:
                ShowTip.mInstance.Show(StrMgr.Get(1336));
                break;
            case MsgSetUniCardGroupResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757));
                break;
        }
    }

    public void SetCurUniCardGroupDefaultResponse(BaseCommon.MsgBase msg)
    {
        MsgChangeCardGroupResponse recvMsg = msg as MsgChangeCardGroupResponse;
        UIUtil.Log("----------MsgChangeCardGroupResponse----------===result==" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            // On OK nothing is refreshed here. Only the two errors show a tip.
            case MsgChangeCardGroupResponse.EResult.OK:
                break;
            case MsgChangeCardGroupResponse.EResult.InvalidItem:
                ShowTip.mInstance.Show(StrMgr.Get(1337));
                break;
            case MsgChangeCardGroupResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757));
                break;
        }
    }

    public void SkillCardUpgradeResponse(BaseCommon.MsgBase msg)
    {
        MsgSkillCardUpgradeOrDeblockingResponse recvMsg = msg as MsgSkillCardUpgradeOrDeblockingResponse;
        UIUtil.Log("----------SkillCardUpgradeResponse----------===result==" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            // Both success results store the skill points before the skills and then refresh the
            // UI, so the refresh reads the new values. Only unlocking also records the
            // StrengthenSkill statistic and uses a different tip.
            case MsgSkillCardUpgradeOrDeblockingResponse.EResult.DeblockingSuccess:
                ShowTip.mInstance.Show(StrMgr.Get(1338));
                HeroMgr.GetInstance().SetCDAccountSkillPoints(recvMsg.mHeroSkillPoints);
                HeroMgr.GetInstance().SetCDHeroSkills(recvMsg.mHeroID, recvMsg.mSkillCardList);

                UISkill.Instance.FreshCurAccountSkillPoints();
                UISkill.Instance.FreshSkillTreeandSkillDetail();

                GameStatistics.mInstance.CustomStatistics(ECustomEvents.StrengthenSkill);
                break;
            case MsgSkillCardUpgradeOrDeblockingResponse.EResult.UpgradeSuccess:
                ShowTip.mInstance.Show(StrMgr.Get(1333));
                HeroMgr.GetInstance().SetCDAccountSkillPoints(recvMsg.mHeroSkillPoints);
                HeroMgr.GetInstance().SetCDHeroSkills(recvMsg.mHeroID, recvMsg.mSkillCardList);

                UISkill.Instance.FreshCurAccountSkillPoints();
                UISkill.Instance.FreshSkillTreeandSkillDetail();
                break;
            case MsgSkillCardUpgradeOrDeblockingResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757));
                break;
            case MsgSkillCardUpgradeOrDeblockingResponse.EResult.InvalidSkill:
                ShowTip.mInstance.Show(StrMgr.Get(778));
                break;
            case MsgSkillCardUpgradeOrDeblockingResponse.EResult.MaxLevelError:
                ShowTip.mInstance.Show(StrMgr.Get(779));
                break;
            case MsgSkillCardUpgradeOrDeblockingResponse.EResult.SkillPointsNotEnough:
                ShowTip.mInstance.Show(StrMgr.Get(780));
                break;
            case MsgSkillCardUpgradeOrDeblockingResponse.EResult.SkillQualityMoreThanHeroQuality:
                ShowTip.mInstance.Show(StrMgr.Get(861));
                break;
            default :
                UIUtil.Log("----------SkillCardUpgradeResponse----default----");
                break;
        }
    }

    public void SkillCardBindHeroResponse(BaseCommon.MsgBase msg)
    {
        MsgChangeHeroSkillCardResponse recvMsg = msg as MsgChangeHeroSkillCardResponse;
        UIUtil.Log("----------SkillCardBindHeroResponse----------===result==" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgChangeHeroSkillCardResponse.EResult.OK:
                // The bound skills are stored before the skill tree refresh and the
                // BindSkillResponse event, so listeners see the new binding.
                HeroMgr.GetInstance().SetCDHeroBindSkills(recvMsg.mHeroID, recvMsg.mHeroSkillCardList);
                UISkill.Instance.FreshSkillTreeandSkillDetail();
                EventMgr.FireEvent("BindSkillResponse");
                break;
            case MsgChangeHeroSkillCardResponse.EResult.SkillCardRepeatError:
                ShowTip.mInstance.Show(StrMgr.Get(781));
                break;
            case MsgChangeHeroSkillCardResponse.EResult.InvalidSkill:
                ShowTip.mInstance.Show(StrMgr.Get(778));
                break;
            case MsgChangeHeroSkillCardResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757));
                break;
            default:
                UIUtil.Log("----------SkillCardBindHeroResponse----default----");
                break;
        }
    }

    public void PoitionHookinHeroResponse(BaseCommon.MsgBase msg)
    {
        MsgSetPotionResponse recvMsg = msg as MsgSetPotionResponse;
        UIUtil.Log("----------MsgSetPotionResponse----------===result==" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            // On OK it fires EquipFresh and stores nothing here. DrugCardNumMax and the elite-card
            // limit in MsgHeroEliteChangeResponseHandler share tip 1190.
            case MsgSetPotionResponse.EResult.OK:
                EventMgr.FireEvent("EquipFresh");
                break;
            case MsgSetPotionResponse.EResult.InvalidItem:
                ShowTip.mInstance.Show(StrMgr.Get(782));
                break;
            case MsgSetPotionResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757));
                break;
            case MsgSetPotionResponse.EResult.DrugCardNumMax:
                ShowTip.mInstance.Show(StrMgr.Get(1190));//"超过最大值"
                break;
            default:
                UIUtil.Log("----------PoitionHookinHeroResponse----default----");
                break;
        }
    }

    public void SynchronizeServerTimeHandle(BaseCommon.MsgBase msg)
    {
        UIUtil.Log("----------SynchronizeServerTimeHandle-------");
        MsgGetSystemTimeNotice recvMsg = msg as MsgGetSystemTimeNotice;

        // FromBinary turns the server's 64-bit value into a DateTime. It keeps the Kind that
        // ToBinary encoded.
        mRemoteTime = DateTime.FromBinary(recvMsg.mSystemTime);

        // The fraction is reset so that the next added second is counted from this sync. Every
        // later notice resyncs the clock the same way.
        mTimeElapsed = 0f;
        mOclockFly = true;
    }

    public void FeedPetResponse(BaseCommon.MsgBase msg)
    {
        MsgUpgradePetResponse recvMsg = msg as MsgUpgradePetResponse;
        UIUtil.Log("----------FeedPetResponse-------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            // Both success results take no action here, and errors only show a tip.
            case MsgUpgradePetResponse.EResult.FeedOK:
                break;
            case MsgUpgradePetResponse.EResult.UpgradeOK:
                break;
            case MsgUpgradePetResponse.EResult.InvalidAccount:
                ShowTip.mInstance.Show(StrMgr.Get(783));
                break;
            case MsgUpgradePetResponse.EResult.InvalidPet:
                ShowTip.mInstance.Show(StrMgr.Get(784));
                break;
            case MsgUpgradePetResponse.EResult.MaterialNotEnoughError:
                ShowTip.mInstance.Show(StrMgr.Get(785));
                break;
            case MsgUpgradePetResponse.EResult.MaxLevelError:
                ShowTip.mInstance.Show(StrMgr.Get(786));
                break;
            case MsgUpgradePetResponse.EResult.TimeNotEnoughError:
                ShowTip.mInstance.Show(StrMgr.Get(787));
                break;
            case MsgUpgradePetResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757));
                break;
        }
    }

    public void UpgradePetAttrResponse(BaseCommon.MsgBase msg)
    {
        MsgUpgradePetAttributeResponse recvMsg = msg as MsgUpgradePetAttributeResponse;
        UIUtil.Log("-----------UpgradePetAttrResponse------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgUpgradePetAttributeResponse.EResult.OK:
                break;
            case MsgUpgradePetAttributeResponse.EResult.InvalidPet:
                ShowTip.mInstance.Show(StrMgr.Get(784));
                break;
            case MsgUpgradePetAttributeResponse.EResult.InvalidAccount:
                ShowTip.mInstance.Show(StrMgr.Get(783));
                break;
            case MsgUpgradePetAttributeResponse.EResult.AttributePointNotEnough:
                ShowTip.mInstance.Show(StrMgr.Get(788));
                break;
            case MsgUpgradePetAttributeResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757));
                break;
        }
    }

    public void PetHookinHeroResponse(BaseCommon.MsgBase msg)
    {
        MsgChangePetResponse recvMsg = msg as MsgChangePetResponse;
        UIUtil.Log("----------PetHookinHeroResponse-------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgChangePetResponse.EResult.OK:
                HeroMgr.GetInstance().SetCDHeroCurPet(recvMsg.mHeroID, recvMsg.mHeroCurPetID);
                EventMgr.FireEvent("HeroChangePetFlush", recvMsg.mHeroID);
                break;
            case MsgChangePetResponse.EResult.InvalidAccount:
                ShowTip.mInstance.Show(StrMgr.Get(783));
                break;
            case MsgChangePetResponse.EResult.InvalidHero:
                ShowTip.mInstance.Show(StrMgr.Get(777));
                break;
            case MsgChangePetResponse.EResult.InvalidPet:
                ShowTip.mInstance.Show(StrMgr.Get(784));
                break;
            case MsgChangePetResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757));
                break;
        }
    }

    /// <summary>
    /// Every result, including OK, only reaches the log line. Nothing is stored or shown.
    /// </summary>
    public void DebugResetPetFeedTimeResponse(BaseCommon.MsgBase msg)
    {
        MsgResetPetCDTimeResponse recvMsg = msg as MsgResetPetCDTimeResponse;
        UIUtil.Log("----------DebugResetPetFeedTimeResponse-------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgResetPetCDTimeResponse.EResult.OK:
                break;
            case MsgResetPetCDTimeResponse.EResult.Error:
                break;
            case MsgResetPetCDTimeResponse.EResult.InvalidAccount:
                break;
            case MsgResetPetCDTimeResponse.EResult.InvalidPet:
                break;
            case MsgResetPetCDTimeResponse.EResult.SystemError:
                break;
            default:
                break;
        }
    }

    public void EnterStageResponse(BaseCommon.MsgBase msg)
    {
        MsgToStageResponse recvMsg = msg as MsgToStageResponse;
        Debug.Log("----------EnterStageResponse-----------result:" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            // Only OK loads the Game scene, with HOMEPAGE as its first UI. Every error result is
            // ignored without a tip.
            case MsgToStageResponse.EResult.OK:
                GSceneMgr.instance.GoToNextScene("Game", UIID.HOMEPAGE, UIID.EMPTY);
                break;
            case MsgToStageResponse.EResult.InvalidStage:
                break;
            case MsgToStageResponse.EResult.InvalidAccount:
                break;
            case MsgToStageResponse.EResult.AccountLevelNotEnough:
                break;
            case MsgToStageResponse.EResult.SystemError:
                break;
            case MsgToStageResponse.EResult.Error:
                break;

        }
    }

    /// <summary>
    /// Stores the notice for the game scene to read. It is replaced by each new notice and never
    /// cleared here.
    /// </summary>
    public void InitStageAndHeroInfo(BaseCommon.MsgBase msg)
    {
        stageDataNotice = msg as MsgStageDataNotice;
        Debug.Log("---------InitStageAndHeroInfo---------result");
    }

    public void EnterResultStage(BaseCommon.MsgBase msg)
    {
        MsgExitStageResponse recvMsg = msg as MsgExitStageResponse;
        Debug.Log("----------EnterResultStage-----------result:" + recvMsg.mResult);
        Debug.Log("stageID " + recvMsg.mStageID);
        // mDropItems.Count is read before the switch, so the drop list must be present even on
        // error results.
        Debug.Log(recvMsg.mDropItems.Count);
        switch (recvMsg.mResult)
        {
            case MsgExitStageResponse.EResult.OK:
                Game.GameLogic.mInstance.netInterface.ClientGameOverMgr(recvMsg.mDropItems);
                break;
            case MsgExitStageResponse.EResult.InvalidAccount:
                break;
            case MsgExitStageResponse.EResult.Error:
                break;
            case MsgExitStageResponse.EResult.SystemError:
                break;
        }
    }

    public void ShowChooseCardresult(BaseCommon.MsgBase msg)
    {
        MsgDrawCardsResponse recvMsg = msg as MsgDrawCardsResponse;
        Debug.Log("----------ShowChooseCardresult-----------result:" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgDrawCardsResponse.EResult.OK:
                // The first argument is 1 on OK and 0 when dollars are short. Both cases pass
                // mDropItem to the win layer.
                Game.PveWinLayer.mInstance.ShowChooseCardresult(1, recvMsg.mDropItem);
                break;
            case MsgDrawCardsResponse.EResult.InvalidAccount:
                break;
            case MsgDrawCardsResponse.EResult.AccountDollarNotEnoughError:
                Game.PveWinLayer.mInstance.ShowChooseCardresult(0, recvMsg.mDropItem);
                break;
            case MsgDrawCardsResponse.EResult.Error:
                break;
            case MsgDrawCardsResponse.EResult.SystemError:
                break;
        }

    }

    public void ComOrResolveResultResponse(BaseCommon.MsgBase msg)
    {
        MsgMetallurgyResponse recvMsg = msg as MsgMetallurgyResponse;
        UIUtil.Log("----------ComOrResolveResultResponse-------" + recvMsg.mResult + "===" + recvMsg.mResponseType);
        switch (recvMsg.mResult)
        {
            case MsgMetallurgyResponse.EResult.OK:
                // On OK the whole response goes to ItemMgr. Only the two shortage errors show a
                // tip.
                ItemMgr.GetInstance().DrugComOrBreakdownResponse(recvMsg);
                break;
            case MsgMetallurgyResponse.EResult.MaterialNotEnough:
                ShowTip.mInstance.Show(StrMgr.Get(793));
                break;
            case MsgMetallurgyResponse.EResult.DurgNotEnough:
                ShowTip.mInstance.Show(StrMgr.Get(794));
                break;
            case MsgMetallurgyResponse.EResult.InvalidAccount:
                break;
            case MsgMetallurgyResponse.EResult.InvalidDurg:
                break;
            case MsgMetallurgyResponse.EResult.SystemError:
                break;
        }
    }

    public void TaskNoticeHandle(BaseCommon.MsgBase msg)
    {
        MsgTaskDataNotice recvMsg = msg as MsgTaskDataNotice;
        UIUtil.Log("-------TaskNoticeHandle---------");
        // The task list is updated before FreshTaskDisplay fires, so listeners read the new tasks.
        TaskTipMgr.instance.UpdateTaskList(recvMsg);
        EventMgr.FireEvent("FreshTaskDisplay");
    }

    public void GetTaskRewardResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgGetTaskRewardResponse recvMsg = msg as MsgGetTaskRewardResponse;
        UIUtil.Log("-----------GetTaskRewardResponseHandler-------------:" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgGetTaskRewardResponse.EResult.OK:
                EventMgr.FireEvent("FreshTaskDisplay");
                FreshEmailandTaskTip.instance.FreshEmailandTaaskTip();
                // The task panel refresh runs only when the menu exists and TASK is the current
                // sub-UI.
                if (MenuMgr.instance && MenuMgr.instance.GetCurSubSysID() == UIID.TASK)
                {
                    UITask.Instance.FreshAlreadyGetRewardTask();
                }
                break;
            case MsgGetTaskRewardResponse.EResult.AccountNotLogin:
                break;
            case MsgGetTaskRewardResponse.EResult.SystemError:
                break;
            case MsgGetTaskRewardResponse.EResult.TaskStateError:
                break;
        }
    }

    public void PVPMatchResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgToNormalPVPResponse recvMsg = msg as MsgToNormalPVPResponse;
        UIUtil.Log("---------MsgToNormalPVPResponse-------------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgToNormalPVPResponse.EResult.OK:
                UIPVP.Instance.FreshNormalEnemy();
                break;
            case MsgToNormalPVPResponse.EResult.AccountNotLogin:
                break;
            case MsgToNormalPVPResponse.EResult.SystemError:
                break;
        }
    }

    /// <summary>
    /// Caches the matched enemies. PVPMatchResponseHandler's OK path then refreshes the PVP UI from
    /// this cache.
    /// </summary>
    public void PVPMatchNoticeHandler(BaseCommon.MsgBase msg)
    {
        MsgNormalPVPListNotice recvMsg = msg as MsgNormalPVPListNotice;

        mPlayrMgr.mLocalPlayer.SetMatchEnemyCache(recvMsg.mPlayerInfoList);
    }
    public void PVPFightResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgToPVPFightResponse recvMsg = msg as MsgToPVPFightResponse;
        UIUtil.Log("-------------PVPFightResponseHandler----------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgToPVPFightResponse.EResult.OK:
                // A fight with a normal PVP enemy loads the Game scene with the Elite UI.
                GSceneMgr.instance.GoToNextScene("Game", UIID.Elite, UIID.EMPTY);
                break;
            case MsgToPVPFightResponse.EResult.AccountNotLogin:
                break;
            case MsgToPVPFightResponse.EResult.AccountNotFound:
                break;
            case MsgToPVPFightResponse.EResult.SystemError:
                break;
        }
    }

    public void InitPvPHeroAndCardInfo(BaseCommon.MsgBase msg)
    {
        // Stores the PVP data notice for the game scene, just as InitStageAndHeroInfo does for
        // stages.
        PVPDateNotice = msg as MsgPVPDataNotice;
        Debug.Log("---------InitPvPHeroAndCardInfo---------result");
    }

    public void NormalPVPFinishResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgNormalPVPFinishResponse recvMsg = msg as MsgNormalPVPFinishResponse;
        UIUtil.Log("-------------NormalPVPFinishResponseHandler----------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgNormalPVPFinishResponse.EResult.OK:
                // The reward amount is cast to int before going to the game-over handling.
                Game.GameLogic.mInstance.netInterface.ClientPvpGameOverMgr((int)recvMsg.mMoney);
                break;
            case MsgNormalPVPFinishResponse.EResult.AccountNotLogin:
                break;
            case MsgNormalPVPFinishResponse.EResult.SystemError:
                break;
        }
    }
	
    public void ResetPVPMatchTimesResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgBuyNormalPVPTimeResponse recvMsg = msg as MsgBuyNormalPVPTimeResponse;
        UIUtil.Log("-------------ResetPVPMatchTimesResponseHandler----------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgBuyNormalPVPTimeResponse.EResult.OK:
                UIPVP.Instance.FreshNormalMatchTime();
                break;
            case MsgBuyNormalPVPTimeResponse.EResult.DollarNotEnough:
                ShowTip.mInstance.Show(StrMgr.Get(792));
                break;
            case MsgBuyNormalPVPTimeResponse.EResult.AccountNotLogin:
                ShowTip.mInstance.Show(StrMgr.Get(795));
                break;
            case MsgBuyNormalPVPTimeResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757));
                break;
        }
    }
   
    public void StoreConsumeResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgStoreResponse recvMsg = msg as MsgStoreResponse;
        UIUtil.Log("-------------StoreConsumeResponseHandler----------------" + recvMsg.mResult);
        // The shop table is indexed directly. A package ID missing from it makes the dictionary
        // throw KeyNotFoundException inside the OK branch.
        Dictionary<int, ShopConfigData> shopDataDic = StaticDataMgr.mInstance.shopConfigDataMap;
        switch (recvMsg.mResult)
        {
            case MsgStoreResponse.EResult.OK:
                ShowTip.mInstance.Show(StrMgr.Get(798)/*"Successful buy"*/);
                // An mItemProtoID of 0 means the purchase carried no gift card, so the gift
                // display is skipped.
                if (recvMsg.mCardGift.mItemProtoID != 0)
                {
                    UIShop.Instance.ShopGiftCard(recvMsg.mCardGift);
                }

                UIShop.Instance.UpdateAccountCardPackage(recvMsg.mAccountHaveStoreCardPackageList);
                UIShop.Instance.FreshCardShopBuyTime();

                // A count of 1 records Package and any count above 1 records PackageX10. A count
                // of 0 or less records nothing.
                if (shopDataDic[recvMsg.mItemPackageID].packageCnt == 1)
                {
                    GameStatistics.mInstance.Buy(BuyItem.Package, 1, 0);
                }
                else if (shopDataDic[recvMsg.mItemPackageID].packageCnt > 1)
                {
                    GameStatistics.mInstance.Buy(BuyItem.PackageX10, 1, 0);
                }

                BgmCtrl.instance.effectCtrl.PlayEffect("buy", false);
                break;
            case MsgStoreResponse.EResult.AccountNoteLogin:
                ShowTip.mInstance.Show(StrMgr.Get(795));
                break;
            case MsgStoreResponse.EResult.ItemPackageIDError:
                ShowTip.mInstance.Show(StrMgr.Get(799));
                break;
            case MsgStoreResponse.EResult.MoneyNotEnough:
                // Every shortage result in the shops passes the whole response to CantBuyTip,
                // which chooses the message.
                ShowTip.mInstance.CantBuyTip(recvMsg);
                break;
            case MsgStoreResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757));
                break;
            case MsgStoreResponse.EResult.MoreThanMaxNum:
                ShowTip.mInstance.Show(StrMgr.Get(1339));
                break;
        }
    }

    public void ChooseHeroResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgChooseHeroResponse recvMsg = msg as MsgChooseHeroResponse;
        UIUtil.Log("----------ChooseHeroResponseHandler------------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgChooseHeroResponse.EResult.OK:
                UIHero.Instance.FreshChoseHeroUI();
                break;
            case MsgChooseHeroResponse.EResult.AccountNotLogin:
                ShowTip.mInstance.Show(StrMgr.Get(795));
                break;
            case MsgChooseHeroResponse.EResult.HeroIDError:
                ShowTip.mInstance.Show(StrMgr.Get(777));
                break;
            case MsgChooseHeroResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757));
                break;
        }
    }

    public void BuyCoinResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgShoppingGoldStoreResponse recvMsg = msg as MsgShoppingGoldStoreResponse;
        // Only these three results are handled, all with a tip. Any other value is ignored, and
        // nothing is logged.
        switch (recvMsg.mResult)
        {
            case MsgShoppingGoldStoreResponse.EResult.OK:
                ShowTip.mInstance.Show(StrMgr.Get(798));
                break;
            case MsgShoppingGoldStoreResponse.EResult.MoneyNotEnough:
                ShowTip.mInstance.Show(StrMgr.Get(1340));
                break;
            case MsgShoppingGoldStoreResponse.EResult.ItemPackageIDError:
                ShowTip.mInstance.Show(StrMgr.Get(799));
                break;
        }
    }

    public void BuyRandomGoodsResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgShoppingRandomStoreResponse recvMsg = msg as MsgShoppingRandomStoreResponse;
        UIUtil.Log("---------BuyRandomGoodsResponseHandler--------------" + recvMsg.mResult);
        Dictionary<int, ShopConfigData> shopDataDic = StaticDataMgr.mInstance.shopConfigDataMap;
        switch (recvMsg.mResult)
        {
            case MsgShoppingRandomStoreResponse.EResult.OK:
                UIShop.Instance.ChangeRandomShopItemState();
                // Here the table is keyed by mItemProtoID. Only entries whose mPos is 3 are
                // counted, and only item types 2, 3 and 4 map to a statistics bucket.
                if (shopDataDic[recvMsg.mItemProtoID].mPos == 3)
                {
                    switch (shopDataDic[recvMsg.mItemProtoID].mItemType)
                    {
                        case 2:
                            GameStatistics.mInstance.Buy(BuyItem.RandomMaterial, 1, 0);
                            break;
                        case 4:
                            GameStatistics.mInstance.Buy(BuyItem.RandomPotion, 1, 0);
                            break;
                        case 3:
                            GameStatistics.mInstance.Buy(BuyItem.RandomElite, 1, 0);
                            break;
                    }
                }
                break;
            case MsgShoppingRandomStoreResponse.EResult.AccountNoteLogin:
                break;
            case MsgShoppingRandomStoreResponse.EResult.ItemIDError:
                break;
            case MsgShoppingRandomStoreResponse.EResult.MoneyNotEnough:
                ShowTip.mInstance.CantBuyTip(recvMsg);
                break;
            case MsgShoppingRandomStoreResponse.EResult.SystemError:
                break;

        }

    }

    public void RandomStoreNoticeHandler(BaseCommon.MsgBase msg)
    {
        UIUtil.Log("-------RandomStoreNoticeHandler---------");
        MsgRandomStoreNotice recvMsg = msg as MsgRandomStoreNotice;
        // Replaces the random shop items in StoreMgr. FreshRandomStoreHandler only refreshes the
        // UI, so the data comes from this notice.
        mStoreMgr.FreshRandomItems(recvMsg.mItemList);
    }

    public void FreshRandomStoreResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgRefreshRandomStoreResponse recvMsg = msg as MsgRefreshRandomStoreResponse;
        UIUtil.Log("----------FreshRandomStoreResponseHandler------------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgRefreshRandomStoreResponse.EResult.OK:
                UIShop.Instance.FreshRandomStoreResponse();
                break;
            case MsgRefreshRandomStoreResponse.EResult.MoneyNotEnough:
                ShowTip.mInstance.Show(StrMgr.Get(792));
                break;
            case MsgRefreshRandomStoreResponse.EResult.AccountNoteLogin:
                break;
            case MsgRefreshRandomStoreResponse.EResult.RefreshTimeNotEnough:
                break;
            case MsgRefreshRandomStoreResponse.EResult.SystemError:
                break;

        }
    }

    public void BuyContributeGoodsResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgShoppingContributionStoreResponse recvMsg = msg as MsgShoppingContributionStoreResponse;
        UIUtil.Log("----------BuyContributeGoodsResponseHandler------------------" + recvMsg.mResult);
        Dictionary<int, ShopConfigData> shopDataDic = StaticDataMgr.mInstance.shopConfigDataMap;
        switch (recvMsg.mResult)
        {
            case MsgShoppingContributionStoreResponse.EResult.OK:
                // Keyed by mItemPackageID. Only entries whose mPos is 4 and whose item type is 1
                // or 3 are recorded.
                if (shopDataDic[recvMsg.mItemPackageID].mPos == 4)
                {
                    switch (shopDataDic[recvMsg.mItemPackageID].mItemType)
                    {
                        case 1:
                            GameStatistics.mInstance.Buy(BuyItem.ContributionFollower);
                            break;
                        case 3:
                            GameStatistics.mInstance.Buy(BuyItem.ContributionElite);
                            break;
                    }
                }
                break;
            case MsgShoppingContributionStoreResponse.EResult.MoneyNotEnough:
                ShowTip.mInstance.CantBuyTip(recvMsg);
                break;
            case MsgShoppingContributionStoreResponse.EResult.AccountNoteLogin:
                break;
            case MsgShoppingContributionStoreResponse.EResult.ContributionValueNotEnough:
                break;
            case MsgShoppingContributionStoreResponse.EResult.ItemPackageIDError:
                break;
            case MsgShoppingContributionStoreResponse.EResult.SystemError:
                break;

        }
    }

    public void AnnouncementNoticeHandler(BaseCommon.MsgBase msg)
    {
        MsgAnnouncementNotice recvMsg = msg as MsgAnnouncementNotice;
        UIUtil.Log("------------------AnnouncementNoticeHandler-----------" + recvMsg.mType);
        // The two login-related types go to the opening announcement list. Every other type goes
        // to the scrolling list.
        if (recvMsg.mType == MsgAnnouncementNotice.EType.LoginNotice || recvMsg.mType == MsgAnnouncementNotice.EType.NoLoginNotice)
        {
            mAnnounceMgr.AddOpenAnnouce(recvMsg);
        }
        else
        {
            mAnnounceMgr.AddSpeakAnnounce(recvMsg);
        }
    }

    public void AddDollarResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgAddDollarResponse recvMsg = msg as MsgAddDollarResponse;
        UIUtil.Log("--------------AddDollarResponseHandler-----------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgAddDollarResponse.EResult.Success:
                // Only Success fires BuyDiamond, with the added dollar amount. The other results
                // do nothing.
                EventMgr.FireEvent("BuyDiamond", recvMsg.mDollar);
                break;
            case MsgAddDollarResponse.EResult.AccountNotLogin:
                break;
            case MsgAddDollarResponse.EResult.Failed:
                break;
            case MsgAddDollarResponse.EResult.SystemError:
                break;
        }
    }

    public void MsgPaymentResponseHandler(BaseCommon.MsgBase msg)
    {
        // MsgIsReceive is called for every payment reply before the result is read. For the two
        // version types tested below, it is called a second time on Success and Failed.
        MsgReceive.instance.MsgIsReceive();
        MsgPaymentResponse recvMsg = msg as MsgPaymentResponse;
        UIUtil.Log("--------------AddDollarResponseHandler-----------" + recvMsg.mResult);

        switch (recvMsg.mResult)
        {
            case MsgPaymentResponse.EResult.RequestOrderSuccess:
                // A created order passes its ID to PayManager, which continues the purchase. The
                // final Success arrives as a later PaymentResponse.
                PayManager.mInstance.SendPayYs(recvMsg.mOrderID);
                break;
            case MsgPaymentResponse.EResult.Success:
                if (StaticDataMgr.mInstance.eversionType == mEversionType.YJ_YY || StaticDataMgr.mInstance.eversionType == mEversionType.Google)
                {
                    MsgReceive.instance.MsgIsReceive();
                }
                BgmCtrl.instance.effectCtrl.PlayEffect("buy");
                GameStatistics.mInstance.Pay(recvMsg.mRMB, recvMsg.mDollar);
                // The diamond shop UI is refreshed only in the Menu scene. Statistics, the sound
                // effect and the first-buy check run in any scene.
                if (GSceneMgr.instance.mCurSceneName == "Menu")
                {
                    UIShop.Instance.FreshDiamondState();
                }
                // isFB is read before CheckWhetherFB fires, so the unlock tip uses the first-buy
                // state from before this payment.
                if (BarUI.Bar.isFB)
                {
                    Game.GameTip.instance.ShowTip(Game.ETipType.UnLockStan);
                }
                EventMgr.FireEvent("CheckWhetherFB");
                
                break;
            case MsgPaymentResponse.EResult.Failed:
                if (StaticDataMgr.mInstance.eversionType == mEversionType.YJ_YY || StaticDataMgr.mInstance.eversionType == mEversionType.Google)
                {
                    MsgReceive.instance.MsgIsReceive();
                }
                break;
            case MsgPaymentResponse.EResult.AccountNotLogin:
                break;
            case MsgPaymentResponse.EResult.PayIDError:
                PayManager.mInstance.SendStr();
                break;
            case MsgPaymentResponse.EResult.Error:
                break;
        }
    }

    public void EmailListNoticeHandler(BaseCommon.MsgBase msg)
    {
        MsgMailListNotice recvMsg = msg as MsgMailListNotice;
        // Passes the whole mail list notice to EmailMgr, which owns the list.
        mEmailMgr.SetMailList(recvMsg);
    }

    public void MsgMailOprResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgMailOprResponse recvMsg = msg as MsgMailOprResponse;
        UIUtil.Log("-----------MsgMailOprResponseHandler------------------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgMailOprResponse.EResult.Success:
                // Read needs no refresh. Taking one award, taking all, and deleting taken mail all
                // rebuild the mail list and refresh the mail and task tips.
                switch (recvMsg.mOperation)
                {
                    case MsgMailOprResponse.EOperation.Read:
                        break;
                    case MsgMailOprResponse.EOperation.TakeAward:
                    case MsgMailOprResponse.EOperation.TakeAll:
                    case MsgMailOprResponse.EOperation.DeleteAllTaken:
                        UIEmail.Instance.CreateEmail();
                        FreshEmailandTaskTip.instance.FreshEmailandTaaskTip();
                        break;
                }
                break;
            case MsgMailOprResponse.EResult.Failed:
                break;
            case MsgMailOprResponse.EResult.SystemError:
                break;
        }
    }

    public void MsgHeroEliteChangeResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgChooseHeroEliteCardsResponse recvMsg = msg as MsgChooseHeroEliteCardsResponse;
        UIUtil.Log("--------------MsgChooseHeroEliteCardsResponse----------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgChooseHeroEliteCardsResponse.EResult.OK:
                // On OK the chosen elite cards are stored for the hero. Only the card-limit error
                // shows a tip.
                mHeroMgr.FreshHeroEquipElites(recvMsg.mHeroID, recvMsg.mEliteCardList);
                break;
            case MsgChooseHeroEliteCardsResponse.EResult.EliteCardIDError:
                break;
            case MsgChooseHeroEliteCardsResponse.EResult.EliteCardNumMax:
                //$弹出错误提示
                ShowTip.mInstance.Show(StrMgr.Get(1190));
                break;
            case MsgChooseHeroEliteCardsResponse.EResult.AccountNotLogin:
                break;
            case MsgChooseHeroEliteCardsResponse.EResult.SystemError:
                break;
        }
    }

    public void MsgRTPVPCreateGameRoomNoticeHandler(BaseCommon.MsgBase msg)
    {
        MsgRTPVPCreateGameRoomNotice recvMsg = msg as MsgRTPVPCreateGameRoomNotice;
        UIUtil.Log("-----------MsgRTPVPCreateGameRoomNoticeHandler------------------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgRTPVPCreateGameRoomNotice.EResult.Success:
                // A created room shows the matched enemy. A Failed result changes nothing.
                UIPVP.Instance.FreshEnemyInfo(recvMsg);
                break;
            case MsgRTPVPCreateGameRoomNotice.EResult.Failed:
                break;
        }
    }

    public void MsgEnterRTPVPGameRoomResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgEnterRTPVPGameRoomResponse recvMsg = msg as MsgEnterRTPVPGameRoomResponse;
        UIUtil.Log("-------------MsgEnterRTPVPGameRoomResponseHandler---------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgEnterRTPVPGameRoomResponse.EResult.OK:
                // The reply is stored before the scene change so the game scene can read the room
                // data.
                EnterRTPVPGameRoomResponse = recvMsg;
                GSceneMgr.instance.GoToNextScene("Game", UIID.HERO, UIID.EMPTY);
                break;
            case MsgEnterRTPVPGameRoomResponse.EResult.SystemError:
                ShowTip.mInstance.Show(StrMgr.Get(757)/*"系统错误"*/);
                break;
        }
    }

    public void MsgClientGetReadyResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgClientGetReadyResponse recvMsg = msg as MsgClientGetReadyResponse;
        UIUtil.Log("-----------MsgClientGetReadyResponseHandler------------------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgClientGetReadyResponse.EResult.OK:
                // Each live-match reply passes its OK message to the matching netInterface method.
                // Error results are dropped without a tip.
                Game.GameLogic.mInstance.netInterface.ClientReadyResponse(recvMsg);
                break;
            case MsgClientGetReadyResponse.EResult.SystemError:
                break;
        }
    }

    public void MsgIssueCardOverResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgIssueCardOverResponse recvMsg = msg as MsgIssueCardOverResponse;
        UIUtil.Log("-----------MsgClientGetReadyResponseHandler------------------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgIssueCardOverResponse.EResult.Ok:
                Game.GameLogic.mInstance.netInterface.ClientEndDealResponse(recvMsg);
                break;
            case MsgIssueCardOverResponse.EResult.SystemError:
                break;
            case MsgIssueCardOverResponse.EResult.GameRoomNotFoundError:
                break;
        }
    }

    public void MsgPlaceCardResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgPlaceCardResponse recvMsg = msg as MsgPlaceCardResponse;
        UIUtil.Log("-----------MsgPlaceCardResponseHandler------------------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgPlaceCardResponse.EResult.OK:
                Game.GameLogic.mInstance.netInterface.ClientPlayerPlaceCardResponse(recvMsg);
                break;
            case MsgPlaceCardResponse.EResult.SystemError:
                break;
            case MsgPlaceCardResponse.EResult.GameRoomNotFoundError:
                break;
        }
    }

    public void MsgPlaceCardOverResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgPlaceCardOverResponse recvMsg = msg as MsgPlaceCardOverResponse;
        UIUtil.Log("-----------MsgPlaceCardOverResponseHandler------------------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgPlaceCardOverResponse.EResult.OK:
                Game.GameLogic.mInstance.netInterface.ClientPlayactionEndResponse(recvMsg);
                break;
            case MsgPlaceCardOverResponse.EResult.GameRoomNotFoundError:
                break;
            case MsgPlaceCardOverResponse.EResult.SystemError:
                break;
        }
    }

    public void MsgEndOfTurnResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgEndOfTurnResponse recvMsg = msg as MsgEndOfTurnResponse;
        UIUtil.Log("-----------MsgEndOfTurnResponseHandler------------------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgEndOfTurnResponse.EResult.OK:
                Game.GameLogic.mInstance.netInterface.ClientEndResultResponse(recvMsg);
                break;
            case MsgEndOfTurnResponse.EResult.GameRoomNotFoundError:
                break;
            case MsgEndOfTurnResponse.EResult.SystemError:
                break;
        }
    }

    public void MsgPlayAnimationOverResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgPlayAnimationOverResponse recvMsg = msg as MsgPlayAnimationOverResponse;
        UIUtil.Log("-----------MsgPlayAnimationOverResponseHandler------------------------" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgPlayAnimationOverResponse.EResult.OK:
                Game.GameLogic.mInstance.netInterface.ClientSettleResultResponse(recvMsg);
                break;
            case MsgPlayAnimationOverResponse.EResult.SystemError:
                break;
        }
    }

    public void MsgHeroDeadResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgHeroDeadResponse recvMsg = msg as MsgHeroDeadResponse;
        Debug.Log("-------------MsgHeroDeadResponseHandler--------------");
        try
        {
            // The field is cleared first, so it holds a message only when the latest forwarding
            // attempt threw.
            HeroDeadResponse = null;
            Game.GameLogic.mInstance.netInterface.ClientPlayerDieResponse(recvMsg);
        }
        catch
        {
            // The bare catch takes any exception from the game logic. The message is kept in the
            // public field instead of being lost.
            HeroDeadResponse = recvMsg;
        }
    }

    public void MsgHeroLevelRankHandler(BaseCommon.MsgBase msg)
    {
        MsgHeroLevelPositionChangedNotice recvMsg = msg as MsgHeroLevelPositionChangedNotice;
        UIUtil.Log("-----------MsgHeroLevelRankHandler------------------------" + recvMsg.mMsgCode);
        // Passes both the notice and its hero level list to RankMgr.
        mRankMgr.SetLevelRank(recvMsg, recvMsg.mHeroLevelList);
    }

    public void MsgRankListHandler(BaseCommon.MsgBase msg)
    {
        MsgRTPvpRankingsNotice recvMsg = msg as MsgRTPvpRankingsNotice;
        mRankMgr.SetRankList(recvMsg);
    }

    public void MsgDailyLoginRewardNoticeHandler(BaseCommon.MsgBase msg)
    {
        MsgDailyLoginNotice recvMsg = msg as MsgDailyLoginNotice;
        UIUtil.Log("----------------MsgDailyLoginRewardNoticeHandler--------------dayth:" + recvMsg.mDayOfWeek + "|---list.count:" + recvMsg.mDailyLoginItemList.Count);
        // The day is set before the reward list, which is the order DailyLoginRewardMgr receives
        // them in.
        mDailyLoginRewardMgr.SetDayth(recvMsg.mDayOfWeek);
        mDailyLoginRewardMgr.SetRewardList(recvMsg.mDailyLoginItemList);
    }

    public void MsgDailyLoginRewardResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgDailyLoginItemResponse recvMsg = msg as MsgDailyLoginItemResponse;
        UIUtil.Log("-----------MsgDailyLoginRewardResponseHandler------------"+recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgDailyLoginItemResponse.EResult.OK:
                // On OK, the daily reward manager's Init is called again before the event fires.
                // The event carries the claimed reward index.
                mDailyLoginRewardMgr.Init();
                EventMgr.FireEvent("DailyLoginRewardOK", recvMsg.mDailyLoginIndex);
                TopItemNumber.instance.FreshNumber();
                break;
            case MsgDailyLoginItemResponse.EResult.Failed:
                break;
        }
    }

    public void MsgPayNoticeHandler(BaseCommon.MsgBase msg)
    {
        MsgPayNotice recvMsg = msg as MsgPayNotice;
        // Copies only the mIsBuy flag of each entry. Keys come from a dictionary, so Add never
        // sees a duplicate.
        Dictionary<int,bool> tempDic = new Dictionary<int,bool>();
        foreach (int key in recvMsg.mPayDic.Keys)
        {
            tempDic.Add(key, recvMsg.mPayDic[key].mIsBuy);
            Debug.Log("@@@@" + key + "@@@" + recvMsg.mPayDic[key].mIsBuy + '\n');
        }

        Debug.Log(tempDic.Count);
        // The same dictionary object is passed to PayManager and to UIShop. A change made by one
        // is visible to the other.
        PayManager.mInstance.InitDiamondInformation(tempDic);

        foreach (int key in recvMsg.mPayDic.Keys)
        {
            Debug.Log("#####" + key + "#####" + recvMsg.mPayDic[key].mIsBuy + '\n');
        }

        UIShop.InitDiamondBuyState(tempDic);

        foreach (KeyValuePair<int, bool> key in tempDic)
        {
            Debug.Log("*****" +key.Key + "****" + key.Value + '\n');
        }
    }

    void MsgOnlineBonusNoticeHandler(BaseCommon.MsgBase msg)
    {
        MsgOnlineBonusNotice recvMsg = msg as MsgOnlineBonusNotice;
        UIUtil.Log("~~~~~~~~~~~~~~~" + recvMsg.mOnlineBonusList.Count + "~~~~~~~~~~~~~~~~~");
        mOnlineRewardMgr.SetOnlineRewardDic(recvMsg.mOnlineBonusList);
        // The server span is rounded up and one less is added. For example, 4.2 gives 5 and adds
        // 4, while 0 subtracts 1. The value is added rather than assigned, so each notice changes
        // the total again.
        onlineMinutes += Mathf.CeilToInt((float)recvMsg.mTimeSpan) - 1;
        // The static dictionary on UIReward is set to the same list object given to the online
        // reward manager.
        UIReward.dic_OnlineReward = recvMsg.mOnlineBonusList;
        EventMgr.FireEvent("InitOnlineRewardResources");

        // Reward items are created only when the server asks for it. The resource event fires on
        // every notice.
        if (recvMsg.mNeedCreate)
            EventMgr.FireEvent("CreateOnlineRewardItems");
    }

    void MsgOnlineBonusResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgOnlineBonusResponse recvMsg = msg as MsgOnlineBonusResponse;
        UIUtil.Log("~~~~~~MsgOnlineBonusResponseHandler~~~~~~" + recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgOnlineBonusResponse.EResult.OK:
                // OK shows the tip, lets the reward UI handle the claim, and refreshes the top
                // numbers. Error does nothing.
                ShowTip.mInstance.Show(StrMgr.Get(1341));
                UIReward.Instance.ResponseReciveMsg();
                TopItemNumber.instance.FreshNumber();
                break;
            case MsgOnlineBonusResponse.EResult.Error:

                break;
        }
    }

    void MsgStageStatusNoticeHandler(BaseCommon.MsgBase msg)
    {
        MsgStageStatusNotice recvMsg = msg as MsgStageStatusNotice;
        StageMgr.GetInstance().SetStageInfo(recvMsg);
        // Chapter states are refreshed only when the notice marks the stage status as over.
        if (recvMsg.mIsOver)
        {
            StageMgr.GetInstance().FreshChaptersState(false);
        }
    }

    void MsgCollectGoldMineNoticeHandler(BaseCommon.MsgBase msg)
    {
        MsgCollectGoldMineNotice recvMsg = msg as MsgCollectGoldMineNotice;
        // The raw server values are kept as they are, and ToLocalTime fills a second dictionary
        // with converted DateTime values.
        UIReward.goldMineStartTimeDic = recvMsg.mStartCollectGoldMineTime;
        ToLocalTime(recvMsg.mStartCollectGoldMineTime);
    }

    /// <summary>
    /// Converts each server value with FromBinary and adds the local UTC offset of the current
    /// moment. For example, with a +8 h offset, 02:00 becomes 10:00. Existing keys are overwritten
    /// and new keys are added; keys absent from dic stay as they were.
    /// </summary>
    public void ToLocalTime(Dictionary<int, long> dic)
    {
        foreach (int key in dic.Keys)
        {
            if (UIReward.goldMineStartDateTimeDic.ContainsKey(key))
                UIReward.goldMineStartDateTimeDic[key] = DateTime.FromBinary(dic[key]) + TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
            else
                UIReward.goldMineStartDateTimeDic.Add(key, DateTime.FromBinary(dic[key]) + TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
        }
    }

    void MsgCollectGoldMineResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgCollectGoldMineResponse recvMsg = msg as MsgCollectGoldMineResponse;
        switch (recvMsg.mResult)
        {
            case MsgCollectGoldMineResponse.EResult.OK:
                // OK refreshes the top numbers and shows the collected tip. Error does nothing.
                TopItemNumber.instance.FreshNumber();
                ShowTip.mInstance.Show(StrMgr.Get(1393));
                break;
            case MsgCollectGoldMineResponse.EResult.Error:
                break;
        }
    }

    void MsgCancelEnemyResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgCancelEnemyResponse recvMsg = msg as MsgCancelEnemyResponse;
        switch (recvMsg.mResult)
        {
            case MsgCancelEnemyResponse.EResult.OK:
                // On OK the image roll's trigger is turned off. The other results do nothing.
                ImageRoll.instance.ChangeTrigger(false);
                break;
            case MsgCancelEnemyResponse.EResult.Failed:
                break;
            case MsgCancelEnemyResponse.EResult.SystemError:
                break;
        }
    }

    void MsgTalkResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgTalkResponse recvMsg = msg as MsgTalkResponse;
        UIUtil.Log("-----------MsgTalkResponseHandler------------"+ recvMsg.mResult);
        switch (recvMsg.mResult)
        {
            case MsgTalkResponse.EResult.OK:
                // Only OK shows the emoji, and the whole reply is passed on. Other results do
                // nothing.
                Game.EnjoyMgr.mInstance.ShowEmjoy(recvMsg);
                break;
            case MsgTalkResponse.EResult.AccountNotLogin:
                break;
            case MsgTalkResponse.EResult.ExitGameRoom:
                break;
            case MsgTalkResponse.EResult.SystemError:
                break;
        }
    }

    void MsgUpdateHeroHp(BaseCommon.MsgBase msg)
    {
        UIUtil.Log("-----------MsgUpdateHeroHp------------ UpdateHeroHp");
        MsgUpdateRTPvpHeroHPNotice recvMsg = msg as MsgUpdateRTPvpHeroHPNotice;
        // Fires UpdateHp with the notice's player data. No state is stored here.
        EventMgr.FireEvent("UpdateHp", recvMsg.mPlayer);
    }

    void MsgResolveCardResponseHandler(BaseCommon.MsgBase msg)
    {
        // The reply goes to ResolveFollower without a result check. That class reads the result.
        ResolveFollower.Instance.ResolveResponse(msg as MsgResolveCardResponse);
    }

    void MsgBindIDResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgIdentityBindingResponse recvMsg = msg as MsgIdentityBindingResponse;
        // The reply goes to the login UI without a result check.
        UILogIn.Instance.VerifyIDResponse(recvMsg);
    }

    void MsgOpenPackageResponseHandler(BaseCommon.MsgBase msg)
    {
        MsgOpenShopCardPackageResponse recvMsg = msg as MsgOpenShopCardPackageResponse;
        switch (recvMsg.mResult)
        {
            case MsgOpenShopCardPackageResponse.EResult.Success:
                // On Success the account's card packages are replaced before the bag shows the
                // result, so the bag reads the new counts.
                PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mShopCardPackage = recvMsg.mAccountHaveStoreCardPackageList;
                UIBag.Instance.ShowOpenPackageResult(recvMsg);
                break;
            case MsgOpenShopCardPackageResponse.EResult.AccountNotLogin:
                break;
            case MsgOpenShopCardPackageResponse.EResult.PackageCountNotEnough:
                break;
            case MsgOpenShopCardPackageResponse.EResult.PackageTypeError:
                break;
            default :
                break;
        }
    }

    void MsgTashNotice(BaseCommon.MsgBase msg)
    {
        MsgTaskCompletedProgressNotice recvMsg = msg as MsgTaskCompletedProgressNotice;
        // Both task progress values are written straight into TaskMgr's fields, replacing the
        // previous ones.
        TaskMgr.GetInstance().mTaskProcess = recvMsg.mTaskCompletedProgress;
        TaskMgr.GetInstance().mTaskID = recvMsg.mTaskCompletedProgressSquence;
    }

    void MsgCheckGiftCodeAndGet(BaseCommon.MsgBase msg)
    {
        MsgChannelGiftCodeResponse recvMsg = msg as MsgChannelGiftCodeResponse;
        switch (recvMsg.mResult)
        {
            // Success opens the gift result and CodeError shows a tip. Any other result does
            // nothing.
            case MsgChannelGiftCodeResponse.EResult.Success:
                UIReward.Instance.GetGiftSucess();
                break;
            case MsgChannelGiftCodeResponse.EResult.CodeError:
                ShowTip.mInstance.Show(StrMgr.Get(1342));
                break;
        }
    }

    void MsgAllFunctionSwitchNotice(BaseCommon.MsgBase msg)
    {
        MsgFunctionSwitchNotice recvMsg = msg as MsgFunctionSwitchNotice;
        // Replaces the whole switch list in StaticDataMgr with the server's list.
        StaticDataMgr.mInstance.mAllFunctionSwitch = recvMsg.mFunctionSwitchList;
    }

    void MsgActivityNotice(BaseCommon.MsgBase msg)
    {
        MsgActivityNotice recvMsg = msg as MsgActivityNotice;
        // Replaces the static activity state on UITestGift with the notice's list.
        UITestGift.mActivityState = recvMsg.mActivityList;
    }

    void MsgGetActivityRewardResponse(BaseCommon.MsgBase msg)
    {
        MsgGetActivityItemResponse recvMsg = msg as MsgGetActivityItemResponse;
        switch (recvMsg.mResult)
        {
            // OK shows the claimed tip and refreshes the reward icon. The ID error and the Failed
            // result show their tips. AccountNotLogin and ActivityEnd do nothing.
            case MsgGetActivityItemResponse.EResult.OK:
                ShowTip.mInstance.Show(StrMgr.Get(1341));//领取成功提示
                UITestGift.Instance.FreshGetRewardIcon();
                break;
            case MsgGetActivityItemResponse.EResult.AccountNotLogin:
                break;
            case MsgGetActivityItemResponse.EResult.ActivityEnd:
                break;
            case MsgGetActivityItemResponse.EResult.NotFoundActivityID:
                ShowTip.mInstance.Show(StrMgr.Get(1343));//活动序号错误提示
                break;
            case MsgGetActivityItemResponse.EResult.Failed:
                ShowTip.mInstance.Show(StrMgr.Get(1344));//领取失败提示
                break;
        }
    }
    #endregion
}
