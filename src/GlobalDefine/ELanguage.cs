namespace GlobalDefine
{
    /// <summary>
    /// Older name of the StrMgr.language values.
    /// </summary>
    public static class ELanguage
    {
        public const ELanType Chinese = ELanType.ELT_CN;
    }
}
