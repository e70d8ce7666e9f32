/*
 * Holds the card list used in a battle. Queries for the current hero, its bound cards, skills,
 * potions and pet are forwarded to HeroMgr, and universe cards come from the local player in
 * PlayerMgr.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Random = System.Random;

public class WarDataMgr {
    private static WarDataMgr instance;

    // 战斗中使用的CD牌列表
    private List <ClientNetMsg.DataDef.CDItemCard> mCards = new List<ClientNetMsg.DataDef.CDItemCard>();


    private WarDataMgr()
    {

    }

    public static WarDataMgr GetInstance () {
        if (instance == null) {
            instance = new WarDataMgr ();
        }
        return instance;
    }

    public void Init()
    {
    }

    // 战斗模块被设置战斗卡牌
    // cards 战斗中使用的卡牌的id列表
    public void SetAllCards(List<ClientNetMsg.DataDef.CDItemCard> mCDcards)
    {
        // The list reference is stored, not a copy.
        mCards = mCDcards;
    }

    public List<ClientNetMsg.DataDef.CDItemCard> GetAllCardID()
    {
        // The stored list itself is returned, so callers share it with this manager.
        return mCards;
    }

    // 返回战斗中的主英雄
    public ClientNetMsg.DataDef.CDHero GetCurHero()
    {
        return HeroMgr.GetInstance().GetCurHero();
    }

    // 当前英雄所有的的绑定卡牌
    public List<ClientNetMsg.DataDef.CDItemCard> GetCurHeroAllBindCards()
    {
        return HeroMgr.GetInstance().GetCurHeroCards();
    }

    // 当前账户的宇宙牌
    public List<ClientNetMsg.DataDef.CDItemCard> GetCurAccountAllUniverseCards ()
    {
        return PlayerMgr.GetInstance().mLocalPlayer.GetCurUniverseCards();
    }

    // 当前英雄所有的的绑定技能
    public List<ClientNetMsg.DataDef.CDItemSkill> GetCurHeroAllBindSkills()
    {
        return HeroMgr.GetInstance().GetCurHeroBindSkills();
    }

    // 当前绑定的药水
    public List<ClientNetMsg.DataDef.CDItemPotion> GetCurHeroBindPotions()
    {
        return HeroMgr.GetInstance().GetCurHeroBindPotions();
    }

    // 当前绑定的宠物
    public ClientNetMsg.DataDef.CDItemPet GetCurHeroBindPet()
    {
        return HeroMgr.GetInstance().GetCurHeroBindPet();
    }

    public void CleanCardsData()
    {
        // Because SetAllCards keeps the caller's reference, this also empties the list object that
        // was passed in.
        mCards.Clear();
    }
}
