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
    public static partial class Scenes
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

        static readonly System.Collections.Generic.HashSet<UnityEngine.Object> wiredPrefabs = new System.Collections.Generic.HashSet<UnityEngine.Object>();

        /// <summary>
        /// True the first time a shared prefab (Resources keeps one per name) is wired: what a scene
        /// adds to it is added once, not again on each load of the scene.
        /// </summary>
        static bool FirstWiring(UnityEngine.Object prefab)
        {
            return wiredPrefabs.Add(prefab);
        }

        /// <summary>
        /// A scene object made from a prefab the project doesn't hold: a blank placeholder whose
        /// missing children and components appear when the code asks for them.
        /// </summary>
        static GameObject Prefab(string name, Transform parent = null)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name));
            go.name = name;
            if (parent != null)
            {
                go.transform.SetParent(parent);
            }
            return go;
        }

        /// <summary>
        /// Gives an array or list field of a component <paramref name="count"/> placeholder
        /// elements (children named after the field), as the inspector held them.
        /// </summary>
        static void Items(Component owner, string field, int count)
        {
            System.Reflection.FieldInfo f = owner.GetType().GetField(field,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
            System.Collections.IList items = f.FieldType.IsArray ? (System.Collections.IList)Array.CreateInstance(type, count)
                : (System.Collections.IList)Activator.CreateInstance(f.FieldType);
            for (int i = 0; i < count; i++)
            {
                GameObject go = Prefab(field + i, owner.transform);
                object item = type == typeof(GameObject) ? go : (object)(type == typeof(Transform) ? go.transform : go.GetComponent(type));
                if (f.FieldType.IsArray)
                {
                    items[i] = item;
                }
                else
                {
                    items.Add(item);
                }
            }
            f.SetValue(owner, items);
        }

        // The wiring of each part's screens and scene objects, kept beside the part (Scenes.*.cs).
        static partial void WireLogin(MenuMgr menu);
        static partial void WireHub(MenuMgr menu);
        static partial void WireShop(MenuMgr menu);
        static partial void WireMail(MenuMgr menu);
        static partial void WirePvp(MenuMgr menu);
        static partial void WireSettings(MenuMgr menu);
        static partial void WireGame();
        static partial void WireChapter();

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
            Manager<Transform>("TopTipAndEffect");
            Manager<MsgReceive>("MsgReceive").Gametip.AddComponent<Game.GameTip>();
            Manager<BgmCtrl>("BgmCtrl");
            Manager<GameStatistics>("GameStatistics");
            Manager<UmengManager>("UmengManager");
            UnityEngine.Object.DontDestroyOnLoad(TaskTip());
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
                = data.mServerListUrl_InTouch = Program.ServerUrl;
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

        /// <summary>
        /// The screen of each UIID slot, in UIID order (slot 15, the 3D background, has no class).
        /// </summary>
        static readonly Type[] Screens =
        {
            typeof(UILogIn), typeof(HomePageUI.HomePage), typeof(UIElite), typeof(UIHero), typeof(UISkill),
            typeof(UIDrug), typeof(UIFollowers), typeof(UICreatePlayer), typeof(BarUI.Bar), typeof(WorldMapUI.WorldMap),
            typeof(GMTool), typeof(TopMenuUI.TopMenu), typeof(UIDetail), typeof(SetMenuUI.SetMenu), typeof(OpenTitle3D),
            null, typeof(UITask), typeof(UIPVP), typeof(UIShop), typeof(UIEmail),
            typeof(UIDailyLoginReward), typeof(TopItemNumber), typeof(UIReward), typeof(UISound), typeof(UIBag),
            typeof(UICompose), typeof(UITestGift), null,
        };

        /// <summary>
        /// MenuMgr with one screen object per UIID slot, hidden but for the Bar hub and its counters until MenuMgr
        /// opens them, and the scene's other managers.
        /// </summary>
        static void BuildMenu()
        {
            Add<EventSystem>("EventSystem");
            Prefab("MenuSkip").AddComponent<MenuSkip>();
            Tips();
            Prefab("FirstGoToMap").AddComponent<FirstGoToMap>();
            Prefab("UIAnti").AddComponent<UIAnti>();
            Prefab("UIMenuList").AddComponent<UIMenuList>();
            GameObject menuObj = new GameObject("MenuMgr");
            menuObj.SetActive(false);
            MenuMgr menu = menuObj.AddComponent<MenuMgr>();
            menu.systemUIs = new GameObject[Screens.Length];
            menu.mNeedInitUI = new GameObject[0];
            for (int i = 0; i < Screens.Length; i++)
            {
                GameObject ui = Prefab(((UIID)i).ToString(), menuObj.transform);
                ui.SetActive((UIID)i == UIID.BAR || (UIID)i == UIID.TopItemsNumber);
                if (Screens[i] != null)
                {
                    ui.AddComponent(Screens[i]);
                }
                menu.systemUIs[i] = ui;
            }
            WireLogin(menu);
            WireHub(menu);
            WireShop(menu);
            WireMail(menu);
            WirePvp(menu);
            WireSettings(menu);
            menuObj.SetActive(true);
        }

        static void BuildGame()
        {
            WireGame();
        }

        static void BuildChapter()
        {
            WireChapter();
        }
    }
}
