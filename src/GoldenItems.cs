/*
 * Holds the inspector-assigned parts of one gold mine row; UIReward sets its background, icons,
 * colors, output and speed texts, state markers and collect button.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;

public class GoldenItems : MonoBehaviour
{
    public Image bg;
    public GameObject outPut1;
    public Image outPutIcon1;
    public Text outPutNum1;
    public GameObject outPut2;
    public Image outPutIcon2;
    public Text outPutNum2;
    public GameObject speed1;
    public Image speedIcon1;
    public Text speedNum1;
    public GameObject speed2;
    public Image speedIcon2;
    public Text speedNum2;
    public GameObject isFull;
    public GameObject locking;
    public GameObject cantGet;
    public Button get;
}
