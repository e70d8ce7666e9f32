// Stand-in for the Unity engine's UnityEngine.SystemInfo: the device id is stable per prefs folder.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] path = Encoding.UTF8.GetBytes(Path.GetFullPath(Application.persistentDataPath));
                return Convert.ToHexString(SHA1.HashData(path)).ToLowerInvariant();
            }
        }
    }
}
