using UnityEngine;
using System.Collections.Generic;
using GlobalDefine;

namespace Game
{
	/// <summary>
	/// 游戏卡牌对象
	/// </summary>
	public class GameCardObj
	{
		/// <summary>
		/// 增加的图片路径
		/// </summary>
		public string mPicPath = string.Empty;
		/// <summary>
		/// 卡牌对象唯一ID
		/// </summary>
		public long mID;
		/// <summary>
		/// 卡牌配置表的ID(对应不同的卡)
		/// </summary>
		public int mProtoID;
		/// <summary>
		/// 卡牌的类型(英雄,副将,法术,道具,宠物)
		/// </summary>
		public EGameObjType mType;
		/// <summary>
		/// 准备完成(卡牌背面显示)
		/// </summary>
		public bool isReady = false;
		/// <summary>
		/// 初始生命值
		/// </summary>
		public int mInitHp;
		/// <summary>
		/// 初始攻击力
		/// </summary>
		public int mInitAtk;
		/// <summary>
		/// 当前生命值
		/// </summary>
		public int mHp;
		/// <summary>
		/// 当前攻击力
		/// </summary>
		public int mAtk;
		/// <summary>
		/// 卡牌出牌消耗的蒙德
		/// </summary>
		public int mExpendmagic;
		/// <summary>
		/// 对应技能被触发的时机
		/// </summary>
		public ESkillTriggerTime mTriggerTime;
		
		/// <summary>
		/// 出牌的目标对象,自己或对方
		/// </summary>
		public PlaceCardTarget mPlaceCardTarget;
		/// <summary>
		/// 出牌的目标类型,没有牌十个总兵
		/// </summary>
		public PlaceCardTargetType mPlaceCardType;
		/// <summary>
		/// 被出的牌的数量
		/// </summary>
		public int mPlaceCardNeedNum;
		/// <summary>
		/// 技能触发目标
		/// </summary>
		public SkillTrigger mSkillTrigger;
		/// <summary>
		/// 触发的回合数
		/// </summary>
		public List<int> mTriggerNum;
		/// <summary>
		/// 用于记录添加的技能与Buffer
		/// </summary>
		public List<CarrySkill> carrySkills;
		/// <summary>
		/// 标识是否是间谍卡牌
		/// </summary>
		public bool isSpy;
		/// <summary>
		/// 用于标识是否睡着,可以触发技能,不可以攻击 0不睡觉 1睡觉 
		/// </summary>
		public int isSleep = 0;
		/// <summary>
		/// 属于某一位置枚举
		/// </summary>
		public byte mSlotIdx = 11;
		/// <summary>
		/// 携带的Buff对象
		/// </summary>
		public List<CarryBuff> mCarryBuffs = new List<CarryBuff>();
	}
	/// <summary>
	/// A buff instance copied from the buff table, carrying its own round count and trigger state.
	/// </summary>
	public class CarryBuff
	{
		/// <summary>
		/// Buff的编号
		/// </summary>
		public int mBuffID;
		/// <summary>
		/// Buff作用类型
		/// </summary>
		public int mContinuetype;
		/// <summary>
		/// Buff触发个数
		/// </summary>
		public int mTrigetNum;
		/// <summary>
		/// Buff剩余回合数
		/// </summary>
		public int mContinueRound;
		/// <summary>
		/// 单位指向
		/// </summary>
		public ESkillTarget mBuffTarget;
		/// <summary>
		/// 技能效果
		/// </summary>
		public EBuffEffect mBuffEffect;
		/// <summary>
		/// 技能效果数量
		/// </summary>
		public int mBuffEffectNum;
		/// <summary>
		/// 作用于卡牌类型
		/// </summary>
		public ESkillType mEffectTargetType;
		/// <summary>
		/// 许多效果的ID
		/// </summary>
		public List<int> mEffectID;
		/// <summary>
		/// 归属的skillid
		/// </summary>
		public int mBelongSkillID;
		/// <summary>
		/// 触发时机
		/// </summary>
		public ESkillTriggerTime mTriggertime = ESkillTriggerTime.ST_Null;
		/// <summary>
		/// 只有当上一个触发时机执行完为true,同一时刻是技能时间,不改变
		/// </summary>
		public bool isCanBeTrigger = true;
		/// <summary>
		/// 覆盖次数
		/// </summary>
		public int mCovercout;
		
		/// <summary>
		/// Buff触发卡牌的ID
		/// </summary>
		public int mTriggerID;

