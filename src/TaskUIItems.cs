/*
 * Holds no logic, only Inspector-assigned references: four text labels, two transforms and five
 * prefabs, for other scripts to fill in.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;


public class TaskUIItems : MonoBehaviour
{
    public Text taskTitle;
    public Text rewardCoinNum;
    public Text rewardDiamondNum;
    public Transform cardCreatePos;
    public Text rewardCardNum;
    public Transform newTaskContent;

    public GameObject newTaskPrefb;
    public GameObject cardPrefb_Followers;
    public GameObject cardPrefb_Elite;
    public GameObject cardPrefb_Potion;
    public GameObject cardPrefb_Matiral;

}
