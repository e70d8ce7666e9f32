/*
 * Sets the first-purchase flag on BarUI.Bar when the CheckWhetherFB event fires, and opens or
 * closes the first-purchase window. While the window is open FirstGoToMap.canMoveView is off, and
 * ClickBack turns it back on. ClickBuy closes the window and switches to the market when no other
 * menu is up.
 */
using UnityEngine;
using GlobalDefine;

public class FirstBuy : MonoBehaviour
{
    //首充礼包
    public static FirstBuy instance;
    public GameObject window_FirstBuy;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        EventMgr.AddEventHandler("CheckWhetherFB", CheckWhetherFB);
    }
    void OnDisable()
    {

    }

    void CheckWhetherFB(object param)
    {
        //防止角色卡牌未初始化时进入地图
        if (PlayerMgr.GetInstance() == null || PlayerMgr.GetInstance().mLocalPlayer.GetAccount() == null)
        {
            return;
        }

        // This hero entry's initial choice state being Choose turns the flag off whatever the
        // payments; the key must exist in heroConfigDataMap or the lookup throws.
        if (StaticDataMgr.mInstance.heroConfigDataMap[300002].mInitCanBeSelected == EHeroChoose.Choose)
        {
            BarUI.Bar.isFB = false;
            return;
        }
        // The flag is on only when the account's paid dollar total is exactly 0.
        if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mPaymentDollar == 0)
        {
            //玩家还没进行过充值
            BarUI.Bar.isFB = true;
        }
        else
        {
            BarUI.Bar.isFB = false;
        }
    }

    void Init()
    {
        window_FirstBuy.SetActive(false);
    }

    public void ClickButtonFB()
    {
        // The window opens only while FirstGoToMap.canClick is true.
        if (FirstGoToMap.canClick)
        {
            FirstGoToMap.canMoveView = false;
            window_FirstBuy.SetActive(true);
        }
    }

    public void ClickBack()
    {
        window_FirstBuy.SetActive(false);
        FirstGoToMap.canMoveView = true;
    }

    public void ClickBuy()
    {
        window_FirstBuy.SetActive(false);
        if (!MenuMgr.instance.GetSetMenuUIEnable() && !MenuMgr.instance.IsSubUIExist())
        {
            // The market opens only from the BUBBLE or NORMAL bar state, closing the bubble first.
            if (BarUI.Bar.instance.mCurState == BarUI.BarState.BUBBLE || BarUI.Bar.instance.mCurState == BarUI.BarState.NORMAL)
            {
                if (BarUI.Bar.instance.mCurState == BarUI.BarState.BUBBLE)
                    BarUI.Bar.instance.CloseBubble();
                BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false);
                MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET, 0, UIID.EMPTY, 0);
            }
        }
    }
}
