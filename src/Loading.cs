/*
 * Runs the loading screen. Start sets the title and a random tip, scales the background to the
 * screen's aspect, decides whether to fade the music, and starts loading GSceneMgr's current scene
 * name additively. Each frame the progress bar mirrors the load. Once at least two seconds have
 * passed and the load is done, GSceneMgr is asked to unload the active scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 处理预加载界面
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading instance;
    AsyncOperation async = null;                                        // 异步加载

    //定义个加载时间，防止加载时间过短(记录异步加载经过的时间)
    float mStartTime;
    float mPeriod;
    /// <summary>
    /// Minimum time the loading screen stays up, even when loading finishes sooner.
    /// </summary>
    const float mLimitTime = 2f;
    private bool recordTime = false;

    public Image proccessBar;
    public Text title;
    public Text tip;
    public Transform cartoonBg;
    public  bool stopBgm = false;

    private void Awake()
    {
        instance = this;
    }


    // Use this for initialization
    void Start()
    {
        title.text = "..." + StrMgr.Get(206) + "...";
        // Random.Range with int arguments excludes the maximum, so tip IDs run from 980 to 999.
        tip.text = StrMgr.Get(UnityEngine.Random.Range(980, 1000));
        //设置背景的比率
        float mRatio;
        // Scales against a 1.5 aspect. A 1920 x 1080 screen is about 1.78, above 1.5, giving about
        // 1.19. A 1024 x 768 screen is 1.33, giving 768 / 1024 * 1.5 = 1.125.
        if (System.Convert.ToSingle(Screen.width) / Screen.height > 1.5f)
        {
            mRatio = System.Convert.ToSingle(Screen.width) / Screen.height / 1.5f;
        }
        else
        {
            mRatio = System.Convert.ToSingle(Screen.height) / Screen.width / (1 / 1.5f);
        }

        cartoonBg.localScale = new Vector3(mRatio,mRatio,mRatio );
        SetBgmStopFlag();
        StartCoroutine(AsyncLoadNextScene());
    }

    /// <summary>
    /// 设置Bgm是否停止的Flag
    /// </summary>
    private void SetBgmStopFlag()
    {
        // Only chapters 1 to 5 set the flag; for any other scene the field keeps its serialized
        // value.
        if (GSceneMgr.instance.GetCurSceneID() == GSceneID.Chapter1
            || GSceneMgr.instance.GetCurSceneID() == GSceneID.Chapter2
            || GSceneMgr.instance.GetCurSceneID() == GSceneID.Chapter3
            || GSceneMgr.instance.GetCurSceneID() == GSceneID.Chapter4
            || GSceneMgr.instance.GetCurSceneID() == GSceneID.Chapter5
            )
        {
            stopBgm = true;
        }
    }

    private void Update()
    {
        RecordLoadingTime();
        PlayProcess();
    }

    IEnumerator AsyncLoadNextScene()
    {
        mStartTime = Time.time;
        recordTime = true;

        // Loads additively, so the loading scene stays loaded until UnLoadLoading removes it.
        async = SceneManager.LoadSceneAsync(GSceneMgr.instance.mCurSceneName, LoadSceneMode.Additive);
        yield return async;
    }

    //当收到服务器发来的确认进入场景包时
    public void ReadyGoResponse()
    {
    }

    public void ArriveGo()
    {
    }

    private void RecordLoadingTime()
    {
        if (recordTime)
        {
            mPeriod = Time.time - mStartTime;
            // Both conditions must hold, so a load that finishes in 0.5 s still waits until 2 s
            // have passed.
            if (mPeriod > mLimitTime && async.isDone)
            {
                recordTime = false;
                UnLoadLoading();
            }
        }
    }

    private void PlayProcess()
    {
        if (async != null && null != proccessBar)
        {
            proccessBar.fillAmount = async.progress;
            // Fades the music once, when progress first passes 0.45; clearing stopBgm prevents
            // repeat calls.
            if (stopBgm && async.progress > 0.45f)
            {
                stopBgm = false;
                BgmCtrl.instance.BgmFadeOut();
            }
        }
    }

    /// <summary>
    /// 当完成场景转换时，要进行的工作
    /// </summary>
    private void UnLoadLoading()
    {
        // Additive loading does not change the active scene, so this names the scene that was
        // active when loading began.
        GSceneMgr.instance.UnLoadScene(SceneManager.GetActiveScene().name);
    }
}
