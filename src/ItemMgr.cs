/*
 * Keeps the player's held items in memory, split into per-type dictionaries keyed by instance ID,
 * and serves sorted, filtered or grouped views of them. Server notices enter through
 * SetMsgBaseItemData, which can first clear every dictionary and then routes each operation by
 * item type to a dictionary and by operation kind to add, update or remove. Cards are split
 * further by their card config, with cards whose hooked hero ID is zero going to the elite
 * dictionary. Query methods copy dictionary values into new lists and order or filter them with
 * static config lookups. One shared instance is created lazily by GetInstance.
 */
using System;
using System.Collections.Generic;
using ClientNetMsg;
using ClientNetMsg.DataDef;
using DevelopEngine;
using FollowersUI;
using UnityEngine;

public class ItemMgr
{
    /// <summary>
    /// Shared instance, created on the first GetInstance call.
    /// </summary>
    static ItemMgr instance;

    //已持有的物品
    public Dictionary<long, CDItemBase> mItems = new Dictionary<long, CDItemBase>();
    public Dictionary<long, CDItemCard> cdItemCards = new Dictionary<long, CDItemCard>();
    /// <summary>
    /// Receives cards whose config mHookHeroID is 0; any other card goes to cdItemCards, so a
    /// single dispatch puts a card in one of the two only.
    /// </summary>
    public Dictionary<long, CDItemCard> cdItemEliteCards = new Dictionary<long, CDItemCard>();//精英卡
    public Dictionary<long, CDItemItem> cdItemItems = new Dictionary<long, CDItemItem>();
    public Dictionary<long, CDItemPet> cdItemPets = new Dictionary<long, CDItemPet>();
    public Dictionary<long, CDItemPotion> cdItemPotions = new Dictionary<long, CDItemPotion>();
    public Dictionary<long, CDItemSkill> cdItemSkills = new Dictionary<long, CDItemSkill>();
    public Dictionary<long, CDItemMaterial> cdMaterials = new Dictionary<long, CDItemMaterial>();

    /// <summary>
    /// Private, so GetInstance is the only way to obtain an ItemMgr.
    /// </summary>
    ItemMgr()
    {
    }

    public static ItemMgr GetInstance()
    {
        if (instance == null)
            instance = new ItemMgr();
        return instance;
    }

    public void Init()
    {
    }

    //设置背包物品信息
    public void SetMsgBaseItemData(bool allCleanFlag, List<MsgItemDataNotice.CDItemOpr> itemDataOprs)
    {
        // With the flag set, the notice replaces the whole bag. Operations are then applied in
        // list order, so a later operation on the same mID overrides an earlier one.
        if (allCleanFlag)
        {
            UIUtil.Log("======all item clean===");
            AllDicClean();
        }
        foreach (var cdItemOpr in itemDataOprs)
        {
            UIUtil.Log("==init==item.id===========" + cdItemOpr.mItemData.mProtoID + "===mID===" + cdItemOpr.mItemData.mID + "==item.type===" + ((GlobalDefine.EItemType)cdItemOpr.mItemData.mType) + "==opr==" + ((ClientNetMsg.EDataOpration)cdItemOpr.mOpr));
            DicDispatcherByType(cdItemOpr);
        }
    }

    #region BaseItem
    public void AllDicClean()
    {
        mItems.Clear();
        cdItemCards.Clear();
        cdItemEliteCards.Clear();
        cdItemSkills.Clear();
        cdItemPets.Clear();
        cdItemPotions.Clear();
        cdItemItems.Clear();
        cdMaterials.Clear();
    }

