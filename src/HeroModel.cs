/*
 * Holds one hero's id, its config and level data looked up in StaticDataMgr, and a list of base
 * card ids built at construction from the card config table.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class HeroModel
{
    public int heroId;										//英雄id
    public int heroLevel;										//英雄等级
    public ClientNetMsg.DataDef.CDHero mCDHero;    //服务器内的英雄；
    public HeroConfigData heroConfig;						//英雄配置数据
    public HeroLevelData heroLevelConfig;					//英雄等级数据

    private List<int> mBaseCards = new List<int>();

    public HeroModel(int heroConfigId, int heroLevelId)
    {
        this.heroId = heroConfigId;
        // An id missing from either map makes the indexer throw KeyNotFoundException.
        this.heroConfig = StaticDataMgr.mInstance.heroConfigDataMap[heroConfigId];
        this.heroLevelConfig = StaticDataMgr.mInstance.heroLevelDataMap[heroLevelId];
        // Runs after heroId is set, because the card selection keys on it.
        InitBaseCards(null);
    }

    /// <summary>
    /// 英雄升级
    /// </summary>
    /// <param name="heroLevelId"></param>
    public void Upgrade(int heroLevelId)
    {
        // Only the level data is replaced; heroLevel and the base cards stay as they were.
        this.heroLevelConfig = StaticDataMgr.mInstance.heroLevelDataMap[heroLevelId];
    }

    /// <summary>
    /// 初始化英雄基础牌
    /// </summary>
    /// <param name="cardIDs"></param>
    public void InitBaseCards(List<int> cardIDs)
    {
        // 300000 maps to 0, 300001 to 1, and any other id keeps -1, so only cards whose
        // mHookHeroID is -1 then match.
        int mTargetHeroId = -1;
        if (heroId == 300000)
            mTargetHeroId = 0;
        else if (heroId == 300001)
            mTargetHeroId = 1;

        foreach (CardConfigData item in StaticDataMgr.mInstance.cardConfigDataMa.Values)
        {
            // Each call appends again without clearing, so a second call duplicates every id.
            if (item.mHookHeroID == mTargetHeroId && item.mCardID == 1)
                mBaseCards.Add(item.mID);
        }
    }

    public List<int> GetBaseCards()
    {
        // Returns the live list, so a caller's edits change this model's cards.
        return mBaseCards;
    }
}
