/*
 * Runs the main bar scene: the camera's Animator states, the buttons and menus that go with each
 * state, and the walk from the bar into a chapter. Camera moves go through TriggerSelfCarema. The
 * StateMachineBehaviour listeners on the target states then call SetCurState, which turns the top
 * bar, buttons and mCurState on or off for that state. Click handlers elsewhere read mCurState
 * through the static instance to decide whether they may act. The settings menu slides in and out
 * in a coroutine, and picking a chapter runs a two-step iTween camera flight that ends in a scene
 * load.
 */
using System.Collections;
using System.Collections.Generic;
using ClientNetMsg;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BarUI
{
    public class Bar : MonoBehaviour, IUIBase
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy. The state listeners and click scripts reach the
        /// bar through this field.
        /// </summary>
        public static Bar instance = null;

        private bool touchdown;

        public GameObject mCanvasObj;
        private Vector3 mStartPos;
        private Vector3 mTmpMovePos;

        public GameObject selfCamera;

        public GameObject wholeMap;

        [HideInInspector]
        private Animator mCameraA;

        /// <summary>
        /// True while the chapter camera flight runs. It makes GuideChapter ignore further requests
        /// until GuideChapterOver clears it.
        /// </summary>
        private bool guideChapterFlag;
        private int guideChapterID;

        /// <summary>
        /// Lock overlays indexed like the chapter array from StageMgr; entry i belongs to chapter
        /// i.
        /// </summary>
        public GameObject[] chapterLocks;

        /// <summary>
        /// Written only by SetCurState. Click handlers read it as the gate for their actions.
        /// </summary>
        public BarState mCurState;
        public GameObject mBubble;
        public GameObject mBackBtn;
        public BoxCollider mMapCollider;

        public GameObject canvasBg;

        public GameObject mAccountUpgradeTip;

        public Transform pandaTipPos;
        public GameObject pandaTip;

        public UnityEngine.UI.Text bubbleTip;

        public GameObject button_FirstBuy;

        public GameObject topItems;

        public GameObject[] objForCN;

        public GameObject[] objForEN;

        /// <summary>
        /// Whether the first-buy button shows in the Normal state.
        /// </summary>
        public static bool isFB;

        #region 主场景相机动画切换管理

        private Animator cameraAnimator;

        #endregion 主场景相机动画切换管理

        #region 右上角全部设置菜单

        public GameObject button_AllSettings;
        public AllSettingsButtons allSettings;
        /// <summary>
        /// Toggled by ClickAllSettings. Task and email clicks read it to close the menu first.
        /// </summary>
        public bool allSetIsOpen = false;
        private float speed = 20f;
        private float speedZ = 20f;
        private float rotateX = 15f;

        #endregion 右上角全部设置菜单

        public GameObject mButton_Activity;

        /// <summary>
        /// The handler is added here and removed in OnDisable, so lock refresh events only reach
        /// the bar while it is enabled.
        /// </summary>
        void OnEnable()
        {
            mCameraA = selfCamera.GetComponent<Animator>();
            EventMgr.AddEventHandler("FreshChapterLockState", FreshChapterLockState);
        }

        void OnDisable()
        {
            EventMgr.RemoveEventHandler("FreshChapterLockState", FreshChapterLockState);
        }

        void Awake()
        {
            instance = this;
            cameraAnimator = selfCamera.GetComponent<Animator>();

            //客户端设置音乐和音效开关默认为true
            if (!CryptoPrefs.GetBool("NotFirstLogin", false)) // 第一次启动游戏没有这个参数
            {
                CryptoPrefs.SetBool("MusicEffectIsOn", true);
            }
        }

        // Use this for initialization
        void Start()
        {
            bubbleTip.text = StrMgr.Get(812);
        }

        /// <summary>
        /// Returns the camera to Normal, refreshes the locks and shows the level-up tip when a
        /// previous level is recorded (non-zero).
        /// </summary>
        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {
            SetSelfCameraState("Normal");
            FreshChapterLockState(null);
            if (PlayerMgr.GetInstance().mLocalPlayer.mTmpOldLevel != 0)
            {
                mAccountUpgradeTip.SetActive(true);
                mAccountUpgradeTip.GetComponent<AccountUpradeTip>().RenderSelf(canvasBg);
            }
        }

        /// <summary>
        /// Chinese shows every objForCN object and hides objForEN. Any other language does the
        /// reverse.
        /// </summary>
        void FreshInterfaceLanguage()
        {
            if (StrMgr.language == GlobalDefine.ELanguage.Chinese)
            {
                foreach (GameObject o in objForCN)
                {
                    o.SetActive(true);
                }
                foreach (GameObject o in objForEN)
                {
                    o.SetActive(false);
                }
            }
            else
            {
                foreach (GameObject o in objForCN)
                {
                    o.SetActive(false);
                }
                foreach (GameObject o in objForEN)
                {
                    o.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Hides locks only for the unbroken run of active chapters from index 0, stopping at the
        /// first inactive one. Locks are never turned back on here. Example: [true, true, false,
        /// true] hides locks 0 and 1 and leaves 2 and 3 as they were. chapterLocks needs at least
        /// as many entries as that leading run. The param is ignored.
        /// </summary>
        private void FreshChapterLockState(object param)
        {
            bool[] chaptersIsActive = StageMgr.GetInstance().GetChaptersIsActive();
            for (int i = 0; i < chaptersIsActive.Length; ++i)
            {
                if (chaptersIsActive[i])
                {
                    chapterLocks[i].SetActive(false);
                }
                else
                {
                    break;
                }
            }
        }

        public GameObject GetCanvasObj()
        {
            return mCanvasObj;
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void ClickWorldMap()
        {
        }

        private void MoveCamera()
        {
        }

        /// <summary>
        /// Turns the main camera about the Y axis using the Fire1 and Fire2 axes, in opposite
        /// directions.
        /// </summary>
        private void TestKey()
        {
            if (Input.GetAxis("Fire1") != 0)
            {
                Camera.main.transform.Rotate(new Vector3(0, -Input.GetAxis("Fire1"), 0));
            }
            if (Input.GetAxis("Fire2") != 0)
            {
                Camera.main.transform.Rotate(new Vector3(0, Input.GetAxis("Fire2"), 0));
            }
        }

        /// <summary>
        /// On mobile the first touch's phase selects begin, drag or end. Mouse button 0 is checked
        /// on every platform as well, and OnMoveDrag runs on every call whatever the input.
        /// </summary>
        private void InputHandler()
        {
            //鼠标事件处理
            if (Application.isMobilePlatform)
            {
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    OnMoveBegin();
                }
                else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    OnMoveDrag();
                }
                else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    OnMoveEnd();
                }
            }
            else
            {
            }

            if (Input.GetMouseButtonDown(0))
            {
                OnMoveBegin();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                OnMoveEnd();
            }
            else
            {
            }

            OnMoveDrag();
        }

        //开始滑动转盘
        private void OnMoveBegin()
        {
            touchdown = true;
            // Records where the press started, for the drag step.
            mTmpMovePos = Input.mousePosition;
        }

        //拖拽
        private void OnMoveDrag()
        {
        }

        //结束拖拽转盘效果
        public void OnMoveEnd()
        {
            touchdown = false;
        }

        /// <summary>
        /// The animator state name is also passed to SetCurState, so state names must match the
        /// cases there.
        /// </summary>
        public void SetSelfCameraState(string mState)
        {
            mCameraA.Play(mState);
            SetCurState(mState); //设置场景的当前状态
        }

        /// <summary>
        /// Hides the shared top-bar items first, then only the "Normal" case turns them back on. An
        /// unrecognised name keeps the old mCurState but still leaves these items hidden.
        /// </summary>
        public void SetCurState(string mState)
        {
            DisplayPandaTip(false);

            topItems.SetActive(false);

            button_FirstBuy.gameObject.SetActive(false);
            button_AllSettings.SetActive(false);
            // The activity button is hidden here only when the public beta charge switch exists
            // and is on. Otherwise other states leave it as it was.
            if (StaticDataMgr.mInstance.mAllFunctionSwitch.ContainsKey(GlobalDefine.EFunctionSwitch.PulbicBetaCharge) && StaticDataMgr.mInstance.mAllFunctionSwitch[GlobalDefine.EFunctionSwitch.PulbicBetaCharge])
            {
                mButton_Activity.SetActive(false);
            }

            switch (mState)
            {
                case "Normal":
                    mCurState = BarState.NORMAL;
                    topItems.SetActive(true);
                    button_FirstBuy.gameObject.SetActive(isFB);
                    button_AllSettings.SetActive(true);
                    // Shown only when there is at least one activity state and the public beta
                    // charge switch exists and is true.
                    mButton_Activity.SetActive(UITestGift.mActivityState.Count != 0 && (StaticDataMgr.mInstance.mAllFunctionSwitch.ContainsKey(GlobalDefine.EFunctionSwitch.PulbicBetaCharge) && StaticDataMgr.mInstance.mAllFunctionSwitch[GlobalDefine.EFunctionSwitch.PulbicBetaCharge]));
                    TopItemNumber.instance.FreshNumber();
                    // Opens the daily reward panel when a reward is waiting and the account
                    // already has a hero (hero id not 0).
                    if (DailyLoginRewardMgr.GetInstance().ExistReward() && PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID != 0)
                    {
                        MenuMgr.instance.SwitchToSubUIByID(UIID.DAILYLOGINREWARD, 0, UIID.EMPTY, 0);
                    }
                    break;

                case "Login":
                    mCurState = BarState.LOGIN;
                    break;

                case "HeroMenu":
                    mCurState = BarState.HEROMENU;
                    break;

                case "Bubble":
                    mCurState = BarState.BUBBLE;
                    break;

                case "Map":
                    mCurState = BarState.MAP;
                    break;

                case "Action":
                    mCurState = BarState.ACTION;
                    break;

                case "PVP":
                    mCurState = BarState.PVP;
                    break;
            }
        }

        /// <summary>
        /// Turns the animator back on in case DisableCameraAnimator turned it off, and marks the
        /// bar as in motion ("Action"). It then fires the trigger. The listener on the target state
        /// sets the final state when the camera arrives.
        /// </summary>
        public void TriggerSelfCarema(string triggerTag)
        {
            this.cameraAnimator.enabled = true;
            this.SetCurState("Action");
            this.mCameraA.SetTrigger(triggerTag);
        }

        public void ResetTriggerFlag(string trigger)
        {
            this.mCameraA.ResetTrigger(trigger);
        }

        public bool GetTriggerFlag(string trigger)
        {
            return this.mCameraA.GetBool(trigger);
        }

        public void DisableCameraAnimator()
        {
            this.mCameraA.enabled = false;
        }

        public void EnableCameraAnimator()
        {
            this.mCameraA.enabled = true;
        }

        /// <summary>
        /// Hiding only deactivates the tip. Showing converts the 3D anchor to screen space with the
        /// scene camera, then to the canvas camera's world space, so the tip covers the anchor. It
        /// then bobs 0.1 units on y in a ping-pong loop, with a random delay of 0.2–5.2 s and a
        /// period of 3–5 s. Each show adds another MoveBy tween.
        /// </summary>
        private void DisplayPandaTip(bool displayFlag)
        {
            this.pandaTip.SetActive(displayFlag);
            if (displayFlag)
            {
                Vector3 worldPos = selfCamera.GetComponent<Camera>().WorldToScreenPoint(pandaTipPos.position);
                this.pandaTip.transform.position = mCanvasObj.GetComponent<Canvas>().worldCamera.ScreenToWorldPoint(worldPos);
                Hashtable ht = new Hashtable();
                ht.Add("y", (float)(0.1));
                ht.Add("looptype", iTween.LoopType.pingPong);
                ht.Add("delay", Random.value * 5f + 0.2);
                ht.Add("time", Random.value * 2f + 3f);
                iTween.MoveBy(this.pandaTip, ht);
            }
        }

        /// <summary>
        /// First step: turn the camera toward the chapter over 0.8 s. iTween then calls
        /// GuideChapterSecondStage on this object with the chapter as its argument. The back button
        /// is hidden for the whole flight.
        /// </summary>
        public void GuideChapter(GameObject chapter, int mID)
        {
            if (this.guideChapterFlag == false)
            {
                this.mBackBtn.SetActive(false);
                this.guideChapterFlag = true;
                this.guideChapterID = mID;
                Hashtable ht = new Hashtable();
                ht.Add("looktarget", chapter.transform);
                ht.Add("time", 0.8);
                ht.Add("oncomplete", "GuideChapterSecondStage");
                ht.Add("oncompletetarget", gameObject);
                ht.Add("oncompleteparams", chapter);
                iTween.LookTo(selfCamera, ht);
            }
        }

        //第二阶段飞向第一关卡
        public void GuideChapterSecondStage(GameObject chapter)
        {
            // Second step: fly the camera to the chapter's first child over 0.6 s, then call
            // GuideChapterOver.
            Hashtable ht = new Hashtable();
            ht.Add("time", 0.6);
            ht.Add("position", chapter.transform.GetChild(0));
            ht.Add("oncomplete", "GuideChapterOver");
            ht.Add("oncompletetarget", gameObject);
            iTween.MoveTo(selfCamera, ht);
        }

        public void GuideChapterOver()
        {
            // Loads the scene named from the id, for example id 3 gives "Chapter3". The flag and
            // id are then cleared so another guide can start.
            GSceneMgr.instance.GoToNextScene("Chapter" + this.guideChapterID, UIID.EMPTY, UIID.EMPTY, true);
            wholeMap.GetComponent<BoxCollider>().enabled = true;
            guideChapterFlag = false;
            guideChapterID = 0;
        }

        public void ClickPanda()
        {
            UIUtil.Log("===========click panda============");
            if (instance.mCurState == BarState.NORMAL)
            {
                MenuMgr.instance.SwitchToSubUIByID(UIID.HERO, 0, UIID.EMPTY, 0);
                TopItemNumber.instance.ItemNumberShow(false);
            }
        }

        /// <summary>
        /// Registers the callback before the trigger fires, so the Bubble state listener finds it
        /// when the camera enters that state. The bubble appears only once the camera arrives.
        /// </summary>
        public void PopBubble()
        {
            BarBubbleStateListener.mInstance.SetEventCallBack(this.BubbleStateStart);
            this.TriggerSelfCarema("ToBubble");
        }

        public void CloseBubble()
        {
            this.mBubble.SetActive(false);
            this.TriggerSelfCarema("ToNormal");
            // One-shot callback, run and cleared by the Normal state listener on its next state
            // entry.
            BarNormalStateListener.mInstance.SetEventCallBack(this.BubbleEnd);
        }

        public void BubbleStateStart(object args)
        {
            this.mBubble.SetActive(true);
        }

        public void BubbleEnd(object args)
        {
        }

        public void ClickTask()
        {
            UIUtil.Log("-------ClickTask---------");
            this.mBubble.SetActive(false);
            MenuMgr.instance.SwitchToSubUIByID(UIID.TASK, 0, UIID.EMPTY, 0);
            // Closes the settings menu if it is open, so it does not stay out over the task panel.
            if (instance.allSetIsOpen)
                instance.ClickAllSettings();
        }

        public void ClickMarket()
        {
            UIUtil.Log("-------ClickMarket---------");
            this.mBubble.SetActive(false);
            MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET, 0, UIID.EMPTY, 0);
        }

        public void ClickEmail()
        {
            UIUtil.Log("-------ClickEmail---------");
            this.mBubble.SetActive(false);
            MenuMgr.instance.SwitchToSubUIByID(UIID.EMAIL, 0, UIID.EMPTY, 0);
            TopItemNumber.instance.ItemNumberShow(false);
            if (instance.allSetIsOpen)
                instance.ClickAllSettings();
        }

        public void ClickFriend()
        {
            UIUtil.Log("-------ClickFriend---------");
        }

        /// <summary>
        /// Acts only from the map view. It re-enables the animator and the map collider and returns
        /// the camera to Normal. One second later it sets FirstGoToMap.canMoveView through Disable.
        /// </summary>
        public void ClickBack()
        {
            if (this.mCurState == BarState.MAP)
            {
                this.mBackBtn.SetActive(false);
                this.EnableCameraAnimator();
                this.TriggerSelfCarema("ToNormal");
                this.mMapCollider.enabled = true;
                Invoke("Disable", 1);
            }
        }

        private void Disable()
        {
            FirstGoToMap.canMoveView = true;
        }

        public void OnQuit()
        {
        }

        private void OnDestroy()
        {
            instance = null;
        }

        /// <summary>
        /// The settings slide coroutine that is running. It is stopped before a new one starts, so
        /// only one coroutine moves the groups.
        /// </summary>
        private IEnumerator agency; //协程，按钮移动

        public void ClickAllSettings()
        {
            if (allSetIsOpen)
            {
                allSetIsOpen = false;
                if (agency != null)
                {
                    StopCoroutine(agency);
                }

                agency = AllSetMove(false);
                StartCoroutine(agency);
            }
            else
            {
                allSetIsOpen = true;
                if (agency != null)
                {
                    StopCoroutine(agency);
                }

                agency = AllSetMove(true);
                StartCoroutine(agency);
            }
        }

        private bool UDisDone = false;
        private bool LRisDone = false;

        /// <summary>
        /// Moves the two button groups 0.5 units per fixed update toward their in or out targets.
        /// Sliding in, the LR group is done once its x is at or left of its target and the UD group
        /// once its y is at or above its target. The loop ends only when both are done. Sliding
        /// out, the loop's exit depends only on the LR group's x reaching its out target. Example:
        /// a group 2 units from its target needs 4 steps.
        /// </summary>
        private IEnumerator AllSetMove(bool isIn)
        {
            UDisDone = false;
            LRisDone = false;
            if (isIn)
            {
                while (!(LRisDone && UDisDone))
                {
                    yield return new WaitForFixedUpdate();

                    if (!LRisDone)
                    {
                        allSettings.group_LR.transform.position =
                            Vector3.MoveTowards(allSettings.group_LR.transform.position,
                                allSettings.posIn_LR.position, 0.5f);

                        if (allSettings.group_LR.transform.position.x <= allSettings.posIn_LR.position.x)
                        {
                            LRisDone = true;
                        }
                    }

                    if (!UDisDone)
                    {
                        allSettings.group_UD.transform.position =
                            Vector3.MoveTowards(allSettings.group_UD.transform.position,
                                allSettings.posIn_UD.position, 0.5f);

                        if (allSettings.group_UD.transform.position.y >= allSettings.posIn_UD.position.y)
                        {
                            UDisDone = true;
                        }
                    }
                }
            }
            else
            {
                while (allSettings.group_LR.transform.position.x < allSettings.posOut_LR.position.x)
                {
                    yield return new WaitForFixedUpdate();
                    if (!LRisDone)
                    {
                        allSettings.group_LR.transform.position =
                            Vector3.MoveTowards(allSettings.group_LR.transform.position,
                                allSettings.posOut_LR.position, 0.5f);
                        if (allSettings.group_LR.transform.position.x >= allSettings.posOut_LR.position.x)
                        {
                            LRisDone = true;
                        }
                    }

                    if (!UDisDone)
                    {
                        allSettings.group_UD.transform.position =
                            Vector3.MoveTowards(allSettings.group_UD.transform.position,
                                allSettings.posOut_UD.position,
                                0.5f);
                        if (allSettings.group_UD.transform.position.y <=
                            allSettings.posOut_UD.transform.position.y)
                        {
                            UDisDone = true;
                        }
                    }
                }
            }
        }

        public void CLickSet()
        {
            MenuMgr.instance.SwitchToSubUIByID(UIID.SETMENU, 0, UIID.EMPTY, 0);
        }

        public void ClickMusicEffectBtn()
        {
            // Flips the stored flag. A missing key counts as off, so the first click turns it on.
            bool isOn = CryptoPrefs.GetBool("MusicEffectIsOn", false);
            CryptoPrefs.SetBool("MusicEffectIsOn", !isOn);
        }

        // 音量调节
        public void ClickVolumeBtn()
        {
            allSettings.mVolumeBar.gameObject.SetActive(!allSettings.mVolumeBar.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Applies the slider value to background music and effects alike and stores it under
        /// "AudioVol".
        /// </summary>
        public void VolumeChanged(float d)
        {
            BgmCtrl.instance.GetBmgAS().volume = d;
            allSettings.mMusicEffect.volume = d;
            CryptoPrefs.SetFloat("AudioVol", d);
        }

        // 退出游戏按钮
        public void ClickQuitGameBtn()
        {
            allSettings.quitConfirm.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = StrMgr.Get(1001);
            allSettings.quitConfirm.SetActive(true);
            // Toggles the settings menu, so an open menu closes behind the dialog.
            ClickAllSettings();
        }

        /// <summary>
        /// The channel type decides how the game exits. One channel exits through the channel SDK
        /// and then submits server id, server name, hero id, nickname, account level and an empty
        /// string. The other listed channels only call the SDK exit, and any other type calls
        /// Application.Quit.
        /// </summary>
        public void ClickQuitGameConfirm()
        {
            switch (StaticDataMgr.mInstance.eversionType)
            {
                case mEversionType.Youyi:
                    ChannelsSdkMgr.GetInstance().ExitGame();
                    object[] summit = new object[]
                    {
                        StaticDataMgr.mInstance.curServerInfo.id.ToString(),
                        StaticDataMgr.mInstance.curServerInfo.name,
                        PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID.ToString(),
                        PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mNickName,
                        PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mAccountLevel.ToString(),
                        string.Empty
                    };

                    ChannelsSdkMgr.GetInstance().Summit(summit);
                    break;

                case mEversionType.Quick:
                case mEversionType.Xq:
                case mEversionType.YJ:
                case mEversionType.LorvitorPay:
                case mEversionType.YJ_YY:
                case mEversionType.NJ:
                    ChannelsSdkMgr.GetInstance().ExitGame();
                    break;

                default:
                    Application.Quit();
                    break;
            }
        }

        public void ClickQuaitGameCancel()
        {
            allSettings.quitConfirm.SetActive(false);
        }
    }
}
