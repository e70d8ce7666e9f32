namespace GlobalDefine
{
    /// <summary>
    /// The tutorial stages on the first chapter map.
    /// </summary>
    public enum AmbushData
    {
        rank0 = 0,
        rank1 = 1,
    }

    /// <summary>
    /// Position digits (stage id % 10) that carry the large stage icon.
    /// </summary>
    public enum EStagePos
    {
        def = 0,
        three = 3,
    }

    /// <summary>
    /// Index into the jiesuo_0..7 sprites; 2 and 3 are also the unchosen/chosen icons.
    /// </summary>
    public enum EStageImgIndex
    {
        Lock_Normal = 0,
        Lock_Three,
        Pass_Normal,
        Unlock_Normal,
        Pass_Three,
        Unlock_Three,
        BoxLight,
        BoxGray,
    }

    /// <summary>
    /// String-table ids of the chapter map tips.
    /// </summary>
    public enum ETipCode
    {
        OpenBeforeChapter = 842,
        CurHeroLevel = 843,
        UnlockLevel = 844,
    }

    /// <summary>
    /// Chapter n is active when StageMgr.ChapterIsActive(n - ChapterAdd).
    /// </summary>
    public enum EChapterSpecialID
    {
        ChapterAdd = 1,
    }

    public enum ECHapterID
    {
        Tutorial = 1,
    }
}

/// <summary>
/// Server guide groups, compared with GetCurrentGuideGroupID and StageMgr.mSkipTutorialGroupID.
/// </summary>
public enum EGuideGroupID
{
    None = 0,
    Train = 1,
    MainPage = 2,
    GameIndex1 = 3,
    AddExplore = 5,
}
