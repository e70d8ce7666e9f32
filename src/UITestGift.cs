/*
 * Builds the tiered purchase-reward panel. Each activity in group 1 of the static mActivityState
 * becomes a TestGiftItems row with a tier badge, a claim-state look and a strip of RewardIcon
 * chips for coins, diamonds and up to seven items. OnRestart rebuilds everything through
 * CreateBuyActivityItem, which also writes the activity window and the player's paid total.
 * TestGiftItems.GetReward stores the clicked row in mNowGetReward before sending its request.
 * FreshGetRewardIcon later re-reads that row's activity by id and reapplies its look. Item chips
 * open ShowCardDetail, which builds a 3D card and fills the stat texts; ClickDetailConfirm hides
 * and clears them.
 */
using ClientNetMsg.DataDef;
using DevelopEngine;
using Game;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton panel that implements IUIBase; the rows and chips it creates reach it through
/// MonoSingleton&lt;UITestGift&gt;.Instance.
/// </summary>
public class UITestGift : MonoSingleton<UITestGift>, IUIBase
{
    /// <summary>
    /// Row prefab; CreateBuyActivityItem expects a TestGiftItems component on it.
    /// </summary>
    public GameObject mPrefab_TestGift;

    /// <summary>
    /// Chip prefab; CreateBuyActivityReward expects a RewardIcon component on it.
    /// </summary>
    public GameObject mPrefab_GiftIcon;

    /// <summary>
    /// Shows the account's mEveryActivePaymentRMB as plain text.
    /// </summary>
    public Text mAlreadyBuy;

    public Text mBuyNotice;

    /// <summary>
    /// Icon sprites keyed by sprite name. Coin and diamond band names, and the mPicPath of cards,
    /// materials and drugs, are looked up here.
    /// </summary>
    private Dictionary<string, Sprite> mSprite_Icons = new Dictionary<string, Sprite>();

    private string mPath_Icons = "Images/NewBarUI/Scene_TestGift/icon/";

    /// <summary>
    /// Tier badges in load order: the n-th row gets entry n.
    /// </summary>
    private List<Sprite> mSprite_BuyIcons = new List<Sprite>();

    /// <summary>
    /// Picked once from StrMgr.language; InitImage appends the digits 1 to 5.
    /// </summary>
    private string mPath_BuyIcons = (StrMgr.language == ELanType.ELT_CN) ? "Images/NewBarUI/Scene_TestGift/leijichongzhi" : "Images/NewBarUI/Scene_TestGift/En/leijichongzhi";

    public Transform mContent_TestGift;

    /// <summary>
    /// Set by TestGiftItems.GetReward just before its request is sent; FreshGetRewardIcon needs it
    /// to be non-null.
    /// </summary>
    [HideInInspector]
    public TestGiftItems mNowGetReward;

    /// <summary>
    /// Detail panel, shown by ShowCardDetail and hidden by ClickDetailConfirm.
    /// </summary>
    public GameObject mCardDetail;

    /// <summary>
    /// Parent of the single 3D card, emptied at the start of each ShowCardDetail.
    /// </summary>
    public Transform mCardPos;

    public Text mAtk;

    public Text mHP;

    public Text mSkillName;

    public Text mSkillInfo;

    /// <summary>
    /// Card prefabs chosen by type in ShowCardDetail: Soldier uses this one, Neutra the elite
    /// prefab, Potion the drug prefab and Material the material prefab.
    /// </summary>
    public GameObject mPrefab_FollowersCard;

    public GameObject mPrefab_EliteCard;

    public GameObject mPrefab_DrugCard;

    public GameObject mPrefab_MaterialCard;

    /// <summary>
    /// Static, so every instance shares it and it outlives panel reloads. The key is a group id and
    /// only group 1 is read. This class reads it but never writes to it.
    /// </summary>
    public static Dictionary<int, List<CDActivity>> mActivityState = new Dictionary<int, List<CDActivity>>();

