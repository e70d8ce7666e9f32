namespace Game
{
    /// <summary>
    /// Values of CarryBuff.mContinuetype: a buff that lasts some rounds, or an aura that lasts while
    /// its source stays.
    /// </summary>
    public static class EBuffContinueType
    {
        public const int CT_Round = 0;
        public const int CT_Action = 1;
    }
}
