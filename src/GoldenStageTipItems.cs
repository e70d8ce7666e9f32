/*
 * Fills the gold mine tip panel for one mine ID. Awake loads the language-specific mine icons into
 * icons_Golden and sets two caption texts. RenderSelf then takes the GoldMineData row and the icon
 * from the last digit of the ID. A mine listed in UIReward.goldenTrigger shows each configured
 * resource's rate and the output gathered since its start time, with the battle button hidden. Any
 * other ID only gets its icon, unless the next branch applies; the lock and the button keep their
 * earlier state. Every displayed rate passes through AntiSystem.GetCurAntiNum.
 */
#define UI3DPICTURESETTING

using Game;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ClientNetMsg;

public class GoldenStageTipItems : MonoBehaviour
{
    public Image stageIcon;
    public Sprite[] icons_Little;
    public List<Sprite> icons_Golden = new List<Sprite>();
    public Image chanliangIcon_1;
    public Image chanliangIcon_2;
    public Text chanliang_1;
    public Text chanliang_2;
    public Image speedIcon_1;
    public Image speedIcon_2;
    public Text speed_1;
    public Text speed_2;
    public Button button_Battle;
    public GameObject lockObj;

    void Awake()
    {
        // The list is cleared and then filled in path order. A missing or repeated sprite is
        // skipped, which shifts every later icon down, and RenderSelf indexes this list by
        // position.
        icons_Golden.Clear();
        for (int i = 0; i < 5; i++)
        {
            string path = (int)StrMgr.language == (int)Languag.Chinese ? "Images/NewBarUI/Scene_Chapter/tu_" + i : "Images/NewBarUI/Scene_Chapter/En/tu_" + i;
            Sprite sp = Resources.Load<Sprite>(path);
            if (sp != null && !icons_Golden.Contains(sp))
            {
                icons_Golden.Add(sp);
            }
        }

        // Each caption Text is the first child of the icon's parent object, and it gets localized
        // string 936 or 937.
        speedIcon_1.transform.parent.GetChild(0).GetComponent<Text>().text = StrMgr.Get(936);
        chanliangIcon_1.transform.parent.GetChild(0).GetComponent<Text>().text = StrMgr.Get(937);
    }

