/*
 * Declares the GlobalDefine enums: feature switches, language packs, hero choice, identity state,
 * quality, task conditions, drop, item and mail-item kinds, account source and platform,
 * difficulty, server actions and buffs, and activity conditions. Their underlying types vary (int,
 * byte, ushort, short), which fixes each value's size and range when it is stored or cast.
 * EServerActionType matches Game.EActionType, and EServerBuffEffect matches EBuffEffect, member
 * for member. The values stay comparable only while those pairs keep the same order.
 */
using System;
using ClientShareProgram.DateCenter;
using ClientShareProgram.DataCenter;

namespace GlobalDefine
{
    #region 枚举
    public enum EFangChenMi : int
    {
        /// <summary>
        /// The values descend: Zero is 3, Half is 2 and Normal is 1. No member is 0, so
        /// default(EFangChenMi) has no name.
        /// </summary>
        Zero = 3,
        Half = 2,
        Normal = 1,
    }

    public enum EFunctionSwitch : int
    {
        /// <summary>
        /// The switches start at 1, so 0 is not a valid switch.
        /// </summary>
        BuyDollar = 1,                  //购买元气
        NormalPVP = 2,                  //玩家对玩家（准实时）
        RTPVP = 3,                      //玩家对玩家（实时）
        PulbicBetaCharge = 4,           //公测期充值
    }

    public enum ELanguagePack : byte
    {
        ChengZan,       //称赞语
        Shengqi,        //生气语
        DaXiao,         //大笑语
        DaKu,           //大哭语
        /// <summary>
        /// Max is 4, which equals the number of packs before it, so it can serve as a count or loop
        /// bound.
        /// </summary>
        Max,
    }

    public enum EHeroChoose : byte
    {
        UnChoose = 0,
        Choose,
        SeeAndUnChoose,
    }

    public enum EIdentityIDState : int
    {
        NoID = 0, //没有身份信息
        LessThan18 = 1, //小于等于18
        MoreThan18 = 2, //大于18
    }

    public enum EQuality : ushort
    {
        /// <summary>
        /// The values 0 to 7 follow the same order as Game.Quality, so a cast through int keeps the
        /// tier.
        /// </summary>
        White, //卡片品质-白色-一星
        Green, //卡片品质-绿色-二星
        Blue, //卡片品质-蓝色-三星
        Yellow, //卡片品质-金色-四星
        Orange, //卡片品质-橙色-五星
        Red, //卡片品质-红色-六星
        Purple, //卡片品质-紫色-七星
        Black, //卡片品质-黑色-八星
    }

    public enum EFinishConditionOneType : byte
    {
        /// <summary>
        /// The values run from None = 0 to ExpendMoneyForLoopTask = 18. Adding new kinds at the end
        /// leaves every existing number unchanged.
        /// </summary>
        None, //无
        Upgrade, //升级任意卡牌
        FinishStage, //通关关卡
        Hero, //获得某个英雄
        EliteCard, //获得某个精英卡牌
        PotionCard, //获得某个药水卡牌
        AllMoney, //累计金币消耗额
        AllDollar, //累计代币消耗额
        DailyStage, //每日挑战次数
        DailyNormalPvpNum, //每日玩家PVP次数
        DailyRTPvpNum, //每日实时PVP次数
        NormalPvpWinNum, //玩家PVP胜利次数
        RTPvpWinNum, //实时PVP胜利次数
        LoginDayNum, //累计登录天数
        GoldmineNum, //收取金矿次数
        ResolvePotionNum, //药水分解次数
        CompoundPotionNum, //药水合成次数
        ExpendDollarForLoopTask,//为了循环任务获取代币消耗
        ExpendMoneyForLoopTask,//为了循环任务获取金币消耗
    }

    public enum EFinishConditionTwoType : byte
    {
        None, //无
        Quality, //通过达到某个品质
        FinishStage, //完成关卡
        WinPVPNum, //PVP胜利次数
    }

    #region 道具相关

    public enum EDropType : ushort //道具大类
    {
        /// <summary>
        /// The drop kinds start at 1, so no member is 0.
        /// </summary>
        Elite = 1,
        Card = 2,
        Potion = 3,
        Material = 4,
        ShopSheet = 5,
    }

    public enum EItemType
    {
        Card, //卡
        Skill, //技能
        Item, //道具
        Pet, //灵宠
        Potion, //药剂
        Material, //材料
        Max,
    }
    #endregion

    #region Mail物品类型

    public enum EMailItemType : byte
    {
        Card, //卡
        Skill, //技能
        Item, //道具
        Pet, //灵宠
        Potion, //药剂
        Material, //材料
        /// <summary>
        /// The members up to Material match EItemType at 0 to 5. Money and Dollar then take 6 and
        /// 7, so Max is 8 here against 6 in EItemType.
        /// </summary>
        Money, //金币
        Dollar, //代币
        Max,
    }

    #endregion

    #region 登录相关

    public enum EAccountSrcType : byte
    {
        UDID,
        Local, //编辑器上
        QQ,
        YouYi_Android,
        YouYi_IOS,
        Xiao7_Android,
        Xiao7_IOS,
        Quick_Android,
        Quick_IOS,
        YiJie_Android,
        YiJie_IOS,
        YouYi_YiJie,
        LorvitorPaySDK,
        InTouch,
        NextJoy,
    }

    public enum EPlatformType : byte
    {
        Local = 0, //本地
        Tencent, // 腾讯
        ZhouHongYi,
        XiaoMi, //小米
        Apple, //苹果
        YouYi, //有米
    }

    #endregion

    public enum EDifficultyLevel : byte
    {
        /// <summary>
        /// Each name is one above its value, for example Two is 1.
        /// </summary>
        One = 0,
        Two = 1,
    }

    #region SS and C
    public enum EServerActionType : int
    {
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

    public enum EServerBuffEffect : short
    {
        /// <summary>
        /// This matches EBuffEffect member for member, from Be_Null = 0 to Be_Rage = 11. A cast
        /// through short therefore keeps the buff.
        /// </summary>
        Be_Null = 0,
        Be_Ice,  //冰冻
        Be_Silence,  //沉默
        Be_ContinuousAtk,
        Be_Strong,
        Be_DivineShild,//神圣护盾
        Be_DoubleHit,
        Be_HpSteal,
        Be_InsteadBehurt,
        Be_ChangeHp,
        Be_RaiseHpLimit,
        Be_Rage,
    }


    #endregion

    #region 活动系统
    public enum EActiveCondition : int
    {
        Null = 0,
        Recharge = 1,
    }

    public enum EActivityState : int
    {
        /// <summary>
        /// Activated is 0, so a zero value reads as activated.
        /// </summary>
        Activated = 0,
        Finish = 1,
        Gained = 2,
    }
    #endregion
    #endregion
}
