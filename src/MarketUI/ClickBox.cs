/*
 * Opens the card detail view that lists a shop package's items when this object is clicked.
 * touchin follows the pointer through OnMouseEnter and OnMouseExit, and a release counts only if
 * the pointer is still over the object and barely moved since OnMouseDown. MConfig must be set
 * before a click, because its packageID selects the package.
 */
using System.Collections.Generic;
using UnityEngine;
using DetailUI;

namespace MarketUI
{
	public class ClickBox : MonoBehaviour
	{
		ShopConfigData mConf;
		public int mProtoID;

		bool touchin = false;
		Vector3 startPos;
		List<int> mGetItemID = new List<int> ();


		public ShopConfigData MConfig 
		{ 
			get { 
				return mConf;
			} 
			set { 
				mConf = value;
			} 
		}

		public bool isDrug = true;

		// Use this for initialization
		void Start () 
		{
		}
		
		// Update is called once per frame
		void Update () 
		{
		}

		public void OnMouseDown()
		{
			startPos = startPos = Input.mousePosition;
		}

		public void OnMouseUp()
		{
			// The threshold is 0.33 screen pixels on either axis, so a release even 1 pixel from
			// the press is ignored as a drag.
			if (Mathf.Abs (Input.mousePosition.x - startPos.x) > 0.33f
			    || Mathf.Abs (Input.mousePosition.y - startPos.y) > 0.33f) 
				return;
			if(touchin==true){ 
				// The list is cleared on every accepted click so that ids from an earlier package
				// do not carry over.
				mGetItemID.Clear ();
				if (MenuMgr.instance.GetCardDetailUIEnable ()) {
					return;
				}
				MenuMgr.instance.ActiveCardDetailUI ();
				// All packages are scanned, and each one whose id matches packageID adds its items
				// and shows the tip.
				foreach (ShopPackageData pd in StaticDataMgr.mInstance.ShopPackageDataMap.Values) {
					if (pd.mID == mConf.packageID) {
						for (int i = 0; i < pd.itemIDList.Count; i++) {
							// An item id of -1 stands for a whole category and is expanded to
							// every entry in the table chosen by the item type. Types with no case
							// add nothing.
							if (pd.itemIDList [i] != -1)
								mGetItemID.Add (pd.itemIDList [i]);
							else {
								switch (pd.itemTypeList [i]) {
								case 5://随从
									foreach (ShopFollowerData fd in StaticDataMgr.mInstance.ShopFollowerDataMap.Values)
										mGetItemID.Add (fd.mID);
									break;
								case 6://药水
									foreach (DrugConfigData dd in StaticDataMgr.mInstance.drugConfigDataMap.Values)
										mGetItemID.Add (dd.mID);
									break;
								case 7:
									foreach (MaterialData dd in StaticDataMgr.mInstance.materialDataMap.Values)
										mGetItemID.Add (dd.mID);
									break;
								case 13:
									foreach (ShopEliteData dd in StaticDataMgr.mInstance.shopEliteDataMap.Values)
										mGetItemID.Add (dd.mID);
									break;
								default:
									break;
								}
							}
						}
						CardDetail.instance.ShowBoxItemsTip (mGetItemID);
					}
				}
			}
		}

		public void OnMouseEnter()
		{
			touchin = true;
		}

		public void OnMouseExit()
		{
			touchin = false;
		}
	}
}
