using UnityEngine;

namespace GlobalDefine
{
    /// <summary>
    /// Values start at 1, so a zero or default EShopLocation matches no shop; members after Shop
    /// count up from it, so inserting one renumbers the rest.
    /// </summary>
    public enum EShopLocation
    {
        /// <summary>
        /// 商店
        /// </summary>
        Shop = 1,
        /// <summary>
        /// 随机卡牌商店
        /// </summary>
        RandomCommonStore,
        /// <summary>
        /// 随机卡牌商店豪华版
        /// </summary>
        RandomHithStore,
        /// <summary>
        /// 普通代币卡牌商店
        /// </summary>
        ContributeStore,
        /// <summary>
        /// 金币卡牌商店
        /// </summary>
        GoldStore
    }

    /// <summary>
    /// Only constants, so this struct is never instantiated for state; every member is a
    /// compile-time value baked into callers, so changing one needs those callers rebuilt.
    /// </summary>
    public struct GlobalValue
    {
        #region 静态成员
        /// <summary>
        /// Protocol and message-format versions; client and server must agree, so bump these only
        /// together with the server.
        /// </summary>
        public const int NetMsgProtoVer = 10;   // 协议号系统版本
        public const int MsgVer = 5;          // 内容格式RPC层版本

        public const int AccountMinLen = 3; // 玩家账号最小长度
        public const int AccountMaxLen = 16;    // 玩家账号最大长度
        public const int NickNameMinLen = 3;    // 玩家昵称最小长度
        public const int NickNameMaxLen = 8;    // 玩家昵称最大长度
        public const int PasswordMinLen = 3;    // 玩家密码最小长度
        public const int PasswordMaxLen = 16;   // 玩家密码最大长度
        /// <summary>
        /// UDID length bounds, 24 to 64 characters inclusive, checked alongside the account,
        /// nickname and password bounds above.
        /// </summary>
        public const int UDIDMinLen = 24;       // 客户端UDID最小长度
        public const int UDIDMaxLen = 64;       // 客户端UDID最大长度
        /// <summary>
        /// Interval in seconds, so a connection pings about twice a minute.
        /// </summary>
        public const int ClientPingInterval = 30;   // 客户端PING服务器的间隔 (单位: 秒)

        public const int HeroBindedMaxCardCount = 10;   // 英雄基础卡组中关联卡牌张数
        public const int HeroSkillCardCount = 4;    // 英雄额外技能卡牌个数 
        /// <summary>
        /// Derived from HeroSkillCardCount: 3 * 4 = 12 slots; changing HeroSkillCardCount changes
        /// this too.
        /// </summary>
        public const int HeroMaxSkillCardCount = 3*HeroSkillCardCount;  // 英雄能装备的额外技能卡牌最大个数
        public const int HeroMaxPotionCount = 9;    // 英雄能带的最大消耗品数量
        public const int MaxUniversalCardGroupCount = 10;   // 英雄全能卡组个数

        public const int HeroMaxEliteCardCount = 16;    // 英雄精英卡牌数量
        public const int UniCardGroupMaxCardCount = 5;  // 英雄的万能卡组卡牌数量
        public const int MaxPetLevel = 10;              // 宠物的最大等级

        /// <summary>
        /// Sentinel for an empty id; it is a long, so compare ids as long, not int.
        /// </summary>
        public const long EMPTY_ID = -1;    // 用来表示数据是空的

        public const int MaxHeroLevelRankingsCount = 100;
        public const int MaxPVPRankingsCount = 50;

        // 掉落金币的ID
        public const int MoneyID = 600000;
        public const int StageRewardCardList = 5;
        public const int AllStageCount = 56;
        /// <summary>
        /// Of the 56 stages in AllStageCount, 51 are regular ones, leaving 5 outside this count.
        /// </summary>
        public const int NormalStageCount = 51; // 常规关卡数量, 实际玩法关卡数比这个值多

        // 将角色信息设置为玩家挖矿的小时数
        public const int MixCollectGoldMineHour = 1;
        public const int TaskCount = 400;
        public const int DeblokingStageMaxCount = 2;    // 关卡，解锁，最大个数

        // PvP相关逻辑
        public const int PVPFindPlayerCount = 4;    // 根据玩家个数生成此数量的列表
        /// <summary>
        /// PvP games always have exactly two players; FindPlayerCount builds a candidate list twice
        /// that size.
        /// </summary>
        public const int PVPPlayerCountPerGame = 2; // pvp对战中玩家人数固定为2
        public const int PVPMatchingNumberDollar = 10;  // 为了匹配人数而产生的花费
        public const int NormalPVPWinnerDollar = 50;    // 普通pvp获胜或平局奖励的钻石
        public const long PVPNormalTimes = 10;

