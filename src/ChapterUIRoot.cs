/*
 * Fills the chapter map's tip panel for the stage the player picked. For a regular stage,
 * FreshStageTip(enter, latest) reads that stage's config. It shows only the non-zero coin and
 * diamond rewards and decides whether hard mode is shown, open or locked. A coroutine then adds 3D
 * reward card previews under easyCard and hardCard. For a golden mine, the one-argument
 * FreshStageTip shows goldenStageTip with the rates for ids 51 to 55. FreshStageGoldenInfo then
 * sets the collect button and the stored amount from OnlineReward state. The stageConfig field
 * links the two regular steps: FreshStageTip sets it and the coroutine reads it a frame later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChapterUIRoot : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the component that last woke, giving static access to the panel.
    /// </summary>
    public static ChapterUIRoot instance;

    /// <summary>
    /// Config of the stage last shown by the regular FreshStageTip; CreateMustEliteReward reads it
    /// one frame later to pick both reward cards.
    /// </summary>
    private StageConfigData stageConfig;
    /// <summary>
    /// Used as a pair outside VR: a slot position is projected to the screen through uiCamera and
    /// back into the world through camera43d, so the 3D cards sit over their UI slots.
    /// </summary>
    public Camera uiCamera;
    public Camera camera43d;

    public Canvas uiCanvas;

    /// <summary>
    /// Parents of the normal and hard reward previews; both are emptied on every refresh, regular
    /// or golden.
    /// </summary>
    public Transform easyCard;
    public Transform hardCard;

    public GameObject mTipBg;
    public GameObject mTip;
    public Text stageID;
    public Text stageName;
    public Text stageDes;

    public Text rewardLabel;
    public Text cardRewardLabel;

    public Text coinReward_Hard;
    public GameObject coinImage_Hard;
    public Text diamondReward_Hard;
    public GameObject diamondImage_Hard;

    public Text coinReward_Normal;
    public GameObject coinImage_Normal;
    public Text diamondRewar_Normal;
    public GameObject diamondImage_Normal;

    public Button crazyBattleBtn;
    /// <summary>
    /// Prefabs that CreateReward picks from the reward type id.
    /// </summary>
    public GameObject SoldierCardPrefab;
    public GameObject SkillCardPrefab;
    public GameObject DrugCardPrefab;
    public GameObject PetCardPrefab;
    public GameObject NeutralCard;
    //添加材料卡预设
    public GameObject MaterialCard;

    public Text commonBtnText;
    public Text hardBtnText;
    public GameObject goldenStageTip;

    /// <summary>
    /// Placed over the hard card slot when the latest stage has a hard mode that is not yet open.
    /// </summary>
    public GameObject lockPrefb;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Static labels are set once from StrMgr string ids.
        commonBtnText.text = StrMgr.Get(833);
        hardBtnText.text = StrMgr.Get(832);
        rewardLabel.text = StrMgr.Get(921) + ":";
        cardRewardLabel.text = StrMgr.Get(941) + ":";
    }

    void Update()
    {
    }

    public void SwitchTip(bool showTip)
    {
        mTipBg.SetActive(showTip);
        mTip.SetActive(showTip);
    }
    /// <summary>
    /// Shows the regular stage tip for enterStageID. latestStageID decides whether hard mode can be
    /// played: only stages below the latest count as passed.
    /// </summary>
    public void FreshStageTip(int enterStageID, int latestStageID)
    {
        mTip.SetActive(true);
        goldenStageTip.SetActive(false);
        // The heading is the localised prefix, then the id, then a colon; for example, prefix + 12
        // + ":".
        stageID.text = StrMgr.Get(831) + enterStageID + ":";
        stageConfig = StaticDataMgr.mInstance.stageConfigDataMap[enterStageID];
        stageName.text = stageConfig.Name;
        // Each reward of zero hides both its number and its icon, so only non-zero rewards appear.
        if (stageConfig.mCoinReward_Hard == 0)
        {
            coinReward_Hard.gameObject.SetActive(false);
            coinImage_Hard.gameObject.SetActive(false);
        }
        else
        {
            coinReward_Hard.gameObject.SetActive(true);
            coinImage_Hard.gameObject.SetActive(true);
            coinReward_Hard.text = stageConfig.mCoinReward_Hard.ToString();
        }

        if (stageConfig.mDiamondreward_Hard == 0)
        {
            diamondReward_Hard.gameObject.SetActive(false);
            diamondImage_Hard.gameObject.SetActive(false);
        }
        else
        {
            diamondReward_Hard.gameObject.SetActive(true);
            diamondImage_Hard.gameObject.SetActive(true);
            diamondReward_Hard.text = stageConfig.mDiamondreward_Hard.ToString();
        }

        if (stageConfig.mCoinReward_Normal == 0)
        {
            coinReward_Normal.gameObject.SetActive(false);
            coinImage_Normal.gameObject.SetActive(false);
        }
        else
        {
            coinReward_Normal.gameObject.SetActive(true);
            coinImage_Normal.gameObject.SetActive(true);
            coinReward_Normal.text = stageConfig.mCoinReward_Normal.ToString();
        }

        if (stageConfig.mDiamondReward_Normal == 0)
        {
            diamondRewar_Normal.gameObject.SetActive(false);
            diamondImage_Normal.gameObject.SetActive(false);
        }
        else
        {
            diamondRewar_Normal.gameObject.SetActive(true);
            diamondImage_Normal.gameObject.SetActive(true);
            diamondRewar_Normal.text = stageConfig.mDiamondReward_Normal.ToString();
        }
        // A hardHeroLevel of zero means the stage has no hard mode, so its button is hidden.
        if (stageConfig.hardHeroLevel == 0)
        {
            crazyBattleBtn.gameObject.SetActive(false);
        }
        else
        {
            crazyBattleBtn.gameObject.SetActive(true);
        }

		// Cards and any lock from the previous refresh go before new ones are added.
		UIUtil.ClearAllChildren (easyCard);
		UIUtil.ClearAllChildren (hardCard);

        // A passed stage gets an enabled hard button. The latest stage with a hard mode gets a
        // lock and a disabled button component. A latest stage without hard mode matches neither
        // branch; its button was already hidden above.
        if (enterStageID < latestStageID)
        {
            crazyBattleBtn.enabled = true;
        }
        else if (stageConfig.hardHeroLevel != 0)
        {
            GameObject temp = Instantiate(lockPrefb) as GameObject;
            temp.transform.SetParent(hardCard.transform);
            // The scale and the small negative z put the lock in front of the slot in card space,
            // and it moves to the same UI3dCard layer as the reward cards.
            temp.transform.localScale = new Vector3(70, 70, 70);
            temp.transform.localPosition = new Vector3(0, 0, -10);
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(temp, "UI3dCard");
            crazyBattleBtn.enabled = false;
        }

        // The cards are built a frame later; see CreateMustEliteReward.
        StartCoroutine(CreateMustEliteReward());
    }

    /// <summary>
    /// Shows the golden-mine panel in place of the stage tip. Only ids 51 to 55 set the mine texts
    /// and icons. Any other id keeps what the panel showed before, but it still clears the cards
    /// and refreshes the taken and collection state.
    /// </summary>
    public void FreshStageTip(int enterStageID)
    {
        mTip.SetActive(false);
        goldenStageTip.SetActive(true);
        // GoldenRewardItems sits on the first child of goldenStageTip. The two labels below are
        // found by fixed child indices beside speed_Gold and count, so reordering those
        // hierarchies breaks the lookups.
        GoldenRewardItems goldenItems = goldenStageTip.transform.GetChild(0).GetComponent<GoldenRewardItems>();
        
        Dictionary<int, GoldMineData> configDic = StaticDataMgr.mInstance.goldMineDataMap;

        Text goldenRewardLabel = goldenItems.speed_Gold.transform.parent.GetChild(1).GetComponent<Text>();
        goldenRewardLabel.text = StrMgr.Get(936);
        Text goldenRewardLabel2 = goldenItems.count.transform.parent.GetChild(0).GetComponent<Text>();
        goldenRewardLabel2.text = StrMgr.Get(937);

        // Ids 51 and 52 are single-resource mines, so the second rate, icon and count are hidden.
        // Ids 53 to 55 also show mSpeed_2. Each case reads goldMineDataMap under the id minus 50
        // (51 reads key 1) and loads its own background sprite.
        switch (enterStageID)
        {
            case 51:
                goldenItems.speed_Other.gameObject.SetActive(false);
                goldenItems.icon_litter_2.gameObject.SetActive(false);
                goldenItems.count_2.gameObject.SetActive(false);
                goldenItems.full.gameObject.SetActive(false);
                goldenItems.button_mine.gameObject.SetActive(false);

                goldenItems.goldenName.text = StrMgr.Get(931);
                // The rate reads prefix + mSpeed_1 + "/" + unit string; for example, a speed of 10
                // gives prefix + "10/" + unit.
                goldenItems.speed_Gold.text = StrMgr.Get(869) + configDic[1].mSpeed_1.ToString() + "/" + StrMgr.Get(846);
                goldenItems.icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/UI/OnlineReward/Golden/dituslt01");
                goldenItems.icon.GetComponent<Image>().SetNativeSize();
                goldenItems.icon_little.sprite = goldenItems.sprite_little_gold;
                break;
            case 52:
                goldenItems.speed_Other.gameObject.SetActive(false);
                goldenItems.icon_litter_2.gameObject.SetActive(false);
                goldenItems.count_2.gameObject.SetActive(false);
                goldenItems.full.gameObject.SetActive(false);
                goldenItems.button_mine.gameObject.SetActive(false);

                goldenItems.goldenName.text = StrMgr.Get(932);
                goldenItems.speed_Gold.text = StrMgr.Get(869) + configDic[2].mSpeed_1.ToString() + "/" + StrMgr.Get(846);
                goldenItems.icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/UI/OnlineReward/Golden/dituslt02");
                goldenItems.icon.GetComponent<Image>().SetNativeSize();
                goldenItems.icon_little.sprite = goldenItems.sprite_little_gold;
                break;
            case 53:
                goldenItems.full.gameObject.SetActive(false);
                goldenItems.button_mine.gameObject.SetActive(false);

                goldenItems.goldenName.text = StrMgr.Get(933);
                goldenItems.speed_Gold.text = StrMgr.Get(869) + configDic[3].mSpeed_1.ToString() + "/" + StrMgr.Get(846);
                goldenItems.speed_Other.text = StrMgr.Get(620) + configDic[3].mSpeed_2.ToString() + "/" + StrMgr.Get(846);
                goldenItems.icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/UI/OnlineReward/Golden/dituslt03");
                goldenItems.icon.GetComponent<Image>().SetNativeSize();
                goldenItems.icon_little.sprite = goldenItems.sprite_little_gold;
                goldenItems.icon_litter_2.sprite = goldenItems.sprite_little_diamond;
                break;
            case 54:
                goldenItems.full.gameObject.SetActive(false);
                goldenItems.button_mine.gameObject.SetActive(false);

                goldenItems.goldenName.text = StrMgr.Get(934);
                goldenItems.speed_Gold.text = StrMgr.Get(869) + configDic[4].mSpeed_1.ToString() + "/" + StrMgr.Get(846);
                goldenItems.speed_Other.text = StrMgr.Get(916) + configDic[4].mSpeed_2.ToString() + "/" + StrMgr.Get(846);
                goldenItems.icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/UI/OnlineReward/Golden/dituslt04");
                goldenItems.icon.GetComponent<Image>().SetNativeSize();
                goldenItems.icon_little.sprite = goldenItems.sprite_little_gold;
                // The second icon of mine 54 has separate Chinese and non-Chinese sprites.
                if (StrMgr.language == Language.Chinese)
                    goldenItems.icon_litter_2.sprite = goldenItems.sprite_little_lianjin_cn;
                else
                    goldenItems.icon_litter_2.sprite = goldenItems.sprite_little_lianjin_en;
                break;
            case 55:
                goldenItems.full.gameObject.SetActive(false);
                goldenItems.button_mine.gameObject.SetActive(false);

                goldenItems.goldenName.text = StrMgr.Get(935);
                goldenItems.speed_Gold.text = StrMgr.Get(869) + configDic[5].mSpeed_1.ToString() + "/" + StrMgr.Get(846);
                goldenItems.speed_Other.text = StrMgr.Get(620) + configDic[5].mSpeed_2.ToString() + "/" + StrMgr.Get(846);
                goldenItems.icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/UI/OnlineReward/Golden/dituslt05");
                goldenItems.icon.GetComponent<Image>().SetNativeSize();
                goldenItems.icon_little.sprite = goldenItems.sprite_little_gold;
                goldenItems.icon_litter_2.sprite = goldenItems.sprite_little_diamond;
                break;
        }

        // A golden mine has no reward cards, so both slots are left empty.
        UIUtil.ClearAllChildren(easyCard);
        UIUtil.ClearAllChildren(hardCard);

        FreshStageGoldenInfo(goldenItems, enterStageID);
    }

    /// <summary>
    /// Refreshes the button and the amounts for one golden id; both steps read OnlineReward
    /// dictionaries keyed by that same id.
    /// </summary>
    public void FreshStageGoldenInfo(GoldenRewardItems item, int id)
    {
        FreshGoldenIsTaken(item, id);
        FreshGoldenCollection(item, id);
    }

    private void FreshGoldenIsTaken(GoldenRewardItems item, int id)
    {
        // An id in goldenTrigger means the mine is open and the collect button replaces the lock.
        // Otherwise the button is hidden, and the lock shows an empty main label plus a localised
        // string on its grandchild.
        if (OnlineReward.goldenTrigger.ContainsKey(id))
        {
            item.unlock.gameObject.SetActive(false);
            item.button_mine.gameObject.SetActive(true);
            // Earlier handlers are removed so each refresh leaves exactly one collect handler.
            item.button_mine.GetComponent<Button>().onClick.RemoveAllListeners();
            // The lambda captures id, so the button collects the mine from the latest refresh.
            item.button_mine.GetComponent<Button>().onClick.AddListener(() => { OnlineReward.GetInstance().ClickCollect(id); });
        }
        else
        {
            item.button_mine.gameObject.SetActive(false);
            item.unlock.gameObject.SetActive(true);
            item.unlock.GetComponent<Text>().text = string.Empty;
            item.unlock.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = StrMgr.Get(833);
        }
    }

    private void FreshGoldenCollection(GoldenRewardItems items, int id)
    {
        // The config key is the golden stage id minus OnlineReward.goldenCount.
        GoldMineData config = StaticDataMgr.mInstance.goldMineDataMap[id - OnlineReward.goldenCount];

        if (OnlineReward.goldMineStartDateTimeDic.ContainsKey(id))
        {
            // Elapsed hours since the mine started, measured against ServerDataHandler's
            // MRemoteTime rather than the device clock.
            double time = (ServerDataHandler.instance.MRemoteTime - OnlineReward.goldMineStartDateTimeDic[id]).TotalHours;
            // At or past mMaxTime the store is capped. The full badge shows and the count is
            // mMaxTime times the rate; for example, 8 hours at 10 per hour shows 80.
            if (time >= config.mMaxTime)
            {
                items.full.gameObject.SetActive(true);
                items.count.text = (config.mMaxTime * config.mSpeed_1).ToString();
                // An empty mName_2 marks a mine with no second resource, and its count_2 is left
                // as it was.
                if (config.mName_2 != string.Empty)
                {
                    items.count_2.text = (config.mMaxTime * config.mSpeed_2).ToString();
                }
            }
            else
            {
                items.full.gameObject.SetActive(false);
                // Under one hour both counts show 0. Between one hour and the cap, the gold count
                // truncates the hours first, while the second count truncates the product. At 2.7
                // hours with rates 10 and 3, count is 2 * 10 = 20 and count_2 is (int)8.1 = 8.
                if (time >= 1 && time < config.mMaxTime)
                {
                    items.count.text = ((int)time * config.mSpeed_1).ToString();
                    if (config.mName_2 != string.Empty)
                    {
                        items.count_2.text = ((int)(time * config.mSpeed_2)).ToString();
                    }
                }
                else
                {
                    items.count.text = "0";
                    if (config.mName_2 != string.Empty)
                    {
                        items.count_2.text = "0";
                    }
                }
            }
        }
        else
        {
            // A mine with no start time shows zero.
            items.count.text = "0";
            if (config.mName_2 != string.Empty)
            {
                items.count_2.text = "0";
            }
        }
    }

    /// <summary>
    /// Waits one frame, then builds the easy and hard cards. stageConfig is read after the wait, so
    /// if FreshStageTip runs twice in one frame, the later call decides both cards.
    /// </summary>
    IEnumerator CreateMustEliteReward()
    {
        yield return null;
        CreateReward(easyCard, stageConfig.easyReward, stageConfig.easyRewardType);
        CreateReward(hardCard, stageConfig.hardReward, stageConfig.hardRewardType);
    }
    /// <summary>
    /// Builds one 3D reward preview under parent. Type 2 is a card: a soldier prefab if its config
    /// has a non-zero mHookHeroID, otherwise a neutral one. Type 3 is a potion carrying its usage
    /// count, and 4 is a material. Types 1, 5 and any other value create nothing.
    /// </summary>
    void CreateReward(Transform parent, int itemID, int typeID)
    {
        GameObject cardObj = null;
        Game.GameCardObj draftCard = new Game.GameCardObj();
        draftCard.mProtoID = itemID;
        switch (typeID)
        {
            case 1:
                break;
            case 2:

                if (StaticDataMgr.mInstance.cardConfigDataMa[draftCard.mProtoID].mHookHeroID != 0)
                {
                    draftCard.mType = Game.EGameObjType.Soldier;
                    cardObj = GameObject.Instantiate(SoldierCardPrefab) as GameObject;
                }
                else
                {
                    draftCard.mType = Game.EGameObjType.Neutra;
                    cardObj = GameObject.Instantiate(NeutralCard) as GameObject;
                }
                break;
            case 3:
                cardObj = GameObject.Instantiate(DrugCardPrefab) as GameObject;
                draftCard.mType = Game.EGameObjType.Potion;
                draftCard.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[draftCard.mProtoID].mUsageCount;
                break;
            //材料
            case 4:
                cardObj = GameObject.Instantiate(MaterialCard) as GameObject;
                draftCard.mType = Game.EGameObjType.Material;
                break;
            case 5:
                break;
            default:
                break;
        }
        // Only types that chose a prefab reach this step; the card gets its data before it is
        // placed.
        if (cardObj != null)
        {
            Game.GameCardBase card = cardObj.GetComponent<Game.GameCardBase>();
            card.SetCardInfo(draftCard);
            card.ShowSkill();
            cardObj.transform.SetParent(parent);
			// Outside VR the slot's UI position goes to the screen through uiCamera and back into
			// the world through camera43d. In VR the card sits at the slot's own position.
			if(!MenuMgr.instance.isVRFlagf)
			{
				cardObj.transform.position = camera43d.ScreenToWorldPoint(uiCamera.WorldToScreenPoint(parent.position));
			}
			else
			{
				cardObj.transform.position = parent.position;
			}
            
            // The rotation is reset so the card faces the same way as its parent.
            cardObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            // The factor fits the card to a 145 by 230 size on uiCanvas as seen by camera43d; VR
            // ignores it and uses a fixed scale of 300.
            float factor = UIUtil.GetInstance().GetCardScaleFactor(cardObj, camera43d, uiCanvas, 145, 230);
			if(!MenuMgr.instance.isVRFlagf)
			{
				cardObj.transform.localScale = new Vector3(1, 1, 1) * factor;
			}
			else
			{
				cardObj.transform.localScale = new Vector3(300,300,300);
			}
            // Moves the card and all its children to the UI3dCard layer.
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(cardObj, "UI3dCard");
        }
    }
}
