/*
 * Fills the tip panel for a normal stage. RenderSelf clears the previous reward cards and reads
 * the stage's StageConfigData. It sets the title and the coin rewards scaled by AntiSystem, and
 * wires the difficulty buttons to send enter-stage requests. The lock overlay depends on where the
 * stage sits relative to curUnlockID. One frame later a coroutine builds one reward card per
 * difficulty, using the prefab that matches each reward's drop type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game;
using ClientNetMsg;
/// <summary>
/// 冒险安装在UIChapter的StageTip下
/// </summary>
public class StageTipItems : MonoBehaviour
{
    public Text title;

    public Transform cardPos_Normal;
    public Image icon_Normal;
    public Text num_Normal;
    public Button button_Normal;

    public Transform cardPos_Hard;
    public Image icon_Hard;
    public Text num_Hard;
    public Button button_Hard;

    public GameObject lockObj;

    //当前关卡配表信息
    private StageConfigData stageConfig;

    public GameObject SoldierCardPrefab;
    public GameObject SkillCardPrefab;
    public GameObject DrugCardPrefab;
    public GameObject PetCardPrefab;
    public GameObject NeutralCard;
    public GameObject MaterialCard;

    public void RenderSelf(int enterStageID, int curUnlockID)
    {
        gameObject.SetActive(true);
        // Cards from an earlier render are removed, because CreateReward adds a new child each
        // time.
        if (cardPos_Normal.childCount != 0)
        {
            UIUtil.ClearAllChildren(cardPos_Normal);
        }
        if (cardPos_Hard.childCount != 0)
        {
            UIUtil.ClearAllChildren(cardPos_Hard);
        }
        stageConfig = StaticDataMgr.mInstance.stageConfigDataMap[enterStageID];
        title.text = StrMgr.Get(831) + enterStageID + ":" + stageConfig.Name;
        // A hardHeroLevel of 0 means the stage has no hard mode, so its button is hidden.
        button_Hard.gameObject.SetActive(stageConfig.hardHeroLevel != 0);
        button_Normal.onClick.RemoveAllListeners();
        button_Hard.onClick.RemoveAllListeners();

        button_Normal.onClick.AddListener(delegate ()
        {
            SendEnterStageRequest(GlobalDefine.EDifficultyLevel.One, enterStageID);
        });

        // Hard becomes clickable only for stages before the unlock ID; with curUnlockID 5 that is
        // stages 1 to 4. Normal gets a listener in every case.
        if (stageConfig.hardHeroLevel != 0 && enterStageID < curUnlockID)
        {
            button_Hard.onClick.AddListener(delegate ()
            {
                SendEnterStageRequest(GlobalDefine.EDifficultyLevel.Two, enterStageID);
            });
        }

        // Stages at or past curUnlockID are covered, and a curUnlockID of 0 then clears the lock
        // for every stage.
        lockObj.SetActive(enterStageID >= curUnlockID);

        //如果是引导阶段则永远解锁
        if (curUnlockID == 0)
        {
            lockObj.SetActive(false);
        }

        // Both amounts are set even when the hard button is hidden.
        num_Normal.text = AntiSystem.GetCurAntiNum(stageConfig.mCoinReward_Normal).ToString();
        num_Hard.text = AntiSystem.GetCurAntiNum(stageConfig.mCoinReward_Hard).ToString();
        StartCoroutine(CreateCardReward());
    }

    private IEnumerator CreateCardReward()
    {
        // The cards are built on the next frame, after RenderSelf has returned.
        yield return null;
        CreateReward(cardPos_Normal, stageConfig.easyReward, stageConfig.easyRewardType);
        CreateReward(cardPos_Hard, stageConfig.hardReward, stageConfig.hardRewardType);
    }

    //生成卡牌替代icon和color
    private void CreateReward(Transform parent, int itemID, int typeID)
    {
        GameObject cardObj = null;
        GameCardObj card = new GameCardObj();
        card.mProtoID = itemID;
        // Elite, ShopSheet and unknown types leave cardObj null, so no card is added for them.
        switch ((GlobalDefine.EDropType)typeID)
        {
            case GlobalDefine.EDropType.Elite:
                break;
            case GlobalDefine.EDropType.Card:
                // A card with a nonzero mHookHeroID uses the soldier prefab; all others use the
                // neutral one.
                if (StaticDataMgr.mInstance.cardConfigDataMa[card.mProtoID].mHookHeroID != 0)
                {
                    card.mType = EGameObjType.Soldier;
                    cardObj = GameObject.Instantiate(SoldierCardPrefab) as GameObject;
                }
                else
                {
                    card.mType = EGameObjType.Neutra;
                    cardObj = GameObject.Instantiate(NeutralCard) as GameObject;
                }
                break;
            case GlobalDefine.EDropType.Potion:
                cardObj = GameObject.Instantiate(DrugCardPrefab) as GameObject;
                card.mType = EGameObjType.Potion;
                // The potion's usage count from the drug config is stored in mExpendmagic.
                card.mExpendmagic = StaticDataMgr.mInstance.drugConfigDataMap[card.mProtoID].mUsageCount;
                break;
            case GlobalDefine.EDropType.Material:
                cardObj = GameObject.Instantiate(MaterialCard) as GameObject;
                card.mType = EGameObjType.Material;
                break;
            case GlobalDefine.EDropType.ShopSheet:
                break;
            default:
                break;
        }
        if (cardObj != null)
        {
            GameCardBase cardView = cardObj.GetComponent<GameCardBase>();
            cardView.SetCardInfo(card);
            cardView.ReceiveSkill();
            // The card is placed at the slot's origin with a uniform scale of 270. Its whole
            // hierarchy is then moved to the UI3dCardFloat layer.
            cardObj.transform.SetParent(parent);
            cardObj.transform.localPosition = Vector3.zero;
            cardObj.transform.localScale = new Vector3(270, 270, 270);
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(cardObj, "UI3dCardFloat");
        }
    }

    /// <summary>
    /// 发送进入关卡请求
    /// </summary>
    /// <param name="type"> 难度类型</param>
    /// <param name="enterStageID">ID</param>
    public void SendEnterStageRequest(GlobalDefine.EDifficultyLevel type, int enterStageID)
    {
        ClientNetMsg.MsgToStageRequest msg = new ClientNetMsg.MsgToStageRequest();
        msg.mStageID = enterStageID;
        msg.mDifficultyLevel = type;
        // This is the same request the golden tip sends: the stage ID plus the difficulty.
        ServerDataHandler.instance.SendMsg(msg, true, true, true, 0);
    }

    public void ClickBack()
    {
        this.gameObject.SetActive(false);
    }
}
