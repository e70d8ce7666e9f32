/*
 * Tracks the current and previous scene by name and drives every transition between them.
 * GoToNextScene saves the old name, stores the target scene and its UI ids, then either loads a
 * loading scene in single mode or starts an additive load of the target itself. Update polls that
 * additive load; once done, the previous scene is unloaded, the EventSystem is reset and
 * StartCurScene runs the new scene's setup from the stored UI ids. Every scene name passes through
 * Enum.Parse into GSceneID, so names must match its members.
 */
using DevelopEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// 场景管理器，用于管理场景切换在本游戏中只需要一个场景配一个GUI，切换场景只需要操作GUI开关
/// </summary>
public class GSceneMgr : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened manager.
    /// </summary>
    public static GSceneMgr instance;
    [HideInInspector]
    public string mPreSceneName = string.Empty;
    [HideInInspector]
    public string mCurSceneName = "Start";
    /// <summary>
    /// Besides selecting menu UI, StartCurScene casts this value to Game.EGameType to pick how a
    /// Game scene starts.
    /// </summary>
    UIID mMainUIId;
    UIID mSubUIId;

    /// <summary>
    /// Non-null only while an additive load is pending; AsyncLoadCheck clears it on completion so
    /// the unload runs once per load.
    /// </summary>
    AsyncOperation async;

    void Awake()
    {
        instance = this;
        // Keeps Update running when the app loses focus, so a finished load is still noticed.
        Application.runInBackground = true;
    }
    void Start()
    {
        mCurSceneName = "Start";
    }
    private void Update()
    {
        //预加载数据检查
        AsyncLoadCheck();
    }

    /// <summary>
    /// 跳到下一场景
    /// </summary>
    /// <param name="sceneName">目标场景名</param>
    /// <param name="mainUIId">目标具体的主UI</param>
    /// <param name="subUIId">子UI，在MainUIId为EMPTY时无效</param>
    public void GoToNextScene(string sceneName, UIID mainUIId = UIID.EMPTY, UIID subUIId = UIID.EMPTY, bool load = true)
    {
        //目标场景检查
        GSceneID id = (GSceneID)System.Enum.Parse(typeof(GSceneID), sceneName);
        // Enum.Parse throws for a name that is not a GSceneID member, so this range check only
        // rejects members outside Start..EndEmpty, such as EndEmpty itself.
        if (id >= GSceneID.Start && id < GSceneID.EndEmpty)
        {
            BgmCtrl.instance.effectCtrl2.StopEffect();
            
            // The old name must move into mPreSceneName before it is overwritten, because
            // UnLoadScene later removes the scene by that name.
            mPreSceneName = mCurSceneName;
            mCurSceneName = sceneName;
            mMainUIId = mainUIId;
            mSubUIId = subUIId;
            if (load)
            {
                // Leaving Menu while its subsystem is PVP loads "PVPLoading" instead of "Loading";
                // otherwise the ordinary loading scene is used.
                if (mPreSceneName == "Menu" && MenuMgr.instance != null && MenuMgr.instance.GetCurSubSysID() == UIID.PVP)
                {
                    PVPLoadLoading();
                }
                else
                {
                    LoadLoading();
                }
            }
            else
            {
                DirectGotoNextScene();
            }
        }
        else
        {
            UIUtil.Log("-------scene not exist in buildsetting-------");
        }
    }
    private void DirectGotoNextScene()
    {
        // mCurSceneName already holds the target here, so the flag is raised when heading into one
        // of Chapter1 to Chapter5.
        SetBgmStopFlag();
        StartCoroutine(AsyncLoadNextScene());
    }
    private bool stopBgm = false;
    private void SetBgmStopFlag()
    {
        if (GetCurSceneID() == GSceneID.Chapter1 || GetCurSceneID() == GSceneID.Chapter2 || GetCurSceneID() == GSceneID.Chapter3 || GetCurSceneID() == GSceneID.Chapter4 || GetCurSceneID() == GSceneID.Chapter5)
        {
            stopBgm = true;
        }
    }
    void LoadLoading()
    {
        // Single-mode LoadScene replaces all loaded scenes with the loading scene.
        SceneManager.LoadScene("Loading");
        if (UnityEngine.EventSystems.EventSystem.current != null)
        {
        }
    }
    void PVPLoadLoading()
    {
        SceneManager.LoadScene("PVPLoading");
        if (UnityEngine.EventSystems.EventSystem.current != null)
        {
        }
    }
    IEnumerator AsyncLoadNextScene()
    {
        // Additive mode keeps the scene being left loaded until AsyncLoadCheck unloads it after
        // this completes.
        async = SceneManager.LoadSceneAsync(mCurSceneName, LoadSceneMode.Additive);
            
        yield return async;
    }
    void AsyncLoadCheck()
    {
        if (this.async != null && this.async.isDone)
        {
           
            // Cleared before unloading so the next frame's check does not repeat the unload.
            this.async = null;
            UnLoadScene(mPreSceneName);
        }
    }
    void PlayProcess()
    {
        if (this.async != null && stopBgm && async.progress > 0.45f)
        {
            stopBgm = false;
            BgmCtrl.instance.BgmFadeOut();
        }
    }
    public void UnLoadScene(string sceneName)
    {
        SceneManager.UnloadScene(sceneName);

        // Frees assets that only the unloaded scene referenced.
        Resources.UnloadUnusedAssets();

        var sys = GameObject.Find("EventSystem");
        if (null != sys)
        {
            // Toggling the component off and on runs its OnDisable and OnEnable, re-registering
            // the EventSystem after the scene swap.
            sys.GetComponent<EventSystem>().enabled = false;
            sys.GetComponent<EventSystem>().enabled = true;
        }

        // Runs after the unload, so the new scene's setup happens with only that scene left from
        // this transition.
        StartCurScene();
    }

    /// <summary>
    /// 开始当前场景的初始化流程，包括根据主UI开始播放BGM，判断流程状态等
    /// </summary>
    void StartCurScene()
    {
        switch ((GSceneID)System.Enum.Parse(typeof(GSceneID), mCurSceneName))
        {
            case GSceneID.Menu:
                StartMenuInit();
                break;
            case GSceneID.Game:
                BgmCtrl.instance.SwitchBgmByIndex(EBgmIndex.BATTLE, 0.35f);
                // The main UI id's numeric value selects the start mode; a value matching none of
                // the three game types starts nothing.
                switch ((Game.EGameType)mMainUIId)
                {
                    case Game.EGameType.GameType_Pve:
                        Game.GameLogic.mInstance.ConGameStart();
                        break;
                    case Game.EGameType.GameType_Pvp:
                        Game.GameLogic.mInstance.PvpGameStart();
                        break;
                    case Game.EGameType.GameType_InstantPvP:
                        Game.GameLogic.mInstance.InstantGameGameStart();
                        break;
                }
                break;
            case GSceneID.Chapter1:
            case GSceneID.Chapter2:
            case GSceneID.Chapter3:
            case GSceneID.Chapter4:
            case GSceneID.Chapter5:
                // A chapter whose UIChapter has not registered its instance is left without a
                // restart.
                if (UIChapter.Instance != null)
                {
                    UIChapter.Instance.OnRestart(0, UIID.EMPTY, 0);
                }
                break;

        }
    }
    void StartMenuInit()
    {
        // Only BAR triggers a main UI switch and the bar music; other main ids leave the menu's
        // current UI.
        if (mMainUIId == UIID.BAR)
        {
            MenuMgr.instance.SwitchUIByID(UIID.BAR);
            BgmCtrl.instance.SwitchBgmByIndex(EBgmIndex.BAR, 1f);
        }

        // Example: coming from Start with subUIId EMPTY switches to LOGIN here and again in the
        // Start case below.
        if (mSubUIId == UIID.EMPTY)
        {
            MenuMgr.instance.SwitchToSubUIByID(UIID.LOGIN);
        }

        // Example: returning from Chapter2 with subUIId HERO sets the bar camera to "Normal" and
        // opens HERO; MARKET opens without a camera change.
        switch ((GSceneID)System.Enum.Parse(typeof(GSceneID), mPreSceneName))
        {
            case GSceneID.Start:
                MenuMgr.instance.SwitchToSubUIByID(UIID.LOGIN);
                break;
            case GSceneID.Game:
            case GSceneID.Chapter1:
            case GSceneID.Chapter2:
            case GSceneID.Chapter3:
            case GSceneID.Chapter4:
            case GSceneID.Chapter5:
				switch(mSubUIId)
				{
				case UIID.HERO:
                    BarUI.Bar.instance.SetSelfCameraState("Normal");
                    MenuMgr.instance.SwitchToSubUIByID(UIID.HERO);
                    break;
                case UIID.Elite:
                    BarUI.Bar.instance.SetSelfCameraState("Normal");
                    MenuMgr.instance.SwitchToSubUIByID(UIID.Elite);
                    break;
                case UIID.SKILL:
                    BarUI.Bar.instance.SetSelfCameraState("Normal");
                    MenuMgr.instance.SwitchToSubUIByID(UIID.SKILL);
                    break;
                case UIID.PVP:
                        BarUI.Bar.instance.SetSelfCameraState("PVP");
                        MenuMgr.instance.SwitchToSubUIByID(UIID.PVP);
                        break;
                    case UIID.MARKET:
                        MenuMgr.instance.SwitchToSubUIByID(UIID.MARKET);
                        break;
				}
               
                break;

        }
    }

    public GSceneID GetCurSceneID()
    {
        // Reparses on every call; a name that is not a GSceneID member makes Enum.Parse throw.
        return (GSceneID)System.Enum.Parse(typeof(GSceneID), mCurSceneName);
    }

    public GSceneID GetPreSceneID()
    {
        return (GSceneID)System.Enum.Parse(typeof(GSceneID), mPreSceneName);
    }
}