        // 防沉迷相关
        public const int FCMLevel1 = 180;   // 需要减少防沉迷战斗产生的金币和经验值
        public const int FCMLevel2 = 300;    // 防沉迷产生的战斗要清零防沉迷经验值


        /// <summary>
        /// Message codes from 10000 up are server notices, and client request codes start at 1, so
        /// the two ranges only stay apart while client codes stay below 10000.
        /// </summary>
        public const int ServerMsgCodeStart = 10000;    // 服务器发给客户端的提示类文字信息类型码

        public const int ClientMsgCodeBegin = 1;        // 客户端发给服务器请求消息,有回复

        public const int RefreshRandomStoreDollar = 50; // 刷新随机商店需要的钻石
        public const int RefreshRandomStoreNumberTimes = 5;// 随机商店刷新次数
        /// <summary>
        /// Exchange rate of 20 contribution per diamond, e.g. 5 diamonds give 100 contribution.
        /// </summary>
        public const int DollarConvertContribution = 20; // 钻石兑换贡献度比率

        public const int CardStoreDailyBuyMaxNum = 5;
        public const int RandomStoreDailyBuyMaxNum = 5;
        public const int ConStoreDailyBuyMaxNum = 5;
        /// <summary>
        /// Purchase quantity in one go is limited to between 1 and 10 inclusive.
        /// </summary>
        public const int MaxConBuyNumber = 10; // 可购买物品（汇总）最大数
        public const int MinConBuyNumber = 1; // 可购买物品（汇总）最小数

        public const int MaxHandSoldierCount = 5;
        public const int MaxHandOtherCount = 2;
        #endregion
    }

    /// <summary>
    /// Byte-backed with explicit 0 for Main, so the numeric values fit a single byte and must not
    /// be reordered.
    /// </summary>
    public enum ETaskType : byte
    {
        Main = 0,       //主线任务
        Branch,         //支线任务
        Daily,          //每日任务
        Achievement,    //成就任务
        Loop            //循环任务
    }

    /// <summary>
    /// States progress in numeric order; NotGained means completed but reward not yet claimed.
    /// </summary>
    public enum ETaskState
    {
        Nonactivated = 0,   //未激活
        Activated,          //激活、进行中
        NotGained,          //激活，完成，没领取
        Finish              //结束
    }

    public enum EStageState
    {
        Lock = 0,   // 锁住，带划线
        UnLock,     //解锁，开放
        Pass        //通过，已经完成
    }

    /// <summary>
    /// Byte-backed; 0 pays with in-game money, 1 with diamonds.
    /// </summary>
    public enum EShopPayType : byte
    {
        Menoy =0,
		Dollar
    }

    /// <summary>
    /// Buff触发回合
    /// </summary>
    public enum EServerBuffTrigetTurn
    {
        EBT_Self = 0,   // 我方回合
        EBT_Both,       // 双方回合
        EBT_Other,      // 对方回合
        /// <summary>
        /// EBT_Null is last, so new trigger turns inserted before it shift its value.
        /// </summary>
        EBT_Null
    }

    /// <summary>
    /// 游戏对象类型
    /// </summary>
    public enum EServerGameObjType
    {
        Hero = 0,       // 英雄
        Soldier,        // 士兵
        Neutra,         // 中立
        Skill,          // 技能
        Potion,         // 药水
        Pet,            // 宠物
        Material        // 材料
    }