    public void DicDispatcherByType(MsgItemDataNotice.CDItemOpr cdItemOpr)
    {
        // Each generic argument below matches the value type of the dictionary passed with it; the
        // helpers rely on this to recover the typed dictionary with an as cast.
        switch ((GlobalDefine.EItemType)cdItemOpr.mItemData.mType)
        {
            case GlobalDefine.EItemType.Card:
                // Looks up the card config by proto ID; FreshCardInfo fires for both elite and
                // ordinary cards.
                if (JudgeUniverseCardByPhotoID(cdItemOpr.mItemData.mProtoID))
                {
                    CDItemOprExcute<CDItemCard>(cdItemEliteCards, cdItemOpr);
                    // The elite panel effect is refreshed only when a Followers instance exists.
                    if (Followers.instance != null)
                        Followers.instance.FreshElitePanelUpEffect();
                }
                else
                    CDItemOprExcute<CDItemCard>(cdItemCards, cdItemOpr);
                EventMgr.FireEvent("FreshCardInfo", cdItemOpr.mItemData);
                break;
            case GlobalDefine.EItemType.Item:
                CDItemOprExcute<CDItemItem>(cdItemItems, cdItemOpr);
                break;
            case GlobalDefine.EItemType.Pet:
                CDItemOprExcute<CDItemPet>(cdItemPets, cdItemOpr);
                EventMgr.FireEvent("PetUpdateFlush", cdItemOpr.mItemData);
                break;
            case GlobalDefine.EItemType.Potion:
                CDItemOprExcute<CDItemPotion>(cdItemPotions, cdItemOpr);
                break;
            case GlobalDefine.EItemType.Skill:
                CDItemOprExcute<CDItemSkill>(cdItemSkills, cdItemOpr);
                break;
            case GlobalDefine.EItemType.Material:
                CDItemOprExcute<CDItemMaterial>(cdMaterials, cdItemOpr);
                break;
            default:
                // Reached by any type value not listed above, including values outside the enum.
                CDItemOprExcute<CDItemBase>(mItems, cdItemOpr);
                break;
        }
    }

    public void CDItemOprExcute<CDItemClass>(object dic, MsgItemDataNotice.CDItemOpr cdItemOpr)
        where CDItemClass : CDItemBase
    {
        // Operation values other than Add, Update and Remove are ignored.
        switch ((EDataOpration)cdItemOpr.mOpr)
        {
            case EDataOpration.Add:
                AddACDItem<CDItemClass>(dic, cdItemOpr.mItemData);
                break;
            case EDataOpration.Update:
                UpdateACDItem<CDItemClass>(dic, cdItemOpr.mItemData);
                break;
            case EDataOpration.Remove:
                // Removal needs only the instance ID, not the rest of the item data.
                RemoveACDItem<CDItemClass>(dic, cdItemOpr.mItemData.mID);
                break;
        }
    }

    /// <summary>
    /// A duplicate ID does not throw; the call falls through to UpdateACDItem, which replaces the
    /// stored item. The cast throws InvalidCastException if the item's runtime type is not
    /// CDItemClass.
    /// </summary>
    public void AddACDItem<CDItemClass>(object dic, CDItemBase cdItem)
        where CDItemClass : CDItemBase
    {
        Dictionary<long, CDItemClass> Dic = dic as Dictionary<long, CDItemClass>;
        if (!Dic.ContainsKey(cdItem.mID))
        {
            Dic.Add(cdItem.mID, (CDItemClass)cdItem);
        }
        else
        {
            UIUtil.Log("======can't add itembase,already exist,update item===");
            UpdateACDItem<CDItemClass>(dic, cdItem);
        }
    }

    /// <summary>
    /// A missing ID is only logged, so removing twice is harmless.
    /// </summary>
    public void RemoveACDItem<CDItemClass>(object dic, long MID)
    {
        Dictionary<long, CDItemClass> Dic = dic as Dictionary<long, CDItemClass>;
        if (Dic.ContainsKey(MID))
        {
            Dic.Remove(MID);
        }
        else
            UIUtil.Log("=--=======can't remove itembase,not exist===");
    }

