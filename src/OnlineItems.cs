/*
 * Renders one online-bonus row from a CDOnlineBonus record, and on click sends the server an
 * online-bonus request carrying that record's ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineItems : MonoBehaviour
{

    public Text mTitle; //"在线奖励" + "i" + "分钟"
    public Transform mCardPos;
    public Text mNum; //奖励数量
    public Button mButton;
    public GameObject mIsGet;

    public Sprite mSprite_Diamond;  //发放奖励为钻石图片
    public Sprite mSprite_Money;    //发放奖励为游戏币图片


    public void RenderSelf(ClientNetMsg.DataDef.CDOnlineBonus cd)
    {
        mTitle.text = StrMgr.Get(943) + " " + cd.mOnlineTime + " " + StrMgr.Get(942);

        // Only MailMoney and MailDollar change the sprite; any other item type keeps the sprite
        // already on the first child of mCardPos.
        switch (cd.mItemType)
        {
            case GlobalDefine.EShopItemType.MailMoney:
                mCardPos.GetChild(0).GetComponent<Image>().sprite = mSprite_Money;
                break;

            case GlobalDefine.EShopItemType.MailDollar:
                mCardPos.GetChild(0).GetComponent<Image>().sprite = mSprite_Diamond;
                break;

        }

        mCardPos.GetChild(0).GetComponent<Image>().SetNativeSize();
        mNum.text = cd.mItemCount.ToString();
        // The ID is copied into a local so the click handler captures that value rather than the
        // record; earlier listeners on mButton are not removed here.
        int id = cd.mID;
        mButton.onClick.AddListener(() => { ClickRecive(id); });
    }

    public void ClickRecive(int c)
    {
        SendReciveMsg(c);
    }

    void SendReciveMsg(int c)
    {
        ClientNetMsg.MsgOnlineBonusRequest request = new ClientNetMsg.MsgOnlineBonusRequest();
        request.mID = c;
        ServerDataHandler.instance.SendMsg(request, true, true, true);
    }


}
