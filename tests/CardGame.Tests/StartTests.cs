using UnityEngine;
using Xunit;

namespace CardGame.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartLoadsDataShowsLoadingAndOpensLoginWithServerList()
        {
            Play.Boot();
            string loading = Play.Do("wait 2\nshow");
            Assert.Contains("Loading/title: ...", loading);
            Assert.True(StaticDataMgr.mInstance.cardConfigDataMa.Count > 0);
            Assert.True(StaticDataMgr.mInstance.heroConfigDataMap.ContainsKey(300000));

            string screen = Play.Do("wait 4\nshow");
            Assert.Equal(GSceneID.Menu, GSceneMgr.instance.GetCurSceneID());
            Assert.Equal(UIID.LOGIN, MenuMgr.instance.GetCurSubSysID());
            Assert.Contains("scene_Main/curVersion", screen);
            Assert.Equal("Local 1", StaticDataMgr.mInstance.curServerInfo.name);
            Assert.True(PlayerMgr.GetInstance().mConnected);
        }

        [Fact]
        public void ServerListDownIsRetriedWithoutAServer()
        {
            Play.Boot("--server", "http://127.0.0.1:1/");
            Play.Do("wait 8");
            Assert.Equal(UIID.LOGIN, MenuMgr.instance.GetCurSubSysID());
            Assert.Null(StaticDataMgr.mInstance.curServerInfo.IP);
        }

        [Fact]
        public void SceneSwitchKeepsManagersAndReplacesTheScene()
        {
            Play.Boot();
            Play.Do("wait 6");
            GameObject menu = MenuMgr.instance.gameObject;
            GSceneMgr scenes = GSceneMgr.instance;
            scenes.GoToNextScene("Chapter1");
            Play.Do("wait 4");
            Assert.Equal(GSceneID.Chapter1, scenes.GetCurSceneID());
            Assert.True(menu == null);
            Assert.Null(GameObject.Find("Loading"));
            Assert.Same(scenes, GSceneMgr.instance);
            Assert.NotNull(NetMgr.mInstance);

            scenes.GoToNextScene("Menu");
            Play.Do("wait 4");
            Assert.Equal(GSceneID.Menu, scenes.GetCurSceneID());
            Assert.Single(Resources.FindObjectsOfTypeAll(typeof(MenuMgr)));
            Assert.Equal(UIID.LOGIN, MenuMgr.instance.GetCurSubSysID());
        }
    }
}