    /// <summary>
    /// Replaces by removing and re-adding. Add and Update call each other only in the case where
    /// the callee takes its direct branch, so they cannot loop: an Update for unknown ID 7 calls
    /// Add, which finds no key and adds it.
    /// </summary>
    public void UpdateACDItem<CDItemClass>(object dic, CDItemBase cdItem)
        where CDItemClass : CDItemBase
    {
        Dictionary<long, CDItemClass> Dic = dic as Dictionary<long, CDItemClass>;
        if (Dic.ContainsKey(cdItem.mID))
        {
            Dic.Remove(cdItem.mID);
            Dic.Add(cdItem.mID, (CDItemClass)cdItem);
        }
        else
        {
            AddACDItem<CDItemClass>(dic, cdItem);
            UIUtil.Log("==========can't update itembase,not exist!add item===");

        }
    }
    #endregion

    //药剂合成与分解结果

    public void DrugComOrBreakdownResponse(MsgMetallurgyResponse msg)
    {
        // Response types other than Compound and Resolve do nothing here.
        switch (msg.mResponseType)
        {
            case MsgMetallurgyResponse.ERequestType.Compound:
                GameStatistics.mInstance.CustomStatistics(ECustomEvents.SyntheticAgent);
                ShowTip.mInstance.Show(StrMgr.Get(1330), 1.0f);
                MonoSingleton<ComposeDetailItems>.Instance.ComposeEndFreshDetail();
                break;
            case MsgMetallurgyResponse.ERequestType.Resolve:
                // Resolve pushes each hero's new potion list to HeroMgr before the detail view
                // refreshes with the changed material values.
                foreach (var item in msg.mHeroAndHeroPotionList)
                {
                    HeroMgr.GetInstance().SetCDHeroPotionList(item.Key, item.Value);
                }
                GameStatistics.mInstance.CustomStatistics(ECustomEvents.DecompositionAgent);
                ShowTip.mInstance.Show(StrMgr.Get(1331), 1.0f);
                MonoSingleton<UIDetail>.Instance.DiComposeEndFreshDetail(msg.mMaterialChangeValue);
                break;
        }
    }

    #region 精英卡相关
    /// <summary>
    /// The argument is used as a proto ID key into cardConfigDataMa; a key that is not present
    /// there throws KeyNotFoundException.
    /// </summary>
    public bool JudgeUniverseCardByPhotoID(int MID)
    {
        if (StaticDataMgr.mInstance.cardConfigDataMa[MID].mHookHeroID == 0)
        {
            UIUtil.Log("====universal card==="+MID);
            return true;
        }
        return false;
    }

	/// <summary>
	/// Orders ascending by mCardGroup: the first delegate argument (named right) being larger
	/// returns 1. Cards with equal groups compare as 0, and List.Sort is not stable, so their
	/// relative order is not kept.
	/// </summary>
	public List<CDItemCard> GetOwnUniCards(){
		List<CDItemCard> cards = new List<CDItemCard> ();
		foreach (var card in cdItemEliteCards.Values) {
			cards.Add (card);
		}
		//按照cardConfigDataMa中的mCardGroup排序
		cards.Sort(delegate(CDItemCard right, CDItemCard left){			
			if (GetCardGroupId(right.mProtoID) > GetCardGroupId(left.mProtoID))
				return 1;
			else if (GetCardGroupId (right.mProtoID) == GetCardGroupId (left.mProtoID))
				return 0;
			else
				return -1;
		});
		return cards;
	}

