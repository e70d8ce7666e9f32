using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace CardGame.Start
{
    /// <summary>
    /// One builder per scene name: each creates only the objects that the code looks up, indexes or
    /// needs to run, as the scenes of the game hold them. Fields left null fill themselves
    /// (stubs/Unity: blank objects named after the field).
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            SceneManager.RegisterScene("Start", BuildStart);
            SceneManager.RegisterScene("Loading", BuildLoading);
            SceneManager.RegisterScene("PVPLoading", BuildLoading);
            SceneManager.RegisterScene("Menu", BuildMenu);
            SceneManager.RegisterScene("Game", BuildGame);
            for (int i = 1; i <= 5; i++)
            {
                SceneManager.RegisterScene("Chapter" + i, BuildChapter);
            }
        }

        static T Add<T>(string name) where T : Component
        {
            return new GameObject(name).AddComponent<T>();
        }

        // A Start-scene manager: it lives on through every later scene.
        static T Manager<T>(string name) where T : Component
        {
            T c = Add<T>(name);
            UnityEngine.Object.DontDestroyOnLoad(c.gameObject);
            return c;
        }

        /// <summary>
        /// The managers. EventMgr wakes before MsgReceive and NetMgr before ServerDataHandler, as
        /// their Awake/OnEnable need. When the data has loaded ("ReadDataDone") the code's own way
        /// out of Start runs: ClientUpdater.StartUpdate -> GoToNextScene("Menu").
        /// </summary>
        static void BuildStart()
        {
            Manager<EventMgr>("EventMgr");
            Manager<GSceneMgr>("GSceneMgr");
            Manager<MacroCfgMgr>("MacroCfgMgr");
            Manager<NetMgr>("NetMgr");
            Manager<ServerDataHandler>("ServerDataHandler");
            Manager<MsgReceive>("MsgReceive").Gametip.AddComponent<Game.GameTip>();
            Manager<BgmCtrl>("BgmCtrl");
            Manager<GameStatistics>("GameStatistics");
            Manager<UmengManager>("UmengManager");
            ClientUpdater updater = Manager<ClientUpdater>("ClientUpdater");
            GameObject sdk = Manager<Moudle866Sy>("YsSDK").gameObject;
            sdk.AddComponent<MoudleQuick>();
            Manager<MoudleInTouch>("InTouchSdk");
            Manager<MoudleXqSDK>("XqSDK").gameObject.AddComponent<XqSDKPlugins>();
            Manager<MoudleYJSDK>("YJSDK");
            Manager<MoudleLorvitorPaySDK>("LorvitorPaySDK");
            Manager<MoudleNJSDK>("NJSDK");

            GameObject reader = new GameObject("XmlDataReader");
            reader.AddComponent<XmlDataReader>();
            reader.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(reader);
            GameObject dataObj = new GameObject("StaticDataMgr");
            dataObj.SetActive(false);
            StaticDataMgr data = dataObj.AddComponent<StaticDataMgr>();
            dataObj.AddComponent<SdkDelegateMgr>();
            data.xmlDataReaderPrefab = reader;
            data.eversionType = (mEversionType)Enum.Parse(typeof(mEversionType), Program.Channel);
            data.mServerListUrl_TapTap = data.mServerListUrl_BanShu = data.mServerListUrl_IOS = data.mServerListUrl_Youyi
                = data.mServerListUrl_InTouch = Program.ServerUrl + "ServerList.txt";
            dataObj.SetActive(true);
            UnityEngine.Object.DontDestroyOnLoad(dataObj);

            EventMgr.AddEventHandler("ReadDataDone", param => updater.StartUpdate(data.version.ToString()));
            data.StartCoroutine(data.LoadData());
        }

        static void BuildLoading()
        {
            GameObject loading = new GameObject("Loading");
            loading.AddComponent<Loading>();
        }

        static void BuildMenu()
        {
            Add<EventSystem>("EventSystem");
            new GameObject("TopTipAndEffect");
            MenuMgr menu = Add<MenuMgr>("MenuMgr");
        }

        static void BuildGame()
        {
        }

        static void BuildChapter()
        {
        }
    }
}
