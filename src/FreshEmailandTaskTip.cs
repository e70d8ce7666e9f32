/*
 * Drives the red notice dots for mail, tasks and rewards, plus a combined dot.
 * FreshEmailandTaaskTip is the full refresh: it runs only in the "Menu" scene, refreshes the mail
 * and task dots, then the reward dot, then sets the combined dot from those three. Mail and task
 * events trigger the full refresh while this object is enabled. Awake stores this object as the
 * shared instance.
 */
using DevelopEngine;
using System.Collections.Generic;
using UnityEngine;

public class FreshEmailandTaskTip : MonoBehaviour
{

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        // Only mail and tasks are refreshed on enable; rewards and the combined dot wait for
        // FreshEmailandTaaskTip, which new mail and task notices also run.
        EventMgr.AddEventHandler("FreshMailUI", Fresh);
        EventMgr.AddEventHandler("FreshTaskDisplay", Fresh);
        FreshEmailandTask();
    }

    void OnDisable()
    {
        EventMgr.RemoveEventHandler("FreshMailUI", Fresh);
        EventMgr.RemoveEventHandler("FreshTaskDisplay", Fresh);
    }

    void Fresh(object param)
    {
        FreshEmailandTaaskTip();
    }

    static FreshEmailandTaskTip Instance;
    public static FreshEmailandTaskTip instance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new FreshEmailandTaskTip();
            }
            return Instance;
        }
    }
    public void FreshEmailandTaaskTip()
    {
        // Outside the Menu scene nothing is refreshed, including the combined dot.
        if (GSceneMgr.instance.mCurSceneName != "Menu")
        {
            return;//邮箱和任务
        }


        FreshEmailandTask();

        FreshReward();

        FreshAll();
    }

    /// <summary>
    /// Returns without touching any dot when either the mail or the task manager is missing.
    /// </summary>
    private void FreshEmailandTask()
    {
        if (EmailMgr.GetInstance() == null ||
            TaskTipMgr.instance == null)
        {
            return;
        }
        List<ClientNetMsg.DataDef.CDMail> mailModels = EmailMgr.GetInstance().GetMails();
        // num counts mails that are neither unread nor holding an unclaimed award.
        int num = 0;
        if (mailModels.Count != 0)
        {
            foreach (ClientNetMsg.DataDef.CDMail mailModel in mailModels)
            {
                if (mailModel.mState == ClientNetMsg.DataDef.CDMail.EState.ReadButNotTakeAward
                    || mailModel.mState == ClientNetMsg.DataDef.CDMail.EState.Unread)
                {
                    // Any unread or unclaimed mail turns the mail dot on; it stays on because num
                    // then falls short of the mail count.
                    redTip4Email.SetActive(true);
                }
                else
                {
                    num++;
                }
            }
        }

        // The dot is cleared only when every mail is settled; an empty mail list gives 0 == 0 and
        // also clears it.
        if (num == mailModels.Count)
        {
            redTip4Email.SetActive(false);
        }

        //任务
        List<TaskModel> tasks = TaskTipMgr.instance.GetNoGainedTasks();
        if (tasks.Count > 0)
        {
            redTip4Task.SetActive(true);
        }
        else
        {
            redTip4Task.SetActive(false);
        }
    }

    private void FreshReward()
    {
        if (UIReward.Instance == null)
        {
            return;
        }
        bool isCanGetOnlineReward = false;
        bool isCan4Gold = false;
        
        // Either reward count above 0 lights the reward dot.
        isCanGetOnlineReward = UIReward.Instance.mCanGetOnlineReward > 0;
        isCan4Gold = UIReward.Instance.mCanGetGoldenReward > 0;

        if (isCanGetOnlineReward || isCan4Gold)
        {
            mRedTip4Reward.SetActive(true);
        }
        else
        {
            mRedTip4Reward.SetActive(false);
        }
    }

    public GameObject redTip4Email;
    public GameObject redTip4Task;
    public GameObject redTip4Hero;
    public GameObject redTip4All;
    public GameObject mRedTip4Reward;


    /// <summary>
    /// Reads the three dots' activeSelf, so it must run after FreshEmailandTask and FreshReward;
    /// redTip4Hero is not part of the combined dot.
    /// </summary>
    private void FreshAll()
    {
        if (redTip4Task.activeSelf
            || redTip4Email.activeSelf
            || mRedTip4Reward.activeSelf)
        {
            redTip4All.SetActive(true);
        }
        else
        {
            redTip4All.SetActive(false);
        }
    }
}
