/// <summary>
/// Older name of the StrMgr.language values.
/// </summary>
public static class StrMgrLanguage
{
    public const ELanType StrMgr_Chn = ELanType.ELT_CN;
}
