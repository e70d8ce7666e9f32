/*
 * Controls which UI screens are active, using the systemUIs array indexed by UIID values plus a
 * few fixed slots. One main screen is tracked in mCurrentUIID, and one sub screen in mSubCurUIID,
 * with a one-deep back record in mLastSubUIID. Opening a sub screen turns on the camera blur,
 * records the visit and calls OnRestart on the screen's IUIBase. QuitCurSubUI stores a quit type
 * and calls OnQuit. SubUIElementMoveAction tweens an element and on completion calls SubUIAnimEnd,
 * which acts on that stored type. Update polls Escape each frame to close sub screens or start a
 * channel-specific quit.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using System.Collections.Generic;

public class MenuMgr : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so if more than one MenuMgr exists, the last to wake is the one reached
	/// through this field.
	/// </summary>
	public static MenuMgr instance = null;
	/// <summary>
	/// EMPTY means no main screen is open yet, and SwitchUIByID then has nothing to hide.
	/// </summary>
	private UIID mCurrentUIID = UIID.EMPTY;

	public void OnInitTransfrom (GameObject go)
	{
		// Copies this object's local x and y with z set to zero; both are local values, so they
		// line up on screen only when the two objects share a parent space.
		go.transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0);
		go.transform.localRotation = Quaternion.Euler (Vector3.zero);
	}

	/// <summary>
	/// 当前子UI是否存在，对退出提示的消失提供依据
	/// </summary>
	public bool IsSubUIExist()
	{
		// Any value other than EMPTY counts as open, including NOTEMPTY.
		if (mSubCurUIID != UIID.EMPTY) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// 跳转主UI
	/// </summary>
	public void SwitchUIByID (UIID toUIID)
	{
		// Returning early also skips OnRestart and the visit record, so reselecting the current
		// screen does not reset it.
		if (toUIID == mCurrentUIID) { //如果目标和当前UI相同的话就退出
			return;
		}
		
		if (mCurrentUIID != UIID.EMPTY) {
			systemUIs [(int)mCurrentUIID].SetActive (false);
		}
		
		mCurrentUIID = toUIID;

		//记录访问
		GameStatistics.mInstance.VisitInterface ((EGameInterface)mCurrentUIID);
		systemUIs [(int)mCurrentUIID].SetActive (true);
		if (systemUIs [(int)mCurrentUIID].GetComponent<IUIBase> () != null) {
			systemUIs [(int)mCurrentUIID].GetComponent<IUIBase> ().OnRestart (0, UIID.EMPTY, 0);
		}
		// Map panning is re-enabled on returning to BAR unless a BUILD sub screen is still open
		// over it.
		if (mCurrentUIID == UIID.BAR && mSubCurUIID != UIID.BUILD) {
			FirstGoToMap.canMoveView = true;
		}
	}

	public GameObject GetCurSysUI ()
	{
		return systemUIs [((int)mCurrentUIID)];
	}

	public UIID GetCurSysId ()
	{
		return mCurrentUIID;
	}

	public UIID GetCurSubSysID ()
	{
		return mSubCurUIID;
	}

	public GameObject GetCurSubSysUI ()
	{
		// Returns null when no sub screen is open, so callers can test for that case.
		if (mSubCurUIID != UIID.EMPTY) {
			return systemUIs [(int)mSubCurUIID];
		} else {
			return null;
		}
	}

	/// <summary>
	/// 跳转回上一个父UI界面
	/// </summary>
	public void QuitCurSubUI (UIQuitType qType, UIID toUIID = UIID.EMPTY)
	{
		if (mSubCurUIID == UIID.EMPTY) {
			return;
		}

		// Only a real target overwrites the queued screen; a plain quit leaves an earlier queued
		// value in place.
		if (toUIID != UIID.EMPTY) {
			mNextSubCurUIID = toUIID;
		}
		// Read later by SubUIAnimEnd: Q_MAIN closes the sub screen, Q_AREA opens mNextSubCurUIID.
		mUIQuitType = qType;//设置退出方式
		systemUIs [(int)mSubCurUIID].GetComponent<IUIBase> ().OnQuit ();
		// A plain quit back to the map restores panning, clicking and the top item counts. A quit
		// that queues another screen leaves them unchanged.
		if (toUIID == UIID.EMPTY) {
			FirstGoToMap.canMoveView = true;
			FirstGoToMap.canClick = true;
			TopItemNumber.instance.ItemNumberShow (true);
		}
	}

	/// <summary>
	/// Disables the current sub UI.
	/// </summary>
	public void DisableCurSubUI (UIID tweenUIID = UIID.EMPTY)
	{
		if (mSubCurUIID != UIID.EMPTY) {
			// Blur goes off only when there is no previous sub screen to fall back to, because a
			// restored screen still sits over the map.
			if (mLastSubUIID == UIID.EMPTY) {
				ChangeCameraDimEffect (false);
			}
			systemUIs [(int)mSubCurUIID].SetActive (false);
			// Panning resumes only when no daily reward is pending, no anti tip is shown, the
			// closing screen is not BUILD and no earlier screen will reopen.
			if (!DailyLoginRewardMgr.GetInstance ().ExistReward () && !DevelopEngine.MonoSingleton<UIAnti>.Instance.mIsAntiTipShow
			    && mSubCurUIID != UIID.BUILD && mLastSubUIID == UIID.EMPTY) {
				FirstGoToMap.canMoveView = true;
			}
			if (TaskTipMgr.instance.haveCompleteTask && mLastSubUIID == UIID.EMPTY) {
				TaskTipMgr.instance.ShowTaskTip ();
			}

			// Provides one level of back. For example, map then Bag then HERO stores Bag as last;
			// closing HERO reopens Bag and clears the record, and closing Bag then returns to
			// tweenUIID, which is EMPTY by default.
			if (mLastSubUIID != UIID.EMPTY) {
				systemUIs [(int)mLastSubUIID].SetActive (true);
				mSubCurUIID = mLastSubUIID;

				// Only these four screens are refreshed when restored; others reappear with
				// whatever state they had when hidden.
				if (mLastSubUIID == UIID.Bag || mLastSubUIID == UIID.MARKET || mLastSubUIID == UIID.DRUG || mLastSubUIID == UIID.HERO) {
					systemUIs [(int)mLastSubUIID].GetComponent<IUIBase> ().OnRestart (0, UIID.EMPTY, 0);
				}
				mLastSubUIID = UIID.EMPTY;
			} else {
				mSubCurUIID = tweenUIID;
			}								
		}		
	}

	public void GoToNextSubUI ()
	{
		SwitchToSubUIByID (mNextSubCurUIID);
		// Cleared so a queued target is used once.
		mNextSubCurUIID = UIID.EMPTY;
	}
	
	/// <summary>
	/// 跳转子UI
	/// </summary>
	public void SwitchToSubUIByID (UIID toUIID, int tabIndex = 0, UIID fromUIID = UIID.EMPTY, int fromTabIndex = 0)
	{
		// Blur is switched on for every sub screen, including BAR.
		ChangeCameraDimEffect (true);
		// Closes an open all-settings panel first; the instance test covers the case where the
		// UIMenuList singleton is absent.
		if (DevelopEngine.MonoSingleton<UIMenuList>.Instance && DevelopEngine.MonoSingleton<UIMenuList>.Instance.allSetIsOpen) {
			DevelopEngine.MonoSingleton<UIMenuList>.Instance.ClickAllSettings ();
		}
		if (toUIID == UIID.BAR) {
			FirstGoToMap.canMoveView = true;
			if (TaskTipMgr.instance.haveCompleteTask) {
				TaskTipMgr.instance.ShowTaskTip ();
			}
		} else {
			FirstGoToMap.canMoveView = false;
		}
		// NOTEMPTY is excluded along with EMPTY, so neither is used here as an index to hide.
		if (mSubCurUIID != UIID.EMPTY && mSubCurUIID != UIID.NOTEMPTY) { //反复回车提前关闭界面
			systemUIs [(int)mSubCurUIID].SetActive (false);
		}
		// Reopening the same screen keeps the old back record, so a screen never becomes its own
		// back target.
		if (toUIID != mSubCurUIID) {
			mLastSubUIID = mSubCurUIID;
		}
		mSubCurUIID = toUIID;
		if (mSubCurUIID != mCurrentUIID) {//如果与当前欧冠父界面相同说明不记录子界面的访问
			//记录访问
			GameStatistics.mInstance.VisitInterface ((EGameInterface)mSubCurUIID);
		}
		systemUIs [(int)mSubCurUIID].SetActive (true);
		if (BarUI.Bar.instance.allSetIsOpen) {
			BarUI.Bar.instance.ClickAllSettings ();
		}
		// Screens without IUIBase are only activated; those with it receive the tab and where the
		// call came from.
		if (systemUIs [(int)mSubCurUIID].GetComponent<IUIBase> () != null) {
			systemUIs [(int)mSubCurUIID].GetComponent<IUIBase> ().OnRestart (tabIndex, fromUIID, fromTabIndex);
		}		
	}

	/// <summary>
	/// 显示topmenu
	/// </summary>
	public void ShowTopMenu (int tabIndex = 0)
	{
		// Slot 11 is fixed by array position, as are 12, 13 and 20 below. Reordering systemUIs in
		// the inspector changes which object these methods touch.
		systemUIs [11].SetActive (true);
		systemUIs [11].GetComponent<IUIBase> ().OnRestart (tabIndex, UIID.EMPTY, 0);
	}
	
	/// <summary>
	/// 关闭topmenu
	/// </summary>
	public void CloseTopMenu ()
	{
		systemUIs [11].SetActive (false);
	}

	/// <summary>
	/// 返回topMenu是否已经开启.
	/// </summary>
	/// <returns><c>true</c>, if top menu active was ised, <c>false</c> otherwise.</returns>
	public bool IsTopMenuActive ()
	{
		// activeInHierarchy is also false when a parent object is inactive.
		return systemUIs [11].activeInHierarchy;
	}

	/// <summary>
	/// 子UI滑动调用的方法
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="position">Position.</param>
	public void SubUIElementMoveAction (GameObject target, Vector3 position)
	{
		// iTween moves the target over 0.33 seconds, then calls SubUIAnimEnd by name on this
		// object, so renaming that method would stop the callback.
		Hashtable hash = new Hashtable ();
		hash.Add ("position", position);
		hash.Add ("time", 0.33f);
		hash.Add ("oncompletetarget", this.gameObject);
		hash.Add ("oncomplete", "SubUIAnimEnd");
		iTween.MoveTo (target, hash);
	}

	/// <summary>
	/// 子UI动画结束后调用的方法
	/// </summary>
	public void SubUIAnimEnd ()
	{
		// Any other quit type does nothing. The reset to Q_NULL means a later tween not started by
		// a quit has no effect.
		if (mUIQuitType == UIQuitType.Q_MAIN) {
			DisableCurSubUI ();
		} else if (mUIQuitType == UIQuitType.Q_AREA) {
			GoToNextSubUI ();			
		} 
		mUIQuitType = UIQuitType.Q_NULL;
	}
	
	/// <summary>
	/// 打开cd详细
	/// </summary>
	public void ActiveCardDetailUI ()
	{
		systemUIs [12].SetActive (true);
	}
	
	/// <summary>
	/// 关闭rd详细
	/// </summary>
	public void CloseCardDetail ()
	{
		systemUIs [12].SetActive (false);
	}

	/// <summary>
	/// 获取卡牌详细界面的激活情况
	/// </summary>
	public bool GetCardDetailUIEnable ()
	{
		return systemUIs [12].activeInHierarchy;
	}

	/// <summary>
	/// 打开设置界面
	/// </summary>
	public void OpenSetMenu ()
	{
		systemUIs [13].SetActive (true);
		systemUIs [13].GetComponent<IUIBase> ().OnRestart (0, UIID.EMPTY, 0);
	}
	
	/// <summary>
	/// 关闭设置界面
	/// </summary>
	public void SetMenuDisable ()
	{
		systemUIs [13].SetActive (false);
	}
	
	/// <summary>
	/// 获取设置界面的开启状态
	/// </summary>
	public bool GetSetMenuUIEnable ()
	{
		return systemUIs [13].activeInHierarchy;
	}
	
	public void SetOpenTitleBackground (bool state)
	{
	}
	
	public void SetOpeningTitle (bool state)
	{
	}
	
	public void OpenDailyLoginReward ()
	{
		systemUIs [20].SetActive (true);
		systemUIs [20].GetComponent<IUIBase> ().OnRestart (0, UIID.EMPTY, 0);
	}
	
	public void CloseDailyLoginReward ()
	{
		// OnQuit runs while the object is still active, before it is hidden.
		systemUIs [20].GetComponent<IUIBase> ().OnQuit ();
		systemUIs [20].SetActive (false);
	}

	/// <summary>
	/// Gets the UI active state.
	/// </summary>
	public bool UIIsActive (UIID mid)
	{
		return systemUIs [((int)mid)].activeInHierarchy;
	}

	/// <summary>
	/// 开关相机模糊效果
	/// </summary>
	public void ChangeCameraDimEffect (bool trigger)//打开二级界面调用
	{
		// mBlur must be assigned, because Awake calls this before any screen opens.
		mBlur.enabled = trigger;
	}

	/// <summary>
	/// 检测返回键是否被按下.
	/// </summary>
	void CheckPhoneBackButton ()
	{
		// On Android the back button arrives as Escape.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Back is ignored entirely on these three sub screens.
			if (GetCurSubSysID () == UIID.BUILD || GetCurSubSysID () == UIID.CREATEPLAYER || GetCurSubSysID () == UIID.PVP) {
				return;
			}
			if (GetCurSubSysID () == UIID.EMPTY) {
				// With no sub screen open, the response depends on the build channel; IOS and
				// Google builds do nothing.
				switch (StaticDataMgr.mInstance.eversionType) {
				case mEversionType.IOS:
				case mEversionType.Google:
					break;
				case mEversionType.TapTap:
					Game.GameTip.instance.ShowTip (Game.ETipType.QuitGame);
					break;
				case mEversionType.Youyi:
					Game.GameTip.instance.ShowTip (Game.ETipType.QuitGame);
					break;
				case mEversionType.Quick:
					MoudleQuick.mInstance.ExitGmae ();
					break;
				case mEversionType.Xq:
					Game.GameTip.instance.ShowTip (Game.ETipType.QuitGame);
					break;
				case mEversionType.YJ:
					MoudleYJSDK.mInstance.ExitGmae ();
					break;
				case mEversionType.YJ_YY:
					MoudleYJSDK.mInstance.ExitGmae ();
					break;
				case mEversionType.Banshu:
					Game.GameTip.instance.ShowTip (Game.ETipType.QuitGame);
					break;
				case mEversionType.LorvitorPay:
					ChannelsSdkMgr.GetInstance ().ExitGame ();
					break;
				}
			} else {
				// Otherwise the sub screen closes at once, with no tween and no OnQuit call.
				DisableCurSubUI ();
			}
		}
	}

	/// <summary>
	/// Indexed by (int)UIID and by the fixed slots used above; null slots are allowed.
	/// </summary>
	public GameObject[] systemUIs;

	private UIID mSubCurUIID = UIID.EMPTY;
	/// <summary>
	/// Target queued by QuitCurSubUI and opened by GoToNextSubUI after a Q_AREA tween.
	/// </summary>
	private UIID mNextSubCurUIID = UIID.EMPTY;
	private UIID mLastSubUIID = UIID.EMPTY;
	/// <summary>
	/// Set by QuitCurSubUI and read, then reset, by SubUIAnimEnd.
	/// </summary>
	private UIQuitType mUIQuitType;

	public bool isVRFlagf;
	public UnityStandardAssets.ImageEffects.Blur mBlur;

	private void Awake ()
	{
		instance = this;
		// Stores the inspector flag as 0 or 1 in PlayerPrefs.
		if (!isVRFlagf) { //是否开启VR模式
			PlayerPrefs.SetInt ("isVRFlagf", 0);
		} else {
			PlayerPrefs.SetInt ("isVRFlagf", 1);
		}
		ChangeCameraDimEffect (false);
	}

	void Start ()
	{
		// Hides every assigned screen at start, so screens appear only through the methods above.
		foreach (GameObject g in systemUIs) {
			if (g != null) {
				g.SetActive (false);
			}
		}
	}

	void Update ()
	{
		CheckPhoneBackButton();
	}

	public GameObject[] mNeedInitUI;
	//首次进入游戏提前初始化子界面
	public void InitUISystemOnFirst ()
	{
		// An empty array skips the loading background entirely.
		if (mNeedInitUI.Length > 0) {
			ShowTip.mInstance.ShowLoadUserInfoBG (true);
			StartCoroutine (InitUI ());
		}
	}

	private IEnumerator InitUI ()
	{
		// Each object is shown for 0.1 seconds so that its enable-time setup runs, then hidden.
		// Five objects keep the loading background up for about 0.5 seconds.
		foreach (GameObject obj in mNeedInitUI) {
			obj.SetActive (true);
			yield return new WaitForSeconds (0.1f);
			obj.SetActive (false);
		}
		ShowTip.mInstance.ShowLoadUserInfoBG (false);
	}
}
