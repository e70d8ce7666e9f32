/// <summary>
/// Older names of the StrMgr.language values.
/// </summary>
public static class Language
{
    public const ELanType CH = ELanType.ELT_CN;
    public const ELanType CN = ELanType.ELT_CN;
    public const ELanType Chinese = ELanType.ELT_CN;
}
