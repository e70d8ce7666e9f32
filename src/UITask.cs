/*
 * Builds the task list panel: every task id from TaskMgr that also has a progress entry gets a row
 * with a background, description, "now/need" progress, reward chips and one button. That button
 * either claims the reward or travels to the task's target. OnRestart runs Init, which caches
 * TaskMgr, empties mShowTaskDic (rows keyed by task id) and rebuilds all rows. A claim sends a
 * request and remembers the task id in mGetTaskID. When FreshAlreadyGetRewardTask runs, it
 * destroys that row and recreates it only for type-4 tasks. Background and button sprites load
 * once in Awake from a folder chosen by language.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Doozy.Engine.UI;
using GameSystem;
using Msg.ClientMessage;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DevelopEngine;
using ClientNetMsg;
using ClientNetMsg.DataDef;


/// <summary>
/// Singleton panel that implements IUIBase, where only OnRestart does any work.
/// </summary>
public class UITask : DevelopEngine.MonoSingleton<UITask>, IUIBase 
{
    /// <summary> 标题文字 </summary>
    public Text mTitle;
    /// <summary> 任务预制体 </summary>
    public GameObject mPrefab_Task;
    /// <summary> 任务奖励预制体 </summary>
    public GameObject mPrefab_TaskRewardLittle;
	/// <summary> 父物体 </summary>
	public Transform mContent;
    
    /// <summary> 任务管理器 </summary>
    TaskMgr mTaskMgr;


    /// <summary> <taskid,TasklItems> 显示任务的Dic </summary>
    Dictionary<int, GameObject> mShowTaskDic = new Dictionary<int, GameObject>();
    /// <summary> 正在领取奖励的任务id </summary>
    int mGetTaskID;
    /// <summary> 任务奖励iicon </summary>
    public List<Sprite> mSprite_RewardIcon = new List<Sprite>();

    /// <summary> 背景 </summary>
    List<Sprite> mSprite_BG = new List<Sprite>();
    /// <summary>
    /// Chosen once at field initialization from StrMgr.language: Chinese uses Scene_Task and any
    /// other language its En subfolder. InitImage appends the digits 0 to 3.
    /// </summary>
    string mPath_BG = ((Game.Language)StrMgr.language == Game.Language.CN) ? "Images/NewBarUI/Scene_Task/beijing_" : 
                                                       "Images/NewBarUI/Scene_Task/En/beijing_";

	/// <summary> 按钮 </summary>
    public List<Sprite> mSprite_Btn=new List<Sprite>();
    /// <summary>
    /// Same language split for the button sprites, with suffixes 0 and 1. SetTaskInfo uses index 0
    /// for a claimable task and index 1 for a go-to button.
    /// </summary>
    string mPath_Btn = ((Game.Language)StrMgr.language == Game.Language.CN) ? "Images/NewBarUI/Scene_Task/anniu_" :
                                                       "Images/NewBarUI/Scene_Task/En/anniu_";



	void Awake()
	{
		UITask.CreateInstance();
        // Sprites load once per object, not on each OnRestart, and the Contains checks keep a
        // repeated load from adding duplicates.
        InitImage();
		mTitle.text = StrMgr.Get(810);
	}


    #region 接口实现
    public GameObject GetCanvasObj()
    {
        // This panel hands no canvas object back through the interface.
        return null;
    }
    
    public void OnQuit()
    {
        
    }

    /// <summary>
    /// Every reopen rebuilds the whole list; the tab and origin arguments are not used.
    /// </summary>
    public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY,int fromTabIndex = 0)
    {
        Init();
    }

    #endregion


    void InitImage()
    {
        // A missing file is skipped rather than stored, so the fixed indices in SetTaskInfo assume
        // all four backgrounds exist in order.
        for (int i = 0; i< 4;i++)
        {
            string path = mPath_BG + i;
            Sprite  spirit = Resources.Load<Sprite >(path);
            
            if (spirit != null && !mSprite_BG.Contains(spirit))
            {
                mSprite_BG.Add(spirit);
            }
        }

        for (int i = 0; i < 2; i++)
        {
            string path = mPath_Btn + i;
            Sprite spirit = Resources.Load<Sprite >(path);
            
            if (spirit != null && !mSprite_Btn.Contains(spirit))
            {
                mSprite_Btn.Add(spirit);
            }
        }
    }


    void Init()
    {
        mTaskMgr = TaskMgr.GetInstance();
        
        // Emptied before the rebuild because CreateTaskItems uses Dictionary.Add, which throws on
        // an id left over from a previous open.
        mShowTaskDic.Clear();
        
        InitTask();
    }

	void InitTask()
	{
	    if(mContent.childCount != 0)
        {
            UIUtil.ClearAllChildren(mContent);
        }

        // Width is 175.99 per progress entry plus 24.01. With three entries it is 527.97 + 24.01 =
        // 551.98. It counts mTaskProcess entries, not the rows actually created.
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(175.99f * mTaskMgr.mTaskProcess.Count + 24.01f,0);

        //初始化 所有任务
        foreach (int key in mTaskMgr.mTaskID)
        {
            // Rows follow the order of mTaskID, and an id without a progress string gets no row.
            if (mTaskMgr.mTaskProcess.ContainsKey(key))
            {
                CreateTaskItems(key);
            }
        }
        //滚动条回到最后
        mContent.GetComponent<RectTransform>().localPosition = new Vector3( 1000, mContent.GetComponent<RectTransform>().localPosition.y,
                                                                                mContent.GetComponent<RectTransform>().localPosition.z);
	}

    void CreateTaskItems(int id)
    {
        TaskItems taskItems = Instantiate(mPrefab_Task).GetComponent<TaskItems>();
        taskItems.transform.SetParent(mContent);
        taskItems.transform.localPosition = Vector3.zero;
        taskItems.transform.localScale = new Vector3(1,1,1);
        // Each id may appear once per build, since Add throws on a duplicate key.
        mShowTaskDic.Add(id, taskItems.gameObject);

        // The indexer throws if the task has no config entry.
        TaskConfigData config = StaticDataMgr.mInstance.taskConfigDataMap[id];


        // The coroutine runs a frame later, so the reward chips below are created before the
        // background and texts are filled.
        StartCoroutine(SetTaskInfo(id, taskItems, config));
        //任务奖励
        CreateTaskRewards(taskItems,config);

    }

    /// <summary>
    /// Fills one row after a one-frame delay: background by task type, texts, progress, and a
    /// button whose action depends on whether progress has reached its goal.
    /// </summary>
    IEnumerator SetTaskInfo(int id, TaskItems items, TaskConfigData data)
    {

        yield return null;
        //*任务BG*//
        if (data.mTaskType == 0)
        {
            // Type mapping: 0 uses background 1, 2 uses 0, 3 uses 2 and 4 uses 3. Any other type
            // keeps the prefab's background.
            items.mBG.sprite = mSprite_BG[1];
        }
        else if(data.mTaskType ==2)
        {
            items.mBG.sprite = mSprite_BG[0];
        }
        else if (data.mTaskType == 3)
        {
            items.mBG.sprite = mSprite_BG[2];
        }
        else if (data.mTaskType == 4)
        {
            items.mBG.sprite = mSprite_BG[3];
        }

        //*name*//
        items.mTaskName.text = StrMgr.Get(920);
        //*description*//
        items.mTaskInfo.text = data.Description;
        //*任务进度*//
        string table = mTaskMgr.mTaskProcess[id];
        // The progress string must be "now/need". For example, "3/5" gives now 3 and need 5, so
        // the task is not claimable, while "5/5" is. Non-numeric parts make int.Parse throw, and a
        // string without '/' fails at sss[1].
        string[] sss = table.Split(new char[1]{'/'});
        int now = int.Parse(sss[0]);
        int need = int.Parse(sss[1]);
        items.mTaskPercent.text = table;
        //*是否可以领取*//
        if (now >= need)
        {
            items.mComplete.SetActive(true);
            items.mCanGet.SetActive(true);
            items.mButton.GetComponent<Image>().sprite = mSprite_Btn[0];
            int num = id;
            // The row is a fresh instance, so it carries exactly one listener; it claims the
            // captured task id.
            items.mButton.onClick.AddListener(() => { RecieveTaskRewardHandler(num); });
        }
        else
        {
            items.mComplete.SetActive(false);
            items.mCanGet.SetActive(false);
            // A target type of -1 hides the button, so an unfinished task with no destination
            // offers no action.
            if (data.mTargetType == -1)
            {
                items.mButton.gameObject.SetActive(false);
            }
            else
            {
                items.mButton.GetComponent<Image>().sprite = mSprite_Btn[1];
                // The lambda keeps the config row, and the target type is cast to TaskGoTargetType
                // only when the button is clicked.
                items.mButton.onClick.AddListener(
                () => { GotoTaskTarget((TaskGoTargetType) data.mTargetType, data.mTargetPath); });
            }
        }
        
        
    }

    /// <summary>
    /// Adds one chip under items.mPos for each nonzero coin, diamond or reward id. Icon slots are:
    /// 0 for coin, 1 for diamond, 2 for rewards 1 and 2, and 3 for reward 3.
    /// </summary>
    void CreateTaskRewards(TaskItems items,TaskConfigData config)
    {
        if (config.mCoin != 0)
        {
            Transform taskRewardItems = Instantiate(mPrefab_TaskRewardLittle).transform;
            taskRewardItems.SetParent(items.mPos);
            taskRewardItems.localPosition = Vector3.zero;
            taskRewardItems.localScale = new Vector3(1,1,1);
            //icon
            taskRewardItems.GetChild(0).GetComponent<Image>().sprite = mSprite_RewardIcon[0];
            //text
            taskRewardItems.GetChild(1).GetComponent<Text>().text = config.mCoin.ToString();
        }

        if (config.mDiamond != 0)
        {
            Transform taskRewardItems = Instantiate(mPrefab_TaskRewardLittle).transform;
            taskRewardItems.SetParent(items.mPos);
            taskRewardItems.localPosition = Vector3.zero;
            taskRewardItems.localScale = new Vector3(1, 1, 1);
            //icon
            taskRewardItems.GetChild(0).GetComponent<Image>().sprite = mSprite_RewardIcon[1];
            //text
            taskRewardItems.GetChild(1).GetComponent<Text>().text = config.mDiamond.ToString();
        }

        if (config.mRewardID_1 != 0)
        {
            Transform taskRewardItems = Instantiate(mPrefab_TaskRewardLittle).transform;
            taskRewardItems.SetParent(items.mPos);
            taskRewardItems.localPosition = Vector3.zero;
            taskRewardItems.localScale = new Vector3(1,1,1);
            //icon
            taskRewardItems.GetChild(0).GetComponent<Image>().sprite = mSprite_RewardIcon[2];
            string text = string.Empty;
            // Elite and Card share the card table. A drop type outside these five cases leaves
            // text empty.
            switch ((GlobalDefine.EDropType)config.mRewardType_1)
            {
                case GlobalDefine.EDropType.Elite:
                case GlobalDefine.EDropType.Card:
                    // Each table indexer throws if the reward id is missing from it.
                    text = StaticDataMgr.mInstance.cardConfigDataMa[config.mRewardID_1].Name;
                    break;
                case GlobalDefine.EDropType.Potion:
                    text = StaticDataMgr.mInstance.drugConfigDataMap[config.mRewardID_1].Name;
                    break;
                case GlobalDefine.EDropType.Material:
                    text = StaticDataMgr.mInstance.materialDataMap[config.mRewardID_1].Name;
                    break;
                case GlobalDefine.EDropType.ShopSheet:
                    text = StaticDataMgr.mInstance.shopConfigDataMap[config.mRewardID_1].Name;
                    break;
            }
            //text
            if (text != string.Empty)
            {
                // With mRewardNum_1 = 3 the label reads the item name followed by " x3". If no
                // name was found, the chip keeps the prefab's text.
                taskRewardItems.GetChild(1).GetComponent<Text>().text = text + " x" + config.mRewardNum_1;
            }

        }

        // Same steps as reward 1, using the type, id and count of slot 2.
        if (config.mRewardID_2 != 0)
        {
            Transform taskRewardItems = Instantiate(mPrefab_TaskRewardLittle).transform;
            taskRewardItems.SetParent(items.mPos);
            taskRewardItems.localPosition = Vector3.zero;
            taskRewardItems.localScale = new Vector3(1, 1, 1);
            //icon
            taskRewardItems.GetChild(0).GetComponent<Image>().sprite = mSprite_RewardIcon[2];
            string text = string.Empty;
            switch ((GlobalDefine.EDropType)config.mRewardType_2)
            {
                case GlobalDefine.EDropType.Elite:
                case GlobalDefine.EDropType.Card:
                    text = StaticDataMgr.mInstance.cardConfigDataMa[config.mRewardID_2].Name;
                    break;
                case GlobalDefine.EDropType.Potion:
                    text = StaticDataMgr.mInstance.drugConfigDataMap[config.mRewardID_2].Name;
                    break;
                case GlobalDefine.EDropType.Material:
                    text = StaticDataMgr.mInstance.materialDataMap[config.mRewardID_2].Name;
                    break;
                case GlobalDefine.EDropType.ShopSheet:
                    text = StaticDataMgr.mInstance.shopConfigDataMap[config.mRewardID_2].Name;
                    break;
            }
            //text
            if (text != string.Empty)
            {
                taskRewardItems.GetChild(1).GetComponent<Text>().text = text + " x" + config.mRewardNum_2;
            }

        }

        // Same steps again for slot 3, but with icon index 3.
        if (config.mRewardID_3 != 0)
        {
            Transform taskRewardItems = Instantiate(mPrefab_TaskRewardLittle).transform;
            taskRewardItems.SetParent(items.mPos);
            taskRewardItems.localPosition = Vector3.zero;
            taskRewardItems.localScale = new Vector3(1, 1, 1);
            //icon
            taskRewardItems.GetChild(0).GetComponent<Image>().sprite = mSprite_RewardIcon[3];
            string text = string.Empty;
            switch ((GlobalDefine.EDropType)config.mRewardType_3)
            {
                case GlobalDefine.EDropType.Elite:
                case GlobalDefine.EDropType.Card:
                    text = StaticDataMgr.mInstance.cardConfigDataMa[config.mRewardID_3].Name;
                    break;
                case GlobalDefine.EDropType.Potion:
                    text = StaticDataMgr.mInstance.drugConfigDataMap[config.mRewardID_3].Name;
                    break;
                case GlobalDefine.EDropType.Material:
                    text = StaticDataMgr.mInstance.materialDataMap[config.mRewardID_3].Name;
                    break;
                case GlobalDefine.EDropType.ShopSheet:
                    text = StaticDataMgr.mInstance.shopConfigDataMap[config.mRewardID_3].Name;
                    break;
            }
            //text
            if (text != string.Empty)
            {
                taskRewardItems.GetChild(1).GetComponent<Text>().text = text + " x" + config.mRewardNum_3;
            }

        }
    }

    /// <summary> 领取任务奖励 </summary>
    void RecieveTaskRewardHandler(int id)
    {
        MsgGetTaskRewardRequest request = new MsgGetTaskRewardRequest();
        request.mTaskID = id;
        // Only one pending claim is tracked, so a second claim sent before the refresh replaces
        // the first id.
        mGetTaskID = id;

        ServerDataHandler.instance.SendMsg(request,true,true,true,0);
    }



    /// <summary> 前往任务目标
    /// 大厅 Bar
    /// 关卡 Chapter
    /// </summary>
    void GotoTaskTarget(TaskGoTargetType type, string target)
    {
        // The current sub UI closes first in every case, including a target type that matches no
        // branch.
        MenuMgr.instance.DisableCurSubUI();
        switch (type)
        {
            case TaskGoTargetType.Bar:
                int id = -1;
                if (Int32.TryParse(target, out id))//字符串变ID
                {
                    // Id 17 also triggers the bar camera "ToPVP" before the switch.
                    if (id == 17)
                    {
                        BarUI.Bar.instance.TriggerSelfCarema("ToPVP");
                    }
                    // The parsed number is used directly as the UIID to open.
                    MenuMgr.instance.SwitchToSubUIByID((UIID)id);
                }
                else
                {
                    Debug.LogError("UITask 目标MenuScene不存在");
                }
                break;
            case TaskGoTargetType.Chapter:
                // The target string is passed as the scene name, with both UIID arguments EMPTY.
                GSceneMgr.instance.GoToNextScene(target, UIID.EMPTY, UIID.EMPTY);
                break;
        }
    }


    public void FreshAlreadyGetRewardTask()
    {
        // Zero means no claim is pending, so a task whose id is 0 can never be refreshed here.
        if (mGetTaskID == 0) return;
        
        int id = mGetTaskID;
        // Reset before the row is touched, so a second call for the same claim does nothing.
        mGetTaskID = 0;


        // Throws if the pending id has no row in the map.
        Destroy(mShowTaskDic[id]);
        mShowTaskDic.Remove(id);
        // Only type-4 tasks come back. The new row is appended at the end of the list and reads
        // its progress from TaskMgr again.
        if (StaticDataMgr.mInstance.taskConfigDataMap[id].mTaskType == 4)
        {
            CreateTaskItems(id);
        }

        // Recomputed from TaskMgr's current count, so it matches the row count only once TaskMgr
        // has dropped the claimed task.
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(175.99f * mTaskMgr.mTaskProcess.Count + 24.01f,0);
    }


    public void ClickBack()
    {
        // Plays the click sound, then closes this sub UI.
        BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
        MenuMgr.instance.DisableCurSubUI();
    }

}