	//获取已有，并包含预览的精英卡
	public List<CardConfigData> GetAllEliteCards(SerchType curSerchType = SerchType.All)
    {
		// The int value selects the filter: -1 returns everything, values below 5 keep cards of
		// exactly that cost, and 5 or more keep cards costing at least that much. For example 2
		// keeps only cost 2, while 5 keeps costs 5, 6 and up.
		int serchCondition = (int)curSerchType;
		List<CDItemCard> cards = GetOwnUniCards ();
		List<int> ownID = new List<int>();
		//已拥有精英卡
		foreach (var item in cards) {
			if(!ownID.Contains(item.mProtoID))
				ownID.Add(item.mProtoID);
		}
		//获取分组
		//cardConfigDataMap<mCardGroup,cardConfigData>
		Dictionary<int,CardConfigData> data = new Dictionary<int, CardConfigData>();
		foreach (var item in ownID)
		{
			var configData = StaticDataMgr.mInstance.cardConfigDataMa[item];
			if (!data.ContainsKey(configData.mCardGroup))
				data.Add(configData.mCardGroup,configData);
		}
		//包含预览的精英卡
		Dictionary<int,ShopEliteData> shopEliteMap = StaticDataMgr.mInstance.shopEliteDataMap;
		// Shop elite entries add preview configs only for groups not already represented.
		foreach (var item in shopEliteMap.Values)
		{
			var configData = StaticDataMgr.mInstance.cardConfigDataMa[item.mProtroID];
			if (!data.ContainsKey(configData.mCardGroup))
				data.Add(configData.mCardGroup,configData);
		}

		List<CardConfigData> m_list = new List<CardConfigData> ();
		foreach (var item in data.Values)
		{
			m_list.Add(item);
		}
		// Puts configs whose mID is among the owned proto IDs ahead of the rest; ties return 0, so
		// order within each half is not defined.
		m_list.Sort (delegate(CardConfigData a, CardConfigData b) {
			bool aOwned = ownID.Contains(a.mID);
			bool bOwned = ownID.Contains(b.mID);
			if (aOwned == bOwned)
			{
				return 0;
			}
			return aOwned ? -1 : 1;
		});
		//-1代表不需要搜索
		if (serchCondition == -1)
		{
			return m_list;
		}
		// Filters a copy so items can be removed from esl_list while m_list is being enumerated,
		// since removing from the list being enumerated would throw.
		List<CardConfigData> esl_list = new List<CardConfigData> ();
		foreach (var item in m_list) {
			esl_list.Add(item);
		}
		// < 5按照费用查找，否则查找费用不低于该值的卡
		if (serchCondition < 5)
		{
			foreach (var item in m_list) {
				if(item.mCost != serchCondition)
				{
					esl_list.Remove(item);
				}
			}
		}
		else
		{
			foreach (var item in m_list) {
				if (item.mCost < serchCondition) {
					esl_list.Remove (item);
				}
			}
		}
		return esl_list;
	}
	//获取cardGroupId
	int GetCardGroupId(int mProtoID)
	{
		// Throws KeyNotFoundException for a proto ID with no card config.
		return StaticDataMgr.mInstance.cardConfigDataMa [mProtoID].mCardGroup;
	}
	#endregion
	#region 药剂相关
	/// <summary>
	/// Orders descending by mSortID, because a smaller first argument returns 1. A proto ID missing
	/// from drugConfigDataMap throws.
	/// </summary>
	public List<CDItemPotion> GetPotions(){
		List<CDItemPotion> cards = new List<CDItemPotion> ();
		foreach (var card in cdItemPotions.Values) {
			cards.Add (card);
		}
		//按照drugConfigDataMap中的mSortID排序
		cards.Sort(delegate(CDItemPotion right, CDItemPotion left){			
			if (GetPotionSortID(right.mProtoID) < GetPotionSortID(left.mProtoID))
				return 1;
			else if (GetPotionSortID (right.mProtoID) == GetPotionSortID (left.mProtoID))
				return 0;
			else
				return -1;
		});
		return cards;
	}
	int GetPotionSortID(int mProtoID){
		return StaticDataMgr.mInstance.drugConfigDataMap [mProtoID].mSortID;
	}
	#endregion

	public List<CDItemPet> GetPets()
	{
		List<CDItemPet> pets = new List<CDItemPet> ();
		foreach (var pet in this.cdItemPets.Values) {
			pets.Add (pet);
		}
		//按照SortID排序
		pets.Sort(delegate(CDItemPet right, CDItemPet left){			
			// Ascending by pet mSortID; pets with no config get -1 from GetPetSortID and so sort
			// before all configured pets.
			if (GetPetSortID(right.mProtoID) > GetPetSortID(left.mProtoID))
				return 1;
			else if (GetPetSortID (right.mProtoID) == GetPetSortID (left.mProtoID))
				return 0;
			else
				return -1;
		});
		return pets;
	}
	int GetPetSortID(int mProtoID){
		if (StaticDataMgr.mInstance.petConfigDataMap.ContainsKey(mProtoID))
			return StaticDataMgr.mInstance.petConfigDataMap [mProtoID].mSortID;
		else
			return -1;
	}

