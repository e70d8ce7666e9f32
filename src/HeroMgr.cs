/*
 * Keeps the client's cache of the player's heroes, keyed by dynamic ID (mID), and answers
 * questions about the "current" hero. Server hero notices reach SetMsgHeroData, which either
 * rebuilds the whole map or applies per-hero add, update and remove operations. Most queries first
 * resolve the current hero through GetCurHero, then turn that hero's stored ID arrays into item
 * objects through ItemMgr's dictionaries. The equip and unload methods for elite cards and potions
 * leave local data untouched; they send the server a full slot array with one slot changed, while
 * FreshHeroEquipElites and the SetCDHero* setters write local data. A slot value of -1 marks an
 * empty slot.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientNetMsg;
using ClientNetMsg.DataDef;

public class HeroMgr
{

    /// <summary>
    /// Created on the first GetInstance call; the private constructor keeps other code from making
    /// a second one.
    /// </summary>
    private static HeroMgr instance;

    /// <summary>
    /// Maps each hero's dynamic ID to its data, so lookups by mProtoID have to scan the values.
    /// </summary>
    public Dictionary<long, CDHero> mHeroList = new Dictionary<long, CDHero>();


    private HeroMgr()
    {

    }

    public void Init()
    {
        // Only the map is emptied; the single instance itself is kept.
        mHeroList.Clear();
    }

    public static HeroMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new HeroMgr();
        }

        return instance;
    }

    /// <summary>
    /// With cleanListFirst true the notice is a full snapshot: the map is cleared and every hero is
    /// inserted with Dictionary.Add, which throws ArgumentException if one snapshot holds the same
    /// mID twice. Otherwise each entry's mOpr is read as an EDataOpration and applied on its own.
    /// </summary>
    public void SetMsgHeroData(bool cleanListFirst, List<MsgHeroDataNotice.CDHeroOpr> heroOprList)
    {
        if (cleanListFirst)
        {
            mHeroList.Clear();
            foreach (MsgHeroDataNotice.CDHeroOpr hero in heroOprList)
            {
                UIUtil.Log("====init add hero=staticID="+hero.mHeroData.mProtoID+"----mID----"+hero.mHeroData.mID);


                foreach (long skillID in hero.mHeroData.mSkillList)
                    UIUtil.Log("==========init hero skill==="+skillID);

                foreach (long potionID in hero.mHeroData.mPotionList)
                    UIUtil.Log("--------------init hero potion--------==="+potionID);

                mHeroList.Add(hero.mHeroData.mID, hero.mHeroData);//关联的是动态ID和静态对象，可能出现静态ID相同的多个对象。
            }
        }
        else
        {
            foreach (MsgHeroDataNotice.CDHeroOpr hero in heroOprList)
            {
                UIUtil.Log(((EDataOpration)hero.mOpr)+"=="+"MsgHero=="  + hero.mHeroData.mProtoID);

                // An mOpr value other than Add, Update or Remove matches no case and the entry is
                // skipped.
                switch ((EDataOpration)hero.mOpr)
                {
                    case EDataOpration.Add:
                        // AddACDHero and UpdateACDHero fall back to each other, so an Add for an
                        // mID already held replaces it, and an Update for an unknown mID inserts
                        // it.
                        AddACDHero(hero.mHeroData);
                        break;
                    case EDataOpration.Update:
                        UpdateACDHero(hero.mHeroData);
                        // Only updates raise "FreshHeroInfo"; adds and removes raise no event
                        // here.
                        EventMgr.FireEvent("FreshHeroInfo", hero.mHeroData);//通知大厅界面刷新
                        break;
                    case EDataOpration.Remove:
                        RemoveACDHero(hero.mHeroData.mID);
                        break;
                }


            }
        }
    }

    /// <summary>
    /// Returns the first hero in dictionary enumeration order whose mProtoID matches, or null.
    /// Since several heroes may share a proto ID, which one comes back is not fixed by this method.
    /// </summary>
    public CDHero GetCDHeroByStaticID(int mID)
    {
        foreach (CDHero hero in mHeroList.Values)
        {
            if (hero.mProtoID == mID)
            {
                return hero;
            }
        }

        return null;
    }

    public void AddACDHero(CDHero cdHero)
    {
        // A new mID is inserted; an existing one goes to UpdateACDHero, which sees the key and
        // replaces the entry, so the two methods do not call each other in a loop.
        if (!mHeroList.ContainsKey(cdHero.mID))
        {
            mHeroList.Add(cdHero.mID, cdHero);
        }
        else
        {
            UpdateACDHero(cdHero);
            UIUtil.Log("=--=======can't add hero,already exist!update===");
        }
    }

    public void RemoveACDHero(long MID)
    {
        // Removing an unknown ID only logs and leaves the map unchanged.
        if (mHeroList.ContainsKey(MID))
        {
            mHeroList.Remove(MID);
        }
        else
        {
            UIUtil.Log("=--=======can't remove hero,not exist===");
        }
    }

    public void UpdateACDHero(CDHero cdHero)
    {
        // Remove then Add stores the new object in place of the old one under the same key.
        if (mHeroList.ContainsKey(cdHero.mID))
        {
            mHeroList.Remove(cdHero.mID);
            mHeroList.Add(cdHero.mID, cdHero);
        }
        else
        {
            // The key is absent on this path, so AddACDHero inserts directly and does not call
            // back into this method.
            AddACDHero(cdHero);
            UIUtil.Log("=--=======can't update hero,not exist! excute ADD===");
        }
    }

    /// <summary>
    /// Picks the current hero. A nonzero account mCurHeroID is looked up directly, with no fallback
    /// to another hero if it is missing. A zero ID means the first hero in dictionary enumeration
    /// order is used. An empty map gives null.
    /// </summary>
    public CDHero GetCurHero()
    {
        CDHero curCDHero = null;
        if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID != 0)//获取上次退出时候的英雄
        {
            // If mCurHeroID is not yet a key, for example before the hero list is loaded, the
            // result is null.
            mHeroList.TryGetValue(ServerDataHandler.instance.mPlayrMgr.mLocalPlayer.GetAccount().mCurHeroID, out curCDHero);
        }
        else //否则，先取list的第一个数据
        {
            if (mHeroList.Count > 0)
            {
                // The loop exists only to read the first value; break stops after one element.
                foreach (CDHero cdhero in mHeroList.Values)
                {
                    curCDHero = cdhero;
                    break;
                }
            }
            else
            {
                UIUtil.Log("======mHeroList count=0====");
            }
        }
        return curCDHero;
    }

    /// <summary>
    /// Scans the values instead of indexing the map; null when no stored hero has that mID.
    /// </summary>
    public CDHero GetCDHeroByDynamicID(long mID)
    {
        CDHero curCDHero = null;
        foreach (CDHero cdhero in mHeroList.Values)
        {
            if (cdhero.mID == mID)
            {
                curCDHero = cdhero;
            }
        }
        return curCDHero;
    }

    /// <summary>
    /// Returns 0 when no hero has that proto ID, so 0 doubles as "not found".
    /// </summary>
    public long GetDynamicIDByStaticID(int mProtoID)
    {
        foreach (CDHero cdhero in mHeroList.Values)
        {
            if (cdhero.mProtoID == mProtoID)
            {
                return cdhero.mID; ;
            }
        }
        return 0;
    }

    public List<CDItemCard> GetCurHeroCards()
    {
        // Each card ID is read with the dictionary indexer, so an ID absent from cdItemCards
        // throws KeyNotFoundException. The skill and potion lists below skip missing IDs instead.
        // With no current hero the result is an empty list.
        List<CDItemCard> tempCards = new List<CDItemCard>();
        CDHero curCDHero = GetCurHero();
        if (curCDHero != null)
        {
            foreach (long id in curCDHero.mCardList)
            {
                tempCards.Add(ItemMgr.GetInstance().cdItemCards[id]);
            }

            return tempCards;
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }
        return tempCards;

    }

    public List<CDItemSkill> GetCurHeroOwnSkills()
    {
        // Reads mSkillCardList, the skills the hero owns. IDs missing from cdItemSkills are
        // skipped, so the result keeps slot order but can be shorter.
        List<CDItemSkill> tempSkills = new List<CDItemSkill>();
        CDHero curCDHero = GetCurHero();
        if (curCDHero != null)
        {
            foreach (long id in curCDHero.mSkillCardList)
            {
                if (ItemMgr.GetInstance().cdItemSkills.ContainsKey(id))
                {
                    tempSkills.Add(ItemMgr.GetInstance().cdItemSkills[id]);
                }
            }
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }
        return tempSkills;

    }

    //Get cur hero bind skills
    public List<CDItemSkill> GetCurHeroBindSkills()
    {
        // Same lookup as GetCurHeroOwnSkills, but over mSkillList, the bound skills written by
        // SetCDHeroBindSkills.
        List<CDItemSkill> tempSkills = new List<CDItemSkill>();
        CDHero curCDHero = GetCurHero();
        if (curCDHero != null)
        {
            foreach (long id in curCDHero.mSkillList)
            {
                if (ItemMgr.GetInstance().cdItemSkills.ContainsKey(id))
                {
                    tempSkills.Add(ItemMgr.GetInstance().cdItemSkills[id]);
                }
            }
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }
        return tempSkills;
    }

    public bool JudgeCurHeroBindSkill(long mID)
    {
        CDHero curCDHero = GetCurHero();

        int k;
        // Linear search of the current hero's bound skill IDs; true on the first match.
        for (k = 0; k < curCDHero.mSkillList.Length; k++)
        {
            if (mID == GetCurHero().mSkillList[k])
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Finds the next-quality skill card in the static table. It must have the same mHookHeroID and
    /// mBranchID and a quality exactly one higher. Skill numbers 200 and 201 both lead to a 201
    /// entry, and 202 leads to 202. Example: mSkillNum 200 at quality 2 returns the first 201 entry
    /// at quality 3 for that hook hero and branch. Other skill numbers, or no match, give null. A
    /// null mCDSkill returns mSkillConf itself.
    /// </summary>
    public SkillCardData GetNextSkillCardConf(CDItemSkill mCDSkill, SkillCardData mSkillConf)
    {
        if (mCDSkill == null) return mSkillConf;
        foreach (SkillCardData item in StaticDataMgr.mInstance.skillCardDataMap.Values)
        {
            // Qualities are compared as short values, so quality is treated as an ordered number
            // where +1 is the next step.
            if ((mSkillConf.mSkillNum == 200 || mSkillConf.mSkillNum == 201)
                && item.mHookHeroID == mSkillConf.mHookHeroID
                && item.mBranchID == mSkillConf.mBranchID
                && item.mSkillNum ==201


                && (short)item.mQuality == (short)((short)mSkillConf.mQuality + 1))
            {
                return item;
            }else if(mSkillConf.mSkillNum == 202
                      && item.mHookHeroID == mSkillConf.mHookHeroID
                      && item.mBranchID == mSkillConf.mBranchID
                      && item.mSkillNum == 202


                      && (short)item.mQuality == (short)((short)mSkillConf.mQuality + 1))
            {
                return item;
            }
        }

        return null;
    }

    public CDItemSkill GetCDSkillByConf(SkillCardData conf)
    {
        // Returns the first owned skill item, in mSkillCardList order, whose mProtoID equals
        // conf.mID; null if none matches or there is no current hero.
        CDHero curCDHero = GetCurHero();
        if (curCDHero != null)
        {
            foreach (long id in curCDHero.mSkillCardList)
            {
                if (ItemMgr.GetInstance().cdItemSkills.ContainsKey(id) && conf.mID == ItemMgr.GetInstance().cdItemSkills[id].mProtoID)
                {
                    return ItemMgr.GetInstance().cdItemSkills[id];
                }
            }
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }
        return null;
    }

    //Get cur hero bind potions
    public List<CDItemPotion> GetCurHeroBindPotions()
    {
        List<CDItemPotion> tempPotions = new List<CDItemPotion>();
        CDHero curCDHero = GetCurHero();
        if (curCDHero != null)
        {
            // Slot IDs not found in cdItemPotions are skipped, so the result can be shorter than
            // mPotionList.
            foreach (long id in curCDHero.mPotionList)
            {
                if (ItemMgr.GetInstance().cdItemPotions.ContainsKey(id))
                {
                    tempPotions.Add(ItemMgr.GetInstance().cdItemPotions[id]);
                }
            }
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }
        return tempPotions;
    }

    //Get cur hero bind pet
    public CDItemPet GetCurHeroBindPet()
    {
        // Null either when there is no current hero or when mCurPetID is not a key of cdItemPets.
        CDItemPet tempPet = null;
        CDHero curCDHero = GetCurHero();
        if (curCDHero != null)
        {
            if (ItemMgr.GetInstance().cdItemPets.ContainsKey(curCDHero.mCurPetID))
            {
                tempPet = ItemMgr.GetInstance().cdItemPets[curCDHero.mCurPetID];
            }
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }
        return tempPet;
    }


    public void SetCDHeroBindSkills(long mID, long[] mHeroSkillCardList)
    {
        CDHero HeroCard = GetCDHeroByDynamicID(mID);
        if (HeroCard != null)
        {
            // Values are copied into the existing array only when the lengths match. A mismatch,
            // like an unknown hero ID, changes nothing and reports nothing.
            if (mHeroSkillCardList.Length == HeroCard.mSkillList.Length)
            {
                for (int i = 0; i < mHeroSkillCardList.Length; i++)
                {
                    HeroCard.mSkillList[i] = mHeroSkillCardList[i];
                }
            }
        }
    }

    public void SetCDHeroSkillPoints(long mID,int skillPoint)
    {
        CDHero HeroCard = GetCDHeroByDynamicID(mID);
        if (HeroCard != null)
        {
            // Sets the per-hero skill points; an unknown hero ID is ignored.
            HeroCard.mSkillPoints = skillPoint;
        }
    }

    public void SetCDAccountSkillPoints( int skillPoint)
    {
        CDAccount account = PlayerMgr.GetInstance().mLocalPlayer.GetAccount();
        if (account != null)
        {
            // These are the account-wide skill points, separate from each hero's mSkillPoints.
            account.mSkillPoints = skillPoint;
        }
    }

    public void SetCDHeroSkills(long mID, long[] skills)
    {
        CDHero HeroCard = GetCDHeroByDynamicID(mID);
        if (HeroCard != null)
        {
            // Stores the caller's array itself, so later changes to that array are visible through
            // the hero.
            HeroCard.mSkillCardList = skills;
        }
    }

    public void SetCDHeroCurPet(long mHeroID, long mPetID)
    {
        CDHero HeroCard = GetCDHeroByDynamicID(mHeroID);
        if (HeroCard != null)
        {
            // Only records the pet ID; GetCurHeroBindPet resolves it against ItemMgr later.
            HeroCard.mCurPetID = mPetID;
        }
    }

    public void SetCDHeroPotionList(long mID, long[] mHeroBindPotionList)
    {
        CDHero HeroCard = GetCDHeroByDynamicID(mID);
        if (HeroCard != null)
        {
            // Same equal-length rule as SetCDHeroBindSkills.
            if (mHeroBindPotionList.Length == HeroCard.mPotionList.Length)
            {
                for (int i = 0; i < mHeroBindPotionList.Length; i++)
                {
                    HeroCard.mPotionList[i] = mHeroBindPotionList[i];
                }
            }
        }
    }

    public bool JudgeCurHeroEquipElite(long cardID)
    {
        CDHero curCDHero = GetCurHero();

        int k;
        // Without a current hero the answer is false.
        if (curCDHero != null)
        {
            for (k = 0; k < curCDHero.mEliteCardList.Length; k++)
            {
                if (cardID == curCDHero.mEliteCardList[k])
                {
                    return true;
                }
            }
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }

        return false;
    }

    public bool JudgeCurHeroEliteFull()
    {
        CDHero curCDHero = GetCurHero();
        // Full means no slot holds -1. Example: slots {5, -1, 7} give false. With no current hero
        // the result is true, so callers see a missing hero as full.
        if (curCDHero != null)
        {
            foreach (long id in curCDHero.mEliteCardList)
            {
                if (id == -1)
                {
                    return false;
                }
            }
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }

        return true;
    }
    /// <summary>
    /// Asks the server to put mID into the first empty (-1) slot, copying every other slot
    /// unchanged. Example: slots {12, -1, 30} with mID 44 send {12, 44, 30}. With no empty slot,
    /// nothing is sent.
    /// </summary>
    public void EquipEliteForCurHero(long mID)
    {
        CDHero curCDHero = GetCurHero();
        if (curCDHero != null)
        {
            int i;
            for (i = 0; i < curCDHero.mEliteCardList.Length; i++)
            {
                if (curCDHero.mEliteCardList[i] == -1)
                {
                    MsgChooseHeroEliteCardsRequest msg = new MsgChooseHeroEliteCardsRequest();
                    int j;
                    for (j = 0; j < msg.mCardIDList.Length; j++)
                    {
                        if (i == j)
                        {
                            msg.mCardIDList[j] = mID;
                        }
                        else
                        {
                            msg.mCardIDList[j] = curCDHero.mEliteCardList[j];
                        }
                    }
                    ServerDataHandler.instance.SendMsg(msg, true, true, true, 0);
                    // Stopping here means at most one request is sent.
                    break;
                }
            }
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }
    }

    /// <summary>
    /// Asks the server to empty the first slot holding mID. Example: {12, 44, 30} unloading 44
    /// sends {12, -1, 30}. If no slot holds mID, nothing is sent.
    /// </summary>
    public void UnloadEliteForCurHero(long mID)
    {
        CDHero curCDHero = GetCurHero();
        if (curCDHero != null)
        {
            int i;
            for (i = 0; i < curCDHero.mEliteCardList.Length; i++)
            {
                if (curCDHero.mEliteCardList[i] == mID)
                {
                    MsgChooseHeroEliteCardsRequest msg = new MsgChooseHeroEliteCardsRequest();
                    int j;
                    for (j = 0; j < msg.mCardIDList.Length; j++)
                    {
                        if (j == i)
                        {
                            msg.mCardIDList[j] = -1;
                        }
                        else
                        {
                            msg.mCardIDList[j] = curCDHero.mEliteCardList[j];
                        }
                    }
                    ServerDataHandler.instance.SendMsg(msg, true, true, true, 0);
                    break;
                }
            }
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }
    }

    /// <summary>
    /// Overwrites the hero's elite slots from cards, one element per existing slot. cards must
    /// therefore have at least that many entries. "EquipFresh" is raised only when the hero is
    /// found.
    /// </summary>
    public void FreshHeroEquipElites(long heroID, long[] cards)
    {
        CDHero curCDHero = GetCDHeroByDynamicID(heroID);
        if (curCDHero != null)
        {
            int i;
            for (i = 0; i < curCDHero.mEliteCardList.Length; i++)
            {
                curCDHero.mEliteCardList[i] = cards[i];
                UIUtil.Log("----FreshHeroEquipElites-----i:" + i + "----card---:" + cards[i]);
            }

            EventMgr.FireEvent("EquipFresh", null);//通知刷新装备列表
        }
        else
        {
            UIUtil.Log("======CDHero is null=======:" + heroID);
        }

    }

    //-----drug----
    public bool JudgeHeroHookinPotion(long potionID)
    {
        // GetCurHero is called again on every pass; the answer is true as soon as potionID is
        // found in the current hero's potion slots.
        int k;
        for (k = 0; k < GetCurHero().mPotionList.Length; k++)
        {
            if (potionID == GetCurHero().mPotionList[k])
            {
                return true;
            }
        }
        return false;
    }

    public bool JudgeCurHeroDrugFull()
    {
        CDHero curCDHero = GetCurHero();
        // Same rule as JudgeCurHeroEliteFull: any -1 slot means not full, and a missing hero
        // counts as full.
        if (curCDHero != null)
        {
            foreach (long id in curCDHero.mPotionList)
            {
                if (id == -1)
                {
                    return false;
                }
            }
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }

        return true;
    }
    /// <summary>
    /// Potion counterpart of UnloadEliteForCurHero: the first slot matching mID becomes -1 in the
    /// request, and the other slots are copied.
    /// </summary>
    public void UnloadDrugForCurHero(long mID)
    {
        CDHero curCDHero = GetCurHero();
        if (curCDHero != null)
        {
            int i;
            for (i = 0; i < curCDHero.mPotionList.Length; i++)
            {
                if (curCDHero.mPotionList[i] == mID)
                {
                    MsgSetPotionRequest msg = new MsgSetPotionRequest();
                    int j;
                    for (j = 0; j < msg.mPotions.Length; j++)
                    {
                        if (j == i)
                        {
                            msg.mPotions[j] = -1;
                        }
                        else
                        {
                            msg.mPotions[j] = curCDHero.mPotionList[j];
                        }
                    }
                    // Unlike the elite-card request, the potion request names the hero explicitly.
                    msg.mHeroID = curCDHero.mID;
                    ServerDataHandler.instance.SendMsg(msg, true, true, true, 0);
                    break;
                }
            }
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }
    }

    /// <summary>
    /// Fills the first empty (-1) potion slot with mID in the request. Example: {3, -1} with mID 9
    /// sends {3, 9} for this hero. With no empty slot, nothing is sent.
    /// </summary>
    public void EquipDrugForCurHero(long mID)
    {
        CDHero curCDHero = GetCurHero();
        if (curCDHero != null)
        {
            int i;
            for (i = 0; i < curCDHero.mPotionList.Length; i++)
            {
                if (curCDHero.mPotionList[i] == -1)
                {
                    MsgSetPotionRequest msg = new MsgSetPotionRequest();
                    int j;
                    for (j = 0; j < msg.mPotions.Length; j++)
                    {
                        if (i == j)
                        {
                            msg.mPotions[j] = mID;
                        }
                        else
                        {
                            msg.mPotions[j] = curCDHero.mPotionList[j];
                        }
                    }
                    msg.mHeroID = curCDHero.mID;
                    ServerDataHandler.instance.SendMsg(msg, true, true, true, 0);
                    break;
                }
            }
        }
        else
        {
            UIUtil.Log("======curCDHero is null=======");
        }
    }

}
