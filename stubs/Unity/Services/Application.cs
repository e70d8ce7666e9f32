// Stand-in for the Unity engine's UnityEngine.Application: a desktop editor host.
// The start sets persistentDataPath; Quit only raises quitRequested, which the player reads.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "CardGame");
        public static bool isEditor { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
        public static bool runInBackground { get; set; }
        public static bool quitRequested { get; internal set; }

        public static SystemLanguage systemLanguage { get; set; } =
            CultureInfo.CurrentUICulture.Name.StartsWith("zh", StringComparison.Ordinal) ? SystemLanguage.ChineseSimplified : SystemLanguage.English;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }
}
