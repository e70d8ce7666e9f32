/*
 * Daily login reward items keep their UI references in these components. NewDReward sends clicks
 * on its reward icon to UIDailyLoginReward's card detail view, passing its stored card id and
 * type.
 */
using ClientNetMsg;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//继承
public class DailyLoginRewardItems : MonoBehaviour
{
    public Sprite mSprite_Diamond;
    public Sprite mSprite_Coin;
    public Text dayth;
    public GameObject isGet;
    public Text rewardInfo;
    public Transform rewardPos;
}

public class NewDReward : MonoBehaviour
{
    public Image mDayth;
    public Image mRewardIcon;

    public Text mNum;

    public GameObject isGet;
    public GameObject isToday;

    [HideInInspector]
    public int mCardProtroID;
    [HideInInspector]
    public Game.EGameObjType mType;

    public void ClickCardRewardIcon()
    {
        // Hero, pet and skill rewards have no card detail, so clicks on them do nothing.
        if (mType == Game.EGameObjType.Hero || mType == Game.EGameObjType.Pet || mType == Game.EGameObjType.Skill)
            return;

        UIDailyLoginReward.Instance.ShowCardDetail(mCardProtroID, mType);        
    }
}