    private void Awake()
    {
        MonoSingleton<UITestGift>.CreateInstance();
        // Sprites load once per object, not on each OnRestart.
        InitImage();
        if (StrMgr.language == ELanType.ELT_EN)
        {
            // Only English moves the paid-total label to a fixed local position.
            mAlreadyBuy.transform.localPosition = new Vector3(113.7f, 126.1f, 0f);
        }
        // The labels live on parent objects. mAtk and mHP are children of Texts that get the
        // localized name plus a full-width colon. The skill-name label is the first child of
        // mSkillName's parent.
        mAtk.transform.parent.GetComponent<Text>().text = StrMgr.Get(243) + "：";
        mHP.transform.parent.GetComponent<Text>().text = StrMgr.Get(240) + "：";
        mSkillName.transform.parent.GetChild(0).GetComponent<Text>().text = StrMgr.Get(1307);
    }

    public GameObject GetCanvasObj()
    {
        // This panel hands no canvas object back through the interface.
        return null;
    }

    public void OnQuit()
    {
    }

    /// <summary>
    /// Each reopen rebuilds all rows; the tab and origin arguments are not used.
    /// </summary>
    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
    {
        Init();
    }

    private void InitImage()
    {
        // Every sprite under the icon folder goes in by name, and the first sprite loaded under a
        // given name is kept.
        Sprite[] array = Resources.LoadAll<Sprite>(mPath_Icons);
        foreach (Sprite sprite in array)
        {
            if (!mSprite_Icons.ContainsKey(sprite.name))
            {
                mSprite_Icons.Add(sprite.name, sprite);
            }
        }
        for (int j = 1; j <= 5; j++)
        {
            string text = mPath_BuyIcons + j;
            Sprite sprite2 = Resources.Load<Sprite>(text);
            if (sprite2 != null && !mSprite_BuyIcons.Contains(sprite2))
            {
                mSprite_BuyIcons.Add(sprite2);
            }
        }
    }

    public void OpenActivityScenen()
    {
        // The click is ignored while FirstGoToMap.canClick is false.
        if (FirstGoToMap.canClick)
        {
            MenuMgr.instance.SwitchToSubUIByID(UIID.Activity);
        }
    }

    public void ClickBack()
    {
        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
    }

    private void Init()
    {
        CreateBuyActivityItem();
    }

    public void FreshBuyNumByActivity()
    {
        // Reads the account fresh on each call, so it reflects the latest total only once the
        // account has been updated.
        mAlreadyBuy.text = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mEveryActivePaymentRMB.ToString();
    }

    /// <summary>
    /// Returns the activities stored under groupID, without duplicates and in stored order. An
    /// absent key yields an empty list, never null.
    /// </summary>
    private List<CDActivity> GetGroupActivityDic(Dictionary<int, List<CDActivity>> dic, int groupID)
    {
        List<CDActivity> list = new List<CDActivity>();
        foreach (int key in dic.Keys)
        {
            if (groupID != key)
            {
                continue;
            }
            foreach (CDActivity item in dic[key])
            {
                // Contains compares with Equals, so the same entry listed twice is added once.
                if (!list.Contains(item))
                {
                    list.Add(item);
                }
            }
        }
        return list;
    }

