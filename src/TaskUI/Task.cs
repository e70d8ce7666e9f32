/*
 * Task list screen with three tabs, each of which rebuilds the scroll content from TaskTipMgr's
 * tasks of the selected mode. A tab click sets mCurMode, disables the chosen tab button,
 * re-enables the other two, then calls DisplayTasks. DisplayTasks clears the old rows,
 * instantiates one TaskItem per task and sizes the content. While the screen is enabled it also
 * listens for the "FreshTaskDisplay" event, so outside code can trigger the same rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ClientNetMsg.SqlCfgData;
using ClientNetMsg.DataDef;
using ClientNetMsg;


namespace TaskUI
{
    public class Task : MonoBehaviour,IUIBase
    {
        //-------------------------------
        //---------配置数据配置-----------
        //-------------------------------
        public RectTransform taskContentor;
        public GameObject taskItemPrefab;
        public TaskMode mCurMode;

        private List<TaskModel> mTasks;

        public Transform pageNode;
        /// <summary>
        /// Set in Awake to the latest instance, giving other code a global handle to the screen.
        /// </summary>
        public static Task instance;

        /// <summary>
        /// SwitchBtn indexes these as 0 daily, 1 achievement and 2 main, so at least three buttons
        /// are needed.
        /// </summary>
        public Button[] tabBtns;

        private void Awake()
        {
            instance = this;
        }

        private void OnEnable() // 加入事件监听
        {
            EventMgr.AddEventHandler("FreshTaskDisplay", new EventCallBack(FreshTaskDisplay));
        }

        private void OnDisable() // 移除事件监听
        {
            EventMgr.RemoveEventHandler("FreshTaskDisplay", new EventCallBack(FreshTaskDisplay));
        }


        // Use this for initialization
        void Start()
        {
        }

        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {
            // Opening always starts on the main tab, and disabling button 2 marks it as selected
            // just as SwitchBtn(2) would; the tab arguments are ignored.
            mCurMode = TaskMode.MAIN;
            tabBtns[2].interactable = false;
            DisplayTasks();
        }

        void Update()
        {
        }

        public void ClickDailyTask()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("switchTab", false, 1f);
            mCurMode = TaskMode.DAILY;
            SwitchBtn(0);
            DisplayTasks();
        }

        public void ClickAchieveTask()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("switchTab", false, 1f);
            mCurMode = TaskMode.ACHIEVE;
            SwitchBtn(1);
            DisplayTasks();
        }

        public void ClickMainTask()
        {
            BgmCtrl.instance.effectCtrl.PlayEffect("switchTab", false, 1f);
            mCurMode = TaskMode.MAIN;
            SwitchBtn(2);
            DisplayTasks();
        }

        void SwitchBtn(int index)
        {
            for (int i = 0; i < 3; i++)
            {
                if (index == i)
                {
                    tabBtns[i].interactable = false;
                }
                else
                {
                    tabBtns[i].interactable = true;
                }
            }

        }

        void FreshTasksInfo()
        {
            mTasks = TaskTipMgr.instance.GetSameTypeTask(mCurMode);
        }

        void DisplayTasks()
        {
            FreshTasksInfo();

            UIUtil.ClearAllChildren(taskContentor);
            // 0.9 floors to page 4 (0.9 / 0.2 = 4.5), so every rebuild resets the page indicator
            // to index 4.
            TasksSVChanged(new Vector2(0, 0.9f));
            for (int i = 0; i < mTasks.Count; i++)
            {

                GameObject aGo = Instantiate(taskItemPrefab);
                aGo.transform.SetParent(taskContentor);
                aGo.transform.localScale = new Vector3(1, 1, 1);
                // In VR mode each row's transform is adjusted after it is parented.
                if (MenuMgr.instance.isVRFlagf) { MenuMgr.instance.OnInitTransfrom(aGo); }
                TaskItem item = aGo.GetComponent<TaskItem>();
                item.Model = mTasks[i];
                item.RenderSelf();
            }

            // Each row takes 140 units, less a trailing 15; for example, 3 tasks give a height of
            // 405. Resetting the position scrolls back to the top.
            taskContentor.sizeDelta = new Vector2(0, 140 * mTasks.Count - 15);
            taskContentor.localPosition = new Vector3(0, 0, 0);
        }

        public void TasksSVChanged(Vector2 delta)
        {
            // Splits 0..1 into five bands of 0.2. A value of 1.0 or more gives page 5 and a
            // negative value gives a negative page; both leave the indicators as they were.
            int curPage = Mathf.FloorToInt(delta.y / 0.2f);
            if (curPage >= 0 && curPage <= 4)
            {
                for (int i = 0; i < pageNode.childCount; i++)
                {
                    if (i == curPage)
                    {
                        // Each page node's first child is its highlight, shown only for the
                        // current page.
                        pageNode.GetChild(i).GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        pageNode.GetChild(i).GetChild(0).gameObject.SetActive(false);
                    }
                }
            }
        }

        public void FreshTaskDisplay(object args)
        {
            DisplayTasks();
        } // 如果是调用的话则要用一个param类包起来传进来

        public void ClickBack()
        {
            MenuMgr.instance.DisableCurSubUI(UIID.EMPTY);
            TopItemNumber.instance.ItemNumberShow(true);
            // Re-enabling every tab on exit lets OnRestart choose the selected tab afresh next
            // time.
            foreach (Button item in tabBtns)
            {
                item.interactable = true;
            }
        }

        public GameObject GetCanvasObj()
        {
            return this.gameObject;
        }

        public void OnQuit()
        {
        }
    }

}
