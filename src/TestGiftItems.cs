using ClientNetMsg;
using ClientNetMsg.DataDef;
using DevelopEngine;
using Doozy.Engine.UI;
using GameCommon;
using UnityEngine;
using UnityEngine.UI;

public class RewardIcon : MonoBehaviour
{
    /// <summary> icon </summary>
    public Image mIcon;
    /// <summary> 数量 </summary>
    public Text mNum;
    /// <summary> 卡牌原形id;如果是卡，显示详细信息 </summary>
    [HideInInspector]
    public int mCardProtroID;
    /// <summary> 类型 </summary>
    [HideInInspector]
    public Game.EGameObjType mType;
    //*显示卡的详细信息*//
    /// <summary> 点击到具体的物品 </summary>
    public void ClickCardRewardIcon()
    {
        // Hero, Pet and Skill have no detail view, so clicking these does nothing.
        if (mType == Game.EGameObjType.Hero ||
            mType == Game.EGameObjType.Pet ||
            mType == Game.EGameObjType.Skill) return;

        MonoSingleton<UITestGift>.Instance.ShowCardDetail(mCardProtroID,mType);

    }
}


public class TestGiftItems : MonoBehaviour
{
    /// <summary> 背景 </summary>
    public GameObject sprite_Normal;
    /// <summary> 背景 </summary>
    public GameObject sprite_GetReward;
    /// <summary> 父物体 </summary>
    public Transform content;
    /// <summary> 领取的标志 </summary>
    public GameObject isGet;

    /// <summary>
    /// The activity to claim. It must be set before GetReward runs, because the request reads its
    /// id.
    /// </summary>
    [HideInInspector]
    public CDActivity cd;

    //*领取奖励*//
    public void GetReward()
    {
        MsgGetActivityItmeRequese request = new MsgGetActivityItmeRequese();
        request.mActivityID = cd.mID;
        // The gift screen keeps this item so it can be updated when the server answers. Only the
        // latest claim is remembered.
        MonoSingleton<UITestGift>.Instance.mNowGetReward = this;
        ServerDataHandler.instance.SendMsg(request, true, true, true);
    }
}
