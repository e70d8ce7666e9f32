/*
 * Shows a waiting overlay during SDK payment and login requests, and shows tips for disconnection
 * and timeouts. In channel builds, Start subscribes pay success and login success to
 * MsgCountBegin, whose coroutine shows the overlay (mDelay) after about one second; pay cancel and
 * failure close it. Update raises the disconnect tip after the GameDisconnect event and hides the
 * overlay with a timeout tip after 60 seconds.
 */
using UnityEngine;
using System.Collections;
using Game;

public class MsgReceive : MonoBehaviour
{
	/// <summary>
	/// Kept false while CountTime loops; setting it true ends the loop.
	/// </summary>
	private bool isCount = true;//请求开始
	private bool isconnet = true;
	private bool isDone = false;//请求完成
	/// <summary>
	/// Shared by CountTime and the 60-second check in Update. CountTime resets it when it shows the
	/// overlay, so the timeout counts from then.
	/// </summary>
	private float timer;
	public GameObject delay;
	public GameObject Gametip;
	[HideInInspector]
	public static MsgReceive instance;
	private GameObject mDelay;

	private MsgReceive ()
	{
	}
	
	void Awake ()
	{
		instance = this;
		EventMgr.AddEventHandler ("GameDisconnect", BreakNet);
	}
	
	void Start ()
	{
		Init ();    // 初始化
		//所有Sdk相关注册
		switch (StaticDataMgr.mInstance.eversionType) {
		case mEversionType.Youyi:
		case mEversionType.Quick:
		case mEversionType.Xq:
		case mEversionType.YJ:
		case mEversionType.LorvitorPay:
		case mEversionType.YJ_YY:
		case mEversionType.NJ: //渠道版本
			{
				SdkDelegateMgr.mInstance.PayCancelDelegateHandler += MsgIsReceive;
				SdkDelegateMgr.mInstance.PayFailedDelegateHandler += MsgIsReceive;
				SdkDelegateMgr.mInstance.PaySuccessDelegateHandler += MsgCountBegin;
				SdkDelegateMgr.mInstance.LoginSuccessDelegateHandler += loginMsgCountBegin;
			}
			break;
		}
	}
	
	void OnDisable ()
	{
		EventMgr.RemoveEventHandler ("GameDisconnect", BreakNet);
	}
	
	//断开连接手册提示
	
	public void BreakNet (object args)
	{
		isconnet = false;
	}
	
	public void MsgCountBegin ()
	{  //请求开始
		isCount = false;
		isDone = false;
		StartCoroutine (CountTime ());
	}
	
	public void MsgIsReceive ()
	{  //请求结束
		MsgCountEnd ();
		CloseDelay ();
		isDone = true;
	}
	
	void Update ()
	{
		if (!isconnet) {
			Gametip.SetActive (true);
			Gametip.GetComponent<Game.GameTip> ().ShowTip (Game.ETipType.Disconnet);
			mDelay.SetActive (false);
			isconnet = true;
		}
		// An overlay still active while isDone is true closes about 2 seconds later; the Invoke is
		// scheduled again every frame until then.
		if (mDelay.activeSelf && isDone) {//请求接受成功，马上关闭tip蒙版
			Invoke ("MsgIsReceive", 2);
		}
		//超时60 关tip
		if (mDelay.activeSelf) {
			timer += Time.deltaTime;
			if (timer >= 60) {
				timer = 0;
				mDelay.SetActive (false);
				Game.GameTip.instance.ShowTip (ETipType.TimeOut);	
			}
		}  		
	}
	
	private void Init ()
	{
		// An object named TopTipAndEffect must exist in the scene to parent the overlay.
		GameObject gameObject = GameObject.Find ("TopTipAndEffect");
		mDelay = Instantiate (delay) as GameObject;
		mDelay.transform.SetParent (gameObject.transform);
		// After parenting, the local position is scaled down tenfold and the scale is set to fixed
		// values.
		mDelay.transform.localPosition /= 10;
		mDelay.transform.localScale = new Vector3 (100, 100, 10);
		mDelay.SetActive (false);
	}

	private IEnumerator CountTime ()
	{
		// Resumes after each physics step. With a 0.02-second step, about 50 passes exceed one
		// second.
		while (!isCount) {
			yield return new WaitForFixedUpdate ();
			timer += Time.deltaTime;
			if (timer > 1) {
				timer = 0;
				//开啦动画
				ShowDelay ();
				// Ends the loop after the overlay has been shown once.
				MsgCountEnd ();
			}
		}
	}

	private void ShowDelay ()
	{
		mDelay.SetActive (true);
	}
	
	private void CloseDelay ()
	{
		if (mDelay && mDelay.activeSelf) {
			mDelay.SetActive (false);
		}
	}

	private void MsgCountEnd ()
	{
		isCount = true;
	}

	public void ShowPvpTip (Game.ETipType type, long mID = 0)
	{
		Gametip.SetActive (true);
		Gametip.GetComponent<Game.GameTip> ().ShowTip (type, mID);
	}

	public void loginMsgCountBegin (string[] sid)
	{
		MsgCountBegin ();
	}
}
