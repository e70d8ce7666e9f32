/*
 * A shop entry component that turns a tap on an item into a purchase step chosen by the tab
 * currently open in the shared UIShop singleton, and draws the item's diamond-pack look.
 * OnMouseDown stores the pointer position, and OnMouseUp acts only when the release is a tap: the
 * detail panel is closed, the pointer barely moved and it is not over a UI object. Purchases
 * either call the pay manager or send a store request to the server, mostly after a confirmation
 * tip. Along the way the component writes buyID, buyObj and buyType back onto UIShop.
 */
using System;
using DevelopEngine;
using UnityEngine;
using UnityEngine.UI;

public class ShopItems : MonoBehaviour
{
	public Text itemName;

	public Transform pos;

	public Image image;

	public Image costIcon;

	public Text costNumber;

	public Text number;

	public ChargeConfig config;

	public GameObject mLockObj;

	[HideInInspector]
	public GlobalDefine.EShopItemType mItemType;

	[HideInInspector]
	public GameObject mCard;

	private Vector3 startPos;

	private bool mMouseIn;

	private float mButtonDownTime;

	private UIShop mShopInstance;

	private void Awake()
	{
		// The instance is cached once here, and both OnMouseUp and RenderSelf read it, so neither
		// works before Awake has run.
		this.mShopInstance = MonoSingleton<UIShop>.Instance;
	}

	private void OnMouseDown()
	{
		// The press position is the reference that OnMouseUp uses to tell a tap from a drag.
		this.startPos = Input.mousePosition;
	}

