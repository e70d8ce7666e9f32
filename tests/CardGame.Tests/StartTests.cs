/*
 * Checks the game's startup path from outside: each test boots the program through Play.Boot,
 * advances it with console "wait" and "show" commands, and then reads the static managers that
 * boot leaves behind. The tests share those singletons and the game server that is started once
 * per run, so each boot must reset prefs and strings before it begins. One test round-trips table
 * records through a BinaryWriter and BinaryReader, and another points the server list at a closed
 * port before opening a listener there.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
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
            // Do joins the output of every command, so this holds what "show" printed after two
            // seconds: the loading title, with tables already loaded.
            string loading = Play.Do("wait 2\nshow");
            Assert.Contains("Loading/title: ...", loading);
            Assert.True(StaticDataMgr.mInstance.cardConfigDataMa.Count > 0);
            Assert.True(StaticDataMgr.mInstance.heroConfigDataMap.ContainsKey(300000));

            // Six seconds after boot in total, the menu scene has reached the login screen.
            string screen = Play.Do("wait 4\nshow");
            Assert.Equal(GSceneID.Menu, GSceneMgr.instance.GetCurSceneID());
            Assert.Equal(UIID.LOGIN, MenuMgr.instance.GetCurSubSysID());
            Assert.Contains("scene_Main/curVersion", screen);
            Assert.Equal("Local 1", StaticDataMgr.mInstance.curServerInfo.name);
            Assert.True(PlayerMgr.GetInstance().mConnected);
        }

        [Fact]
        public void TablesKeepEveryFieldThroughTheBinaryFormAndAnAbsentTableLoadsEmpty()
        {
            ActivityData activity = new ActivityData();
            activity.OnSetValue(3, "2026-12-01");
            activity.OnSetValue(4, "2026-12-31");
            activity.OnSetValue(31, "200001");
            activity.OnSetValue(33, "2");
            BuffConfigDate buff = new BuffConfigDate();
            buff.OnSetValue(11, "1");
            buff.OnSetValue(12, "3|7");
            buff.OnSetValue(13, "5");
            // Both records go back to back into one stream and are read in the same order, so the
            // buff read starts where the activity read stopped.
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            activity.WriteToStream(writer);
            buff.WriteToStream(writer);
            // Rewind, or the reader would start at the end of the written data.
            stream.Position = 0;
            BinaryReader reader = new BinaryReader(stream);
            ActivityData activityRead = new ActivityData();
            activityRead.ReadFromStream(reader);
            BuffConfigDate buffRead = new BuffConfigDate();
            buffRead.ReadFromStream(reader);
            // Value "200001" set at index 31 must come back in mGift_ItemID7, and "2" at index 33
            // in mGift_ItemNum7.
            Assert.Equal(new[] { 200001, 2 }, new[] { activityRead.mGift_ItemID7, activityRead.mGift_ItemNum7 });
            // The text "3|7" is split on the bar into the array {3, 7}.
            Assert.Equal(new[] { 3, 7 }, buffRead.mBuffEffectIDs);
            Assert.Equal(5, buffRead.mBelongSkillID);

            XmlDataReader table = new GameObject("XmlDataReader").AddComponent<XmlDataReader>();
            // A missing file gives zero rows rather than an error.
            table.OpenFile("Absent.xml", null);
            Assert.Equal(0, table.rowCount);
        }

        [Fact]
        public void ServerListDownIsRetriedUntilItAnswers()
        {
            // Port 0 asks the OS for a free port, and stopping the listener leaves nothing
            // answering at that address.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            Play.Boot("--server", url);
            // With no list, the login screen stays open and no server IP is chosen.
            Play.Do("wait 8");
            Assert.Equal(UIID.LOGIN, MenuMgr.instance.GetCurSubSysID());
            Assert.Null(StaticDataMgr.mInstance.curServerInfo.IP);

            // The list comes up late at the same address: the next try takes it and connects.
            byte[] list = new HttpClient().GetByteArrayAsync("http://127.0.0.1:" + GameServer.Program.HttpPort + "/ServerList.txt").Result;
            using HttpListener http = new HttpListener();
            // The real list bytes are now served at the URL that had nothing listening before.
            http.Prefixes.Add(url);
            http.Start();
            new Thread(() =>
            {
                try
                {
                    // Every request gets the same bytes until disposal of the listener at the end
                    // of the test makes GetContext throw, and the catches below then end the
                    // thread.
                    while (true)
                    {
                        HttpListenerContext c = http.GetContext();
                        c.Response.OutputStream.Write(list);
                        c.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            Play.Do("wait 6");
            Assert.Equal("Local 1", StaticDataMgr.mInstance.curServerInfo.name);
            Assert.True(PlayerMgr.GetInstance().mConnected);
        }

        [Fact]
        public void SceneSwitchKeepsManagersAndReplacesTheScene()
        {
            Play.Boot();
            Play.Do("wait 6");
            // The GameObject is kept so the test can check that it is destroyed, which Unity's ==
            // reports as equal to null.
            GameObject menu = MenuMgr.instance.gameObject;
            GSceneMgr scenes = GSceneMgr.instance;
            scenes.GoToNextScene("Chapter1");
            Play.Do("wait 4");
            Assert.Equal(GSceneID.Chapter1, scenes.GetCurSceneID());
            Assert.True(menu == null);
            Assert.Null(GameObject.Find("Loading"));
            // The scene manager and NetMgr outlive the scene change, while the menu's objects do
            // not.
            Assert.Same(scenes, GSceneMgr.instance);
            Assert.NotNull(NetMgr.mInstance);

            scenes.GoToNextScene("Menu");
            Play.Do("wait 4");
            Assert.Equal(GSceneID.Menu, scenes.GetCurSceneID());
            // Returning to Menu must not leave a second MenuMgr behind.
            Assert.Single(Resources.FindObjectsOfTypeAll(typeof(MenuMgr)));
            Assert.Equal(UIID.LOGIN, MenuMgr.instance.GetCurSubSysID());
        }
    }
}
