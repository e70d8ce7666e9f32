/*
 * Debug screen with two buttons that start the static data manager's load or convert coroutine and
 * show progress or completion text.
 */
using UnityEngine;
using System.Collections;

public class DataTool : MonoBehaviour {

    private string strText = string.Empty;

	// Use this for initialization
	void Start () {
	}
	
    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 40, 300, 50), "Load XML"))
        {
            StartCoroutine(LoadXML());
        }
        if (GUI.Button(new Rect(100, 100, 300, 50), "Convert XML"))
        {
            StartCoroutine(ConverXML());
        }

        if (strText != string.Empty)
        {
            GUI.Label(new Rect(100, 400, 300, 50), strText);
        }
    }

    IEnumerator LoadXML()
    {
        StartCoroutine(StaticDataMgr.mInstance.LoadData());
        // Polls the manager's mLoadPercent once per frame and ends when it reaches 1, so if it is
        // already 1 the done text appears at once.
        while (StaticDataMgr.mInstance.mLoadPercent < 1)
        {
            strText = (StaticDataMgr.mInstance.mLoadPercent * 100.0).ToString() + "%";
            yield return null;
        }
        strText = "Load Data Done!";
    }

    IEnumerator ConverXML()
    {
        Debug.Log("ConverXML");
        StartCoroutine(StaticDataMgr.mInstance.ConvertData());
        while (StaticDataMgr.mInstance.mLoadPercent < 1)
        {
            yield return null;
        }
        strText = "Convert Data Done!";
    }

}