	/// <summary>
	/// Linear scan over instances; when several share the proto ID, the first in dictionary
	/// enumeration order is returned, and null when none match.
	/// </summary>
	public CDItemMaterial GetCDMaterialByStaticID(int staticID)
	{
		foreach (var material in cdMaterials.Values) {
			if (material.mProtoID == staticID)
				return material;
		}
		return null;
	}

	public CDItemPotion GetCDPotionByStaticID(int staticID)
	{
		foreach (var potion in cdItemPotions.Values) {
			if (potion.mProtoID == staticID)
				return potion;
		}
		return null;
	}

	//获取背包药剂map<protoID,数量>
	public Dictionary<int,int> GetPotionsIDNumMaps()
	{
		// Counts instances per proto ID, e.g. three potion instances of proto 101 give {101: 3}.
		List<CDItemPotion> potions = GetPotions();
		Dictionary<int,int> potionIDNumMap= new Dictionary<int,int>();
		for (int i = 0; i < potions.Count; i++) {
			if(potionIDNumMap.ContainsKey(potions[i].mProtoID))
				potionIDNumMap[potions[i].mProtoID] ++;
			else
				potionIDNumMap[potions[i].mProtoID] = 1;
		}
		return potionIDNumMap;
	}
	/// <summary>
	/// Keeps potions not tied to a hero (hook 0) plus those tied to heroID. With the default heroID
	/// 0 the test reduces to hook 0 only. Sorted order from GetPotions is kept.
	/// </summary>
	public List<CDItemPotion> GetPotions4Hero(int heroID = 0)
	{
		var binPotions = GetPotions ();
		List<CDItemPotion> heroPotions = new List<CDItemPotion>();
		for (int i = 0; i < binPotions.Count; i++) {
			DrugConfigData thiscdata = StaticDataMgr.mInstance.drugConfigDataMap [binPotions [i].mProtoID];
			if (thiscdata.mHookHeroID == 0||thiscdata.mHookHeroID == heroID) {
				heroPotions.Add(binPotions[i]);
			}
		}
		return heroPotions;
	}
	//当前药剂
	public CDItemPotion GetCurPotion(int mProtoID)
	{
		// Same lookup as GetCDPotionByStaticID: first matching instance or null.
		foreach (var cDItemPotion in this.cdItemPotions.Values) {
			if (cDItemPotion.mProtoID  == mProtoID)
				return cDItemPotion;
		}
		return null;
	}

	/// <summary>
	/// Groups the hero-usable potions by proto ID, using the same hook test as GetPotions4Hero;
	/// each list keeps the descending sort order from GetPotions.
	/// </summary>
	public Dictionary<int,List<CDItemPotion>> GetPotionsIDCDMaps(int heroID = 0)
	{
		List<CDItemPotion> potions = GetPotions();
		Dictionary<int,List<CDItemPotion>> potionIDCDMap= new Dictionary<int,List<CDItemPotion>>();
		for (int i = 0; i < potions.Count; i++) {
		   DrugConfigData thiscdata = StaticDataMgr.mInstance.drugConfigDataMap[potions[i].mProtoID];
		   if(thiscdata.mHookHeroID == 0||thiscdata.mHookHeroID == heroID)
		   {
	           if (potionIDCDMap.ContainsKey (potions [i].mProtoID)) {
				    potionIDCDMap [potions [i].mProtoID].Add (potions [i]);		
			   } else {
				    var potionist = new List<CDItemPotion> ();
				    potionist.Add(potions[i]);
				    potionIDCDMap[potions[i].mProtoID] = potionist;
			   }
		   }                   
		}
		return potionIDCDMap;
	}
}
