/*
 * Value types for the UI screens, grouped by namespace: world map, hero, market, PvP and login.
 * None of them has behavior; other code switches on these enums or fills in the structs.
 * Buildings, TipType and LoginState keep -1 as an EMPTY marker below their zero-based members.
 */
using UnityEngine;

namespace WorldMapUI
{
	/// <summary>
	/// EMPTY is -1, so default(Buildings) is 0, which is DIYU, not EMPTY.
	/// </summary>
	public enum Buildings : short
	{
		EMPTY          = -1,
		DIYU           = 0,
		SHAMO,
		SHENGDIAN,
		SHILIN,		
	};

    public enum TipType : short
    {
        EMPTY = -1,
        NEWTASK = 0,
        EXPLAIN,
    };
}

namespace HeroUI
{
    public enum HeroShowCardState
    {
        SMALL=0,
        BIG
    }
}

namespace MarketUI
{
    public enum GoodsType
    {
        SUPER,
        RANDOM,
        CONTRIBUTE
    }

    public enum BuyType
    {
        Coin,
        Diamond,
        None
    }

    /// <summary>
    /// A mutable struct, so each assignment copies all seven public fields.
    /// </summary>
    public struct ChargeConfig
    {
        public int mID;
        public int indx;
        public int diamondNum;
        public int basicDiamond;
        public int presentDiamond;
        public float moneyNum;
        public float dollarNum;
    }
}

namespace PVPUI
{
    /// <summary>
    /// Pvp页
    /// </summary>
    public enum PVPPage
    {
        INDEX,      // 主页
        MATCH,      // 匹配界面
        LADDER,     // 排位页
        RANK        // 排行榜页
    };

    /// <summary>
    /// Declared with no access modifier, so it is internal to this assembly.
    /// </summary>
    struct RankRole
    {
        public long accountID;
        public string roleName;
        public int heroID;
        public int score;
        public int level;
    }
}

namespace LoginUI
{
    public enum LoginState
    {
        EMPTY          = -1,
        FIRST         = 0,
        ACCOUNTLOGIN,
        CREATEACCOUNT,
        RESETPSWD,
        SERVERLIST
    }
}
