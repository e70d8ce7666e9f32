using UnityEngine;
using UnityEngine.UI;
using ClientNetMsg;
using ClientNetMsg.DataDef;

/// <summary>
/// Break-down panel of the card detail: picks how many spare copies of a follower card to turn
/// into resources (1 to the spare count), confirms, and sends MsgResolveCardRequest.
/// </summary>
public class ResolveFollower : DevelopEngine.MonoSingleton<ResolveFollower>
{
    public GameObject confirmInterface;
    public Text countText;

    private CDItemCard mCard;
    private int mMax;
    private int mCount;

    public void InitNumber(CDItemCard card, int max)
    {
        mCard = card;
        mMax = max;
        mCount = max > 0 ? 1 : 0;
        FreshCount();
    }

    public void ClickAdd()
    {
        if (mCount < mMax)
        {
            mCount++;
            FreshCount();
        }
    }

    public void ClickSub()
    {
        if (mCount > 1)
        {
            mCount--;
            FreshCount();
        }
    }

    public void ClickResolve()
    {
        if (mCount > 0)
        {
            confirmInterface.SetActive(true);
        }
    }

    public void ClickCancel()
    {
        confirmInterface.SetActive(false);
    }

    public void ClickConfirm()
    {
        MsgResolveCardRequest request = new MsgResolveCardRequest();
        request.mCardID = mCard.mID;
        request.mCardCount = mCount;
        ServerDataHandler.instance.SendMsg(request);
    }

    public void ResolveResponse(MsgResolveCardResponse msg)
    {
        confirmInterface.SetActive(false);
        if (msg.mResult == MsgResolveCardResponse.EResult.OK)
        {
            DetailUI.CardDetail.instance.resolveInterface.SetActive(false);
            DetailUI.CardDetail.instance.ResolveEndFresh();
        }
        else
        {
            UIUtil.Log("----------MsgResolveCardResponse----------" + msg.mResult);
        }
    }

    void FreshCount()
    {
        countText.text = mCount + "/" + mMax;
    }
}