    private void CreateBuyActivityItem()
    {
        if (mContent_TestGift.childCount != 0)
        {
            UIUtil.ClearAllChildren(mContent_TestGift.transform);
        }
        Dictionary<int, ActivityData> activityDataMap = StaticDataMgr.mInstance.activityDataMap;
        // Only group 1 is shown in this panel.
        List<CDActivity> groupActivityDic = GetGroupActivityDic(mActivityState, 1);
        // An empty group returns before the notice, paid total and content size are written, so
        // those keep their previous values.
        if (groupActivityDic.Count == 0)
        {
            return;
        }
        DateTime result = default(DateTime);
        // The shown window comes from the first activity alone; the other tiers' times are not
        // read. Each activityDataMap indexer throws if an id is missing.
        string mStartTime = activityDataMap[groupActivityDic[0].mID].mStartTime;
        string mEndTime = activityDataMap[groupActivityDic[0].mID].mEndTime;
        if (StrMgr.language == ELanType.ELT_CN)
        {
            // The string is cut at 'T' and then at '.', so a value shaped
            // "<date>T<time>.<fraction>" becomes "<date> <time>". A value with no 'T' throws at
            // index 1; one with no '.' keeps the whole time part.
            mStartTime = mStartTime.Split('T')[0] + " " + mStartTime.Split('T')[1].Split('.')[0];
            mEndTime = mEndTime.Split('T')[0] + " " + mEndTime.Split('T')[1].Split('.')[0];
        }
        else
        {
            // Parse uses the current culture. A string carrying an offset or Z comes back as local
            // time, and an unmarked string is treated as local. The ToUniversalTime/ToLocalTime
            // pair then returns to that same local value, and ToString formats it in the current
            // culture.
            result = DateTime.Parse(mStartTime);
            result = result.ToUniversalTime();
            result = result.ToLocalTime();
            mStartTime = result.ToString();
            result = DateTime.Parse(mEndTime);
            result = result.ToUniversalTime();
            result = result.ToLocalTime();
            mEndTime = result.ToString();
        }
        // The layout is: text 1325, start, "~", end, ".", then text 1326.
        mBuyNotice.text = StrMgr.Get(1325) + mStartTime + "~" + mEndTime + "." + StrMgr.Get(1326);
        FreshBuyNumByActivity();
        // Height is 110 per tier, so four tiers give 440.
        mContent_TestGift.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 110 * groupActivityDic.Count);
        // Content y is set to -1000 on every rebuild, while x and z are kept.
        mContent_TestGift.GetComponent<RectTransform>().localPosition = new Vector3(mContent_TestGift.GetComponent<RectTransform>().localPosition.x, -1000f, mContent_TestGift.GetComponent<RectTransform>().localPosition.z);
        int tier = 0;
        foreach (CDActivity item in groupActivityDic)
        {
            TestGiftItems component = UnityEngine.Object.Instantiate(mPrefab_TestGift).GetComponent<TestGiftItems>();
            component.transform.SetParent(mContent_TestGift);
            component.transform.localPosition = Vector3.zero;
            component.transform.localScale = new Vector3(1f, 1f, 1f);
            ActivityData activityData2 = activityDataMap[item.mID];
            // Must be set before FreshActivityState, which reads items.cd, and before
            // TestGiftItems.GetReward, which sends cd.mID.
            component.cd = item;
            // Each tier takes the next sprite from mSprite_BuyIcons in list order, so in a group with
            // more tiers than loaded sprites (at most five, from suffixes 1 to 5) the extra tiers
            // keep the prefab's default badge; a missing sprite file also shifts every later tier
            // onto the next file's image.
            if (tier < mSprite_BuyIcons.Count)
            {
                component.sprite_Normal.transform.GetChild(0).GetComponent<Image>().sprite = mSprite_BuyIcons[tier];
            }
            tier++;
            FreshActivityState(component);
            // Chips are added under the row's own content transform, which the call then widens.
            CreateBuyActivityReward(component, activityData2);
        }
    }

    /// <summary>
    /// Maps claim state to visuals. Activated shows the normal badge, Finish shows the claimable badge,
    /// and Gained shows the normal badge with the claimed mark. Any other state leaves the previous
    /// visibility untouched.
    /// </summary>
    private void FreshActivityState(TestGiftItems items)
    {
        // Both callers, CreateBuyActivityItem and FreshGetRewardIcon, set items.cd before calling.
        CDActivity cd = items.cd;
        if (cd.mState == GlobalDefine.EActivityState.Activated)
        {
            items.sprite_Normal.SetActive(true);
            items.sprite_GetReward.SetActive(false);
            items.isGet.SetActive(false);
        }
        else if (cd.mState == GlobalDefine.EActivityState.Finish)
        {
            items.sprite_Normal.SetActive(false);
            items.sprite_GetReward.SetActive(true);
            items.isGet.SetActive(false);
        }
        else if (cd.mState == GlobalDefine.EActivityState.Gained)
        {
            items.sprite_Normal.SetActive(true);
            items.sprite_GetReward.SetActive(false);
            items.isGet.SetActive(true);
        }
    }

    /// <summary>
    /// Adds one chip under item.content for each nonzero coin amount, diamond amount or item id, in
    /// the order coin, diamond, items 1 to 7. The count of chips sets the strip width.
    /// </summary>
    private void CreateBuyActivityReward(TestGiftItems item, ActivityData data)
    {
        int iconCount = 0;
        if (data.mGift_Coin != 0)
        {
            iconCount++;
            RewardIcon coinIcon = UnityEngine.Object.Instantiate(mPrefab_GiftIcon).GetComponent<RewardIcon>();
            coinIcon.transform.SetParent(item.content);
            coinIcon.transform.localPosition = Vector3.zero;
            coinIcon.transform.localScale = new Vector3(1f, 1f, 1f);
            string coinSprite = string.Empty;
            // Coin bands: 5000–19999 gives jinbi01, 20000–24999 jinbi02, 25000–29999 jinbi03, and
            // 30000–50000 jinbi04. For example, 22000 picks jinbi02. Amounts outside every band
            // choose no band name.
            if (data.mGift_Coin >= 5000 && data.mGift_Coin < 20000)
            {
                coinSprite = "jinbi01";
            }
            else if (data.mGift_Coin >= 20000 && data.mGift_Coin < 25000)
            {
                coinSprite = "jinbi02";
            }
            else if (data.mGift_Coin >= 25000 && data.mGift_Coin < 30000)
            {
                coinSprite = "jinbi03";
            }
            else if (data.mGift_Coin >= 30000 && data.mGift_Coin <= 50000)
            {
                coinSprite = "jinbi04";
            }
            // The sprite is replaced only when the dictionary holds that name; otherwise the
            // prefab's image stays.
            if (mSprite_Icons.ContainsKey(coinSprite))
            {
                coinIcon.mIcon.sprite = mSprite_Icons[coinSprite];
            }
            // Runs even when no sprite was replaced, so the prefab's own image is resized too.
            coinIcon.mIcon.SetNativeSize();
            coinIcon.mNum.text = "x" + data.mGift_Coin;
        }
        if (data.mGift_Diamond != 0)
        {
            iconCount++;
            RewardIcon diamondIcon = UnityEngine.Object.Instantiate(mPrefab_GiftIcon).GetComponent<RewardIcon>();
            diamondIcon.transform.SetParent(item.content);
            diamondIcon.transform.localPosition = Vector3.zero;
            diamondIcon.transform.localScale = new Vector3(1f, 1f, 1f);
            string diamondSprite = string.Empty;
            // Diamond bands: 500–1999 gives zuanshi01, 2000–2499 zuanshi02, 2500–2999 zuanshi03,
            // and 3000–5000 zuanshi04.
            if (data.mGift_Diamond >= 500 && data.mGift_Diamond < 2000)
            {
                diamondSprite = "zuanshi01";
            }
            else if (data.mGift_Diamond >= 2000 && data.mGift_Diamond < 2500)
            {
                diamondSprite = "zuanshi02";
            }
            else if (data.mGift_Diamond >= 2500 && data.mGift_Diamond < 3000)
            {
                diamondSprite = "zuanshi03";
            }
            else if (data.mGift_Diamond >= 3000 && data.mGift_Diamond <= 5000)
            {
                diamondSprite = "zuanshi04";
            }
            if (mSprite_Icons.ContainsKey(diamondSprite))
            {
                diamondIcon.mIcon.sprite = mSprite_Icons[diamondSprite];
            }
            diamondIcon.mIcon.SetNativeSize();
            diamondIcon.mNum.text = "x" + data.mGift_Diamond;
        }
        if (data.mGift_ItemID1 != 0)
        {
            iconCount++;
            RewardIcon item1Icon = UnityEngine.Object.Instantiate(mPrefab_GiftIcon).GetComponent<RewardIcon>();
            item1Icon.transform.SetParent(item.content);
            item1Icon.transform.localPosition = Vector3.zero;
            item1Icon.transform.localScale = new Vector3(1f, 1f, 1f);
            // The chip keeps the id so RewardIcon.ClickCardRewardIcon can pass it to
            // ShowCardDetail.
            item1Icon.mCardProtroID = data.mGift_ItemID1;
            string item1Pic = string.Empty;
            // Card maps to Soldier, Material to Material, Elite to Neutra and Drug to Potion. Any
            // other shop type leaves mType as the prefab set it and the picture name empty.
            switch (data.mGift_ItemType1)
            {
                case GlobalDefine.EShopItemType.Card:
                    item1Icon.mType = EGameObjType.Soldier;
                    // ContainsKey guards each table, so a missing config leaves the chip's default
                    // image instead of throwing.
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID1))
                    {
                        item1Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID1].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Material:
                    item1Icon.mType = EGameObjType.Material;
                    if (StaticDataMgr.mInstance.materialDataMap.ContainsKey(data.mGift_ItemID1))
                    {
                        item1Pic = StaticDataMgr.mInstance.materialDataMap[data.mGift_ItemID1].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Elite:
                    item1Icon.mType = EGameObjType.Neutra;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID1))
                    {
                        item1Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID1].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Drug:
                    // ShowCardDetail later reads the drug table for this id without a guard.
                    item1Icon.mType = EGameObjType.Potion;
                    if (StaticDataMgr.mInstance.drugConfigDataMap.ContainsKey(data.mGift_ItemID1))
                    {
                        item1Pic = StaticDataMgr.mInstance.drugConfigDataMap[data.mGift_ItemID1].mPicPath;
                    }
                    break;
            }
            // The config's mPicPath is used as a sprite name in the icon folder.
            if (mSprite_Icons.ContainsKey(item1Pic))
            {
                item1Icon.mIcon.sprite = mSprite_Icons[item1Pic];
            }
            item1Icon.mIcon.SetNativeSize();
            // The label is "x" followed by the count; for example, 3 shows "x3".
            item1Icon.mNum.text = "x" + data.mGift_ItemNum1;
        }
        // Slots 2 to 7 repeat slot 1's steps with their own type, id and count fields.
        if (data.mGift_ItemID2 != 0)
        {
            iconCount++;
            RewardIcon item2Icon = UnityEngine.Object.Instantiate(mPrefab_GiftIcon).GetComponent<RewardIcon>();
            item2Icon.transform.SetParent(item.content);
            item2Icon.transform.localPosition = Vector3.zero;
            item2Icon.transform.localScale = new Vector3(1f, 1f, 1f);
            item2Icon.mCardProtroID = data.mGift_ItemID2;
            string item2Pic = string.Empty;
            switch (data.mGift_ItemType2)
            {
                case GlobalDefine.EShopItemType.Card:
                    item2Icon.mType = EGameObjType.Soldier;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID2))
                    {
                        item2Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID2].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Material:
                    item2Icon.mType = EGameObjType.Material;
                    if (StaticDataMgr.mInstance.materialDataMap.ContainsKey(data.mGift_ItemID2))
                    {
                        item2Pic = StaticDataMgr.mInstance.materialDataMap[data.mGift_ItemID2].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Elite:
                    item2Icon.mType = EGameObjType.Neutra;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID2))
                    {
                        item2Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID2].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Drug:
                    item2Icon.mType = EGameObjType.Potion;
                    if (StaticDataMgr.mInstance.drugConfigDataMap.ContainsKey(data.mGift_ItemID2))
                    {
                        item2Pic = StaticDataMgr.mInstance.drugConfigDataMap[data.mGift_ItemID2].mPicPath;
                    }
                    break;
            }
            if (mSprite_Icons.ContainsKey(item2Pic))
            {
                item2Icon.mIcon.sprite = mSprite_Icons[item2Pic];
            }
            item2Icon.mIcon.SetNativeSize();
            item2Icon.mNum.text = "x" + data.mGift_ItemNum2;
        }
        if (data.mGift_ItemID3 != 0)
        {
            iconCount++;
            RewardIcon item3Icon = UnityEngine.Object.Instantiate(mPrefab_GiftIcon).GetComponent<RewardIcon>();
            item3Icon.transform.SetParent(item.content);
            item3Icon.transform.localPosition = Vector3.zero;
            item3Icon.transform.localScale = new Vector3(1f, 1f, 1f);
            item3Icon.mCardProtroID = data.mGift_ItemID3;
            string item3Pic = string.Empty;
            switch (data.mGift_ItemType3)
            {
                case GlobalDefine.EShopItemType.Card:
                    item3Icon.mType = EGameObjType.Soldier;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID3))
                    {
                        item3Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID3].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Material:
                    item3Icon.mType = EGameObjType.Material;
                    if (StaticDataMgr.mInstance.materialDataMap.ContainsKey(data.mGift_ItemID3))
                    {
                        item3Pic = StaticDataMgr.mInstance.materialDataMap[data.mGift_ItemID3].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Elite:
                    item3Icon.mType = EGameObjType.Neutra;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID3))
                    {
                        item3Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID3].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Drug:
                    item3Icon.mType = EGameObjType.Potion;
                    if (StaticDataMgr.mInstance.drugConfigDataMap.ContainsKey(data.mGift_ItemID3))
                    {
                        item3Pic = StaticDataMgr.mInstance.drugConfigDataMap[data.mGift_ItemID3].mPicPath;
                    }
                    break;
            }
            if (mSprite_Icons.ContainsKey(item3Pic))
            {
                item3Icon.mIcon.sprite = mSprite_Icons[item3Pic];
            }
            item3Icon.mIcon.SetNativeSize();
            item3Icon.mNum.text = "x" + data.mGift_ItemNum3;
        }
        if (data.mGift_ItemID4 != 0)
        {
            iconCount++;
            RewardIcon item4Icon = UnityEngine.Object.Instantiate(mPrefab_GiftIcon).GetComponent<RewardIcon>();
            item4Icon.transform.SetParent(item.content);
            item4Icon.transform.localPosition = Vector3.zero;
            item4Icon.transform.localScale = new Vector3(1f, 1f, 1f);
            item4Icon.mCardProtroID = data.mGift_ItemID4;
            string item4Pic = string.Empty;
            switch (data.mGift_ItemType4)
            {
                case GlobalDefine.EShopItemType.Card:
                    item4Icon.mType = EGameObjType.Soldier;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID4))
                    {
                        item4Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID4].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Material:
                    item4Icon.mType = EGameObjType.Material;
                    if (StaticDataMgr.mInstance.materialDataMap.ContainsKey(data.mGift_ItemID4))
                    {
                        item4Pic = StaticDataMgr.mInstance.materialDataMap[data.mGift_ItemID4].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Elite:
                    item4Icon.mType = EGameObjType.Neutra;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID4))
                    {
                        item4Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID4].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Drug:
                    item4Icon.mType = EGameObjType.Potion;
                    if (StaticDataMgr.mInstance.drugConfigDataMap.ContainsKey(data.mGift_ItemID4))
                    {
                        item4Pic = StaticDataMgr.mInstance.drugConfigDataMap[data.mGift_ItemID4].mPicPath;
                    }
                    break;
            }
            if (mSprite_Icons.ContainsKey(item4Pic))
            {
                item4Icon.mIcon.sprite = mSprite_Icons[item4Pic];
            }
            item4Icon.mIcon.SetNativeSize();
            item4Icon.mNum.text = "x" + data.mGift_ItemNum4;
        }
        if (data.mGift_ItemID5 != 0)
        {
            iconCount++;
            RewardIcon item5Icon = UnityEngine.Object.Instantiate(mPrefab_GiftIcon).GetComponent<RewardIcon>();
            item5Icon.transform.SetParent(item.content);
            item5Icon.transform.localPosition = Vector3.zero;
            item5Icon.transform.localScale = new Vector3(1f, 1f, 1f);
            item5Icon.mCardProtroID = data.mGift_ItemID5;
            string item5Pic = string.Empty;
            switch (data.mGift_ItemType5)
            {
                case GlobalDefine.EShopItemType.Card:
                    item5Icon.mType = EGameObjType.Soldier;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID5))
                    {
                        item5Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID5].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Material:
                    item5Icon.mType = EGameObjType.Material;
                    if (StaticDataMgr.mInstance.materialDataMap.ContainsKey(data.mGift_ItemID5))
                    {
                        item5Pic = StaticDataMgr.mInstance.materialDataMap[data.mGift_ItemID5].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Elite:
                    item5Icon.mType = EGameObjType.Neutra;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID5))
                    {
                        item5Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID5].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Drug:
                    item5Icon.mType = EGameObjType.Potion;
                    if (StaticDataMgr.mInstance.drugConfigDataMap.ContainsKey(data.mGift_ItemID5))
                    {
                        item5Pic = StaticDataMgr.mInstance.drugConfigDataMap[data.mGift_ItemID5].mPicPath;
                    }
                    break;
            }
            if (mSprite_Icons.ContainsKey(item5Pic))
            {
                item5Icon.mIcon.sprite = mSprite_Icons[item5Pic];
            }
            item5Icon.mIcon.SetNativeSize();
            item5Icon.mNum.text = "x" + data.mGift_ItemNum5;
        }
        if (data.mGift_ItemID6 != 0)
        {
            iconCount++;
            RewardIcon item6Icon = UnityEngine.Object.Instantiate(mPrefab_GiftIcon).GetComponent<RewardIcon>();
            item6Icon.transform.SetParent(item.content);
            item6Icon.transform.localPosition = Vector3.zero;
            item6Icon.transform.localScale = new Vector3(1f, 1f, 1f);
            item6Icon.mCardProtroID = data.mGift_ItemID6;
            string item6Pic = string.Empty;
            switch (data.mGift_ItemType6)
            {
                case GlobalDefine.EShopItemType.Card:
                    item6Icon.mType = EGameObjType.Soldier;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID6))
                    {
                        item6Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID6].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Material:
                    item6Icon.mType = EGameObjType.Material;
                    if (StaticDataMgr.mInstance.materialDataMap.ContainsKey(data.mGift_ItemID6))
                    {
                        item6Pic = StaticDataMgr.mInstance.materialDataMap[data.mGift_ItemID6].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Elite:
                    item6Icon.mType = EGameObjType.Neutra;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID6))
                    {
                        item6Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID6].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Drug:
                    item6Icon.mType = EGameObjType.Potion;
                    if (StaticDataMgr.mInstance.drugConfigDataMap.ContainsKey(data.mGift_ItemID6))
                    {
                        item6Pic = StaticDataMgr.mInstance.drugConfigDataMap[data.mGift_ItemID6].mPicPath;
                    }
                    break;
            }
            if (mSprite_Icons.ContainsKey(item6Pic))
            {
                item6Icon.mIcon.sprite = mSprite_Icons[item6Pic];
            }
            item6Icon.mIcon.SetNativeSize();
            item6Icon.mNum.text = "x" + data.mGift_ItemNum6;
        }
        if (data.mGift_ItemID7 != 0)
        {
            iconCount++;
            RewardIcon item7Icon = UnityEngine.Object.Instantiate(mPrefab_GiftIcon).GetComponent<RewardIcon>();
            item7Icon.transform.SetParent(item.content);
            item7Icon.transform.localPosition = Vector3.zero;
            item7Icon.transform.localScale = new Vector3(1f, 1f, 1f);
            item7Icon.mCardProtroID = data.mGift_ItemID7;
            string item7Pic = string.Empty;
            switch (data.mGift_ItemType7)
            {
                case GlobalDefine.EShopItemType.Card:
                    item7Icon.mType = EGameObjType.Soldier;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID7))
                    {
                        item7Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID7].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Material:
                    item7Icon.mType = EGameObjType.Material;
                    if (StaticDataMgr.mInstance.materialDataMap.ContainsKey(data.mGift_ItemID7))
                    {
                        item7Pic = StaticDataMgr.mInstance.materialDataMap[data.mGift_ItemID7].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Elite:
                    item7Icon.mType = EGameObjType.Neutra;
                    if (StaticDataMgr.mInstance.cardConfigDataMa.ContainsKey(data.mGift_ItemID7))
                    {
                        item7Pic = StaticDataMgr.mInstance.cardConfigDataMa[data.mGift_ItemID7].mPicPath;
                    }
                    break;
                case GlobalDefine.EShopItemType.Drug:
                    item7Icon.mType = EGameObjType.Potion;
                    if (StaticDataMgr.mInstance.drugConfigDataMap.ContainsKey(data.mGift_ItemID7))
                    {
                        item7Pic = StaticDataMgr.mInstance.drugConfigDataMap[data.mGift_ItemID7].mPicPath;
                    }
                    break;
            }
            if (mSprite_Icons.ContainsKey(item7Pic))
            {
                item7Icon.mIcon.sprite = mSprite_Icons[item7Pic];
            }
            item7Icon.mIcon.SetNativeSize();
            item7Icon.mNum.text = "x" + data.mGift_ItemNum7;
        }
        // Each chip takes 80 in width, so coin, diamond and two items give 320.
        item.content.GetComponent<RectTransform>().sizeDelta = new Vector2(80 * iconCount, 0f);
    }

    /// <summary>
    /// Shows one card in the detail panel, built from a GameCardObj that carries the proto id and
    /// type. The prefab, and which stat rows show, depend on the type.
    /// </summary>
    public void ShowCardDetail(int cardID, EGameObjType type)
    {
        if (mCardPos.childCount != 0)
        {
            // Removes the previously shown card so only one sits under mCardPos.
            UIUtil.ClearAllChildren(mCardPos.transform);
        }
        // The panel opens before the type check, so for a type outside the four cases it shows
        // with whatever texts remain.
        mCardDetail.SetActive(true);
        GameObject gameObject = null;
        GameCardObj gameCardObj = new GameCardObj();
        gameCardObj.mProtoID = cardID;
        gameCardObj.mType = type;
        switch (type)
        {
            case EGameObjType.Soldier:
                gameObject = UnityEngine.Object.Instantiate(mPrefab_FollowersCard);
                break;
            case EGameObjType.Material:
                gameObject = UnityEngine.Object.Instantiate(mPrefab_MaterialCard);
                break;
            case EGameObjType.Neutra:
                gameObject = UnityEngine.Object.Instantiate(mPrefab_EliteCard);
                break;
            case EGameObjType.Potion:
                gameObject = UnityEngine.Object.Instantiate(mPrefab_DrugCard);
                // Only potions copy mUsageCount into mExpendmagic, and the indexer throws if the
                // id is not in the drug table.
                gameCardObj.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[gameCardObj.mProtoID].mUsageCount;
                break;
        }
        if (gameObject != null)
        {
            GameCardBase component = gameObject.GetComponent<GameCardBase>();
            // Card info is set, then ReceiveSkill runs, before the skill name and info are read
            // below.
            component.SetCardInfo(gameCardObj);
            component.ReceiveSkill();
            gameObject.transform.SetParent(mCardPos);
            gameObject.transform.localPosition = Vector3.zero;
            // Scale 400 is applied after parenting, in mCardPos's local space.
            gameObject.transform.localScale = new Vector3(400f, 400f, 400f);
            // Moves the card and all its children onto the UI3dCardFloat layer.
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(gameObject, "UI3dCardFloat");
            // The prefab must carry a BoxCollider; disabling it leaves the shown card without
            // collider hits.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            // Visibility follows the card component's cardType, not the type argument. Potions
            // hide attack and HP but keep the skill block; materials hide all three; every other
            // type shows all three and writes attack and HP.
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
            // Skill name and info are written for every built card, including materials whose
            // skill block is hidden.
            mSkillName.text = component.mSkillName;
            mSkillInfo.text = component.mInfo;
        }
    }

    public void ClickDetailConfirm()
    {
        mCardDetail.SetActive(false);
        // Cleared so that a later open which skips the attack and HP writes shows no stale values.
        mAtk.text = string.Empty;
        mHP.text = string.Empty;
        mSkillName.text = string.Empty;
        mSkillInfo.text = string.Empty;
    }

    public void FreshGetRewardIcon()
    {
        // Re-reads group 1 so the row gets its current activity entry, matched by mID.
        List<CDActivity> groupActivityDic = GetGroupActivityDic(mActivityState, 1);
        CDActivity cDActivity = null;
        foreach (CDActivity item in groupActivityDic)
        {
            // Needs mNowGetReward to be set; TestGiftItems.GetReward sets it before the claim
            // request goes out.
            if (mNowGetReward.cd.mID == item.mID)
            {
                cDActivity = item;
                break;
            }
        }
        // If the id is no longer in the group, the row keeps its old cd and redraws from that.
        if (cDActivity != null)
        {
            mNowGetReward.cd = cDActivity;
        }
        FreshActivityState(mNowGetReward);
    }

    public void ClickGoToShop()
    {
        // Closes this sub UI first, then opens the market.
        MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
        MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET);
    }
}
