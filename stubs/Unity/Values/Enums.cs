// Stand-in for the Unity engine's small enums that the code names (members as called).
namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41 }

    public enum TextAnchor { UpperLeft, UpperCenter, MiddleCenter = 4 }
}
