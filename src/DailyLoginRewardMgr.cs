/*
 * Holds the daily login reward state in one shared instance: a day index from SetDayth and a
 * reward table from SetRewardList, which ExistReward checks together.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientNetMsg;
using ClientNetMsg.DataDef;

public class DailyLoginRewardMgr{
	
	
	//Custom Data 
	private static DailyLoginRewardMgr instance;
	private int rewardIndex = -1;
    private  Dictionary<int, ClientNetMsg.DataDef.CDDailyLoginItem> mData = new Dictionary<int,CDDailyLoginItem>();
	
	
	#region interface 
	
	private DailyLoginRewardMgr()
    {
		
    }
	
	public static DailyLoginRewardMgr GetInstance()
	{
		if( instance == null)
			instance = new DailyLoginRewardMgr();
		return instance;
    }
	
	#endregion
	
	public void Init()
	{
		rewardIndex = -1;
		mData.Clear();
	}
	
	public bool ExistReward()
	{
		// Needs a positive day and exactly seven entries. The -1 set by Init fails, while day 3
		// with 7 items passes.
		if (rewardIndex > 0 && mData.Count == 7)
			return true;
		else
			return false;
	}
	
	public void SetDayth(int dayth)
	{
		rewardIndex = dayth;
	}
	
	public int GetDayth()
	{
		return rewardIndex;
	}
	
	public void SetRewardList(Dictionary<int, ClientNetMsg.DataDef.CDDailyLoginItem> mdic)
	{
		// Stores the caller's dictionary object itself, so the caller's later edits show here.
		mData = mdic;
	}
	
	public Dictionary<int, ClientNetMsg.DataDef.CDDailyLoginItem> GetRewardDic()
	{
		return mData;
	}
	
}
