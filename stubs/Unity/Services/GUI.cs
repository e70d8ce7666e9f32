// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIUtility): nothing is
// drawn and nothing is pressed; the clipboard is a plain string.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public static class GUILayout
    {
        public static int Toolbar(int selected, string[] texts) { return selected; }
    }
}
