/*
 * Declares gameplay enums for quality tiers, game stages, results and types, battle actions, card
 * and object kinds, desk slots, tips and placement targets. Most of these live in the Game
 * namespace, next to global pet quality, level type, interface ids and task state. Several Game
 * types reuse global names, such as CardQuality and EffectPos. Inside namespace Game, an
 * unqualified name resolves to the Game version, which is a distinct type from the global one.
 * Parallel enums line up only by number, so reordering one silently changes what a cast between
 * them produces.
 */
using UnityEngine;
using UnityEngine.UI;

using ClientShareProgram.DataCenter;
using ClientShareProgram.DateCenter;

public enum SkillQuality : short
{
    Q_White = 0,
    Q_Green,
    Q_Blue,
    Q_Yellow,
    Q_Orange,
    Q_Red,
    Q_Purple,
    Q_Black,
}

public enum PetQuality : short
{
    /// <summary>
    /// There are five tiers here, 0 to 4, unlike the eight-tier card and skill quality enums.
    /// </summary>
    Q_Plain = 0, //平庸
    Q_Common, //普通
    Q_Rare, //精良
    Q_Legend, //传奇
    Q_Epic,  //史诗
}

public enum EST
{
    S_NULL = 0
}

public enum ELevelType
{
	ELT_Normal,
	ELT_Hard,
	ELT_Endless,
}

public enum EGameInterface
{
    /// <summary>
    /// EGameInterface repeats UIID's sentinels and its values 0 to 21, with PET in the slot UIID
    /// gives to Followers (6).
    /// </summary>
    NOTEMPTY    = -2,
    EMPTY       = -1,

    LOGIN           = 0,
    HOMEPAGE,
    Elite,
    HERO,
    SKILL,
    DRUG,
    PET,
    CREATEPLAYER,
    BAR,
    WORLDMAP,
    GMTOOL,
    TOPMENU,
    CARDDETAIL,
    SETMENU,
    OPENTITLE,
    BACKGROUNDF3D,
    TASK,
    PVP,
    MARKET,
    EMAIL,
    DAILYLOGINREWARD,
    TopItemsNumber,

    /// <summary>
    /// From here the two lists diverge: Follows is 22 while UIID.Reward is 22. Casting between
    /// EGameInterface and UIID maps these members to unrelated screens. The values run up to
    /// PackageShop = 37.
    /// </summary>
    Follows, //随从
    Synthesis, //合成
    Decompose, //分解
    ComprehensiveShop, //综合商店
    RandomShop, //随机商店
    ContributionShop, //公会贡献度商店
    PvpGame, //PVP游戏界面
    RealPvpGame, //实时PVP游戏界面
    Chapter1, //第1章关卡相关
    Chapter2, //第2章关卡相关
    Chapter3, //第3章关卡相关
    Chapter4, //第4章关卡相关
    Chapter5, //第5章关卡相关
    DiamondShop, //钻石商店
    CoinShop, //金币商店
    PackageShop, //礼包商店
}

namespace Game
{
    /// <summary>
    /// Inside namespace Game, an unqualified CardQuality means this type, not the global short enum
    /// with the same members.
    /// </summary>
    public enum CardQuality : short
    {
        Q_White = 0,
        Q_Green,
        Q_Blue,
        Q_Yellow,
        Q_Orange,
        Q_Red,
        Q_Purple,
        Q_Black,
    }

    /// <summary>
    /// PVE用
    /// </summary>
    public enum Quality : int
    {
        /// <summary>
        /// Quality and Qualitys share the values 0 to 7, so a cast through int keeps the tier. For
        /// example, Q_Yellow (3) becomes Yellow (3).
        /// </summary>
        Q_White = 0, //卡片品质-白色-一星
        Q_Green, //卡片品质-绿色-二星
        Q_Blue, //卡片品质-蓝色-三星
        Q_Yellow, //卡片品质-金色-四星
        Q_Orange, //卡片品质-橙色-五星
        Q_Red, //卡片品质-红色-六星
        Q_Purple, //卡片品质-紫色-七星
        Q_Black, //卡片品质-黑色-八星
    }


    /// <summary>
    /// PVP用
    /// </summary>
    public enum Qualitys : int
    {
        White = 0, //卡片品质-白色-一星
        Green, //卡片品质-绿色-二星
        Blue, //卡片品质-蓝色-三星
        Yellow, //卡片品质-金色-四星
        Orange, //卡片品质-橙色-五星
        Red, //卡片品质-红色-六星
        Purple, //卡片品质-紫色-七星
        Black, //卡片品质-黑色-八星
    }

    public enum SpecialEffect : int
    {
        SE_Null = 0,
        SE_IgnoreArmor,
    }
    public enum EGameStage : int
    {//处于哪个阶段
        /// <summary>
        /// Stages are numbered in the order listed, from GameStart = 0 to GameEnd = 5.
        /// </summary>
        GameStart, //开局阶段
        StartTurnAndDealCard, //回合开始和发卡阶段
        PlaceCard, //放卡阶段
        SettleResult, //结算阶段
        EnemyTurn, //敌方回合,无效果
        GameEnd, //结束阶段
    }

