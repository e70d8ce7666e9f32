/*
 * Shows one recharge option from mConfig: its base diamonds, bonus diamonds and price. A buy click
 * in a TEST build starts a diamond purchase, and in a FORMAL build shows a locked-shop tip. Both
 * then record this option's id, object and Diamond type on Market.instance.
 */
using UnityEngine;
using UnityEngine.UI;
using MarketUI;

namespace MarketUI
{
	public class ChargeItem : MonoBehaviour 
	{
		public Image plusIcon;
        public Text BasicDiamondTxt;
		public Text PresentDiamondTxt;
		public Text moneyTxt;

		public ChargeConfig mConfig;

		void Start () 
		{
			
		}
		
		void Update () 
		{
		
		}

		public void RenderSelf()
		{
            BasicDiamondTxt.text = mConfig.basicDiamond.ToString();
			PresentDiamondTxt.text = mConfig.presentDiamond.ToString();
			// A bonus of 0 hides both the bonus text and its plus icon.
			if(PresentDiamondTxt.text == "0"){
				PresentDiamondTxt.gameObject.SetActive (false);
				plusIcon.gameObject.SetActive (false);
			}
			moneyTxt.text = mConfig.moneyNum.ToString();
		}

		public void ClickBuyBtn()
		{
			if (StaticDataMgr.mInstance.appType == StaticDataMgr.mAppType.TEST) {
				PayManager.mInstance.BuyDiamnod (mConfig.mID);
			} else if (StaticDataMgr.mInstance.appType == StaticDataMgr.mAppType.FORMAL) {
				Game.GameTip.instance.ShowTip (Game.ETipType.LockShop, 0);
			}
			Market.instance.buyID = mConfig.mID;
			Market.instance.buyObj = this.gameObject;
			Market.instance.buyType = BuyType.Diamond;
		}
	}
}
