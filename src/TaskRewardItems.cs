/*
 * Holds the card mount, icon and count text of one task reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskRewardItems : MonoBehaviour {

    public Transform cardPos;//卡的位置

    public Image icon;//奖励物品

    public Text num;//数量

}
