// Stand-in for the Unity engine's UnityEngine.SceneManagement: a scene is the builder the start
// registers for its name (SceneManager.RegisterScene). Loads happen at the start of the next frame,
// before that frame's Updates; Single mode first destroys every loaded scene's objects except
// those kept by DontDestroyOnLoad (scene handle 0).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;

        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly Dictionary<int, string> loaded = new Dictionary<int, string>();
        static readonly List<KeyValuePair<string, LoadSceneMode>> pending = new List<KeyValuePair<string, LoadSceneMode>>();
        static readonly List<AsyncOperation> ops = new List<AsyncOperation>();
        internal static int active = 1;
        static int next = 2;

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            pending.Add(new KeyValuePair<string, LoadSceneMode>(sceneName, mode));
            var op = new AsyncOperation();
            ops.Add(op);
            return op;
        }

        public static bool UnloadScene(string sceneName)
        {
            foreach (var s in new List<KeyValuePair<int, string>>(loaded))
                if (s.Value == sceneName)
                {
                    Engine.DestroyScene(s.Key);
                    loaded.Remove(s.Key);
                    return true;
                }
            return false;
        }

        public static Scene GetActiveScene()
        {
            string n;
            loaded.TryGetValue(active, out n);
            return new Scene { handle = active, name = n ?? "" };
        }

        internal static void LoadPending()
        {
            var now = pending.ToArray();
            var done = ops.ToArray();
            pending.Clear();
            ops.Clear();
            foreach (var p in now)
            {
                Action build;
                if (!builders.TryGetValue(p.Key, out build))
                {
                    Debug.LogError("Scene '" + p.Key + "' couldn't be loaded because it has not been registered.");
                    continue;
                }
                if (p.Value == LoadSceneMode.Single)
                {
                    Engine.DestroyScene(-1);
                    loaded.Clear();
                }
                int previous = active;
                active = next++;
                loaded[active] = p.Key;
                try
                {
                    build();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                if (p.Value == LoadSceneMode.Additive && loaded.ContainsKey(previous)) active = previous;
            }
            foreach (AsyncOperation op in done) op.isDone = true;
        }

        internal static void Clear()
        {
            builders.Clear();
            loaded.Clear();
            pending.Clear();
            ops.Clear();
            active = 1;
            next = 2;
        }
    }
}
