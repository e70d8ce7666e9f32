namespace GlobalDefine
{
    /// <summary>
    /// Slot of a card on the server's board; 11 is the "not placed" slot the client also starts with.
    /// </summary>
    public enum ESlotIdx : byte
    {
        Invalid = 11,
    }

    /// <summary>
    /// Where a server library card lies; new cards start in the library.
    /// </summary>
    public enum ECardInLib : byte
    {
        Lib = 0,
    }
}
