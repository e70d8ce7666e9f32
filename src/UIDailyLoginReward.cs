/*
 * Builds and runs the daily login reward panel. Awake loads the reward icon sprites and the
 * per-day label sprites once, then fills the static labels. OnRestart starts a coroutine that
 * makes one entry for each key in DailyLoginRewardMgr's reward dictionary, choosing an icon by
 * item type and marking claimed and current-day entries. ShowCardDetail fills a popup with a 3D
 * card model for an entry, and ClickDetailConfirm hides and clears it. ClickSureBtn closes the
 * panel, unlocks map view movement, may fire a tutorial event depending on stage and guide group,
 * and finally resets the manager's current day to -1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientNetMsg.DataDef;
using DevelopEngine;
using Game;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyLoginReward : MonoSingleton<UIDailyLoginReward>, IUIBase
{
	/// <summary>
	/// Prefabs for the seven-slot layout built by CreateAllItem: days 1 to 6 go under dailyPos, and
	/// day 7 uses its own prefab under daily7Pos.
	/// </summary>
	public GameObject dayilyRewardPrefab;

	public GameObject dayily7RewardPrefab;

	public Transform dailyPos;

	public Transform daily7Pos;

	public Text titleName;

	public GameObject mPrefab_Elite;

	public Transform mContent_New;

	public GameObject mPrefab_New;

	public GameObject mCardDetail;

	public Transform mCardPos;

	public Text mAtk;

	public Text mHP;

	public Text mSkillName;

	public Text mSkillInfo;

	public GameObject mPrefab_FollowersCard;

	public GameObject mPrefab_EliteCard;

	public GameObject mPrefab_DrugCard;

	public GameObject mPrefab_MaterialCard;

	/// <summary>
	/// Icon sprites keyed by sprite name, filled once by InitImage; CreateAllItem_New looks them up
	/// by a config mPicPath or by a fixed name for currency rewards.
	/// </summary>
	private Dictionary<string, Sprite> mSprite_RewardIcon = new Dictionary<string, Sprite>();

	private string mPath_RewardIcon = "Images/NewBarUI/Scene_DailyLoginReward/RewardIcon/";

	/// <summary>
	/// Day label sprites in load order for days 1 to 7, skipping any that fail to load or repeat;
	/// CreateAllItem_New indexes this list with key - 1.
	/// </summary>
	private List<Sprite> mSprite_Dayth = new List<Sprite>();

	/// <summary>
	/// Evaluated at field initialisation: any language value other than 0 selects the En subfolder.
	/// </summary>
	private string mPath_Dayth = ((int)StrMgr.language != 0) ? "Images/NewBarUI/Scene_DailyLoginReward/En/dayth_" : "Images/NewBarUI/Scene_DailyLoginReward/dayth_";

	private void Awake()
	{
		// Sprites are loaded before anything is built, so both caches are ready by the time
		// OnRestart runs.
		InitImage();
		titleName.text = StrMgr.Get(890);
		// The caption text sits on the parent of each value text, and each caption gets a
		// full-width colon suffix.
		mAtk.transform.parent.GetComponent<Text>().text = StrMgr.Get(243) + "：";
		mHP.transform.parent.GetComponent<Text>().text = StrMgr.Get(240) + "：";
		// The skill caption is the first child of the skill name's parent, not the parent itself.
		mSkillName.transform.parent.GetChild(0).GetComponent<Text>().text = StrMgr.Get(1307) + "：";
	}

	public GameObject GetCanvasObj()
	{
		return null;
	}

	public void OnQuit()
	{
	}

	/// <summary>
	/// The parameters are unused; view movement stays locked until ClickSureBtn sets canMoveView
	/// back to true.
	/// </summary>
	public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
	{
		ShowAllRewards();
		FirstGoToMap.canMoveView = false;
	}

	private void InitImage()
	{
		// When two sprites in the folder share a name, only the first is kept.
		Sprite[] array = Resources.LoadAll<Sprite>(mPath_RewardIcon);
		Sprite[] array2 = array;
		foreach (Sprite sprite in array2)
		{
			if (!mSprite_RewardIcon.ContainsKey(sprite.name))
			{
				mSprite_RewardIcon.Add(sprite.name, sprite);
			}
		}
		// Builds paths ending in dayth_1 through dayth_7; for example, j = 3 gives a path ending
		// in dayth_3.
		for (int j = 1; j <= 7; j++)
		{
			string path = mPath_Dayth + j;
			Sprite sprite2 = Resources.Load<Sprite>(path);
			if (sprite2 != null && !mSprite_Dayth.Contains(sprite2))
			{
				mSprite_Dayth.Add(sprite2);
			}
		}
	}

	public void ShowAllRewards()
	{
		StartCoroutine(CreateAllItem_New());
	}

	/// <summary>
	/// Lays out seven fixed slots, where slot i takes dictionary key i; a slot with no matching key
	/// or no DailyLoginRewardItems component stays unfilled.
	/// </summary>
	private IEnumerator CreateAllItem()
	{
		Dictionary<int, CDDailyLoginItem> dic = DailyLoginRewardMgr.GetInstance().GetRewardDic();
		GameObject item = null;
		for (int i = 1; i <= 7; i++)
		{
			if (i == 7)
			{
				item = UnityEngine.Object.Instantiate<GameObject>(dayily7RewardPrefab);
				item.transform.SetParent(daily7Pos);
			}
			else
			{
				item = UnityEngine.Object.Instantiate<GameObject>(dayilyRewardPrefab);
				item.transform.SetParent(dailyPos);
			}
			// SetParent keeps the world transform by default, so scale and position are reset to
			// fit the new parent.
			item.transform.localScale = new Vector3(1f, 1f, 1f);
			item.transform.localPosition = Vector3.zero;
			CDDailyLoginItem cd = null;
			DailyLoginRewardItems items = null;
			if (dic.ContainsKey(i))
			{
				cd = dic[i];
			}
			if (item.GetComponent<DailyLoginRewardItems>() != null)
			{
				items = item.GetComponent<DailyLoginRewardItems>();
			}
			if (cd != null && items != null)
			{
				SetRewardInfo(items, cd);
			}
		}
		yield return null;
	}

	/// <summary>
	/// Makes one NewDReward for each dictionary key in enumeration order; keys must be day numbers
	/// starting at 1 because they index the day sprite list.
	/// </summary>
	private IEnumerator CreateAllItem_New()
	{
		Dictionary<int, CDDailyLoginItem> dic = DailyLoginRewardMgr.GetInstance().GetRewardDic();
		foreach (int key in dic.Keys)
		{
			NewDReward items = UnityEngine.Object.Instantiate(mPrefab_New).GetComponent<NewDReward>();
			items.transform.SetParent(mContent_New);
			items.transform.localPosition = Vector3.zero;
			items.transform.localScale = new Vector3(1f, 1f, 1f);
			// Key 3 reads mSprite_Dayth[2], the third loaded day sprite.
			items.mDayth.sprite = mSprite_Dayth[key - 1];
			// A count of 500 shows as "x500".
			items.mNum.text = "x" + dic[key].mItemCount;
			items.mCardProtroID = dic[key].mItemID;
			string name = string.Empty;
			// Card and Elite both read cardConfigDataMa but map to Soldier and Neutra, which
			// ShowCardDetail uses to pick the prefab; Money and Dollar are both tagged Hero with
			// fixed icon names at 0.8 scale; other types leave name empty, so the prefab's sprite
			// stays.
			switch (dic[key].mItemType)
			{
			case GlobalDefine.EShopItemType.Card:
				items.mType = EGameObjType.Soldier;
				name = StaticDataMgr.mInstance.cardConfigDataMa[dic[key].mItemID].mPicPath;
				break;
			case GlobalDefine.EShopItemType.Material:
				items.mType = EGameObjType.Material;
				name = StaticDataMgr.mInstance.materialDataMap[dic[key].mItemID].mPicPath;
				break;
			case GlobalDefine.EShopItemType.Elite:
				items.mType = EGameObjType.Neutra;
				name = StaticDataMgr.mInstance.cardConfigDataMa[dic[key].mItemID].mPicPath;
				break;
			case GlobalDefine.EShopItemType.Drug:
				items.mType = EGameObjType.Potion;
				name = StaticDataMgr.mInstance.drugConfigDataMap[dic[key].mItemID].mPicPath;
				break;
			case GlobalDefine.EShopItemType.Money:
				items.mType = EGameObjType.Hero;
				name = "jinbi01";
				items.mRewardIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				break;
			case GlobalDefine.EShopItemType.Dollar:
				items.mType = EGameObjType.Hero;
				name = "zuanshi01";
				items.mRewardIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				break;
			}
			if (name != string.Empty && mSprite_RewardIcon.ContainsKey(name))
			{
				items.mRewardIcon.sprite = mSprite_RewardIcon[name];
			}
			// Runs even when no sprite was assigned, so the prefab's own icon is also resized to
			// native size.
			items.mRewardIcon.SetNativeSize();
			items.isGet.SetActive(dic[key].mIsGet);
			// After ClickSureBtn calls SetDayth(-1), no day key matches, so no entry shows as
			// today.
			items.isToday.SetActive(key == DailyLoginRewardMgr.GetInstance().GetDayth());
		}
		// The only yield comes after the loop, so every entry is built within the StartCoroutine
		// call.
		yield return null;
	}

	/// <summary>
	/// Fills one entry in the seven-slot layout: only Elite creates a card model, Money and Dollar
	/// show a sprite on rewardPos's Image, and the other types set just the day text and claimed
	/// flag.
	/// </summary>
	private void SetRewardInfo(DailyLoginRewardItems items, CDDailyLoginItem cd)
	{
		GameObject gameObject = null;
		GameCardObj gameCardObj = new GameCardObj();
		gameCardObj.mProtoID = cd.mItemID;
		// For example, mID 3 produces 第3天.
		items.dayth.text = "第" + cd.mID + "天";
		switch (cd.mItemType)
		{
		case GlobalDefine.EShopItemType.Card:
			break;
		case GlobalDefine.EShopItemType.Material:
			break;
		case GlobalDefine.EShopItemType.Elite:
			gameCardObj.mType = EGameObjType.Neutra;
			gameObject = UnityEngine.Object.Instantiate<GameObject>(mPrefab_Elite);
			items.rewardInfo.text = "卡牌x" + cd.mItemCount;
			break;
		case GlobalDefine.EShopItemType.Drug:
			break;
		case GlobalDefine.EShopItemType.ShopFollower:
			break;
		case GlobalDefine.EShopItemType.DrugConfig:
			break;
		case GlobalDefine.EShopItemType.MaterialConfig:
			break;
		case GlobalDefine.EShopItemType.ItemPackage:
			break;
		case GlobalDefine.EShopItemType.Money:
			items.rewardPos.GetComponent<Image>().enabled = true;
			items.rewardPos.GetComponent<Image>().sprite = items.mSprite_Coin;
			items.rewardInfo.text = "金币x" + cd.mItemCount;
			break;
		case GlobalDefine.EShopItemType.Dollar:
			items.rewardPos.GetComponent<Image>().enabled = true;
			items.rewardPos.GetComponent<Image>().sprite = items.mSprite_Diamond;
			items.rewardInfo.text = "钻石x" + cd.mItemCount;
			break;
		}
		if (gameObject != null)
		{
			GameCardBase component = gameObject.GetComponent<GameCardBase>();
			component.SetCardInfo(gameCardObj);
			component.ReceiveSkill();
			gameObject.transform.SetParent(items.rewardPos);
			gameObject.transform.localPosition = Vector3.zero;
			// The day 7 model is scaled to 250, five times the 50 used for the other days.
			if (cd.mID == 7)
			{
				gameObject.transform.localScale = new Vector3(250f, 250f, 250f);
			}
			else
			{
				gameObject.transform.localScale = new Vector3(50f, 50f, 50f);
			}
			// The layer is applied to the model and all of its children so the UI card camera
			// layer covers it.
			UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(gameObject, "UI3dCardFloat");
		}
		// Native sizing applies only to day 7 and only when rewardPos's Image is active and
		// enabled, as in the Money and Dollar cases.
		if (cd.mID == 7 && items.rewardPos.GetComponent<Image>().isActiveAndEnabled)
		{
			items.rewardPos.GetComponent<Image>().SetNativeSize();
		}
		if (cd.mIsGet)
		{
			items.isGet.SetActive(true);
		}
		else
		{
			items.isGet.SetActive(false);
		}
	}

	public void ClickSureBtn()
	{
		MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
		FirstGoToMap.canMoveView = true;
		// When isVRFlagf is set, all tutorial checks are skipped; the panel still closes and the
		// day is still reset.
		if (!MenuMgr.instance.isVRFlagf)
		{
			// The three checks run one after another, not as else-if, and each fires its event
			// only when mIdentityIDState is neither 0 nor LessThan18. Stage 0 with guide group 0
			// fires the first fight; stage 1 with group 2 also requires GudieIsMove; stage 2 with
			// group 3 fires the drug guide.
			if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 0 && StageMgr.GetInstance().mCurStageID == 0)
			{
				GlobalDefine.EIdentityIDState mIdentityIDState = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mIdentityIDState;
				if (mIdentityIDState != 0 && mIdentityIDState != GlobalDefine.EIdentityIDState.LessThan18)
				{
					EventMgr.FireEvent("Event_FirstFighting", "Event_FirstFighting");
					FirstGoToMap.canMoveView = false;
					FirstGoToMap.GudieIsMove = false;
					MenuSkip.mInstance.ToturialBtnShow();
				}
			}
			if (StageMgr.GetInstance().mCurStageID == 1 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 2 && FirstGoToMap.GudieIsMove)
			{
				GlobalDefine.EIdentityIDState mIdentityIDState2 = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mIdentityIDState;
				if (mIdentityIDState2 != 0 && mIdentityIDState2 != GlobalDefine.EIdentityIDState.LessThan18)
				{
					EventMgr.FireEvent("Event_GuideFollower", "Event_GuideFollower");
					FirstGoToMap.canMoveView = false;
					FirstGoToMap.GudieIsMove = false;
					MenuSkip.mInstance.ToturialBtnShow();
				}
			}
			if (StageMgr.GetInstance().mCurStageID == 2 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3)
			{
				GlobalDefine.EIdentityIDState mIdentityIDState3 = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mIdentityIDState;
				if (mIdentityIDState3 != 0 && mIdentityIDState3 != GlobalDefine.EIdentityIDState.LessThan18)
				{
					EventMgr.FireEvent("Event_GuideDrugFox", "Event_GuideDrugFox");
					FirstGoToMap.canMoveView = false;
					FirstGoToMap.GudieIsMove = false;
					MenuSkip.mInstance.ToturialBtnShow();
				}
			}
		}
		// Runs on every close, whatever the guide checks did.
		DailyLoginRewardMgr.GetInstance().SetDayth(-1);
	}

	/// <summary>
	/// Removes any earlier model first; types other than Soldier, Material, Neutra and Potion, such
	/// as Hero from currency rewards, create no model, yet the popup still opens.
	/// </summary>
	public void ShowCardDetail(int cardID, EGameObjType type)
	{
		if (mCardPos.childCount != 0)
		{
			UIUtil.ClearAllChildren(mCardPos);
		}
		mCardDetail.SetActive(true);
		GameObject gameObject = null;
		GameCardObj gameCardObj = new GameCardObj();
		gameCardObj.mProtoID = cardID;
		gameCardObj.mType = type;
		switch (type)
		{
		case EGameObjType.Soldier:
			gameObject = UnityEngine.Object.Instantiate<GameObject>(mPrefab_FollowersCard);
			break;
		case EGameObjType.Material:
			gameObject = UnityEngine.Object.Instantiate<GameObject>(mPrefab_MaterialCard);
			break;
		case EGameObjType.Neutra:
			gameObject = UnityEngine.Object.Instantiate<GameObject>(mPrefab_EliteCard);
			break;
		case EGameObjType.Potion:
			gameObject = UnityEngine.Object.Instantiate<GameObject>(mPrefab_DrugCard);
			// For potions, mExpendmagic is set from the drug config's usage count before
			// SetCardInfo reads the object.
			gameCardObj.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[gameCardObj.mProtoID].mUsageCount;
			break;
		}
		if (gameObject != null)
		{
			GameCardBase component = gameObject.GetComponent<GameCardBase>();
			component.SetCardInfo(gameCardObj);
			component.ReceiveSkill();
			gameObject.transform.SetParent(mCardPos);
			gameObject.transform.localPosition = Vector3.zero;
			// The detail model is scaled to 400, larger than any reward entry.
			gameObject.transform.localScale = new Vector3(400f, 400f, 400f);
			UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(gameObject, "UI3dCardFloat");
			// The collider is turned off, so the displayed model no longer takes raycast hits.
			gameObject.GetComponent<BoxCollider>().enabled = false;
			// The branch uses the component's cardType rather than the type argument: potions hide
			// attack and HP, materials also hide the skill block, and all other types show
			// everything with values.
			if (component.cardType == EGameObjType.Potion)
			{
				mAtk.transform.parent.gameObject.SetActive(false);
				mHP.transform.parent.gameObject.SetActive(false);
				mSkillInfo.transform.parent.parent.gameObject.SetActive(true);
			}
			else if (component.cardType == EGameObjType.Material)
			{
				mAtk.transform.parent.gameObject.SetActive(false);
				mHP.transform.parent.gameObject.SetActive(false);
				mSkillInfo.transform.parent.parent.gameObject.SetActive(false);
			}
			else
			{
				mAtk.transform.parent.gameObject.SetActive(true);
				mHP.transform.parent.gameObject.SetActive(true);
				mSkillInfo.transform.parent.parent.gameObject.SetActive(true);
				mAtk.text = component.mAtk.ToString();
				mHP.text = component.mHp.ToString();
			}
			mSkillName.text = component.mSkillName;
			mSkillInfo.text = component.mInfo;
		}
	}

	/// <summary>
	/// Only the popup and its texts are cleared; the card model stays under mCardPos until the next
	/// ShowCardDetail removes it.
	/// </summary>
	public void ClickDetailConfirm()
	{
		mCardDetail.SetActive(false);
		mAtk.text = string.Empty;
		mHP.text = string.Empty;
		mSkillName.text = string.Empty;
		mSkillInfo.text = string.Empty;
	}
}
