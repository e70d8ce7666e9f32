namespace Game
{
    /// <summary>
    /// StrMgr.language under the battle code's name; the values match ELanType.
    /// </summary>
    public enum Language
    {
        CN = ELanType.ELT_CN,
    }
}