		/// <summary>
		/// buff触发需要的卡牌数量
		/// </summary>
		public int mTriggerNum;
        /// <summary>
        /// 回合数
        /// </summary>
        public EBuffTrigetTurn mBuffTrigetTurn = EBuffTrigetTurn.EBT_Both;

	}
	/// <summary>
	/// 携带技能
	/// </summary>
	public class CarrySkill
	{
		/// <summary>
		/// 技能ID
		/// </summary>
		public int mSkillID;
		/// <summary>
		/// 技能影响目标
		/// </summary>
		public ESkillTarget mSkillTarget;
		/// <summary>
		/// 目标选择类型
		/// </summary>
		public ESkillType mSkillType;
		/// <summary>
		/// 技能影响的卡牌 
		/// </summary>
		public List<int> mEffectId;
		/// <summary>
		/// 记录是否在触发时机可以使用的
		/// </summary>
		public bool isCanBeUse = true;
	}
	/// <summary>
	/// 玩家信息类
	/// 出牌型行为,通用项
	/// </summary>
	public class PlayerInfo
	{
		/// <summary>
		/// 玩家唯一ID
		/// </summary>
		public long mAccountID;
		/// <summary>
		/// 名字
		/// </summary>
		public string mName = string.Empty;
		/// <summary>
		/// 玩家等级
		/// </summary>
		public int mLevel;
		/// <summary>
		/// 随从卡牌库
		/// </summary>
		public List<LibCardObj> mSoldierCardLib = new List<LibCardObj>();
		/// <summary>
		/// 法术卡牌库
		/// </summary>
		public List<LibCardObj> mOtherCardLib = new List<LibCardObj>();
		/// <summary>
		/// 英雄卡牌
		/// </summary>
		public GameCardObj mHeroInfo;
		/// <summary>
		/// 手牌
		/// </summary>
		public List<GameCardObj> mHandCards = new List<GameCardObj>();
		/// <summary>
		/// 玩家可出的最大手牌数量
		/// </summary>
		public int HandSoldierCount = 0;
		/// <summary>
		/// 玩家的其它类型和可出的最大数量
		/// </summary>
		public int HandOtherCount = 0;
		/// <summary>
		/// 定义一个随从手牌和其它手牌的最大数量
		/// </summary>
		public const int MaxHandSoldierCount = 5;
		/// <summary>
		/// Caps on hand size: 5 follower cards and 2 other cards.
		/// </summary>
		public const int MaxHandOtherCount = 2;
		/// <summary>
		/// 场上的卡牌,含英雄
		/// </summary>
		public List<GameCardObj> mDeskCards = new List<GameCardObj>();
	}
	/// <summary>
	/// 游戏动作
	/// </summary>
	public class PlayAction
	{
		/// <summary>
		/// 卡牌类型
		/// </summary>
		public EGameObjType mtype;

		/// <summary>
		/// 动作类型
		/// </summary>
		public EActionType mActionType;
		/// <summary>
		/// 动作效果
		/// </summary>
		public ESkillEffect mActionEffect;
		/// <summary>
		/// 触发者帐号ID
		/// </summary>
		public long mSrcAccountID;
		/// <summary>
		/// 触发者对象ID
		/// </summary>
		public int mSrcCardID;
		/// <summary>
		/// 作用目标对象ID集合
		/// </summary>
		public List<int> mDestIDs;
		/// <summary>
		/// 技能Buff的配置文件ID
		/// </summary>
		public int mSkillOrBuffProtoID;
		/// <summary>
		/// 插槽位置
		/// </summary>
		public byte mSlotIdx;
		/// <summary>
		/// 变化数值
		/// </summary>
		public int mChangeNum;
		/// <summary>
		/// 召唤卡牌
		/// </summary>
		public List<GameCardObj> SummonCard;
	}
	/// <summary>
	/// One skill or buff effect row copied from the effect table. mSummonID and mSummonPos describe
	/// the cards summoned by the effect.
	/// </summary>
	public class SkillAndBuffEffect
	{
		//动作类型对应技能类型
		/// <summary>
		/// 技能编号
		/// </summary>
		public int mEffectId;
		/// <summary>
		/// 技能或buff作用类型
		/// </summary>
		public SkillUseType mUseType;
		/// <summary>
		/// 单位指向
		/// </summary>
		public ESkillTarget mSkillTarget;
		/// <summary>
		/// 目标选择类型
		/// </summary>
		public ESkillType mskillType;
		/// <summary>
		/// 技能作用卡牌数量
		/// </summary>
		public int mSkillTargetNum;
		/// <summary>
		/// 技能效果
		/// </summary>
		public ESkillEffect mSkillEffect;
		/// <summary>
		/// 技能效果数量
		/// </summary>
		public int mSkillEffectNum;
		/// <summary>
		/// 携带buff
		/// </summary>
		public int mCarryBuffID;
		public List<int> mSummonID;
		public EsummonPos mSummonPos;

		/// <summary>
		/// 特殊技能
		/// </summary>
		public SpecialEffect mSpecialEffect;

		/// <summary>
		/// 控制卡牌数量
		/// </summary>
		public int mControlCardNum;
		/// <summary>
		/// 控制卡牌类型
		/// </summary>
		public List<ControlCardType> mControlCardType = new List<ControlCardType>();
	}
}
