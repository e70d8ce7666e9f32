using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CardGame.Tests
{
    /// <summary>
    /// Starts the game as a player would: the stand-in server once per run, then the program's own
    /// start (fast clock, fresh prefs), driven through the console player's commands.
    /// </summary>
    public static class Play
    {
        static bool serverUp;

        public static void Boot(params string[] settings)
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "CardGame.sln")))
            {
                root = Path.GetDirectoryName(root);
            }
            Directory.SetCurrentDirectory(root);
            if (!serverUp)
            {
                GameServer.Program.Start(0, 0, "Assets/_UpdateAssets/Xml");
                serverUp = true;
            }
            string prefs = Path.Combine(Path.GetTempPath(), "cardgame-test-" + Guid.NewGuid().ToString("N"));
            string[] args = { "--fast", "--prefs", prefs, "--server", "http://127.0.0.1:" + GameServer.Program.HttpPort + "/" };
            string[] all = new string[args.Length + settings.Length];
            args.CopyTo(all, 0);
            settings.CopyTo(all, args.Length);
            // A process loads the strings once; each test's start loads them again.
            StrMgr.S.Clear();
            StrMgr.strKeyMap.Clear();
            CardGame.Start.Program.Boot(all);
        }

        /// <summary>Runs console commands, one a line, and returns what they print.</summary>
        public static string Do(string commands)
        {
            string output = "";
            foreach (string line in commands.Split('\n'))
            {
                output += ConsolePlayer.Execute(line);
            }
            return output;
        }

        /// <summary>A command on the stand-in server's console; a second later its notices have arrived.</summary>
        public static string Gm(string line)
        {
            string answer = GameServer.Program.Game.Command(line, null);
            Do("wait 1");
            return answer;
        }
    }
}
