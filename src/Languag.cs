/// <summary>
/// Older name of the StrMgr.language values.
/// </summary>
public static class Languag
{
    public const ELanType Chinese = ELanType.ELT_CN;
}
