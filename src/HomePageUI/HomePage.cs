/*
 * Main-menu page whose click handlers switch MenuMgr to the elite, hero, skill, drug, bar or
 * GM-tool UI, or move to the Game scene. It implements IUIBase with an empty OnRestart and returns
 * its own GameObject as its canvas. test downloads a JSON server list from mServerListUrl with
 * WWW, parses it into ServerList and logs each entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HomePageUI
{
    public class HomePage : MonoBehaviour, IUIBase
    {
        public Text title;
        public string mServerListUrl = "http://203.0.113.10/Test/ServerList.txt";
        void Start()
        {

        }

        void Update()
        {

        }

        public void OnRestart(int tabIndex = 0, UIID fromUI = UIID.EMPTY, int fromTabIndex = 0)
        {

        }

        public GameObject GetCanvasObj()
        {
            return gameObject;
        }

        public void ClickTest()
        {
            ShowTip.mInstance.Show("Welcome to our GameWorld!");
        }

        public void ClickFollower()
        {
            UIUtil.Log("===clickfollower==");
            MenuMgr.instance.SwitchUIByID(UIID.Elite);
        }

        public void ClickHero()
        {
            MenuMgr.instance.SwitchUIByID(UIID.HERO);
        }

        public void ClickSkill()
        {
            MenuMgr.instance.SwitchUIByID(UIID.SKILL);
        }

        public void ClickDrug()
        {
            MenuMgr.instance.SwitchUIByID(UIID.DRUG);
        }

        public void ClickBar()
        {
            MenuMgr.instance.SwitchUIByID(UIID.BAR);
        }

        public void ClickGMTool()
        {
            MenuMgr.instance.SwitchUIByID(UIID.GMTOOL);
        }

        public void ClickWar()
        {
            GSceneMgr.instance.GoToNextScene("Game", UIID.EMPTY, UIID.EMPTY);
        }

        #region  大厅配置
        public void test()
        {
            print("---test-");

            StartCoroutine(DownAsset());
        }

        IEnumerator DownAsset()
        {
            string url = mServerListUrl;
            WWW www = new WWW(url);
            yield return www;


            ServerList m_FamilyList = JsonUtility.FromJson<ServerList>(www.text);

            foreach (ServerInfo item in m_FamilyList.server_list)
            {
                Debug.Log("id:" + item.id + "       name:" + item.name + "       IP:" + item.name + "        Tel:" + item.newFlag + "      Addr:" + item.load);
            }
        }

        public void OnQuit()
        {
        }
        #endregion  大厅配置 
    }

    /// <summary>
    /// JsonUtility fills fields whose names match the JSON keys; load here is a string, unlike the
    /// bool in the LoginUI type of the same name.
    /// </summary>
    [Serializable]
    public class ServerInfo
    {
        public int id;
        public string name;
        public bool newFlag;
        public string load;
    }

    /// <summary>
    /// Wraps the list in an object because JsonUtility cannot parse a top-level JSON array.
    /// </summary>
    [Serializable]
    public class ServerList
    {
        public List<ServerInfo> server_list;
    }
}
