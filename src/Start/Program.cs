using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CardGame.Start
{
    /// <summary>
    /// The program's start: reads the settings, registers the scene builders, loads the first
    /// scene ("Start") and hands the frame loop to the console player.
    /// Settings: --server URL (where ServerList.txt is served), --prefs DIR (saved settings),
    /// --channel NAME (an mEversionType member), --fast (frames without sleeping),
    /// --debug-list URL (the HomePage debug screen's server list; default: the test list beside --server).
    /// </summary>
    public static class Program
    {
        public static string ServerUrl = "http://127.0.0.1:7510/";
        public static string Channel = "TapTap";
        public static string DebugListUrl;

        public static int Main(string[] args)
        {
            Boot(args);
            ConsolePlayer.Run(Console.In);
            return 0;
        }

        /// <summary>
        /// Everything up to the player's loop; the tests start the game through it too.
        /// </summary>
        public static void Boot(string[] args)
        {
            string prefs = "prefs";
            bool fast = false;
            DebugListUrl = null;
            Channel = "TapTap";
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--server": ServerUrl = args[++i]; break;
                    case "--prefs": prefs = args[++i]; break;
                    case "--channel": Channel = args[++i]; break;
                    case "--fast": fast = true; break;
                    case "--debug-list": DebugListUrl = args[++i]; break;
                    default: throw new ArgumentException("unknown setting " + args[i] + "; use --server URL --prefs DIR --channel NAME --fast --debug-list URL");
                }
            }
            Engine.Reset();
            Engine.Fast = fast;
            Application.persistentDataPath = Path.GetFullPath(prefs);
            Directory.CreateDirectory(Application.persistentDataPath);
            Scenes.Register();
            SceneManager.LoadScene("Start");
        }
    }
}
