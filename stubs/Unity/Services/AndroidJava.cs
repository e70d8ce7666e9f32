// Stand-in for the Unity engine's Java bridge (AndroidJavaObject, AndroidJavaClass). Every call
// goes to the channel SDKs' stand-in native side (stubs/Plugins/ChannelNative.cs), which answers
// as the SDK would; a static field read gives another bridge object.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args) { ChannelNative.Call(methodName); }

        public T Call<T>(string methodName, params object[] args)
        {
            ChannelNative.Call(methodName);
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args) { ChannelNative.Call(methodName); }

        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
        }

        public IntPtr GetRawObject() { return IntPtr.Zero; }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