	private void OnMouseUp()
	{
		this.mButtonDownTime = 0f;
		if (this.mShopInstance.mDetail.mIsOpen)
		{
			return;
		}
		// Input.mousePosition is in pixels, so a move of even one pixel on either axis is more
		// than 0.33 and cancels the tap.
		if (Mathf.Abs(Input.mousePosition.x - this.startPos.x) > 0.33f || Mathf.Abs(Input.mousePosition.y - this.startPos.y) > 0.33f)
		{
			return;
		}
		// Releases that UIUtil reports as over a UI object are ignored.
		if (UIUtil.IsPointerOverGameObject())
		{
			return;
		}
		ShopType shopType = this.mShopInstance.curType;
		switch (shopType)
		{
		case ShopType.Diamond:
			// TEST builds buy directly. FORMAL builds buy only when the BuyDollar function switch
			// is on, and otherwise show the locked-shop tip.
			if (StaticDataMgr.mInstance.appType == StaticDataMgr.mAppType.TEST)
			{
				PayManager.mInstance.BuyDiamnod(this.config.mID);
			}
			else if (StaticDataMgr.mInstance.appType == StaticDataMgr.mAppType.FORMAL)
			{
				if (StaticDataMgr.mInstance.mAllFunctionSwitch[GlobalDefine.EFunctionSwitch.BuyDollar])
				{
					PayManager.mInstance.BuyDiamnod(this.config.mID);
				}
				else
				{
					Game.GameTip.instance.ShowTip(Game.ETipType.LockShop, 0L);
				}
			}
			// These are recorded after the pay branch, whichever app type applied.
			this.mShopInstance.buyID = this.config.mID;
			this.mShopInstance.buyObj = base.gameObject;
			this.mShopInstance.buyType = BuyType.Diamond;
			break;
		default:
			if (shopType != ShopType.Money)
			{
				if (shopType != ShopType.Card)
				{
					if (shopType != ShopType.Random)
					{
						if (shopType == ShopType.Contribute)
						{
							if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mContributionValue >= this.config.needConNum)
							{
								if (this.config.diamondNum > 0)
								{
									// The prompt joins string 885, the diamond cost and string
									// 870. The request and buyType are only set inside the
									// callback, once the player confirms.
									ShowTip.mInstance.ShowConsumeTip(StrMgr.Get(885) + " " + this.config.diamondNum + " " + StrMgr.Get(870) + "？", delegate
									{
										ClientNetMsg.MsgShoppingContributionStoreRequest msgShoppingContributionStoreRequest = new ClientNetMsg.MsgShoppingContributionStoreRequest();
										msgShoppingContributionStoreRequest.mItemCount = 1;
										msgShoppingContributionStoreRequest.mItemPackageID = this.config.mID;
										ServerDataHandler.instance.SendMsg(msgShoppingContributionStoreRequest, true, true, true, 0);
										this.mShopInstance.buyType = BuyType.Diamond;
									});
								}
								else
								{
									ClientNetMsg.MsgShoppingContributionStoreRequest msgShoppingContributionStoreRequest = new ClientNetMsg.MsgShoppingContributionStoreRequest();
									msgShoppingContributionStoreRequest.mItemCount = 1;
									msgShoppingContributionStoreRequest.mItemPackageID = this.config.mID;
									ServerDataHandler.instance.SendMsg(msgShoppingContributionStoreRequest, true, true, true, 0);
									this.mShopInstance.buyType = BuyType.Coin;
								}
							}
							else
							{
								ShowTip.mInstance.Show(StrMgr.Get(1356) + this.config.needConNum, 1f);
							}
						}
					}
					else
					{
						// While the lock overlay is active, taps on a random-store item do
						// nothing.
						if (this.mLockObj.activeSelf)
						{
							return;
						}
						this.mShopInstance.buyObj = base.gameObject;
						ClientNetMsg.MsgShoppingRandomStoreRequest msgShoppingRandomStoreRequest = new ClientNetMsg.MsgShoppingRandomStoreRequest();
						// The slot index is the parent's position among its siblings, so
						// reordering those parents changes the index sent.
						msgShoppingRandomStoreRequest.mItemIndex = base.transform.parent.GetSiblingIndex();
						msgShoppingRandomStoreRequest.mItemProtoID = this.config.mID;
						// A moneyNum of zero marks the item as priced in diamonds. Any other value
						// uses the coin prompt with string 869.
						if (this.config.moneyNum == 0f)
						{
							ShowTip.mInstance.ShowConsumeTip(StrMgr.Get(885) + " " + this.config.diamondNum + " " + StrMgr.Get(870) + "？", delegate
							{
								ServerDataHandler.instance.SendMsg(msgShoppingRandomStoreRequest, true, true, true, 0);
							});
							// Here buyType is set as soon as the prompt opens, before the player
							// confirms.
							this.mShopInstance.buyType = BuyType.Diamond;
						}
						else
						{
							ShowTip.mInstance.ShowConsumeTip(StrMgr.Get(885) + " " + this.config.moneyNum + " " + StrMgr.Get(869) + "？", delegate
							{
								ServerDataHandler.instance.SendMsg(msgShoppingRandomStoreRequest, true, true, true, 0);
							});
							this.mShopInstance.buyType = BuyType.Coin;
						}
					}
				}
				else
				{
					// A remaining daily card-store count of zero or less blocks the purchase with
					// tip 1355.
					if (PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCardStoreDailyBuyNum <= 0)
					{
						ShowTip.mInstance.Show(StrMgr.Get(1355), 1f);
						return;
					}
					if (this.config.diamondNum > 0)
					{
						ShowTip.mInstance.ShowConsumeTip(StrMgr.Get(885) + " " + this.config.diamondNum + " " + StrMgr.Get(870) + "？", delegate
						{
							// The card purchase is handed to UIShop.ClickBuyCardItem instead of a
							// request sent from here.
							this.mShopInstance.ClickBuyCardItem(this.config.mID);
						});
						this.mShopInstance.buyType = BuyType.Diamond;
					}
					else
					{
						this.mShopInstance.ClickBuyCardItem(this.config.mID);
						this.mShopInstance.buyType = BuyType.Coin;
					}
				}
			}
			else if (this.config.diamondNum > 0)
			{
				ShowTip.mInstance.ShowConsumeTip(StrMgr.Get(885) + " " + this.config.diamondNum + " " + StrMgr.Get(870) + "？", delegate
				{
					ClientNetMsg.MsgShoppingGoldStoreRequest msgShoppingGoldStoreRequest = new ClientNetMsg.MsgShoppingGoldStoreRequest();
					msgShoppingGoldStoreRequest.mItemPackageID = this.config.mID;
					ServerDataHandler.instance.SendMsg(msgShoppingGoldStoreRequest, true, true, true, 0);
				});
				this.mShopInstance.buyType = BuyType.Diamond;
			}
			else
			{
				// The coin-priced gold item shows dollarNum as its cost but sends the same request
				// as the diamond case.
				ShowTip.mInstance.ShowConsumeTip(StrMgr.Get(885) + " " + this.config.dollarNum + " " + StrMgr.Get(869) + "？", delegate
				{
					ClientNetMsg.MsgShoppingGoldStoreRequest msgShoppingGoldStoreRequest = new ClientNetMsg.MsgShoppingGoldStoreRequest();
					msgShoppingGoldStoreRequest.mItemPackageID = this.config.mID;
					ServerDataHandler.instance.SendMsg(msgShoppingGoldStoreRequest, true, true, true, 0);
				});
				this.mShopInstance.buyType = BuyType.Coin;
			}
			break;
		}
	}

	public void RenderSelf()
	{
		// Every item rendered here uses cost icon index 2 and the shop's diamond color, whatever
		// its tab.
		this.costIcon.sprite = this.mShopInstance.mSprite_Icon[2];
		// InTouch builds show the preformatted price string; other builds show moneyNum as a plain
		// number.
		if (StaticDataMgr.mInstance.eversionType == mEversionType.InTouch)
		{
			this.costNumber.text = this.config.moneyNumStr;
		}
		else
		{
			this.costNumber.text = this.config.moneyNum.ToString();
		}
		this.costNumber.color = this.mShopInstance.mColor_Diamond;
		this.number.gameObject.SetActive(true);
		this.number.text = "x" + this.config.basicDiamond.ToString();
		this.number.color = this.mShopInstance.mColor_Diamond;
		this.image.gameObject.SetActive(true);
		// The sprite tier follows diamondNum: up to 1200 gives index 0, and 5000 gives index 1. A
		// value above 103600 matches no branch, so the previous sprite is kept.
		if (this.config.diamondNum <= 1200)
		{
			this.image.sprite = MonoSingleton<UIShop>.Instance.mSprite_Diamond[0];
		}
		else if (this.config.diamondNum > 1200 && this.config.diamondNum <= 9000)
		{
			this.image.sprite = MonoSingleton<UIShop>.Instance.mSprite_Diamond[1];
		}
		else if (this.config.diamondNum > 9000 && this.config.diamondNum <= 39600)
		{
			this.image.sprite = MonoSingleton<UIShop>.Instance.mSprite_Diamond[2];
		}
		else if (this.config.diamondNum > 39600 && this.config.diamondNum <= 103600)
		{
			this.image.sprite = MonoSingleton<UIShop>.Instance.mSprite_Diamond[3];
		}
		this.image.SetNativeSize();
	}

	private void OnMouseEnter()
	{
		// mMouseIn follows whether the pointer is over this item's collider.
		this.mMouseIn = true;
	}

	private void OnMouseExit()
	{
		this.mMouseIn = false;
	}
}
