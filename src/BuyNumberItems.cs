/*
 * Shows the total price for buying some quantity of a shop item from the static shopConfig, which
 * must be set before the object is enabled. Enabling picks coin pricing when consume_coin is
 * nonzero and diamond pricing otherwise, then calls FreshCost. Disabling resets the quantity to 1,
 * both totals to 0, and hides both cost panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyNumberItems : MonoBehaviour {

	public enum CostType
	{
		Coin,
		Diamond
	}

	public Text number;

	public GameObject cost_Coin;
	public Text coinCost;
	public GameObject cost_Diamond;
	public Text diamondCost;
	public static ShopConfigData shopConfig;

	CostType curCostType;

	void OnEnable(){
		if (shopConfig.consume_coin != 0) {
			curCostType = CostType.Coin;
		}else{
			curCostType = CostType.Diamond;
		}

		FreshCost();
	}

	void OnDisable(){
		InitNumber();
	}
	
	void CheckItemAndChange()
	{
	}

	void InitNumber()
	{
		number.text = "1";
		coinCost.text = "0";
		diamondCost.text = "0";
		cost_Coin.SetActive(false);
		cost_Diamond.SetActive(false);
	}

	public void FreshCost()
	{
		switch (curCostType) {
		case CostType.Coin:
			cost_Coin.SetActive(true);
			// The total is the quantity times the unit price, so "3" with consume_coin 20 shows
			// "60"; number.text must parse as an integer.
			coinCost.text = (int.Parse (number.text) * shopConfig.consume_coin).ToString ();
			break;
		case CostType.Diamond:
			cost_Diamond.SetActive (true);
			diamondCost.text = (int.Parse (number.text) * shopConfig.consume_diamond).ToString ();
			break;
		default:
			break;
		}
	}
}
