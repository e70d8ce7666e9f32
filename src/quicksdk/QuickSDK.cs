/*
 * Enums for the quicksdk wrapper: toolbar docking positions, extra function codes, and binary tags
 * for SimpleJSON node types. Most members have explicit values, so existing numbers must stay
 * fixed when entries are added. The using directive for quicksdk.SimpleJSON points at the nested
 * namespace declared further down in this file.
 */
using System;
using UnityEngine;
using quicksdk.SimpleJSON;

namespace quicksdk
{
    /// <summary>
    /// 工具栏停靠类型
    /// 游戏内工具栏的停靠位置，QUICK_SDK_TOOLBAR_TOP_LEFT为左上角
    /// </summary>
    public enum ToolbarPlace
    {
        /// <summary>
        /// Positions run from 1 to 6 with no zero member, so default(ToolbarPlace) names no
        /// position.
        /// </summary>
        QUICK_SDK_TOOLBAR_TOP_LEFT      = 1,    // 左上角
        QUICK_SDK_TOOLBAR_TOP_RIGHT     = 2,    // 右上角
        QUICK_SDK_TOOLBAR_MID_LEFT      = 3,    // 左中间
        QUICK_SDK_TOOLBAR_MID_RIGHT     = 4,    // 右中间
        QUICK_SDK_TOOLBAR_BOT_LEFT      = 5,    // 左下角
        QUICK_SDK_TOOLBAR_BOT_RIGHT     = 6     // 右下角
    };

    /// <summary>
    /// 附加功能类型
    /// 请参考附录C“SDK正常运行必须实现的功能”中的定义
    /// </summary>
    public enum FuncType
    {
        /// <summary>
        /// Zero is the undefined placeholder and also the enum's default value; real functions
        /// start at 101.
        /// </summary>
        QUICK_SDK_FUNC_TYPE_UNDEFINED                   = 0,        // 未定义的功能
        QUICK_SDK_FUNC_TYPE_ENTER_BBS                   = 101,      // 进入论坛
        QUICK_SDK_FUNC_TYPE_ENTER_USER_CENTER           = 102,      // 进入用户中心
        QUICK_SDK_FUNC_TYPE_SHOW_TOOLBAR                = 103,      // 显示站内工具栏
        QUICK_SDK_FUNC_TYPE_HIDE_TOOLBAR                = 104,      // 隐藏工具栏
        QUICK_SDK_FUNC_TYPE_REAL_NAME_REGISTER          = 105,      // 实名注册
        QUICK_SDK_FUNC_TYPE_ANTI_ADDICTION_QUERY        = 106,      // 实名防沉迷查询(可选实现)
        QUICK_SDK_FUNC_TYPE_PAUSED_GAME                 = 107,      // 游戏暂停，必须实现
        QUICK_SDK_FUNC_TYPE_ENTER_CUSTOMER_CENTER        = 108       // 进入客服中心
    };

    /// <summary>
    /// JSON工具类
    /// </summary>
	namespace SimpleJSON
	{
        /// <summary>  
        /// JSON数据类型   
        /// </summary>
		public enum JSONBinaryTag
		{
			/// <summary>
			/// Tags start at 1, so a zero tag matches no node type.
			/// </summary>
			Array = 1,
            Class = 2,
            Value = 3,
            IntValue = 4,
            DoubleValue = 5,
            BoolValue = 6,
            FloatValue = 7,
		}
    }
}
