// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): each call logs a line and
// sends nothing.
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        protected static void Log(string call) { Debug.Log("Umeng." + call); }

        /// <summary>
        /// The app key is ignored and only the channel id is logged, whereas the real SDK needs the
        /// key to start its session.
        /// </summary>
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Log("StartWithAppKeyAndChannelId " + channelId); }
        public static void SetLogEnabled(bool value) { Log("SetLogEnabled " + value); }
        public static void onPause() { Log("onPause"); }
        public static void onResume() { Log("onResume"); }
        public static void onKillProcess() { Log("onKillProcess"); }
    }

    public class GA : Analytics
    {
        public static void StartLevel(string level) { Log("StartLevel " + level); }
        public static void FinishLevel(string level) { Log("FinishLevel " + level); }
        public static void ProfileSignIn(string userId) { Log("ProfileSignIn " + userId); }
        public static void FailLevel(string level) { Log("FailLevel " + level); }
        public static void Event(string eventId) { Log("Event " + eventId); }
        public static void Buy(string item, int amount, double price) { Log("Buy " + item + " " + amount + " " + price); }
        public static void Pay(double cash, int coin) { Log("Pay " + cash + " " + coin); }
    }
}
