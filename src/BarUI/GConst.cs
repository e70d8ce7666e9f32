/*
 * Declares client-wide enumerations for screens, shops, sound, login, scenes and tasks, along with
 * a charge record, UI timing constants and generic callback delegates. The file holds no logic, so
 * code that uses these types depends only on each member's number. Most enums count up implicitly
 * from their first member. Inserting a member in the middle therefore renumbers every member after
 * it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DrugUI;

public enum UIID
{
    /// <summary>
    /// These are negative sentinels that sit below every real screen. IUIBase.OnRestart uses EMPTY
    /// as the default for its fromUI parameter.
    /// </summary>
    NOTEMPTY = -2,
    EMPTY = -1,

    LOGIN = 0,
    /// <summary>
    /// From here the values count up implicitly from LOGIN = 0. For example, HOMEPAGE is 1,
    /// TopItemsNumber is 21 and BUILD is 27.
    /// </summary>
    HOMEPAGE,
    Elite,
    HERO,
    SKILL,
    DRUG,
    Followers,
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
    Reward, //奖励
    Sound,//声音
    Bag,//背包
    Compose,//合成
    Activity,// 活动
    BUILD,
}

public enum L_Type
{
    /// <summary>
    /// The values are pinned from 0 to 4, and LNULL is the zero value.
    /// </summary>
    LNULL = 0,
    CARD = 1,
    ELITE = 2,
    SKILL = 3,
    DRUG = 4,
}

public enum UIQuitType
{
    /// <summary>
    /// Q_NULL is -1, so a zero-initialized UIQuitType reads as Q_MAIN.
    /// </summary>
    Q_NULL = -1,
    Q_MAIN = 0,
    Q_AREA = 1,
}

public enum RewardState
{
    Golden,
    Online,//在线
    GiftCode
}

public enum mEversionType
{
    IOS,
    TapTap,
    Youyi,
    Quick,
    Xq,
    YJ,
    Banshu,
    LorvitorPay,
    InTouch,
    YJ_YY,
    NJ,
    Google,
}

[Serializable]
public enum PlayerInfoType
{
    mAccountID,
}

public enum ShopType
{
    Diamond,
    Money,
    Card,
    Random,
    Contribute,
}

public enum BuyItem
{
    Coin,
    Package,
    PackageX10,
    RandomMaterial,
    RandomPotion,
    RandomElite,
    ContributionFollower,
    ContributionElite,
}

public enum BuyType
{
    Coin,
    Diamond,
    None,
}

/// <summary>
/// ChargeConfig is a value type, so assigning or passing one copies every field. Changes made to a
/// copy never reach the original.
/// </summary>
public struct ChargeConfig
{
    public int mID;
    public int indx;
    public string name;
    public string price;
    public string moneyNumStr;
    public int diamondNum;
    public int basicDiamond;
    public int presentDiamond;
    public float moneyNum;
    public float dollarNum;
    public int needConNum;
}

public enum EBgmIndex
{
    BAR,
    MAP_LXL,
    MAP_SL,
    BATTLE,
    MAP_ST,
    MAP_SHENMIAO,
    MAP_XUEYU,
}

public enum EBmgPlayType
{
    EBPT_Rand,
}

public enum ESoundType
{
    EST_Sound,
    EST_Music,
}

public enum ECustomEvents
{
    StrengthenFollower,
    StrengthenSkill,
    StrengthenElite,
    SyntheticAgent,
    DecompositionAgent,
    RandomEnemy,
    GiveUpRandom,
    Offline,
    AdmitDefeat,
}

public enum GSceneID
{
    /// <summary>
    /// Numbering starts at 1, so Chapter5 is 9 and EndEmpty is 10. No member is 0, so
    /// default(GSceneID) matches no named scene.
    /// </summary>
    Start = 1,
    Loading,
    Menu,
    Game,
    Chapter1,
    Chapter2,
    Chapter3,
    Chapter4,
    Chapter5,
    EndEmpty,
}

public enum LoginState
{
    Main,
    ServerList,
    Notice,
    AccountMange,
    CreateAccount,
    ChangePassword,
    VerifyID,
}

public enum LorvitorLogType
{
    INIT,
    LOGIN,
    CREATE_ROLE,
    ENTRY_GAME,
    RECHARGE,
    LOGOUT,
    EXIT,
    LEVEL_UP,
    COIN_BALANCE_INCREASE,
    COIN_BALANCE_DECREASE,
    ITEMS_GAIN,
    ITEMS_CONSUME,
    /// <summary>
    /// The Null member comes last with the value 12, so a default LorvitorLogType reads as INIT
    /// rather than Null.
    /// </summary>
    Null,
}

public enum PveState
{
    PveStart,
    PveWin,
    PveFail,
}

public enum TaskGoTargetType
{
    /// <summary>
    /// None is -1, which makes Bar 0 and Chapter 1.
    /// </summary>
    None = -1,
    Bar,
    Chapter,
}

public struct StaticUIValue
{
    public const float mAnimTime = 0.33f;
    public const float mDragCheckV = 10f;
}

namespace BarUI
{
    public enum BarState
    {
        ACTION,
        LOGIN,
        NORMAL,
        HEROMENU,
        MAP,
        BUBBLE,
        PVP
    }
}

public enum SerchType
{
    /// <summary>
    /// 所有
    /// </summary>
    All = -1,
    /// <summary>
    /// 0费
    /// </summary>
    Zeor,
    /// <summary>
    /// 1费
    /// </summary>
    One,
    /// <summary>
    /// 2费
    /// </summary>
    Two,
    /// <summary>
    /// 3费
    /// </summary>
    Three,
    /// <summary>
    /// 4费
    /// </summary>
    Four,
    /// <summary>
    /// 5费+
    /// </summary>
    FivePlus,
}

namespace DrugUI
{
    /// <summary>
    /// The four CallBack delegates take zero to three parameters. They can share one name because
    /// C# tells generic delegates apart by their number of type parameters.
    /// </summary>
    public delegate void CallBack();
    public delegate void CallBack<T>(T t);
    public delegate void CallBack<T, V>(T t, V v);
    public delegate void CallBack<T, V, U>(T t, V v, U u);
}
