/*
 * Gives older and grouped names to message codes. Each value is copied from the EMsgCode member it
 * names, so code written against any of these enums sends and matches the same number as code
 * using EMsgCode. EMessageDefine holds account, item, card, pet, hero, stage, task and guide
 * codes. EClientMsgCode holds the universal card group codes. MessageOpcode.EOpcode holds stage,
 * PvP, payment and real-time battle codes. No member adds a number of its own, so renumbering a
 * code in EMsgCode moves every alias with it.
 */
namespace ClientNetMsg
{
    /// <summary>
    /// Older names of the message codes that some message classes pass to their base; each equals
    /// the EMsgCode member of the same message, so MsgMap and the classes agree.
    /// </summary>
    public enum EMessageDefine : short
    {
        /// <summary>
        /// Notice codes stand alone here, with no request or response beside them.
        /// </summary>
        MSG_HEAD_SYSTIME_NOTICE = EMsgCode.GetSystemTimeNotice,
        MSG_HEAD_FUNCTION_SWITCH_NOTICE = EMsgCode.FunctionSwitchNotice,
        MSG_HEAD_ACCOUNT_INFO_NOTICE = EMsgCode.AccountMemberUpdateNotice,
        MSG_HEAD_ITEM_DATA_NOTICE = EMsgCode.ItemDataNotice,
        MSG_HEAD_UPGRADE_ITEM_REQUEST = EMsgCode.UpgradeCardRequest,
        MSG_HEAD_UPGRADE_ITEM_RESPONSE = EMsgCode.UpgradeCardResponse,
        /// <summary>
        /// Resolving a card has a request alias but no response alias, so code matching its reply
        /// has to use EMsgCode.
        /// </summary>
        MSG_HEAD_RESOLVE_CARD_REQUEST = EMsgCode.ResolveCardRequest,
        MSG_HEAD_CHANGE_PET_REQUEST = EMsgCode.ChangePetRequest,
        MSG_HEAD_CHANGE_PET_RESPONSE = EMsgCode.ChangePetResponse,
        MSG_HEAD_SET_POTION_REQUEST = EMsgCode.SetPotionRequest,
        MSG_HEAD_SET_POTION_RESPONSE = EMsgCode.SetPotionResponse,
        MSG_HEAD_METALLURGY_REQUEST = EMsgCode.MetallurgyRequest,
        MSG_HEAD_METALLURGY_RESPONSE = EMsgCode.MetallurgyResponse,
        MSG_HEAD_CHANGE_CARD_GROUP_REQUEST = EMsgCode.ChangeCardGroupRequest,
        MSG_HEAD_CHANGE_CARD_GROUP_RESPONSE = EMsgCode.ChangeCardGroupResponse,
        MSG_HEAD_SKILL_CARD_UPGRADE_OR_UNBLOCKING_REQUEST = EMsgCode.SkillCardUpgradeOrDeblockingRequest,
        MSG_HEAD_SKILL_CARD_UPGRADE_OR_UNBLOCKING_RESPONSE = EMsgCode.SkillCardUpgradeOrDeblockingResponse,
        MSG_HEAD_CHANGE_HERO_SKILL_CARD_REQUEST = EMsgCode.ChangeHeroSkillCardRequest,
        MSG_HEAD_CHANGE_HERO_SKILL_CARD_RESPONSE = EMsgCode.ChangeHeroSkillCardResponse,
        MSG_HEAD_UPGRADE_PET_REQUEST = EMsgCode.UpgradePetRequest,
        MSG_HEAD_UPGRADE_PET_RESPONSE = EMsgCode.UpgradePetResponse,
        MSG_HEAD_UPGRADE_PET_ATTRIBUTE_REQUEST = EMsgCode.UpgradePetAttributeRequest,
        MSG_HEAD_UPGRADE_PET_ATTRIBUTE_RESPONSE = EMsgCode.UpgradePetAttributeResponse,
        /// <summary>
        /// The pet cooldown reset is named only by its response.
        /// </summary>
        MSG_HEAD_RESET_PET_CD_TIME_RESPONSE = EMsgCode.ResetPetCDTimeResponse,
        MSG_HEAD_CHOOSE_HERO_REQUEST = EMsgCode.ChooseHeroRequest,
        MSG_HEAD_CHOOSE_HERO_RESPONSE = EMsgCode.ChooseHeroResponse,
        MSG_HEAD_CHOOSE_HERO_ELITE_CARDS_REQUEST = EMsgCode.ChooseHeroEliteCardsRequest,
        MSG_HEAD_CHOOSE_HERO_ELITE_CARDS_RESPONSE = EMsgCode.ChooseHeroEliteCardsResponse,
        MSG_HEAD_HeroLevelPositionChanged = EMsgCode.HeroLevelPositionChangeNotice,
        MSG_HEAD_STAGE_DATA_NOTICE = EMsgCode.StageDataNotice,
        MSG_HEAD_TASK_DATA_NOTICE = EMsgCode.TaskDataNotice,
        MSG_HEAD_PVP_NOTICE = EMsgCode.PVPDataNotice,
        MSG_HEAD_RANDOM_STORE_NOTICE = EMsgCode.RandomStoreNotice,
        /// <summary>
        /// The charge result alias takes the ChargeNotice value, so a charge result arrives as a
        /// notice code.
        /// </summary>
        MSG_HEAD_CHARGE_RESULT = EMsgCode.ChargeNotice,
        /// <summary>
        /// Updating the guide state has only a request; skipping the guide has both a request and a
        /// response.
        /// </summary>
        MSG_HEAD_UPDATE_GUIDE_STATE_REQUEST = EMsgCode.UpdateGuideStateRequest,
        MSG_HEAD_SKIP_GUIDE_REQUEST = EMsgCode.SkipGuideRequest,
        MSG_HEAD_SKIP_GUIDE_RESPONSE = EMsgCode.SkipGuideResponse,
    }

