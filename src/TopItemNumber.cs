/*
 * Shows the local player's money and dollar counts as coin and diamond text labels, and sends the
 * add buttons to the market. The counts refresh each time the object is enabled and each time
 * OnRestart is called. Awake stores the most recently awakened instance in the static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopItemNumber : MonoBehaviour, IUIBase
{
	public static TopItemNumber instance;
	public Text text_Coin;
	public Text text_Diamond;

	void Awake()
	{
		instance = this;
		Init ();
	}

	void OnEnable()
	{
		FreshNumber();
	}

	public void Init()
	{

	}

	public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
	{
		FreshNumber();
	}

	public GameObject GetCanvasObj()
	{
		return null;
	}

	public void OnQuit()
	{
	}

	public void FreshNumber()
	{
		var localAcc = PlayerMgr.GetInstance().mLocalPlayer.GetAccount();
		// With no account the labels are left untouched and keep their previous text.
		if (localAcc == null)
		{
			return;
		}

		FreshCoinNumber(localAcc.mMoney.ToString());
		FreshDiamondNumber(localAcc.mDollar.ToString());
	}

	void FreshCoinNumber(string coinNumber)
	{
		// An unassigned or inactive label is skipped, so it shows a stale value until a later
		// refresh while it is active.
		if (text_Coin && text_Coin.gameObject.activeInHierarchy)
		{
			text_Coin.text = coinNumber;
		}
	}

	void FreshDiamondNumber(string diamondNumber)
	{
		if (text_Diamond && text_Diamond.gameObject.activeInHierarchy)
		{
			text_Diamond.text = diamondNumber;
		}
	}

	public void ItemNumberShow(bool isShow)
	{
		this.gameObject.SetActive (isShow);
	}

	public void ClickAddDiamond()
	{
		MenuMgr.instance.SwitchToSubUIByID (UIID.MARKET);
		UIShop.Instance.SwitchShopType (ShopType.Diamond);
	}

	public void ClickAddMoney()
	{
		MenuMgr.instance.SwitchToSubUIByID (UIID.MARKET);
		UIShop.Instance.SwitchShopType (ShopType.Card);
	}

	public void ClickAddDiamondInChapter()
	{
        // Unlike the other two handlers, this loads the Menu scene and passes the UI ids along
        // instead of switching sub-UI in place, and it sets no shop type.
        GSceneMgr.instance.GoToNextScene ("Menu", UIID.BAR, UIID.MARKET, true);
	}
}
