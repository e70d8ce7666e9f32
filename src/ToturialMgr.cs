/*
 * Runs a step-by-step guided tutorial. When a configured start event fires, TriggerEvent finds the
 * matching step in the static tutorial table, builds a chain of its group's steps keyed by part
 * ID, and presents the step in one of three modes: button (type 0), screen (type 1) or animation
 * (type 2). Button steps clone the real target onto an overlay so the clone takes the click;
 * screen steps show a dialog with or without an arrow; animation steps activate one of the
 * mAnimation objects. mCurToturial is the shared cursor: each presenter starts its display
 * coroutine with the current step, then follows mNextPartID through ToturialDicBaseNextId, and a
 * next ID of 0 ends the chain. Three overlay roots are shown or hidden by scaling them to 1 or 0,
 * and each of SwitchToturialBack's four cases leaves at most one of them visible.
 */
using System.Collections;
using System.Collections.Generic;
using DevelopEngine;
using Game;
using GlobalDefine;
using UnityEngine;
using UnityEngine.UI;

public class ToturialMgr : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it holds whichever instance woke last.
	/// </summary>
	public static ToturialMgr mInstance;

	public Camera mCamera3D;

	public Camera mCameraUI;

	/// <summary>
	/// Anchors matched by name against a step's mToturialBtnName to place screen-mode arrows and
	/// dialogs; when several entries share that name, the last one in the array wins.
	/// </summary>
	public GameObject[] mCardPos;

	/// <summary>
	/// SwitchToturialBack and HideToturial deactivate every entry; ShowDrapTypeMgr then activates
	/// only the one named by the step.
	/// </summary>
	public GameObject[] mAnimation;

	public int mCardPosIndex;

	/// <summary>
	/// Overlay for button steps. Its first grandchild parents both the cloned buttons and the arrow
	/// in ShowArrowTypeMgr.
	/// </summary>
	public GameObject mToturialBtnBack;

	/// <summary>
	/// Overlay for type 2 steps; ShowDrapTypeMgr parents the arrow to its first grandchild.
	/// </summary>
	public GameObject mToturialDrapBack;

	/// <summary>
	/// Overlay for type 1 steps. ShowArrowScreenPosTypeMgr parents the arrow to its first child,
	/// and ShowNoArrowTypeMgr to its first grandchild.
	/// </summary>
	public GameObject mToturialScreenBack;

	/// <summary>
	/// Step being presented and cursor through the chain. It is set by the event match in
	/// GetToturialDicBaseEvent and advanced through ToturialDicBaseNextId using mNextPartID.
	/// </summary>
	public ToturialData mCurToturial;

	/// <summary>
	/// Step whose arrow ClickScreenHaveArrow has already shown. The first call for a step shows it,
	/// the second completes it, and completion resets this to null.
	/// </summary>
	public ToturialData mCurToturialBuf;

	public Dictionary<int, ToturialData> ToturialDicBaseEvent = new Dictionary<int, ToturialData>();

	/// <summary>
	/// Config entries of the current group, in the config map's enumeration order; cleared and
	/// refilled on every trigger.
	/// </summary>
	public List<ToturialData> ToturialDataList = new List<ToturialData>();

	/// <summary>
	/// Maps part ID to step for the chain that starts at the triggering step. The indexer throws
	/// KeyNotFoundException when asked for a next ID that is not in the chain.
	/// </summary>
	public Dictionary<int, ToturialData> ToturialDicBaseNextId = new Dictionary<int, ToturialData>();

	/// <summary>
	/// Group of the last step matched by a start event; it survives between triggers and filters
	/// ToturialDataList.
	/// </summary>
	public short mCurrentGroupID;

	public short mCurrentpartID;

	/// <summary>
	/// Clone currently on the button overlay; SkipNextStep destroys it when it is clicked.
	/// </summary>
	public GameObject mCurrentBtn;

	public GameObject mCurrentFind;

	public string mEventStr = string.Empty;

	/// <summary>
	/// Holds the arrow icon and dialog. It is re-parented to whichever overlay the step uses and
	/// hidden by scaling it to 0.
	/// </summary>
	public GameObject ArrowRoot;

	public Image mDialogBg;

	public Image mArrowIcon;

	public Text mDialogText;

	public Transform m3DTargetPos;

	public Transform mScreenPos;

	public Transform mScreenPosCenter;

	/// <summary>
	/// Hidden when a triggered step belongs to StageMgr's skip group; it may be left unassigned.
	/// </summary>
	public GameObject mSkipBtn;

	public Text text1;

	/// <summary>
	/// On-screen size of the clone, which is its rect size times its local scale; ShowArrowTypeMgr
	/// uses half of it to push the arrow to the clone's edge.
	/// </summary>
	public Vector2 BtnWandH = Vector2.zero;

	public GameObject mHeroCard;

	public GameObject mDrugCard;

	public GameObject[] mTargetBtn;

	/// <summary>
	/// Active overlay: 1 button, 2 screen, 3 animation, 0 none.
	/// </summary>
	public int mTouchType;
	public static class MOUSE_TYPE { public const int MT_UP = 0; }

	/// <summary>
	/// Subscribes TriggerEvent once per config entry that has a start event, so StaticDataMgr must
	/// already be loaded. It also routes the SDK logout delegate to LogoutGame.
	/// </summary>
	public void Start()
	{
		foreach (KeyValuePair<int, ToturialData> item in StaticDataMgr.mInstance.toturialConfigDataMap)
		{
			if (item.Value.mStartEvent != null)
			{
				EventMgr.AddEventHandler(item.Value.mStartEvent, TriggerEvent);
			}
		}
		SdkDelegateMgr.mInstance.LogoutSuccessDelegateHandler += LogoutGame;
	}

	public void Awake()
	{
		mInstance = this;
	}

	private void OnEnable()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Walks the same map with the same null filter as Start, so every subscription made there is
	/// removed.
	/// </summary>
	private void OnDestroy()
	{
		foreach (KeyValuePair<int, ToturialData> item in StaticDataMgr.mInstance.toturialConfigDataMap)
		{
			if (item.Value.mStartEvent != null)
			{
				EventMgr.RemoveEventHandler(item.Value.mStartEvent, TriggerEvent);
			}
		}
	}

	/// <summary>
	/// Collapses all three overlays; unlike HideToturial it leaves mTouchType and the animation
	/// objects as they are.
	/// </summary>
	public void LogoutGame()
	{
		mToturialBtnBack.transform.localScale = new Vector3(0f, 0f, 0f);
		mToturialScreenBack.transform.localScale = new Vector3(0f, 0f, 0f);
		mToturialDrapBack.transform.localScale = new Vector3(0f, 0f, 0f);
	}

	/// <summary>
	/// Chooses the overlay: 0 button, 1 screen, 2 animation, 3 none, and mTouchType follows (1, 2,
	/// 3, 0). Nothing happens while the current step is in StageMgr's skip group. Any other type
	/// value leaves the scales and mTouchType alone but still hides the animations.
	/// </summary>
	public void SwitchToturialBack(short type)
	{
		if (mCurToturial != null && mCurToturial.mCurrentGroupID == StageMgr.GetInstance().mSkipTutorialGroupID)
		{
			return;
		}
		switch (type)
		{
		case 0:
			mToturialBtnBack.transform.localScale = new Vector3(1f, 1f, 1f);
			mToturialScreenBack.transform.localScale = new Vector3(0f, 0f, 0f);
			mToturialDrapBack.transform.localScale = new Vector3(0f, 0f, 0f);
			mTouchType = 1;
			break;
		case 1:
			mToturialBtnBack.transform.localScale = new Vector3(0f, 0f, 0f);
			mToturialScreenBack.transform.localScale = new Vector3(1f, 1f, 1f);
			mToturialDrapBack.transform.localScale = new Vector3(0f, 0f, 0f);
			mTouchType = 2;
			break;
		case 2:
			mToturialBtnBack.transform.localScale = new Vector3(0f, 0f, 0f);
			mToturialScreenBack.transform.localScale = new Vector3(0f, 0f, 0f);
			mToturialDrapBack.transform.localScale = new Vector3(1f, 1f, 1f);
			mTouchType = 3;
			break;
		case 3:
			mToturialBtnBack.transform.localScale = new Vector3(0f, 0f, 0f);
			mToturialScreenBack.transform.localScale = new Vector3(0f, 0f, 0f);
			mToturialDrapBack.transform.localScale = new Vector3(0f, 0f, 0f);
			mTouchType = 0;
			break;
		}
		// Every switch deactivates all animations, so ShowDrapTypeMgr must call this before
		// activating its own.
		GameObject[] array = mAnimation;
		foreach (GameObject gameObject in array)
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same result as type 3 in SwitchToturialBack, but without the skip-group check.
	/// </summary>
	public void HideToturial()
	{
		mToturialBtnBack.transform.localScale = new Vector3(0f, 0f, 0f);
		mToturialScreenBack.transform.localScale = new Vector3(0f, 0f, 0f);
		mToturialDrapBack.transform.localScale = new Vector3(0f, 0f, 0f);
		mTouchType = 0;
		GameObject[] array = mAnimation;
		foreach (GameObject gameObject in array)
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Handler for every configured start event. args.ToString() is used as the event name, so
	/// events are fired with their own name as the argument, as the FireEvent calls here do. Only
	/// steps with mTriggerType 0 are presented immediately; the others just become mCurToturial.
	/// </summary>
	public void TriggerEvent(object args)
	{
		GetToturialDicBaseEvent(args.ToString());
		if (mCurToturial.mStartEvent == "Event_SkillCard")
		{
			Game.GameLogic.mInstance.localPlayerinfo.HandCard[4].GetComponent<BoxCollider>().enabled = true;
		}
		if (mCurToturial.mTriggerType == 0)
		{
			// Button steps show their clone after mSkipTime seconds.
			if (mCurToturial.mToturialType == 0)
			{
				StartCoroutine(CloneTargetBtn(mCurToturial.mToturialBtnName, mCurToturial.mSkipTime));
			}
			else if (mCurToturial.mToturialType == 1)
			{
				// Icon position 0 means no arrow; 1 to 4 pick a side in ArrowRootMgr.
				if (mCurToturial.mToturialIconPos == 0)
				{
					ClickScreen();
				}
				else
				{
					ClickScreenHaveArrow();
				}
			}
			else if (mCurToturial.mToturialType == 2)
			{
				ShowAnimation();
			}
		}
	}

	private void ShowAnimation()
	{
		if (base.gameObject.activeInHierarchy)
		{
			DrapAniScreen();
		}
	}

	/// <summary>
	/// The cursor advances only for a nonzero mNextPartID; on the last step (0) mCurToturial stays
	/// where it is.
	/// </summary>
	public void DrapAniScreen()
	{
		if (base.gameObject.activeInHierarchy)
		{
			StartCoroutine(ShowDrapTypeMgr(mCurToturial));
			// The coroutine has already started with the step as it was before advancing, because
			// the argument is captured at the call.
			if (mCurToturial.mNextPartID != 0)
			{
				mCurToturial = ToturialDicBaseNextId[mCurToturial.mNextPartID];
			}
		}
	}

	/// <summary>
	/// Shows the current step without an arrow and moves the cursor at once, so the next call
	/// presents the following step.
	/// </summary>
	public void ClickScreen()
	{
		if (!base.gameObject.activeInHierarchy || mCurToturial == null)
		{
			return;
		}
		StartCoroutine(ShowNoArrowTypeMgr(mCurToturial));
		if (mCurToturial.mNextPartID != 0)
		{
			mCurToturial = ToturialDicBaseNextId[mCurToturial.mNextPartID];
		}
		// Hidden right away; ShowNoArrowTypeMgr scales it back to 1 after its 0.3 s wait when an
		// anchor is found.
		ArrowRoot.transform.localScale = new Vector3(0f, 0f, 0f);
	}

	/// <summary>
	/// Two-phase handler for arrow screen steps. The first call for a step shows its arrow and
	/// keeps the cursor. A second call for the same step closes the overlay, fires the follow-up
	/// event tied to that step and advances. Some start events close the guide on any call and
	/// return without advancing.
	/// </summary>
	public void ClickScreenHaveArrow()
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		if (mCurToturial == null)
		{
			return;
		}
		if (mCurToturial.mStartEvent == "Event_FightingDone")
		{
			SwitchToturialBack(3);
			ArrowRoot.transform.localScale = Vector3.zero;
			return;
		}
		if (mCurToturial.mStartEvent == "Event_GuideSkillTip")
		{
			SwitchToturialBack(3);
			ArrowRoot.transform.localScale = Vector3.zero;
			EventMgr.FireEvent("Event_GuideSkillBack", "Event_GuideSkillBack");
			return;
		}
		GameObject Pos = new GameObject();
		GameObject[] array = mCardPos;
		foreach (GameObject cardPos in array)
		{
			Debug.Log(cardPos.name.CompareTo(mCurToturial.mToturialBtnName).ToString());
			if (cardPos.name.CompareTo(mCurToturial.mToturialBtnName) == 0)
			{
				Pos = cardPos;
			}
		}
		if (Pos == null)
		{
			return;
		}
		// Steps started by Event_HaveNoCanCard fire Event_FirstDone and close the overlay instead
		// of showing an arrow.
		if (mCurToturial.mStartEvent == "Event_HaveNoCanCard" || mCurToturial.mStartEvent == "Event_FightingDone")
		{
			EventMgr.FireEvent("Event_FirstDone", "Event_FirstDone");
			SwitchToturialBack(3);
			ArrowRoot.transform.localScale = Vector3.zero;
			return;
		}
		else if (mCurToturialBuf != mCurToturial)
		{
			mCurToturialBuf = mCurToturial;
			StartCoroutine(ShowArrowScreenPosTypeMgr(mCurToturial, Pos.transform.position));
			return;
		}
		else
		{
			// Completion phase. The early-returning branches below end here without moving the
			// cursor.
			ArrowRoot.transform.localScale = Vector3.zero;
			SwitchToturialBack(3);
			if (mCurToturial.mStartEvent == "Event_GuideSkillspeck")
			{
				EventMgr.FireEvent("Event_GuideFirstSkill", "Event_GuideFirstSkill");
				ArrowRoot.transform.localScale = Vector3.zero;
				return;
			}
			else if (mCurToturial.mStartEvent == "Event_GuideHerosTop")
			{
				EventMgr.FireEvent("Event_GuideHerosBack", "Event_GuideHerosBack");
				return;
			}
			else if (mCurToturial.mStartEvent == "Event_GuideDrugPonit")
			{
				EventMgr.FireEvent("Event_GuideDrugComposeBack", "Event_GuideDrugComposeBack");
				return;
			}
			else if (mCurToturial.mCurrentGroupID == 1 && mCurToturial.mCurrentPartID == 11)
			{
				EventMgr.FireEvent("Event_DrapCardToLight", "Event_DrapCardToLight");
				Game.GameLogic.mInstance.localPlayerinfo.HandCard[4].GetComponent<BoxCollider>().enabled = true;
			}
			// Re-enables the collider of every card in HandCard and othercard.
			if (mCurToturial.mStartEvent == "Event_SkillCard")
			{
				EventMgr.FireEvent("Event_FightingDone", "Event_FightingDone");
				List<GameObject> handCard = Game.GameLogic.mInstance.localPlayerinfo.HandCard;
				foreach (GameObject card in handCard)
				{
					card.GetComponent<BoxCollider>().enabled = true;
				}
				handCard = Game.GameLogic.mInstance.localPlayerinfo.othercard;
				foreach (GameObject otherCard in handCard)
				{
					otherCard.GetComponent<BoxCollider>().enabled = true;
				}
			}
			// Cleared so that a later trigger of this same step starts again with the showing
			// phase.
			mCurToturialBuf = null;
		}
		// Reached only from the completion branch; it moves the cursor unless this was the last
		// step.
		if (mCurToturial != null && mCurToturial.mNextPartID != 0)
		{
			mCurToturial = ToturialDicBaseNextId[mCurToturial.mNextPartID];
		}
	}

	/// <summary>
	/// Presents a button step. It sets the text and overlay, waits `time` seconds, then copies the
	/// scene object named `name` onto the button overlay so the copy receives the click, and points
	/// the arrow at it. Clicking the copy calls SkipNextStep.
	/// </summary>
	private IEnumerator CloneTargetBtn(string name, float time)
	{
		if (base.gameObject.activeInHierarchy && mCurToturial != null)
		{
			mDialogText.text = StrMgr.Get(mCurToturial.mToturialDesc);
			SwitchToturialBack(mCurToturial.mToturialType);
			yield return new WaitForSeconds(time);
			SwitchToturialBack(mCurToturial.mToturialType);
			// FinObj also finds inactive objects, and the copy is activated explicitly so it shows
			// even when the original is inactive.
			GameObject og = Object.Instantiate(FinObj(name));
			if (mCurToturial.mToturialBtnName == "GUIDEPVPMENU" && StageMgr.GetInstance().mCurStageID == 1)
			{
				FirstGoToMap.canMoveView = false;
			}
			og.SetActive(true);
			mCurrentBtn = og;
			if (og.GetComponent<Image>() != null)
			{
				og.GetComponent<Image>().color = new Color(255f, 255f, 255f, 0f);
			}
			// After parenting, the copy takes the original's world position and local scale so it
			// sits exactly over it.
			og.transform.parent = mToturialBtnBack.transform.GetChild(0).GetChild(0).transform;
			og.transform.position = FinObj(name).transform.position;
			og.transform.localScale = FinObj(name).transform.localScale;
			if (og.GetComponent<Button>() != null)
			{
				og.GetComponent<Button>().interactable = true;
			}
			mCurrentFind = FinObj(name);
			// Example: a 200×80 rect at local scale 1.5 gives BtnWandH (300, 120), so an arrow
			// placed above or below the clone is offset 60 units from its centre.
			BtnWandH = new Vector2(og.transform.GetComponent<RectTransform>().rect.width * og.transform.localScale.x, og.transform.GetComponent<RectTransform>().rect.height * og.transform.localScale.y);
			StartCoroutine(ShowArrowTypeMgr(mCurToturial, og.transform.localPosition));
			EventTriggerListener.GetListener(og).onPointerClick += delegate
			{
				SkipNextStep();
			};
		}
	}

	/// <summary>
	/// Completes a button step when its clone is clicked. It destroys the clone and runs the side
	/// effect tied to mToturialBtnName: firing a follow-up event, toggling map controls, or
	/// reporting a guide group to the server. It then ends the chain or clones the next step's
	/// button.
	/// </summary>
	public void SkipNextStep()
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		// Map view movement is locked first; only the GUIDEDRGUGPCOMPOSEBACK and GUIDESHOPBACK
		// blocks below unlock it again.
		FirstGoToMap.canMoveView = false;
		Object.Destroy(mCurrentBtn);
		if (mCurToturial.mToturialBtnName == "GUIDESKILLLEARN")
		{
			OnClickLearnSkill();
			EventMgr.FireEvent("Event_GuideSkillTip", "Event_GuideSkillTip");
		}
		if (mCurToturial.mToturialBtnName == "GUIDSKILLMENU")
		{
			EventMgr.FireEvent("Event_GuideSkillspeck", "Event_GuideSkillspeck");
		}
		if (mCurToturial.mToturialBtnName == "GUIDEHEROS")
		{
			EventMgr.FireEvent("Event_GuideDrapHeros", "Event_GuideDrapHeros");
		}
		if (mCurToturial.mToturialBtnName == "GUIDECHAPTERBACK" && StageMgr.GetInstance().mCurStageID == 1 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 2)
		{
			StaticDataMgr.isChapterBack = true;
		}
		if (mCurToturial.mToturialBtnName == "GUIDECHAPTERBACK" && StageMgr.GetInstance().mCurStageID == 2 && PlayerMgr.GetInstance().mLocalPlayer.GetCurrentGuideGroupID() == 3)
		{
			StaticDataMgr.isChapterBackStage2 = true;
		}
		if (mCurToturial.mToturialBtnName == "GUIDEDRGUGPCOMPOSEBACK")
		{
			EventMgr.FireEvent("Event_GuideDrapDrug", "Event_GuideDrapDrug");
			FirstGoToMap.canMoveView = true;
			FirstGoToMap.isCanDrap = true;
			// Reports guide group 4 to the server.
			ClientNetMsg.MsgUpdateGuideStateRequest msgUpdateGuideStateRequest = new ClientNetMsg.MsgUpdateGuideStateRequest();
			msgUpdateGuideStateRequest.mGuideGroupID = 4;
			ServerDataHandler.instance.SendMsg(msgUpdateGuideStateRequest, false, true, true);
		}
		if (mCurToturial.mToturialBtnName == "GUIDESHOPBACK")
		{
			// Group 8 becomes the skip group, so from now on SwitchToturialBack ignores that
			// group's steps and GetToturialDicBaseEvent hides mSkipBtn for them.
			StageMgr.GetInstance().mSkipTutorialGroupID = 8;
			EventMgr.FireEvent("Event_GuideDrapScreen", "Event_GuideDrapScreen");
			FirstGoToMap.canMoveView = true;
			FirstGoToMap.isCanDrap = true;
		}
		if (mCurToturial.mToturialBtnName == "GUIDEPVPBACK")
		{
			FirstGoToMap.canMoveView = false;
		}
		if (mCurToturial.mToturialBtnName == "GUIDEHEROSBACK")
		{
			MonoSingleton<UIHero>.Instance.HeroColllider(false);
		}
		if (mCurToturial.mToturialBtnName == "GUIDESWITCHHERO")
		{
			MonoSingleton<UIHero>.Instance.HeroColllider(true);
		}
		if (mCurToturial.mToturialBtnName == "GUIDEDUGPCOMPOSEBTN")
		{
			EventMgr.FireEvent("Event_GuideDrugPonit", "Event_GuideDrugPonit");
		}
		if (mCurToturial.mToturialBtnName == "GUIDEFIRSTSKILL")
		{
			// Reports guide group 3 to the server.
			ClientNetMsg.MsgUpdateGuideStateRequest msgUpdateGuideStateRequest2 = new ClientNetMsg.MsgUpdateGuideStateRequest();
			msgUpdateGuideStateRequest2.mGuideGroupID = 3;
			ServerDataHandler.instance.SendMsg(msgUpdateGuideStateRequest2, false, true, true);
		}
		ArrowRoot.transform.localScale = Vector3.zero;
		// A next ID of 0 ends the chain. The overlays close and mCurToturial keeps the last step
		// until another start event replaces it.
		if (mCurToturial.mNextPartID == 0)
		{
			Invoke("OnInitmCurToturial", 0.5f);
			SwitchToturialBack(3);
		}
		else
		{
			// Otherwise the next button step is cloned without waiting for another event.
			mCurToturial = ToturialDicBaseNextId[mCurToturial.mNextPartID];
			StartCoroutine(CloneTargetBtn(mCurToturial.mToturialBtnName, mCurToturial.mSkipTime));
		}
	}

	private void OnInitmCurToturial()
	{
	}

	/// <summary>
	/// Makes the entry whose start event equals eventName the current step and switches its
	/// overlay, collects the entries of its group into ToturialDataList, then builds the chain. If
	/// several entries share the event, the last one enumerated wins. If none matches, mCurToturial
	/// and mCurrentGroupID keep their earlier values.
	/// </summary>
	public void GetToturialDicBaseEvent(string eventName)
	{
		ToturialDataList.Clear();
		foreach (KeyValuePair<int, ToturialData> item in StaticDataMgr.mInstance.toturialConfigDataMap)
		{
			if (item.Value.mStartEvent == eventName)
			{
				if (item.Value.mCurrentGroupID == StageMgr.GetInstance().mSkipTutorialGroupID && mSkipBtn != null)
				{
					mSkipBtn.SetActive(false);
				}
				mCurrentGroupID = item.Value.mCurrentGroupID;
				mCurToturial = item.Value;
				SwitchToturialBack(mCurToturial.mToturialType);
			}
			if (mCurrentGroupID == item.Value.mCurrentGroupID)
			{
				ToturialDataList.Add(item.Value);
			}
		}
		GetToturialDicBaseNextId(eventName);
	}

	/// <summary>
	/// Builds the chain in one forward pass. The entry started by eventName is added, then each
	/// later entry whose part ID equals the tail's mNextPartID is added and becomes the new tail.
	/// Example: parts 1→2→3 listed in that order give {1, 2, 3}, but part 3 listed before part 2 is
	/// skipped. Dictionary.Add throws if a part ID would be added twice.
	/// </summary>
	public void GetToturialDicBaseNextId(string eventName)
	{
		ToturialData toturialData = null;
		ToturialDicBaseNextId.Clear();
		foreach (ToturialData toturialDataList in ToturialDataList)
		{
			if (toturialDataList.mStartEvent == eventName)
			{
				toturialData = toturialDataList;
				ToturialDicBaseNextId.Add(toturialDataList.mCurrentPartID, toturialDataList);
			}
			if (toturialData != null && toturialData.mNextPartID == toturialDataList.mCurrentPartID)
			{
				toturialData = toturialDataList;
				ToturialDicBaseNextId.Add(toturialDataList.mCurrentPartID, toturialDataList);
			}
		}
	}

	/// <summary>
	/// Linear scan by exact name over every loaded GameObject, including inactive ones and assets;
	/// it returns the first match or null. CloneTargetBtn calls it four times per clone.
	/// </summary>
	public GameObject FinObj(string go)
	{
		GameObject[] array = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
		GameObject[] array2 = array;
		foreach (GameObject gameObject in array2)
		{
			if (gameObject.name == go)
			{
				return gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Waits one frame, sizes the dialog, then parents the arrow to the button overlay. The arrow
	/// is shifted half the clone's size toward the side given by mToturialIconPos: 1 below, 2
	/// above, 3 left, 4 right.
	/// </summary>
	private IEnumerator ShowArrowTypeMgr(ToturialData data, Vector3 TargetPos)
	{
		if (base.gameObject.activeInHierarchy)
		{
			ArrowRoot.transform.localScale = new Vector3(0f, 0f, 0f);
			yield return null;
			// Width is the text's preferred width capped at 240, plus 40; height is the preferred
			// height plus 40. A 300×50 text gives 280×90.
			mDialogBg.gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(System.Math.Min(mDialogText.preferredWidth, 240f) + 40f, mDialogText.preferredHeight + 40f);
			Debug.Log(mDialogText.preferredWidth + "@@@@@@@@@" + mDialogText.preferredHeight);
			ArrowRootMgr(data.mToturialIconPos);
			mArrowIcon.gameObject.SetActive(true);
			ArrowRoot.transform.parent = mToturialBtnBack.transform.GetChild(0).GetChild(0).transform;
			switch (mCurToturial.mToturialIconPos)
			{
			case 1:
				ArrowRoot.transform.localPosition = new Vector3(TargetPos.x, TargetPos.y - BtnWandH.y / 2f, TargetPos.z);
				break;
			case 2:
				ArrowRoot.transform.localPosition = new Vector3(TargetPos.x, TargetPos.y + BtnWandH.y / 2f, TargetPos.z);
				break;
			case 3:
				ArrowRoot.transform.localPosition = new Vector3(TargetPos.x - BtnWandH.x / 2f, TargetPos.y, TargetPos.z);
				break;
			case 4:
				ArrowRoot.transform.localPosition = new Vector3(TargetPos.x + BtnWandH.x / 2f, TargetPos.y, TargetPos.z);
				break;
			}
			ArrowRoot.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Sets the text and waits 0.3 s. It then sizes the dialog, orients the arrow and places
	/// ArrowRoot at the anchor's world position on the screen overlay, switching to that overlay
	/// last.
	/// </summary>
	private IEnumerator ShowArrowScreenPosTypeMgr(ToturialData data, Vector3 TargetPos)
	{
		if (base.gameObject.activeInHierarchy)
		{
			ArrowRoot.transform.localScale = new Vector3(0f, 0f, 0f);
			mDialogText.text = StrMgr.Get(data.mToturialDesc);
			yield return new WaitForSeconds(0.3f);
			mDialogBg.gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(System.Math.Min(mDialogText.preferredWidth, 240f) + 40f, mDialogText.preferredHeight + 40f);
			Debug.Log(mDialogText.preferredWidth + "@@@@@@@@@" + mDialogText.preferredHeight);
			ArrowRootMgr(data.mToturialIconPos);
			mArrowIcon.gameObject.SetActive(true);
			ArrowRoot.transform.parent = mToturialScreenBack.transform.GetChild(0).transform;
			ArrowRoot.transform.position = TargetPos;
			ArrowRoot.transform.localScale = new Vector3(1f, 1f, 1f);
			ArrowRoot.SetActive(true);
			SwitchToturialBack(data.mToturialType);
		}
	}

	/// <summary>
	/// Same sequence as the arrow variant, but it hides the arrow icon, re-centres ArrowRoot's
	/// second child, and moves ArrowRoot to the anchor named by the step.
	/// </summary>
	private IEnumerator ShowNoArrowTypeMgr(ToturialData data)
	{
		if (base.gameObject.activeInHierarchy)
		{
			ArrowRoot.transform.localScale = new Vector3(0f, 0f, 0f);
			mDialogText.text = StrMgr.Get(data.mToturialDesc);
			yield return new WaitForSeconds(0.3f);
			mDialogBg.gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(System.Math.Min(mDialogText.preferredWidth, 240f) + 40f, mDialogText.preferredHeight + 40f);
			Debug.Log(mDialogText.preferredWidth + "@@@@@@@@@" + mDialogText.preferredHeight);
			ArrowRoot.transform.parent = mToturialScreenBack.transform.GetChild(0).GetChild(0).transform;
			GameObject Pos = new GameObject();
			GameObject[] array = mCardPos;
			foreach (GameObject gameObject in array)
			{
				Debug.Log(gameObject.name.CompareTo(data.mToturialBtnName).ToString());
				if (gameObject.name.CompareTo(data.mToturialBtnName) == 0)
				{
					Pos = gameObject;
				}
			}
			if (Pos != null)
			{
				ArrowRoot.transform.GetChild(1).transform.localPosition = Vector3.zero;
				ArrowRoot.transform.localScale = new Vector3(1f, 1f, 1f);
				ArrowRoot.transform.position = Pos.transform.position;
				// Zeroes local z so the dialog stays in the overlay's plane whatever depth the
				// anchor has.
				ArrowRoot.transform.localPosition = new Vector3(ArrowRoot.transform.localPosition.x, ArrowRoot.transform.localPosition.y, 0f);
				mArrowIcon.gameObject.SetActive(false);
				SwitchToturialBack(data.mToturialType);
			}
		}
	}

	/// <summary>
	/// Animation step. After 0.3 s it parks ArrowRoot at mScreenPos on the animation overlay. For
	/// Animation1 to Animation5 it switches the overlay and activates only the animation of that
	/// name; 1, 3, 4 and 5 also fill a text label. Only Animation2 scales ArrowRoot back up, and
	/// any other name activates no animation.
	/// </summary>
	private IEnumerator ShowDrapTypeMgr(ToturialData data)
	{
		if (base.gameObject.activeInHierarchy)
		{
			ArrowRoot.transform.localScale = new Vector3(0f, 0f, 0f);
			mDialogText.text = StrMgr.Get(data.mToturialDesc);
			yield return new WaitForSeconds(0.3f);
			mDialogBg.gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(System.Math.Min(mDialogText.preferredWidth, 240f) + 40f, mDialogText.preferredHeight + 40f);
			Debug.Log(mDialogText.preferredWidth + "@@@@@@@@@" + mDialogText.preferredHeight);
			ArrowRoot.transform.parent = mToturialDrapBack.transform.GetChild(0).GetChild(0).transform;
			ArrowRoot.transform.GetChild(1).transform.position = Vector3.zero;
			ArrowRoot.transform.position = mScreenPos.position;
			mArrowIcon.gameObject.SetActive(false);
			if (data.mToturialBtnName == "Animation1")
			{
				SwitchToturialBack(data.mToturialType);
				GameObject[] array = mAnimation;
				foreach (GameObject gameObject in array)
				{
					if (gameObject.name == data.mToturialBtnName)
					{
						gameObject.SetActive(true);
						if (data.mToturialBtnName == "Animation1")
						{
							// The label is the first child of the animation's second child.
							gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>()
								.text = StrMgr.Get(615);
						}
					}
					else
					{
						gameObject.SetActive(false);
					}
				}
			}
			if (data.mToturialBtnName == "Animation2")
			{
				SwitchToturialBack(data.mToturialType);
				GameObject[] array = mAnimation;
				foreach (GameObject animation in array)
				{
					if (animation.name == data.mToturialBtnName)
					{
						animation.SetActive(true);
					}
					else
					{
						animation.SetActive(false);
					}
				}
				ArrowRoot.transform.localScale = new Vector3(1f, 1f, 1f);
				ArrowRoot.SetActive(true);
			}
			if (data.mToturialBtnName == "Animation3")
			{
				SwitchToturialBack(data.mToturialType);
				GameObject[] array = mAnimation;
				foreach (GameObject animation in array)
				{
					if (animation.name == data.mToturialBtnName)
					{
						animation.SetActive(true);
						if (data.mToturialBtnName == "Animation3")
						{
							animation.transform.GetChild(1).GetChild(0).GetComponent<Text>()
								.text = StrMgr.Get(948);
						}
					}
					else
					{
						animation.SetActive(false);
					}
				}
			}
			if (data.mToturialBtnName == "Animation4")
			{
				SwitchToturialBack(data.mToturialType);
				GameObject[] array = mAnimation;
				foreach (GameObject animation in array)
				{
					if (animation.name == data.mToturialBtnName)
					{
						animation.SetActive(true);
						if (data.mToturialBtnName == "Animation4")
						{
							animation.transform.GetChild(1).GetChild(0).GetComponent<Text>()
								.text = StrMgr.Get(1095);
						}
					}
					else
					{
						animation.SetActive(false);
					}
				}
			}
			if (data.mToturialBtnName == "Animation5")
			{
				SwitchToturialBack(data.mToturialType);
				GameObject[] array = mAnimation;
				foreach (GameObject animation in array)
				{
					if (animation.name == data.mToturialBtnName)
					{
						animation.SetActive(true);
						if (data.mToturialBtnName == "Animation5")
						{
							animation.transform.GetChild(1).GetChild(0).GetComponent<Text>()
								.text = StrMgr.Get(1289);
						}
					}
					else
					{
						animation.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns the arrow icon and places the dialog beyond its tail: 1 below, 2 above, 3 left, 4
	/// right; other values change nothing. Example for 1 with a 40-wide icon and a 90-high dialog:
	/// the icon goes to y -20 and the dialog centre to -20 - 45 - 20 = -85.
	/// </summary>
	public void ArrowRootMgr(int type)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		switch (type)
		{
		case 1:
			mArrowIcon.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
			mArrowIcon.transform.localPosition = new Vector3(0f, (0f - mArrowIcon.rectTransform.rect.width) / 2f, 0f);
			mDialogBg.transform.localPosition = new Vector3(0f, mArrowIcon.transform.localPosition.y - mDialogBg.rectTransform.rect.height / 2f - mArrowIcon.rectTransform.rect.width / 2f, 0f);
			break;
		case 2:
			mArrowIcon.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -90f));
			mArrowIcon.transform.localPosition = new Vector3(0f, mArrowIcon.rectTransform.rect.width / 2f, 0f);
			mDialogBg.transform.localPosition = new Vector3(0f, mArrowIcon.transform.localPosition.y + mDialogBg.rectTransform.rect.height / 2f + mArrowIcon.rectTransform.rect.width / 2f, 0f);
			break;
		case 3:
			mArrowIcon.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			mArrowIcon.transform.localPosition = new Vector3((0f - mArrowIcon.rectTransform.rect.width) / 2f, 0f, 0f);
			mDialogBg.transform.localPosition = new Vector3(mArrowIcon.transform.localPosition.x - mDialogBg.rectTransform.rect.width / 2f - mArrowIcon.rectTransform.rect.width / 2f, 0f, 0f);
			break;
		case 4:
			mArrowIcon.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
			mArrowIcon.transform.localPosition = new Vector3(mArrowIcon.rectTransform.rect.width / 2f, 0f, 0f);
			mDialogBg.transform.localPosition = new Vector3(mArrowIcon.transform.localPosition.x + mDialogBg.rectTransform.rect.width / 2f + mArrowIcon.rectTransform.rect.width / 2f, 0f, 0f);
			break;
		}
	}

	public void GuideGoToBigMap()
	{
		BarUI.GoToWorldMap.mInstance.GuideBigMapOnMouseUp();
	}

	public void GuideGoToFirstStage()
	{
		BarUI.ClickChapter.mInstance.GuideGotoFirstStage(1);
	}

	public void GuideOnClickMenu()
	{
		BarUI.Bar.instance.ClickPanda();
	}

	/// <summary>
	/// Triggers the level-up handler of the card item that is mHeroCard's second child.
	/// </summary>
	public void HeroGuideLevelUp()
	{
		if (mHeroCard.transform.GetChild(1) != null)
		{
			mHeroCard.transform.GetChild(1).GetComponent<FollowersUI.CardItem>().GuideLevelUpOnMouseUp();
		}
	}

	/// <summary>
	/// Triggers the mouse-up handler of the ComposeItems on mDrugCard's first grandchild.
	/// </summary>
	public void HeroDrupGuide()
	{
		if (mDrugCard.transform.GetChild(0).GetChild(0) != null)
		{
			mDrugCard.transform.GetChild(0).GetChild(0).GetComponent<ComposeItems>().OnMouseUp();
		}
	}

	/// <summary>
	/// Sends the learn request for the skill and config held by SkillDetailItems, when that
	/// instance exists.
	/// </summary>
	public void OnClickLearnSkill()
	{
		if (SkillDetailItems.mInstance != null)
		{
			SkillDetailItems.mInstance.SendLearnSkillRequest(SkillDetailItems.mInstance.tableSkill, SkillDetailItems.mInstance.tableConfig);
		}
	}

	/// <summary>
	/// Requests stage 0 at difficulty One; GoToChapterStage differs only in asking for stage 1.
	/// </summary>
	public void GoToChapter()
	{
		ClientNetMsg.MsgToStageRequest msgToStageRequest = new ClientNetMsg.MsgToStageRequest();
		msgToStageRequest.mStageID = 0;
		msgToStageRequest.mDifficultyLevel = EDifficultyLevel.One;
		ServerDataHandler.instance.SendMsg(msgToStageRequest, true, true, true);
	}

	public void GoToChapterStage()
	{
		ClientNetMsg.MsgToStageRequest msgToStageRequest = new ClientNetMsg.MsgToStageRequest();
		msgToStageRequest.mStageID = 1;
		msgToStageRequest.mDifficultyLevel = EDifficultyLevel.One;
		ServerDataHandler.instance.SendMsg(msgToStageRequest, true, true, true);
	}

	/// <summary>
	/// Plays the click sound, then passes the stage ID and this object's Image to UIChapter.
	/// </summary>
	public void ChapterStage0(int mID)
	{
		BgmCtrl.instance.effectCtrl.PlayEffect("commonClick");
		MonoSingleton<UIChapter>.Instance.ClickStage(mID, GetComponent<Image>());
	}
}
