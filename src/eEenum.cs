/// <summary>
/// Declares skill and buff enums, mostly backed by short: triggers, use types, special and buff
/// effects, buff turns, skill effects, targets, trigger times and target scopes. Most begin with a
/// null member at 0. EBuffTrigetTurn and ESkillTriggerTime put theirs last instead, so their
/// defaults are EBT_Self and ST_Place. SpecialEffect and EBuffEffect match Game.SpecialEffect and
/// GlobalDefine.EServerBuffEffect by value.
/// </summary>
public enum SkillTrigger : short
{
	TS_Null = 0,
	TS_HeroHp,
}

public enum SkillUseType : short
{
    UT_Null = 0,
    UT_Prompt,
    UT_Addbuff,
    UT_Summon,
}

public enum SpecialEffect : short
{
    SE_Null = 0,
    SE_IgnoreArmor,
}

public enum EBuffEffect : short
{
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

public enum EBuffTrigetTurn
{
    EBT_Self = 0,
    EBT_Both,
    EBT_Other,
    EBT_Null,
}

public enum ESkillEffect : short
{
    E_Null = 0,
    /// <summary>
    /// ESkillEffect is numbered differently from EBuffEffect: E_Ice is 5 while Be_Ice is 1. A
    /// numeric cast from E_Ice therefore yields Be_DivineShild.
    /// </summary>
    E_ChangeHp,
    E_ChangeAtk,
    E_ContinuousAtk,
    E_Silence,
    E_Ice,
    E_DivineShield,
    E_Spy,
    E_UseSkill,
    E_Deadly,
    E_Stronge,
    E_Summon,
    E_AddCard,
    E_DropCard,
    E_Copy,
    E_InsteadBehurt,
    E_RaiseHpLimit,
    E_ChangeValue,
    E_Rage,
    E_Buff,
}

public enum ESkillTarget : short
{
    /// <summary>
    /// other is 0, so a zero-initialized ESkillTarget selects other.
    /// </summary>
    other = 0,
    self,
    both,
}

public enum ESkillTriggerTime : short
{
    ST_Place = 0,
    ST_Dead,
    ST_RoundOver,
    ST_ATK,
    ST_RoundStart,
    ST_Behurt,
    ST_ATKEND,
    ST_StartAtk,
    ST_HeroHp,
    /// <summary>
    /// ST_Null is 9, the last value, rather than 0.
    /// </summary>
    ST_Null,
}

public enum ESkillType : short
{
    /// <summary>
    /// The scopes run from T_Null = 0 to T_TeamWithOutOneSelf = 13.
    /// </summary>
    T_Null = 0,
    T_Teams,
    T_One,
    T_Follows,
    T_Hero,
    T_Target,
    T_Player,
    T_Half,
    T_CardNum,
    T_Side,
    T_CardSelf,
    T_AllCard,
    T_TargetWithoutHero,
    T_TeamWithOutOneSelf,
}