    /// <summary>
    /// A separate short enum for the universal card group: its data notice, plus the set request
    /// and its response.
    /// </summary>
    public enum EClientMsgCode : short
    {
        UniCardGroupDataNotice = EMsgCode.UniCardGroupDataNotice,
        SetUniCardGroupRequest = EMsgCode.SetUniCardGroupRequest,
        SetUniCardGroupResponse = EMsgCode.SetUniCardGroupResponse,
    }

    /// <summary>
    /// The codes are nested in a class, so callers write MessageOpcode.EOpcode.X.
    /// </summary>
    public class MessageOpcode
    {
        public enum EOpcode : short
        {
            /// <summary>
            /// Entering a stage has a request and a response; exiting a stage has only a request.
            /// </summary>
            ToStageRequest = EMsgCode.ToStageRequest,
            ToStageResponse = EMsgCode.ToStageResponse,
            ExitStageRequest = EMsgCode.ExitStageRequest,
            /// <summary>
            /// Finishing normal PvP is named only as a response, while buying normal PvP time has
            /// both codes.
            /// </summary>
            NormalPVPFinishResponse = EMsgCode.NormalPVPFinishResponse,
            BuyNormalPVPTimeRequest = EMsgCode.BuyNormalPVPTimeRequest,
            BuyNormalPVPTimeResponse = EMsgCode.BuyNormalPVPTimeResponse,
            /// <summary>
            /// The real-time PvP codes follow: the room notice, rankings, buying times, and seeking
            /// or cancelling an enemy.
            /// </summary>
            RTPVPCreateGameRoomNotice = EMsgCode.RTPVPCreateGameRoomNotice,
            RTPvpRankingsNotice = EMsgCode.RTPvpRankingsNotice,
            BuyRTPVPTimesRequest = EMsgCode.BuyRTPVPTimesRequest,
            BuyRTPVPTimesResponse = EMsgCode.BuyRTPVPTimesResponse,
            /// <summary>
            /// Seeking an enemy has only a request; cancelling the search has both codes.
            /// </summary>
            SeekEnemyRequest = EMsgCode.SeekEnemyRequest,
            CancelEnemyRequest = EMsgCode.CancelEnemyRequest,
            CancelEnemyResponse = EMsgCode.CancelEnemyResponse,
            PaymentRequest = EMsgCode.PaymentRequest,
            PaymentResponse = EMsgCode.PaymentResponse,
            /// <summary>
            /// In-room battle steps, each a request and response pair: enter, ready, issue over,
            /// place, place over, end of turn, animation over and hero dead.
            /// </summary>
            EnterRTPVPGameRoomRequest = EMsgCode.EnterRTPVPGameRoomRequest,
            EnterRTPVPGameRoomResponse = EMsgCode.EnterRTPVPGameRoomResponse,
            ClientGetReadyRequest = EMsgCode.ClientGetReadyRequest,
            ClientGetReadyResponse = EMsgCode.ClientGetReadyResponse,
            IssueCardOverRequest = EMsgCode.IssueCardOverRequest,
            IssueCardOverResponse = EMsgCode.IssueCardOverResponse,
            /// <summary>
            /// PlaceCardRequest takes its value from the EMsgCode member spelled PlaceCardRequset,
            /// so both names give one code.
            /// </summary>
            PlaceCardRequest = EMsgCode.PlaceCardRequset,
            PlaceCardResponse = EMsgCode.PlaceCardResponse,
            PlaceCardOverRequest = EMsgCode.PlaceCardOverRequest,
            PlaceCardOverResponse = EMsgCode.PlaceCardOverResponse,
            EndOfTurnRequest = EMsgCode.EndOfTurnRequest,
            EndOfTurnResponse = EMsgCode.EndOfTurnResponse,
            PlayAnimationOverRequest = EMsgCode.PlayAnimationOverRequest,
            PlayAnimationOverResponse = EMsgCode.PlayAnimationOverResponse,
            HeroDeadRequest = EMsgCode.HeroDeadRequest,
            HeroDeadResponse = EMsgCode.HeroDeadResponse,
            /// <summary>
            /// Giving up, the hero HP notice and the heartbeat each have a single code.
            /// </summary>
            GiveUpRequest = EMsgCode.GiveUpRequest,
            TalkRequest = EMsgCode.TalkRequest,
            TalkResponse = EMsgCode.TalkResponse,
            UpdateRTPvpHeroHPNotice = EMsgCode.UpdateRTPvpHeroHPNotice,
            GameServerHeartBeatRequest = EMsgCode.GameServerHeartBeatRequest,
        }
    }
}
