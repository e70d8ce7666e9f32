/*
 * Drives the pop-up that announces finished tasks and their rewards, and answers task-list queries
 * from the per-task state bytes the server sends. UpdateTaskList stores the state array and queues
 * newly finished task IDs. ShowTaskTip takes the first queued ID and fills the panel through
 * FreshTaskTipInfo, which builds reward rows with CreateTaskRewardCard and follow-up task lines
 * with CreateNextTask, then scales the panel in. ClickRecieve sends the reward request for the
 * shown task and shows the next queued one while any remain. The queue, curTaskID and isEndShow
 * are shared between these calls, so ShowTaskTip has to run before ClickRecieve.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClientNetMsg;
using UnityEngine;
using UnityEngine.UI;


public class TaskTipMgr : MonoBehaviour
{
    static TaskTipMgr mInstance;
    /// <summary>
    /// Lazily resolved singleton: if Awake has not run yet, the getter searches the scene with
    /// FindObjectOfType and caches what it finds, and Awake later sets it to itself.
    /// </summary>
    public static TaskTipMgr instance
    {
        get
        {
            if (mInstance == null)
                mInstance = FindObjectOfType<TaskTipMgr>();
            return mInstance;
        }
    }
    void Awake()
    {
        mInstance = this;
    }

    public GameObject taskTip;
    public GameObject taskTipShade;
    public GameObject overShareTip;
    public GameObject mPrefab_TaskReward;
    public GameObject mPrefab_NewTask;


    [HideInInspector]
    public bool haveCompleteTask;
    [HideInInspector]
    public byte[] allTaskList = new byte[400];//400
    [HideInInspector]
    public List<int> completeTaskList = new List<int>();
    [HideInInspector]
    public List<int> activedTaskList = new List<int>();
    /// <summary>
    /// Set once the last queued task has been taken for display; ClickRecieve reads it to choose
    /// between showing another tip and finishing.
    /// </summary>
    private bool isEndShow;
    /// <summary>
    /// ID of the task currently on screen, sent in the reward request.
    /// </summary>
    private int curTaskID;
    /// <summary>
    /// Running scale-in coroutine, kept so a new tip can stop the previous animation.
    /// </summary>
    private IEnumerator param;

    public Transform mContent;
    public Text taskTitle;
    public Transform newTasks;

    public Sprite sprite_Diamond;
    public Sprite sprite_Gold;
    public GameObject cardPrefb_Followers;
    public GameObject cardPrefb_Elite;
    public GameObject cardPrefb_Potion;
    public GameObject cardPrefb_Matiral;

    /// <summary>
    /// Icons for shop-sheet rewards; CreateShopSheetReward reads indices 0 to 6, so those item
    /// types need at least seven entries here.
    /// </summary>
    public List<Sprite> mSprite_RewardIcon = new List<Sprite>();

    /// <summary>
    /// Replaces the task state array and merges the server's newly finished IDs into the display
    /// queue. A state list of any length other than 400 drops the whole message and leaves all
    /// state untouched.
    /// </summary>
    public void UpdateTaskList(MsgTaskDataNotice msg)
    {
        if (msg.mTaskStateList.Length != 400)//400
            return;
        // Keeps a reference to the message's array, not a copy.
        allTaskList = msg.mTaskStateList;
        if (msg.mNewFinishTaskList.Count != 0)
        {
            foreach (int element in msg.mNewFinishTaskList)
            {
                if (!completeTaskList.Contains(element))
                {
                    completeTaskList.Add(element);
                }
            }
            // New finishes clear isEndShow, so the ClickRecieve chain keeps going into the new
            // entries even if the queue had drained before.
            haveCompleteTask = true;
            isEndShow = false;
        }
        else
            haveCompleteTask = false;
        // Rebuilt from scratch each time: the array index is the task ID, so a state byte of
        // Activated at index 12 adds 12.
        activedTaskList.Clear();
        int count = 0;
        foreach (byte task in msg.mTaskStateList)
        {
            if (task == (byte)GlobalDefine.ETaskState.Activated)
            {
                activedTaskList.Add(count);
            }
            count++;
        }
    }

    /// <summary>
    /// Shows the oldest queued finished task; with an empty queue it does nothing.
    /// </summary>
    public void ShowTaskTip()
    {
        if (completeTaskList.Count == 0)
            return;
        taskTipShade.SetActive(true);
        taskTip.SetActive(true);
        FreshTaskTipInfo(completeTaskList[0]);
        curTaskID = completeTaskList[0];
        // Removing the ID here means each one is shown once; after the last one, isEndShow and
        // haveCompleteTask record that the queue is drained.
        completeTaskList.RemoveAt(0);
        if (completeTaskList.Count == 0)
        {
            isEndShow = true;
            haveCompleteTask = false;
        }
        // Stopping the earlier coroutine keeps two animations from writing the same scale; the new
        // one starts at 0.01 and eases up to full size.
        if (param != null)
            StopCoroutine(param);
        param = ScaleTo(taskTip.transform, new Vector3(0.01f, 0.01f, 0.01f), new Vector3(1, 1, 1));
        StartCoroutine(param);
    }

    /// <summary>
    /// Rebuilds the tip panel for one task from its config entry: title, up to two currency rows,
    /// up to three item rows, and one line per unlocked follow-up task. Old children of both
    /// containers are removed first so entries from the previous tip do not pile up.
    /// </summary>
    private void FreshTaskTipInfo(int taskID)
    {
        UIUtil.ClearAllChildren(mContent);
        UIUtil.ClearAllChildren(newTasks);
        var taskConfig = StaticDataMgr.mInstance.taskConfigDataMap[taskID];
        int typeName = 0;
        // Maps the task type to a string ID for the title; type 1 and unknown types keep 0.
        switch (taskConfig.mTaskType)
        {
            case 0:
                typeName = 813;
                break;
            case 1:
                break;
            case 2:
                typeName = 814;
                break;
            case 3:
                typeName = 815;
                break;
            case 4:
                typeName = 1387;
                break;
            default:
                break;
        }
        // Task description
        taskTitle.text = StrMgr.Get(1043) + " " + StrMgr.Get(typeName) + " " + taskConfig.Description;
        // Each nonzero currency amount gets its own row with the gold or diamond icon; a zero
        // amount adds no row.
        if (taskConfig.mCoin != 0)
        {
            TaskRewardItems item = GameObject.Instantiate(mPrefab_TaskReward).GetComponent<TaskRewardItems>();
            item.transform.SetParent(mContent);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = new Vector3(1, 1, 1);
            item.num.text = "x" + AntiSystem.GetCurAntiNum(taskConfig.mCoin);
            item.icon.sprite = sprite_Gold;
            item.icon.SetNativeSize();
        }
        if (taskConfig.mDiamond != 0)
        {
            TaskRewardItems item = GameObject.Instantiate(mPrefab_TaskReward).GetComponent<TaskRewardItems>();
            item.transform.SetParent(mContent);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = new Vector3(1, 1, 1);
            item.num.text = "x" + AntiSystem.GetCurAntiNum(taskConfig.mDiamond);
            item.icon.sprite = sprite_Diamond;
            item.icon.SetNativeSize();
        }
        // Item rewards hide the row's icon and place a card under the row's cardPos instead; a
        // reward type of 0 marks an empty slot.
        if (taskConfig.mRewardType_1 != 0)
        {
            TaskRewardItems item = GameObject.Instantiate(mPrefab_TaskReward).GetComponent<TaskRewardItems>();
            item.transform.SetParent(mContent);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = new Vector3(1, 1, 1);
            item.icon.gameObject.SetActive(false);
            CreateTaskRewardCard((GlobalDefine.EDropType)taskConfig.mRewardType_1, taskConfig.mRewardID_1, item.cardPos, taskConfig.mRewardNum_1, item);
        }
        if (taskConfig.mRewardType_2 != 0)
        {
            TaskRewardItems item = GameObject.Instantiate(mPrefab_TaskReward).GetComponent<TaskRewardItems>();
            item.transform.SetParent(mContent);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = new Vector3(1, 1, 1);
            item.icon.gameObject.SetActive(false);
            CreateTaskRewardCard((GlobalDefine.EDropType)taskConfig.mRewardType_2, taskConfig.mRewardID_2, item.cardPos, taskConfig.mRewardNum_2, item);
        }
        if (taskConfig.mRewardType_3 != 0)
        {
            TaskRewardItems item = GameObject.Instantiate(mPrefab_TaskReward).GetComponent<TaskRewardItems>();
            item.transform.SetParent(mContent);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = new Vector3(1, 1, 1);
            item.icon.gameObject.SetActive(false);
            CreateTaskRewardCard((GlobalDefine.EDropType)taskConfig.mRewardType_3, taskConfig.mRewardID_3, item.cardPos, taskConfig.mRewardNum_3, item);
        }
        // One particular task and stage pairing also writes a string into the chapter tip's first
        // grandchild Text and shows that tip.
        if (taskID == 4 && StageMgr.GetInstance().mCurStageID == 5)
        {
            UIChapter.mInstance.mTipGameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = StrMgr.Get(1290);
            UIChapter.mInstance.OnTipGameObjectShow();
        }
        // Next task name (next review new tasks)

        if (!taskConfig.mUnlockTaskID.Contains("|") && int.Parse(taskConfig.mUnlockTaskID) == 0)
            return;
        // mUnlockTaskID holds either a single ID or IDs joined by '|', and a lone 0 means no
        // follow-up tasks; for example "12|15" adds two lines, "7" adds one and "0" returns above.
        string[] newTaskArray = taskConfig.mUnlockTaskID.Split('|');
        if (newTaskArray.Length > 1)
        {
            foreach (string element in newTaskArray)
            {
                CreateNextTask(int.Parse(element), newTasks);
            }
        }
        else if (newTaskArray.Length == 1)
        {
            CreateNextTask(int.Parse(newTaskArray[0]), newTasks);
        }
    }

    /// <summary>
    /// Creates the card object for one item reward and writes the reward's name and count into the
    /// row label. Elite, Card, Potion and Material each use their own prefab, card component and
    /// config map looked up by cardID. ShopSheet creates no card and fills an image beside the card
    /// slot instead. Other drop types leave the label and the slot unchanged.
    /// </summary>
    private void CreateTaskRewardCard(GlobalDefine.EDropType cardType, int cardID, Transform parent, int number, TaskRewardItems items)
    {
        GameObject obj = null;
        Game.GameCardObj gameCardObj = new Game.GameCardObj();
        gameCardObj.mProtoID = cardID;
        switch (cardType)
        {
            case GlobalDefine.EDropType.Elite:
                obj = GameObject.Instantiate(cardPrefb_Elite);
                items.num.text = StaticDataMgr.mInstance.cardConfigDataMa[cardID].Name + " x" + AntiSystem.GetCurAntiNum(number);
                obj.GetComponent<Game.GameCardNeutra>().SetCardInfo(gameCardObj);
                obj.GetComponent<Game.GameCardNeutra>().ShowSkill();
                break;
            case GlobalDefine.EDropType.Card:
                   obj = GameObject.Instantiate(cardPrefb_Followers);
                items.num.text = StaticDataMgr.mInstance.cardConfigDataMa[cardID].Name + " x" + AntiSystem.GetCurAntiNum(number);
                obj.GetComponent<Game.GameCardSoldier>().SetCardInfo(gameCardObj);
                obj.GetComponent<Game.GameCardSoldier>().ShowSkill();
                break;
            case GlobalDefine.EDropType.Potion:
                obj = GameObject.Instantiate(cardPrefb_Potion);
                items.num.text = StaticDataMgr.mInstance.drugConfigDataMap[cardID].Name + " x" + AntiSystem.GetCurAntiNum(number);
                obj.GetComponent<Game.GameCardDrug>().SetCardInfo(gameCardObj);
                obj.GetComponent<Game.GameCardDrug>().ShowSkill();
                break;
            case GlobalDefine.EDropType.Material:
                obj = GameObject.Instantiate(cardPrefb_Matiral);
                items.num.text = StaticDataMgr.mInstance.materialDataMap[cardID].Name + " x" + AntiSystem.GetCurAntiNum(number);
                obj.GetComponent<Game.GameCardMaterial>().SetCardInfo(gameCardObj);
                obj.GetComponent<Game.GameCardMaterial>().ShowSkill();
                break;
            case GlobalDefine.EDropType.ShopSheet:
                var config = StaticDataMgr.mInstance.shopConfigDataMap[cardID];
                // parent is the row's cardPos, so this is the second child of the object that
                // holds cardPos.
                Image rewardImg = parent.parent.GetChild(1).GetComponent<Image>();
                items.num.text = config.Name;
                CreateShopSheetReward(config, rewardImg);
                break;
        }

        // Card objects are placed at the slot's origin, scaled by 250, and every child is put on
        // the MostTopUI layer through UIUtil.
        if (obj != null)
        {
            obj.transform.SetParent(parent);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = new Vector3(250, 250, 250);
            UIUtil.GetInstance().TraverseObjAllChildernAndSetUILayer(obj, "MostTopUI");
        }
    }


    /// <summary>
    /// Shows the image and picks its sprite by shop item type; types without an assignment keep the
    /// image's current sprite, and SetNativeSize then resizes the image to whichever sprite it has.
    /// </summary>
    private void CreateShopSheetReward(ShopConfigData data, Image img)
    {
        img.gameObject.SetActive(true);
        switch ((GlobalDefine.EShopItemType)data.mItemType)
        {
            case GlobalDefine.EShopItemType.Card:
                break;
            case GlobalDefine.EShopItemType.Material:
                break;
            case GlobalDefine.EShopItemType.Elite:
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
                img.sprite = mSprite_RewardIcon[0];
                break;
            case GlobalDefine.EShopItemType.Dollar:
                img.sprite = mSprite_RewardIcon[1];
                break;
            case GlobalDefine.EShopItemType.MailMoney:
                break;
            case GlobalDefine.EShopItemType.MailDollar:
                break;
            case GlobalDefine.EShopItemType.ShopElite:
                break;
            case GlobalDefine.EShopItemType.ZhouxinglongPackage:
                img.sprite = mSprite_RewardIcon[2];
                break;
            case GlobalDefine.EShopItemType.ShalinPackage:
                img.sprite = mSprite_RewardIcon[3];
                break;
            case GlobalDefine.EShopItemType.SiTanPackage:
                img.sprite = mSprite_RewardIcon[4];
                break;
            case GlobalDefine.EShopItemType.LiZiPackage:
                break;
            case GlobalDefine.EShopItemType.LianjinPackage:
                img.sprite = mSprite_RewardIcon[5];
                break;
            case GlobalDefine.EShopItemType.MixturePackage:
                img.sprite = mSprite_RewardIcon[6];
                break;
        }
        img.SetNativeSize();
    }

    /// <summary>
    /// Adds one line under parent for a follow-up task, built from its type string and description
    /// like the tip title but without the leading prefix.
    /// </summary>
    private void CreateNextTask(int taskID, Transform parent)
    {
        TaskConfigData data = StaticDataMgr.mInstance.taskConfigDataMap[taskID];
        GameObject obj = GameObject.Instantiate(mPrefab_NewTask);
        Text description = obj.GetComponent<Text>();
        int typeName = 0;
        switch (data.mTaskType)
        {
            case 0:
                typeName = 813;
                break;
            case 1:
                break;
            case 2:
                typeName = 814;
                break;
            case 3:
                typeName = 815;
                break;
            case 4:
                typeName = 1387;
                break;
            default:
                break;
        }
        description.text = StrMgr.Get(typeName) + " : " + data.Description;
        obj.transform.SetParent(parent);
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Handler for accepting the shown reward: requests the reward for curTaskID, clears and hides
    /// the panel, then either shows the next queued task or, once the queue is drained and a
    /// specific guide group and stage are current, fires Event_ChapterBack.
    /// </summary>
    public void ClickRecieve()
    {
        MsgGetTaskRewardRequest request = new ClientNetMsg.MsgGetTaskRewardRequest();
        request.mTaskID = curTaskID;
        NetMgr.mInstance.SendMsg(request, true, true, 0);

        UIUtil.ClearAllChildren(mContent);
        UIUtil.ClearAllChildren(newTasks);
        taskTip.SetActive(false);
        taskTipShade.SetActive(false);

        if (!isEndShow)
            ShowTaskTip();
        else if (PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3
            && StageMgr.GetInstance().mCurStageID == 2)
        {
            EventMgr.FireEvent("Event_ChapterBack", "Event_ChapterBack");
        }
    }

    /// <summary>
    /// Collects tasks of one type whose state is Activated or NotGained, in the config map's
    /// enumeration order, with mSort set to the task ID. Config keys at or beyond the state array's
    /// length are skipped so the byte lookup stays in range.
    /// </summary>
    public List<TaskModel> GetSameTypeTask(TaskUI.TaskMode mode)
    {
        List<TaskModel> taskList = new List<TaskModel>();
        byte[] datas = TaskTipMgr.instance.allTaskList;

        foreach (var item in StaticDataMgr.mInstance.taskConfigDataMap)
        {
            if (item.Key < datas.Length && item.Value.mTaskType == (int)mode)
            {
                TaskModel model = new TaskModel();
                model.mID = item.Value.mID;
                model.State = datas[item.Key];
                model.mSort = item.Value.mID;

                // The model's mState is read after the raw byte was assigned through State.
                switch (model.mState)
                {
                    case GlobalDefine.ETaskState.Nonactivated:
                        break;
                    case GlobalDefine.ETaskState.Activated:
                        taskList.Add(model);
                        break;
                    case GlobalDefine.ETaskState.NotGained:
                        taskList.Add(model);
                        break;
                    case GlobalDefine.ETaskState.Finish:
                        break;
                    default:
                        break;
                }
            }
        }
        return taskList;
    }

    /// <summary>
    /// Same scan as GetSameTypeTask but across all task types, keeping only NotGained entries.
    /// </summary>
    public List<TaskModel> GetNoGainedTasks()
    {
        List<TaskModel> taskList = new List<TaskModel>();
        byte[] datas = TaskTipMgr.instance.allTaskList;
        foreach (var item in StaticDataMgr.mInstance.taskConfigDataMap)
        {
            if (item.Key < datas.Length)
            {
                TaskModel model = new TaskModel();
                model.mID = item.Value.mID;
                model.State = datas[item.Key];
                model.mSort = item.Value.mID;

                switch (model.mState)
                {
                    case GlobalDefine.ETaskState.Nonactivated:
                        break;
                    case GlobalDefine.ETaskState.Activated:
                        break;
                    case GlobalDefine.ETaskState.NotGained:
                        taskList.Add(model);
                        break;
                    case GlobalDefine.ETaskState.Finish:
                        break;
                    default:
                        break;
                }
            }
        }
        return taskList;
    }

    /// <summary>
    /// Eases obj from beginScale toward toScale, moving 10% of the remaining distance after each
    /// physics step. Unity's Vector3 inequality compares approximately, so the loop ends once the
    /// scale is within a tiny distance of the target.
    /// </summary>
    private IEnumerator ScaleTo(Transform obj, Vector3 beginScale, Vector3 toScale)
    {
        obj.localScale = beginScale;
        while (obj.localScale != toScale)
        {
            yield return new WaitForFixedUpdate();
            obj.localScale = Vector3.Lerp(obj.localScale, toScale, 0.1f);
        }
    }


    /// <summary>
    /// Shows the shade with the over-share tip; OverShareTipConfirm hides that tip and shows
    /// taskTip, leaving the shade on.
    /// </summary>
    public void ShowOverShareTip()
    {
        taskTipShade.SetActive(true);
        overShareTip.SetActive(true);
    }
    public void OverShareTipConfirm()
    {
        overShareTip.SetActive(false);
        taskTip.SetActive(true);
    }
}
