/*
 * Declares callback delegate types and three interfaces. MoudleDelegate receives SDK init, login,
 * logout and payment outcomes. MoudleBase issues the SDK operations themselves. IUIBase is what a
 * screen implements so it can be restarted on a tab, expose its canvas object and quit. Every
 * MoudleDelegate handler parameter defaults to null, so callers may leave it out.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void InvokeCallBack(string param);
public delegate void EventCallBack(object param);

public delegate void OnScrollValueChangedCallBack(float value);

public delegate void TipCallback();

public delegate void NetMsgHandler(BaseCommon.MsgBase msg);

public interface MoudleDelegate
{
	void InitSdkSuccessHandler(object param = null);
	void InitSdkFailedHandler(object param = null);
	void LoginSuccessHandler(object[] param = null);
	void LoginFailedHandler(object param = null);
	void LogoutSuccessHandler(object param = null);
	void LogoutFailedHandler(object param = null);
	void PaySuccessHandler(object param = null);
	void PayCancelHandler(object param = null);
	void PayFailedHandler(object param = null);
}

public interface MoudleBase
{
	void InitSdk();
	void LoginGame();
	void ExitGmae();
	void LogoutGame();

	void CreateRole(object[] param = null);
	void EnterGame(object[] param = null);
	void UpdateRole(object[] param = null);
	void Paymoney(object[] param = null, object[] param1 = null);
	void Summit(object[] param = null);
}

public interface IUIBase
{
	/// <summary>
	/// A bare OnRestart() call passes tab 0, the EMPTY sentinel (-1) as the previous screen, and
	/// source tab 0.
	/// </summary>
	void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0);
	GameObject GetCanvasObj();
	void OnQuit();
}
