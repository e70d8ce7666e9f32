/*
 * Holds inspector references for the login notice panel: title, text, reward slot, reward prefab
 * and button label.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginNoticeItems : MonoBehaviour
{
    public Text titleName;
    public Text noticeInfo;
    public Transform rewardPos;
    public GameObject rewardPrefab;
    public Text rewardBtnTxt;
}
