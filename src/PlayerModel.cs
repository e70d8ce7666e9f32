/*
 * Keeps the client's copy of the player's account, card groups, drug counts and last match
 * opponents, and applies server notices to them. SetAccount installs the account object first;
 * most other members read or patch that same object, so calling them before it dereferences a null
 * account. UpdateAccountInfo, SetMsgCardGroups and UpdateTaskList merge incremental updates, then
 * push the new values to screens and managers through direct calls and named events. The
 * task-state array is held both by the account and by TaskTipMgr, and both are kept pointing at
 * the same array. TaskModel and UsedDrugModel are small records built from this data.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using DevelopEngine;
    
public class PlayerModel
{
    private CDAccount  mAccount;
    /// <summary>
    /// Unordered list of the player's card groups, keyed in practice by mID; the add and update
    /// paths below keep at most one entry per ID.
    /// </summary>
    public List<CDUniversalCardGroup> mCardGroups = new List<CDUniversalCardGroup>(); 

    /// <summary>
    /// Opponent list from the last match; replaced wholesale by SetMatchEnemyCache.
    /// </summary>
    private List<GlobalDefine.PlyerInfo> enemy = new List<GlobalDefine.PlyerInfo>();
    
    //上次登录玩家的等级，用来在初始化界面进行比较，

    public int mTmpOldLevel;
    //当前引导步骤
    public int mGuideID;

    /// <summary>
    /// Maps a drug ID to how many of it are held.
    /// </summary>
    public Dictionary<int, int> drugIDs = new Dictionary<int, int>();
    

    public void CreateHeroCard()
    {
    }
    
    public PlayerModel ()
    {
       
    }

    /// <summary>
    /// The first add of an ID stores 1 and each later add raises it by one, so adding ID 4 three
    /// times gives {4: 3}.
    /// </summary>
    public void AddDrug(int id)
    {
        if (drugIDs.ContainsKey(id))
        {
            drugIDs[id] += 1;
        }
        else
            drugIDs.Add(id, 1);
    }

    /// <summary>
    /// Drops the whole entry for the ID, whatever its count; an unknown ID is ignored.
    /// </summary>
    public void RemoveADrug(int id)
    {
        if (drugIDs.ContainsKey(id))
        {
            drugIDs.Remove(id);
        }
    }

    /// <summary>
    /// Stores the account by reference, so later edits through mAccount change the same object the
    /// caller passed in.
    /// </summary>
    public void SetAccount(ClientNetMsg.DataDef.CDAccount account)
    {
        mAccount = account;
     

        // Shares the account's task-state array with TaskTipMgr; GetTasks reads it from there.
        TaskTipMgr.instance.allTaskList =  account.mTaskList;
        UIUtil.Log("-------------ACCOUNT------MONEY-:" + account.mMoney);
        UIUtil.Log("-------------ACCOUNT------mDollar-:" + account.mDollar);
        UIUtil.Log("-------------ACCOUNT------mAccountLevel-:" + account.mAccountLevel);
        UIUtil.Log("-------------ACCOUNT------mNickName-:" + account.mNickName);   
        UIUtil.Log("-------------ACCOUNT------mCurHeroID-:" + account.mCurHeroID);
        UIUtil.Log("-------------ACCOUNT------mAccountExp-:" + account.mAccountExp);
        UIUtil.Log("-------------ACCOUNT------mCurCardGroupID-:" + account.mCurCardGroupID);

        StageMgr.GetInstance().FreshChaptersState(true);
        
        // DateTime.FromBinary turns the stored long back into a date only for this log line; the
        // stored value itself stays a long.
        UIUtil.Log("-------------ACCOUNT----mLastManuallyRefreshStoreTime---:" + account.mLastManuallyRefreshStoreTime + "|" + DateTime.FromBinary(account.mLastManuallyRefreshStoreTime));
        UIUtil.Log("-------------ACCOUNT------contribute-:" + account.mContributionValue);
    }

    public ClientNetMsg.DataDef.CDAccount GetAccount()
    {
        return mAccount;
    }  

    /// <summary>
    /// With cleanFlag set, the list is rebuilt from the notice in order and each entry's operation
    /// code is not read; otherwise each entry is applied as an add, update or remove in list order.
    /// </summary>
    public void SetMsgCardGroups(bool cleanFlag, List<ClientNetMsg.MsgUniCardGroupDataNotice.CDCardGroupOpr> cdOprlist)
    {        
        if (cleanFlag)
        {
            mCardGroups.Clear();
            foreach (ClientNetMsg.MsgUniCardGroupDataNotice.CDCardGroupOpr c in cdOprlist)
            {
                UIUtil.Log("====init cardgroup==" + c.mCardGroupData.mName);
                mCardGroups.Add(c.mCardGroupData);                
            }
        }
        else
        {
            foreach (ClientNetMsg.MsgUniCardGroupDataNotice.CDCardGroupOpr c in cdOprlist)
            {
                UIUtil.Log(((EDataOpration)c.mOpr).ToString() + "==cardgroup==" + c.mCardGroupData.mName);
                // Operation codes outside Add, Update and Remove match no case and are skipped.
                switch ((EDataOpration)c.mOpr)
                {
                    case EDataOpration.Add:
                        AddACDCardGroup(c.mCardGroupData);
                        break;
                    case EDataOpration.Update:
                        UpdateCDCardGroup(c.mCardGroupData);
                        break;
                    case EDataOpration.Remove:
                        RemoveCDCardGroup(c.mCardGroupData.mID);
                        break;
                }
            }
        }
        
    }
    /// <summary>
    /// Linear search returning the first group with the ID, or null when none matches.
    /// </summary>
    public CDUniversalCardGroup GetCardGroupByID(long mID)
    {
        foreach (CDUniversalCardGroup c in mCardGroups)
        {
            if (c.mID == mID)
            {
                return c;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null when no group carries the account's current group ID, for example after that
    /// group was removed.
    /// </summary>
    public CDUniversalCardGroup GetCurCardGroup()
    {
        foreach (CDUniversalCardGroup c in mCardGroups)
        {
            if (c.mID == mAccount.mCurCardGroupID)
            {
                return c;
            }
        }
        return null;
    }

    /// <summary>
    /// Add and update fall back to each other, but each checks presence first, so the fallback
    /// always lands in the other's direct branch and the recursion stops after one hop.
    /// </summary>
    public void AddACDCardGroup(CDUniversalCardGroup cardGroup)
    {
        if (GetCardGroupByID(cardGroup.mID) == null)
        {
            mCardGroups.Add(cardGroup);    
        }
        else
        {
            UIUtil.Log("-----can't add cardgroup,to update--------");
            UpdateCDCardGroup(cardGroup);
        }
    }

    public UInt16 GetCurrentGuideGroupID()
    {
        return mAccount.mCurGuideIndex;
    }

    public long GetCurrentHeroID()
    {
        return mAccount.mCurHeroID;
    }

    /// <summary>
    /// An update removes the old entry and appends the new one, so the updated group moves to the
    /// end of the list.
    /// </summary>
    public void UpdateCDCardGroup(CDUniversalCardGroup cardGroup)
    {
        if (GetCardGroupByID(cardGroup.mID) != null)
        {
            mCardGroups.Remove(GetCardGroupByID(cardGroup.mID));
            mCardGroups.Add(cardGroup);
        }
        else
        {
            UIUtil.Log("-----can't update cardgroup,to add--------");
            AddACDCardGroup(cardGroup);            
        }
    }
    /// <summary>
    /// Removing an absent ID only logs.
    /// </summary>
    public void RemoveCDCardGroup(long mID)
    {
        if (GetCardGroupByID(mID) != null)
        {
            mCardGroups.Remove(GetCardGroupByID(mID));
        }
        else
        {
            UIUtil.Log("-----------------can't remove cardgroup,because not exist-------");
        }        
    }   

    /// <summary>
    /// Each key of the notice is a byte cast to EMember; members without a case are skipped, and
    /// all values are written to the account before AntiSystem receives it once at the end.
    /// </summary>
    public void UpdateAccountInfo(ClientNetMsg.MsgAccountMemberUpdateNotice msg)
    {
        foreach(byte index in msg.mDataDic.Keys)
        {
            UIUtil.Log("---Account property--:" + (ClientNetMsg.MsgAccountMemberUpdateNotice.EMember)index + "-value--:" + Convert.ToInt64(msg.mDataDic[index].mData));
            switch((ClientNetMsg.MsgAccountMemberUpdateNotice.EMember)index)
            {
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mAccountLevel:
                    // The channel SDK is told about the new role only after the new level is
                    // stored. Version types without a case send nothing. A rise keeps the level
                    // it started from until the hub's level-up tip shows it.
                    int level = Convert.ToInt32(msg.mDataDic[index].mData);
                    // Example: with mTmpOldLevel 0 and a stored level of 5, a notice of 7 sets
                    // mTmpOldLevel to 5; a following notice of 8 leaves it at 5 because it is no
                    // longer 0.
                    if (mTmpOldLevel == 0 && level > mAccount.mAccountLevel)
                    {
                        mTmpOldLevel = mAccount.mAccountLevel;
                    }
                    mAccount.mAccountLevel = level;
                    
                    switch (StaticDataMgr.mInstance.eversionType)
                    {
                        case mEversionType.Quick:
                            object[] objandroid = { StaticDataMgr.mInstance.GetUserInfo() };                            
                            ChannelsSdkMgr.GetInstance().UpdateRole(objandroid);
                            break;
                        case mEversionType.YJ:
                            object[] obj = { StaticDataMgr.mInstance.SFOnineUserinfo() };                          
                            ChannelsSdkMgr.GetInstance().UpdateRole(obj);
                            break;
                        case mEversionType.YJ_YY:
                            object[] obj1 = { StaticDataMgr.mInstance.SFOnineUserinfo() };
                            ChannelsSdkMgr.GetInstance().UpdateRole(obj1);
                            break;
                    }
                    
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mAccountExp:
                    mAccount.mAccountExp = Convert.ToInt64(msg.mDataDic[index].mData);
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mCurCardGroupID:
                    mAccount.mCurCardGroupID = Convert.ToInt64(msg.mDataDic[index].mData);                    
                    // Listeners receive the new ID as a string, not as a long.
                    EventMgr.FireEvent("ChangeCurDefaultGroup", mAccount.mCurCardGroupID.ToString());
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mCurHeroID:  
                    mAccount.mCurHeroID = Convert.ToInt64(msg.mDataDic[index].mData);
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mCurPetID:
                    mAccount.mCurPetID = Convert.ToInt64(msg.mDataDic[index].mData);
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mDollar:
                    mAccount.mDollar = Convert.ToInt32(msg.mDataDic[index].mData);
                    // The top bar is refreshed before the event fires, and both read the value
                    // already stored.
                    TopItemNumber.instance.FreshNumber();
                    
                    EventMgr.FireEvent("FreshDiamondText",mAccount.mDollar);
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mMoney:
                    mAccount.mMoney = Convert.ToInt32(msg.mDataDic[index].mData);
                    TopItemNumber.instance.FreshNumber();
                    
                    EventMgr.FireEvent("FreshCoinText",mAccount.mMoney);
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mEveryDayNormalPVPTime:
                    mAccount.mEveryDayPVPNormalTime = Convert.ToInt32(msg.mDataDic[index].mData);
                    
                    EventMgr.FireEvent("FreshMatchTimes", mAccount.mEveryDayPVPNormalTime);
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mLastManuallyRefreshStoreTime:
                    mAccount.mLastManuallyRefreshStoreTime = Convert.ToInt64(msg.mDataDic[index].mData);
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mContributionValue:
                    // The old value is kept so the tip can show the difference, floored toward
                    // negative infinity: 12.5 to 15.2 shows 2, and 10.0 to 9.5 shows -1.
                    float preContriValue = mAccount.mContributionValue;
                    mAccount.mContributionValue = Convert.ToSingle(msg.mDataDic[index].mData);
                    
                    float contributeChange = mAccount.mContributionValue - preContriValue;
                     ShowTip.mInstance.ShowContributeValueChangeTip((int)Math.Floor(contributeChange));

                     // The shop's value is refreshed only while the current scene name is "Menu".
                     if (GSceneMgr.instance.mCurSceneName == "Menu")
                     {
                         UIShop.Instance.FreshConValue();
                     }
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mSkillPoints:
                    mAccount.mSkillPoints = Convert.ToInt32(msg.mDataDic[index].mData);
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mPaymentDollar:
                    // This member is unboxed directly instead of going through Convert, so the
                    // payload must already be a boxed long.
                    mAccount.mPaymentDollar = (long)msg.mDataDic[index].mData;
                    break;                 
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mRandomStoreRefreshNum:
                    mAccount.mRandomStoreRefreshNum = Convert.ToInt32(msg.mDataDic[index].mData);
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mFangChenMi:
                    mAccount.mFangChenMi = (GlobalDefine.EFangChenMi)(Convert.ToInt32(msg.mDataDic[index].mData));
                    // The anti-addiction tip is checked only in the menu scene; elsewhere the new
                    // state is just stored.
                    if (GSceneMgr.instance.GetCurSceneID() == GSceneID.Menu)
                    {                        
                        CheckAnti.Instance.CheckAntiStateShowTip();
                    }
                    break;

                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mIdentityIDState:
                    mAccount.mIdentityIDState = (GlobalDefine.EIdentityIDState)(Convert.ToInt32(msg.mDataDic[index].mData));
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mCurGuideIndex:
                    mAccount.mCurGuideIndex = Convert.ToUInt16(msg.mDataDic[index].mData);
                    EventMgr.FireEvent("GuideFox", null);                  
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mCardStoreDailyBuyNum:
                    mAccount.mCardStoreDailyBuyNum = Convert.ToInt32(msg.mDataDic[index].mData);
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mEveryActivePaymentRMB:
                    mAccount.mEveryActivePaymentRMB = Convert.ToInt32(msg.mDataDic[index].mData);
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mConStoreDailyBuyNum:
                    mAccount.mConStoreDailyBuyNum = Convert.ToInt32(msg.mDataDic[index].mData);
                    break;
                case ClientNetMsg.MsgAccountMemberUpdateNotice.EMember.mRandomStoreDailyBuyNum:
                    mAccount.mRandomStoreDailyBuyNum = Convert.ToInt32(msg.mDataDic[index].mData);
                    break;
            }

        }
        AntiSystem.SetAccount(mAccount);
    }

    /// <summary>
    /// Writes only the local account copy; no event or server call follows.
    /// </summary>
    public void SetCurHero(long mID)
    {
        mAccount.mCurHeroID = mID;
    }

    /// <summary>
    /// Card IDs missing from ItemMgr's table are skipped, so the result can be shorter than the
    /// group; duplicated IDs appear once per occurrence, in group order, and a missing current
    /// group gives an empty list.
    /// </summary>
    public List<CDItemCard> GetCurUniverseCards()
    {
        CDUniversalCardGroup cardgroup = GetCurCardGroup();
        List<CDItemCard> result = new List<CDItemCard>();
        if (cardgroup != null)
        {
            for (int i = 0; i < cardgroup.mCardList.Length; i++)
            {
                if (ItemMgr.GetInstance().cdItemCards.ContainsKey(cardgroup.mCardList[i]))
                {
                    result.Add(ItemMgr.GetInstance().cdItemCards[cardgroup.mCardList[i]]);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Builds one TaskModel for each configured task of the given type that has a coin or diamond
    /// reward and whose key fits inside the shared state array.
    /// </summary>
    public List<TaskModel> GetTasks(int taskType)
    {
        byte[] states = TaskTipMgr.instance.allTaskList;
        List<TaskModel> tmpTasklist = new List<TaskModel>();
        foreach (var pair in StaticDataMgr.mInstance.taskConfigDataMap)
        {
            if (pair.Value.mCoin == 0 && pair.Value.mDiamond == 0)
            {
                continue;
            }
            // The config key doubles as the index into the state array, so keys at or past its
            // length are dropped.
            if (pair.Key < states.Length && pair.Value.mTaskType == taskType)
            {
                TaskModel nTask = new TaskModel();
                nTask.mID = pair.Value.mID;
                nTask.State = states[pair.Key];
                nTask.mSort = pair.Value.mID;
                tmpTasklist.Add(nTask);
            }
        }
        // Returns 1 when the first argument's mSort is larger, which sorts ascending: IDs 7, 3, 5
        // come out as 3, 5, 7.
        tmpTasklist.Sort(
            delegate(TaskModel right, TaskModel left)
            {
                if (right.mSort > left.mSort)
                {
                    return 1;
                }
                else
                    if (right.mSort == left.mSort)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
            });
        return tmpTasklist;
    }

    /// <summary>
    /// Copies the entries into the cache's own list, so later changes to the caller's list do not
    /// reach it.
    /// </summary>
    public void SetMatchEnemyCache(List<GlobalDefine.PlyerInfo> enemyInfo)
    {
        enemy.Clear();
        enemy.AddRange(enemyInfo);
    }

    /// <summary>
    /// Returns the live cache list; a later SetMatchEnemyCache clears and refills the same list the
    /// caller holds.
    /// </summary>
    public List<GlobalDefine.PlyerInfo> GetMatchEnemyCache()
    {
        return enemy;
    }

    /// <summary>
    /// A new array is accepted only when its length matches the stored one; otherwise nothing
    /// changes and no state events fire.
    /// </summary>
    public void UpdateTaskList(byte[] tasks)
    {
        if (mAccount.mTaskList.Length == tasks.Length)
        {
            for (int i = 0; i < tasks.Length; i++)
            {
                // Example: old {0,1,2} and new {0,2,2} call SetMainTaskChangeState(1, 2) once;
                // equal entries are skipped.
                if (tasks[i] != mAccount.mTaskList[i])
                {
                    
                     TaskMgr.GetInstance().SetMainTaskChangeState(i,tasks[i]);
                }
            }
            // Both holders are pointed at the new array so they stay shared, as SetAccount first
            // set them.
            mAccount.mTaskList = tasks;
            TaskTipMgr.instance.allTaskList = tasks;
        }
    }
}
/// <summary>
/// One task row as GetTasks builds it, with mSort set to the task ID to order the list.
/// </summary>
public class TaskModel
{
    public int mID;
    public GlobalDefine.ETaskState mState;
    public int mSort;
    public TaskModel()
    {
        
    }

    /// <summary>
    /// The setter converts the raw state byte to ETaskState in mState; the getter returns 0 and is
    /// private, so the state is read from mState.
    /// </summary>
    public byte State
    {
        private get
        {
            return 0;
        }
        set
        {
            mState = (GlobalDefine.ETaskState)value;
        }
    } 
}

/// <summary>
/// A drug record tied to a hero and a position.
/// </summary>
public class UsedDrugModel
{
    public int mID;
    public int mHeroId;
    /// <summary>
    /// The -1 default is always overwritten, since the only constructor assigns mPos.
    /// </summary>
    public int mPos = -1;

    public UsedDrugModel(int id,int pos,int heroID)
    {
        mID = id;
        mPos = pos;
        mHeroId = heroID;
    }
}
