/*
 * Checks a remote version string against the caller's version and, on Android, downloads and opens
 * a replacement package when they differ; otherwise it moves on to the Menu scene. StartUpdate
 * picks the path by platform and runs the work in coroutines. Those coroutines write progress into
 * percentStr and curPercent, while OnGUI draws percentStr every frame. Start must run before
 * drawing so rect has its screen-based size.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class ClientUpdater : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance; stays null until one exists.
    /// </summary>
    public static ClientUpdater mInstance = null;

    /// <summary>
    /// Download progress from 0 to 1, reset to 0 when a download begins and set to 1 when it ends.
    /// </summary>
    public float curPercent = 0.0f;

    private string percentStr = " ";

    private Rect rect = new Rect();

    public string AppUrl = "http://192.168.1.125/CardGame/Ncard.Apk";

    public string TextUrl = "http://192.168.1.125/CardGame/Version.txt";

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string outputPath = Application.persistentDataPath + "/Ncard.apk";
            // Removes a package left from an earlier run so the next download writes a fresh file.
            if (File.Exists(outputPath))
            {
                File.Delete(outputPath);
            }
        }
        // Label box scaled to the screen: on a 1000 by 500 screen it sits at (100, 285) and is 800
        // by 25.
        rect = new Rect(Screen.width * 0.1f, Screen.height * 0.57f, Screen.width * 0.8f, Screen.height * 0.05f);
    }

    void OnGUI()
    {
        GUI.Label(rect, "<size=25>" + percentStr + "</size>");
    }

    public void StartUpdate(string version)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            StartCoroutine(LoadNextScene());
        }
        else
        {
            StartCoroutine(DownloadProcess(version));
        }
    }

    IEnumerator DownloadProcess(string version)
    {
        WWW ww = new WWW(TextUrl);
        //超时处理  
        yield return new WaitForSeconds(1f);
        // Waits one second and treats progress at or below one half as a timeout, going straight
        // to Menu without waiting further.
        if (ww.progress <= 0.5f)
        {
            GSceneMgr.instance.GoToNextScene("Menu", UIID.EMPTY, UIID.EMPTY, true);
            yield break;
        }
        else
        {
            yield return ww;
        }
        // An empty reply leaves nothing to compare, so it pauses 1.6 seconds and continues to
        // Menu.
        if (ww.text == string.Empty)
        {
            yield return new WaitForSeconds(1.6f);
            GSceneMgr.instance.GoToNextScene("Menu", UIID.EMPTY, UIID.EMPTY, true);
        }
        else
        {
            if (ww.text != version) //过滤已经下载好的版本  
            {
                //下载  
                WWW www = new WWW(AppUrl);
                curPercent = 0;
                //显示进度条  
                while (!www.isDone)
                {
                    // Updates once per frame; progress 0.5 shows as 50%.
                    percentStr = (www.progress * 100).ToString() + "%";
                    curPercent = www.progress;
                    yield return null;
                }
                percentStr = "100%";
                curPercent = 1;
                yield return null;
                //下载失败  
                if (www.error != null)
                {
                    percentStr = www.error;
                    Debug.LogError("WWW download Error : " + www.error);
                }
                else
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        string filename = Application.persistentDataPath + "/Ncard.apk";

                        // Any write exception logs and ends the coroutine before the file is
                        // opened; otherwise, after a one-second pause, the saved package is handed
                        // to OpenURL by its path.
                        try
                        {
                            BinaryWriter bw = new BinaryWriter(new FileStream(filename, FileMode.Create));
                            bw.Write(www.bytes);
                            bw.Close();
                        }
                        catch (IOException e)
                        {
                            Debug.LogError(e.Message);
                            yield break;
                        }
                        catch (Exception e)
                        {
                            Debug.LogError(e.Message);
                            yield break;
                        }
                        yield return new WaitForSeconds(1f);
                        if (File.Exists(filename))
                        {
                            Application.OpenURL(filename);
                        }
                    }
                }
            }
            else
            {
                //资源版本号相同，无需重新下载                
                yield return new WaitForSeconds(1.6f);
                GSceneMgr.instance.GoToNextScene("Menu", UIID.EMPTY, UIID.EMPTY, true);
            }
        }
    }

    private IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(1.6f);
        GSceneMgr.instance.GoToNextScene("Menu", UIID.EMPTY, UIID.EMPTY, true);
    }
}
