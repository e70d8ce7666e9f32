using UnityEngine;
using ClientNetMsg;
using ClientNetMsg.DataDef;

/// <summary>
/// Break-down panel of the card detail: CardDetail opens it for a follower card's spare copies,
/// and the break-down answer closes it and refreshes the detail.
/// </summary>
public class ResolveFollower : DevelopEngine.MonoSingleton<ResolveFollower>
{
    public GameObject confirmInterface;

    public void InitNumber(CDItemCard card, int max)
    {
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
}
