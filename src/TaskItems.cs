using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One task row in the task list. Its fields are filled by the list that creates it.
/// </summary>
public class TaskItems : MonoBehaviour
{
    /// <summary>
    /// 可领取
    /// </summary>
    public GameObject mCanGet;
    /// <summary>
    /// 背景图片
    /// </summary>
    public Image mBG;
    /// <summary>
    /// 任务名
    /// </summary>
    public Text mTaskName;
    public Transform mPos;
    /// <summary>
    /// 任务介绍
    /// </summary>
    public Text mTaskInfo;
    /// <summary>
    /// 完成进度
    /// </summary>
    public Text mTaskPercent;
    /// <summary>
    /// 已完成
    /// </summary>
    public GameObject mComplete;
    /// <summary>
    /// 按钮
    /// </summary>
    public Button mButton;
    /// <summary>
    /// 奖励提示文字
    /// </summary>
    public Text mRewardInfoTitle;
    /// <summary>
    /// The reward caption is set once on wake from the string table.
    /// </summary>
    public void Awake()
    {
        mRewardInfoTitle.text = StrMgr.Get(1329);
    }


}
