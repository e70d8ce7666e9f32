/// <summary>
/// Older name of the StrMgr.language values.
/// </summary>
public static class ELanguage
{
    public const ELanType ZHCN = ELanType.ELT_CN;
}