	/// <summary>
	/// 技能触发时间
	/// </summary>
    public enum EServerSkillTriggerTime : short
    {
        ST_Place = 0,       // 场上出牌时
        ST_Dead,            // 友方死亡时
        ST_RoundOver,       // 回合结束时
        ST_ATK,             // 单位受到伤害时，受伤单位触发技能
        ST_RoundStart,      // 回合开始时
        ST_Behurt,          // 抵御伤害
        ST_ATIEND,          // 攻击结束
        ST_StartAtk,        // 攻击一次，攻击方触发
        ST_HeroHp,          // 英雄血量变化时
        ST_Null,
    };
	/// <summary>
	/// 技能选择类型
	/// </summary>
    public enum EServerSkillType : short
    {
        T_Null = 0,
        T_Teams,
        T_One,
        T_Follows,
        T_Hero,
        T_Target,
        T_Player,
        T_Half,
        T_CardNum,    // 手牌小于几张
        T_Side,     // 选择左右两侧卡牌
        T_CardSelf, // 自己手牌小于几张
        T_AllCard,  // 选择”本身”自己的手牌
        T_TargetWithoutHero // 除英雄外的敌方随机一个
    };
	/// <summary>
	/// 技能作用目标
	/// </summary>
    public enum EServerSkillTarget : short
    {
        other = 0,
        self,
        both,
    };
	/// <summary>
	/// 放牌目标
	/// </summary>
    public enum EServerPlaceCardTarget : short
    {
        PT_Null = 0,
        PT_Self,//我方
        PT_Other,//对方
        PT_Both//两方
    }
	/// <summary>
	/// 放牌目标类型
	/// </summary>
    public enum EServerPlaceCardTargetType : short
    {
        PC_Null = 0,
        PC_NoCard,//场上没卡
        PC_HaveCard,//场上有卡
        PC_HeroCard,//场上有卡是英雄
        PC_CardNum,//场上卡片数量
        PC_NotHero,//场上卡不是英雄
        
    }

    /// <summary>
    /// Numbering follows declaration order from E_Null = 0; insert new effects only at the end to
    /// keep existing codes.
    /// </summary>
    public enum EServerSkillEffect : short
    {
        E_Null = 0,
        E_ChangeHp,        // 改变HP
        E_ChangeAtk,            // 改变ATK
        E_ContinuousAtk,        // 连击
        E_Silence,              // 禁魔
        E_Ice,                  // 冻结
        E_DivineShield,         // 神盾
        E_Spy,                  // 间谍
        E_UseSkill,             // 使用技能
        E_Deadly,               // 死亡之触
        E_Stronge,              // 增强
        E_Summon,               //召唤
        E_AddCard,              // 添加卡牌
        E_DropCard,             // 弃牌
        E_InsteadBehurt			// 替身效果
    }
    /// <summary>
    /// Starts at EP_Normal = 0 implicitly, so the default value is the normal position.
    /// </summary>
    public enum EServerffectPos : short
    {
        EP_Normal,
        EP_Camera
    }
    public enum EServerSummonPos : short
    {
        ES_Null = 0,
        ES_Normal,
        ES_Half,
        ES_Side
    }
    public enum EServerSpecialEffect : short
    {
        SE_Null = 0,
        SE_IgnoreArmor,
    }

    public enum EServerControlCardType : short
    {
        Card_Normal,
        Card_Other,// 随机对手牌
        Card_All
    }

    public enum EServerSkillTrigger : short
    {
        TS_Null = 0,        // 无激活条件
        TS_HeroHp,          // 英雄HP
    }

    public enum EServerSkillUseType : short
    {
        UT_Null = 0,
        UT_Prompt,          // 提示
        UT_Addbuff,         // 添加buff
        UT_Summon           // 召唤
    }

    /// <summary>
    /// Values are positional from nullType = 0; the package entries at the end are appended, and
    /// reordering shifts every code after them.
    /// </summary>
    public enum EShopItemType
    {
        nullType = 0,
        Card,               //卡牌 
        Material,           //材料
        Elite,              //精英卡牌
        Drug,               //药品
        ShopFollower,       //随从(商店用)
        DrugConfig,         //药品(配置表用)
        MaterialConfig,     //材料(配置表用)
        ItemPackage,        //物品包
        Money,              //金币
        Dollar,             //钻石（可以直接购买物品）
        MailMoney,          //钻石（邮件购买物品）
        MailDollar,         //钻石（邮件）
        ShopElite,          //精英卡牌（商店）
        ZhouxinglongPackage,//周星龙大招
        ShalinPackage,//杀戮掌控
        SiTanPackage,//死神降临
        LiZiPackage,//戮魂咒缚
        LianjinPackage,//炼金术士
        MixturePackage//残酷沙场
    }
}

namespace TaskUI
{
	/// <summary>
	/// 任务模式．没有的不要添加
	/// </summary>
    public enum TaskMode
    {
        MAIN = 0,          // 主线
        SUB,               // 支线
        DAILY,             // 日常
        ACHIEVE            // 成就
    }
}

namespace Toturial
{
    public enum ESencesEvent
    {
        ESences_Start = 0//开始
    }
    public enum EStartEvent
    {
        EStart_Game = 0//开始游戏
    }
}
