/*
 * Drives one shop item in the market list: RenderSelf fills its child labels from the
 * ShopConfigData assigned through Config, and ClickBuy routes a purchase either to the quantity
 * picker, to a diamond confirmation tip or straight to SendBuyMsg. SendBuyMsg builds the server
 * request that matches mMarketType. Update hides the item by scale when it leaves a fixed x range.
 * PlayOpen and AnimStop play one clip on a nested Animation found lazily.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;

namespace MarketUI
{
  public class Goods : MonoBehaviour
  {
    /// <summary>
    /// Picks which store request SendBuyMsg sends; a value outside the three handled cases plays
    /// the sound but sends nothing.
    /// </summary>
    [HideInInspector]
    public GoodsType mMarketType;
    private ShopConfigData config;
    private Animation anim;

    public ShopConfigData Config
    {
      get
      {
        return this.config;
      }
      set
      {
        this.config = value;
      }
    }

    /// <summary>
    /// Does nothing unless the VR flag is set. An item at world x -50 keeps full scale, while one
    /// at x 5 or -100 is scaled to zero.
    /// </summary>
    private void Update()
    {
      if (!MenuMgr.instance.isVRFlagf)
        return;
      if ((double) this.transform.position.x >= -90.920005798339844 && (double) this.transform.position.x <= 1.9500000476837158)
        this.transform.localScale = new Vector3(1f, 1f, 1f);
      else if ((double) this.transform.position.x < -90.920005798339844 || (double) this.transform.position.x > 1.9500000476837158)
        this.transform.localScale = Vector3.zero;
      // Children 0 and 2 are reset on every frame while the flag holds.
      this.transform.GetChild(0).gameObject.SetActive(false);
      this.transform.GetChild(2).transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    public void AssignBoxAnim()
    {
      // Depends on the fixed child path 2/0/0, so reordering the prefab's children breaks the
      // lookup.
      this.anim = this.transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<Animation>();
    }

    public void RenderSelf()
    {
      GameObject gameObject = this.transform.GetChild(1).gameObject;
      Text component1 = gameObject.GetComponent<Text>();
      // mItemNum selects the lookup table: 1 uses the card map and 2 the material map. Any other
      // value leaves the label visible with its previous text.
      if (this.config.mRewardType != 0)
      {
        gameObject.SetActive(true);
        switch (this.config.mItemNum)
        {
          case 1:
            component1.text = StrMgr.Get(847) + ":" + StaticDataMgr.mInstance.cardConfigDataMa[this.config.mRewardType].Name;
            break;
          case 2:
            component1.text = StrMgr.Get(847) + ":" + StaticDataMgr.mInstance.materialDataMap[this.config.mRewardType].Name;
            break;
        }
      }
      else
        gameObject.SetActive(false);
      string str = this.config.Name;
      // An empty name falls back to a fixed placeholder so the label is never blank.
      if (str == string.Empty)
        str = "xxxx";
      this.transform.GetChild(2).GetComponent<Text>().text = str;
      // Diamond price wins over coin: with discount_diamond 50 and discount_coin 30, child 4 shows
      // "50" and child 3 is hidden. With neither price set, both are hidden.
      if (this.config.discount_diamond > 0)
      {
        this.transform.GetChild(4).gameObject.SetActive(true);
        this.transform.GetChild(3).gameObject.SetActive(false);
        this.transform.GetChild(4).GetChild(1).GetComponent<Text>().text = this.config.discount_diamond.ToString();
      }
      else if (this.config.discount_coin > 0)
      {
        this.transform.GetChild(4).gameObject.SetActive(false);
        this.transform.GetChild(3).gameObject.SetActive(true);
        this.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = this.config.discount_coin.ToString();
      }
      else
      {
        this.transform.GetChild(4).gameObject.SetActive(false);
        this.transform.GetChild(3).gameObject.SetActive(false);
      }
    }

    public void ClickBuy()
    {
      if (this.config == null)
        return;
      BgmCtrl.instance.effectCtrl.PlayEffect("commonClick", false, 1f);
      // mPos 4 opens the quantity picker instead of buying, and it disables scrolling on the
      // fourth store view while the picker is open.
      if (this.config.mPos == 4)
      {
        BuyNumberItems.shopConfig = this.config;
        Market.instance.cardEffect = this.transform.GetChild(2).GetChild(0).GetComponent<SkillEffect>();
        Market.instance.cardEffect.ShowSelected();
        Market.instance.buyNumberItems.gameObject.SetActive(true);
        Market.instance.storeSVs[3].GetComponent<ScrollRect>().enabled = false;
      }
      else if (this.config.discount_diamond > 0)
        ShowTip.mInstance.ShowConsumeTip(StrMgr.Get(885) + " " + (object) this.config.discount_diamond + " " + StrMgr.Get(870) + "？", new TipCallback(this.SendBuyMsg));
      else
        this.SendBuyMsg();
    }

    private void SendBuyMsg()
    {
      BgmCtrl.instance.effectCtrl.PlayEffect("buy", false, 1f);
      switch (this.mMarketType)
      {
        case GoodsType.SUPER:
          ClientNetMsg.MsgStoreRequest msgStoreRequest = new ClientNetMsg.MsgStoreRequest();
          msgStoreRequest.mItemPackageID = this.config.mID;
          ServerDataHandler.instance.SendMsg((BaseCommon.MsgBase) msgStoreRequest, true, true, true, 0);
          // These fields are stored on Market after the request is sent, for later use with the
          // server reply.
          Market.instance.buyID = this.config.mID;
          Market.instance.buyObj = this.gameObject;
          Market.instance.buyType = BuyType.Coin;
          break;
        case GoodsType.RANDOM:
          ClientNetMsg.MsgShoppingRandomStoreRequest randomStoreRequest = new ClientNetMsg.MsgShoppingRandomStoreRequest();
          // The request identifies the item by its position among its siblings, so the list order
          // must match the server's order.
          randomStoreRequest.mItemIndex = this.transform.GetSiblingIndex();
          randomStoreRequest.mItemProtoID = this.config.mID;
          ServerDataHandler.instance.SendMsg((BaseCommon.MsgBase) randomStoreRequest, true, true, true, 0);
          break;
        case GoodsType.CONTRIBUTE:
          // The local contribution value is checked before sending. If it is too low, a tip with
          // the required amount is shown and no request goes out.
          if (this.config.contributeValue <= PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mContributionValue)
          {
            ClientNetMsg.MsgShoppingContributionStoreRequest contributionStoreRequest = new ClientNetMsg.MsgShoppingContributionStoreRequest();
            contributionStoreRequest.mItemPackageID = this.config.mID;
            ServerDataHandler.instance.SendMsg((BaseCommon.MsgBase) contributionStoreRequest, true, true, true, 0);
            break;
          }
          ShowTip.mInstance.Show(StrMgr.Get(848) + "：" + (object) this.config.contributeValue, 1f);
          break;
      }
    }

    public void PlayOpen()
    {
      if ((Object) this.anim == (Object) null)
        this.AssignBoxAnim();
      // Rewinds the clip to its start and plays it forward at normal speed.
      AnimationState animationState = this.anim["dakai"];
      animationState.time = 0.0f;
      animationState.speed = 1f;
      this.anim.Play();
    }

    public void AnimStop()
    {
      // Does nothing if PlayOpen never ran, since the Animation is only looked up there.
      if (!((Object) this.anim != (Object) null))
        return;
      AnimationState animationState = this.anim["dakai"];
      // Starting from the end with speed -2 plays the clip backward at twice normal speed.
      animationState.time = animationState.length;
      animationState.speed = -2f;
      this.anim.Play();
    }
  }
}