    public void RenderSelf(int id)
    {
        gameObject.SetActive(true);
        // Only the last digit of the ID picks the row and the icon. For example, ID 53 reads
        // goldMineDataMap[3] and icons_Golden[2].
        GoldMineData data = StaticDataMgr.mInstance.goldMineDataMap[id % 10];
        stageIcon.sprite = icons_Golden[id % 10 - 1];
        // This branch also needs UIReward.goldMineStartDateTimeDic to hold the same ID, because
        // CaculateChanliang reads the start time from it.
        if (UIReward.goldenTrigger.ContainsKey(id))
        {
            lockObj.SetActive(false);
            button_Battle.gameObject.SetActive(false);

            //if配置冒险资源1  else隐藏
            if (data.mTypeID_1 != 0)
            {
                speedIcon_1.transform.parent.gameObject.SetActive(true);
                chanliangIcon_1.transform.parent.gameObject.SetActive(true);
                // The last digit of the type ID picks the small icon; for example, type 12 uses
                // icons_Little[1].
                speedIcon_1.sprite = icons_Little[data.mTypeID_1 % 10 - 1];
                chanliangIcon_1.sprite = icons_Little[data.mTypeID_1 % 10 - 1];

                // The rate text is the scaled speed, then a slash, then localized string 846.
                speed_1.text = AntiSystem.GetCurAntiNum(data.mSpeed_1) + "/" + StrMgr.Get(846);

                chanliang_1.text = CaculateChanliang(id, data.mMaxTime, data.mSpeed_1).ToString();

            }
            else
            {
                speedIcon_1.transform.parent.gameObject.SetActive(false);
                chanliangIcon_1.transform.parent.gameObject.SetActive(false);
            }

            //if配置冒险资源2  else隐藏
            if (data.mTypeID_2 != 0)
            {
                speedIcon_2.transform.parent.gameObject.SetActive(true);
                chanliangIcon_2.transform.parent.gameObject.SetActive(true);
                // The second resource is matched by enum instead of by digit: Anima uses slot 2,
                // Soul slot 0 and Gold slot 1. Any other type keeps whatever sprite was set
                // before.
                switch (data.mTypeID_2)
                {
                    case (ushort)ESpecialReward.Anima:
                        speedIcon_2.sprite = icons_Little[2];
                        chanliangIcon_2.sprite = icons_Little[2];
                        break;
                    case (ushort)ESpecialReward.Soul:
                        speedIcon_2.sprite = icons_Little[0];
                        chanliangIcon_2.sprite = icons_Little[0];
                        break;
                    case (ushort)ESpecialReward.Gold:
                        speedIcon_2.sprite = icons_Little[1];
                        chanliangIcon_2.sprite = icons_Little[1];
                        break;
                }
                speed_2.text = AntiSystem.GetCurAntiNum(data.mSpeed_2) + "/" + StrMgr.Get(846);
                chanliang_2.text = CaculateChanliang(id, data.mMaxTime, data.mSpeed_2).ToString();
            }
            else
            {
                speedIcon_2.transform.parent.gameObject.SetActive(false);
                chanliangIcon_2.transform.parent.gameObject.SetActive(false);
            }
        }
        else if (id <= StageMgr.GetInstance().mCurBoxID)
        {
            // IDs up to StageMgr's mCurBoxID that are not in goldenTrigger show their rates and a
            // battle button, while the output rows stay hidden.
            int table = id;
            lockObj.SetActive(false);
            button_Battle.gameObject.SetActive(true);
            chanliangIcon_1.transform.parent.gameObject.SetActive(false);
            chanliangIcon_2.transform.parent.gameObject.SetActive(false);
            // Old listeners are removed first, so repeated renders do not send several requests
            // per click. The lambda captures the local copy table.
            button_Battle.onClick.RemoveAllListeners();
            button_Battle.onClick.AddListener(delegate ()
            {
                SendEnterStageRequest(GlobalDefine.EDifficultyLevel.One, table);
            });
            if (data.mTypeID_1 != 0)
            {
                speedIcon_1.transform.parent.gameObject.SetActive(true);
                speedIcon_1.sprite = icons_Little[data.mTypeID_1 % 10 - 1];
                speed_1.text = AntiSystem.GetCurAntiNum(data.mSpeed_1) + "/" + StrMgr.Get(846);
            }
            else
            {
                speedIcon_1.transform.parent.gameObject.SetActive(false);
            }

            if (data.mTypeID_2 != 0)
            {
                speedIcon_2.transform.parent.gameObject.SetActive(true);
                switch (data.mTypeID_2)
                {
                    case (ushort)ESpecialReward.Anima:
                        speedIcon_2.sprite = icons_Little[2];
                        break;
                    case (ushort)ESpecialReward.Soul:
                        speedIcon_2.sprite = icons_Little[0];
                        break;
                    case (ushort)ESpecialReward.Gold:
                        speedIcon_2.sprite = icons_Little[1];
                        break;
                }
                speed_2.text = AntiSystem.GetCurAntiNum(data.mSpeed_2) + "/" + StrMgr.Get(846);
            }
            else
            {
                speedIcon_2.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    private int CaculateChanliang(int id, int maxTime, int speed)
    {
        // Elapsed time runs from the mine's stored start time to ServerDataHandler's MRemoteTime.
        System.TimeSpan ts = ServerDataHandler.instance.MRemoteTime - UIReward.goldMineStartDateTimeDic[id];
        // Output is capped at maxTime hours. For example, maxTime 8, scaled speed 10 and 9.5 hours
        // elapsed give 80.
        if (ts.TotalHours >= maxTime)
        {
            return maxTime * AntiSystem.GetCurAntiNum(speed);
        }
        if (ts.TotalHours >= 1 && ts.TotalHours < maxTime)
        {
            // Partial hours are dropped, so 3.7 hours at scaled speed 10 give 30. Under one hour
            // the result is 0.
            return (int)ts.TotalHours * AntiSystem.GetCurAntiNum(speed);
        }
        return 0;
    }

    /// <summary>
    /// 发送进入关卡请求
    /// </summary>
    /// <param name="type"> 难度类型</param>
    /// <param name="enterStageID">ID</param>
    public void SendEnterStageRequest(GlobalDefine.EDifficultyLevel type, int enterStageID)
    {
        {
            ClientNetMsg.MsgToStageRequest msg = new ClientNetMsg.MsgToStageRequest();
            msg.mStageID = enterStageID;
            msg.mDifficultyLevel = type;
            // The request carries only the stage ID and the difficulty.
            ServerDataHandler.instance.SendMsg(msg,true, true, true, 0);
        }
    }

    public void ClickBack()
    {
        // Only hides the panel; no fields are reset.
        this.gameObject.SetActive(false);
    }
}