    public enum EGameResult : int
    {
        NotYet, //未完成
        Win, //赢
        Lose, //输
    }

    public enum EGameState : int
    {
        Ready, //准备(服务器时间用)
        Game, //游戏中
        Result, //结果
    }

    public enum EGameType : int
    {
        /// <summary>
        /// Because the null type is -1, GameType_Text is 0. A zero-initialized EGameType therefore
        /// reads as the test type, not GameType_Null.
        /// </summary>
        GameType_Null = -1,
        GameType_Text, //测试
        GameType_Pve,  //PVE
        GameType_Pvp,  //PVP
        GameType_InstantPvP, //即时PVP
    }

    public enum EActionType : int
    {
        /// <summary>
        /// The member list and order match GlobalDefine.EServerActionType exactly, so a cast
        /// through int maps each action to the one with the same name. For example, Summno is 11 in
        /// both. Reordering either list breaks that match.
        /// </summary>
        ReadyAttick,
        Attick,
        PlaceCard,
        AddBuff,
        SkillEffect,
        RemoveBuff,
        Behurt,
        CardGG,
        Sleep,
        Back,
        RemoveSleep,
        Summno,
        Sacrifice,
        AddCard,
        DropCard,
    }
    public enum EResult : int
    {
        Success = 0,
        Error = 1,
    }

    public enum EGameCardType : int
    {
        Hero,
        Soldier,
        Neutra,
        Skill,
        Potion,
        Pet,
    }

    public enum EGameObjType : int
    {
        Hero,
        Soldier,
        Neutra,
        Skill,
        Potion,
        Pet,
        Material,
        /// <summary>
        /// E_Hero aliases Hero (0). For the value 0, ToString may return either name. Material (6)
        /// has no counterpart in EGameCardType.
        /// </summary>
        E_Hero = Hero,
    }

    public enum GameRobotAddScoreType : int
    {
        PlayerHeroHp,//主公血量
        PlayerFollowHp,//随从血量
        PlayerfollowDie,
        playerDeskCardNum,//剩余卡牌
        AiHeroHp,
        AiFollowHp,
        AiFollowDie,
        AIDeskCardNum,
        PlayerHeroDie,
        AiHeroDie,
    }

    #region progress State
    public enum CardTouchState : int
    {
        OnHand = 0,//手牌
        OnDesk,//桌上
        CantChoose,//不可选择

    }

    /// <summary>
    /// The desk slots 0-7 by their card kind.
    /// </summary>
    public enum EBattleCardType : int
    {
        EBCT_Zhanshu_1,
        EBCT_Zhanshu_2,
        EBCT_Zhiliao_1,
        EBCT_Zhiliao_2,
        EBCT_Fashu_1,
        EBCT_Fashu_2,
        EBCT_Qiyi_1,
        EBCT_Qiyi_2,
    }

    /// <summary>
    /// The hand area's DeskSlot index, after the desk slots 0-9.
    /// </summary>
    public enum SlotIdx : int
    {
        HandDeskSlot = 10,
    }

    /// <summary>
    /// This mirrors the global EffectPos member for member. Inside namespace Game, unqualified
    /// EffectPos resolves here.
    /// </summary>
    public enum EffectPos : short
    {
        EP_Normal = 0,
        EP_Camera = 1,
        EP_Center = 2,
        EP_Save = 3,
        Ep_Load = 4,
    }

    public enum ETipType : int
    {
        Disconnet,
        GiveUp,
        OffLine,
        UnLockStan,
        LockShop,
        TimeOut,
        QuitGame,
        LowVersion,
        /// <summary>
        /// Null is last (8), so a default ETipType reads as Disconnet.
        /// </summary>
        Null
    }

    public enum PlaceTarget : int
    {
        PT_Null = 0,
        PT_Self = 1,
        PT_Other = 2,
        PT_Both = 3
    }

    public enum PlaceTargetType : int
    {
        PC_Null = 0,
        /// <summary>
        /// The implicit values 1 to 5 match PlaceCardTargetType's explicit ones. Its last member is
        /// named PC_NotHero there.
        /// </summary>
        PC_NoCard,    //空格
        PC_HaveCard,  //有卡格
        PC_HeroCard,  //主公卡格
        PC_CardNum,  //随从
        PC_NoHero,  //不是主公卡
    }
    #endregion
}

public enum CTaskState
{
    /// <summary>
    /// NOTACTIVE is 0, so a zero-initialized CTaskState reads as not started.
    /// </summary>
    NOTACTIVE, //未开始
    ACTIVE, //可进行
    CANGET, //可领取
    COMPLETE, //已完成
};
