using System.Collections.Generic;
using ClientNetMsg;
using GlobalDefine;

/// <summary>
/// Real-money diamond packs: the Pay table rows the shop may show, the order request to the
/// server, and the hand-over of the server's order id to the channel SDK. Diamonds are credited
/// only by the server's payment Success and the account update that follows.
/// </summary>
public class PayManager
{
    public static PayManager mInstance = new PayManager();

    private int mPayID;

    public List<PayConfigData> payItems
    {
        get
        {
            List<PayConfigData> items = new List<PayConfigData>();
            foreach (PayConfigData pay in StaticDataMgr.mInstance.PayConfigDataMap.Values)
            {
                if (pay.mCanShow == 1)
                {
                    items.Add(pay);
                }
            }
            return items;
        }
    }

    public void BuyDiamnod(int payId)
    {
        mPayID = payId;
        MsgPaymentRequest request = new MsgPaymentRequest();
        request.mPayID = payId;
        request.mIsOver = false;
        switch (StaticDataMgr.mInstance.eversionType)
        {
            case mEversionType.IOS:
                request.mPlatformType = EPlatformType.Apple;
                break;
            case mEversionType.Youyi:
                request.mPlatformType = EPlatformType.YouYi;
                break;
            default:
                request.mPlatformType = EPlatformType.Local;
                break;
        }
        ServerDataHandler.instance.SendMsg(request);
    }

    /// <summary>
    /// The order array carries the order id and the pack; the user array carries the pack name,
    /// its price, its diamonds and the order id as the callback info.
    /// </summary>
    public void SendPayYs(string orderId)
    {
        PayConfigData pay = StaticDataMgr.mInstance.PayConfigDataMap[mPayID];
        object[] order = { orderId, pay.IAPString, pay.mName, pay.mRMBCost };
        object[] userinfo = { pay.mName, pay.mRMBCost, pay.mItemNums, orderId };
        ChannelsSdkMgr.GetInstance().Paymoney(order, userinfo);
    }

    public void SendStr()
    {
        UIUtil.Log("----------PayIDError----------payID==" + mPayID);
    }

    public void InitDiamondInformation(Dictionary<int, bool> isBuy)
    {
    }
}
