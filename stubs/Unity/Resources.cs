// Stand-in for the Unity engine's UnityEngine.Resources, TextAsset and AssetBundle. A path names a
// real file under Assets/Resources/ (working directory) when one exists (read as a TextAsset);
// else the load gives a blank placeholder of the asked type (a GameObject one is a placeholder
// prefab). Bundles can't be built here and hold only placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string path;

        public byte[] bytes { get { return path == null ? new byte[0] : File.ReadAllBytes(path); } }
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public static class Resources
    {
        const string Root = "Assets/Resources/";
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // Without a type the engine gives whatever the file is; for a missing file the folder tells:
        // Images/ and Character/ hold textures, audio folders clips, the rest prefabs (a .prefab file
        // stands for a prefab that is there).
        public static Object Load(string path)
        {
            string p = path.ToLowerInvariant();
            Type t = p.StartsWith("images/") || p.StartsWith("character/") ? typeof(Texture2D) : p.Contains("audio") || p.Contains("voice") || p.Contains("sound") ? typeof(AudioClip) : typeof(GameObject);
            string file = Find(path);
            return file != null && !file.EndsWith(".prefab") ? Load(path, typeof(TextAsset)) : Load(path, t);
        }

        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            Object o;
            if (cache.TryGetValue(key, out o) && o != null) return o;
            string file = Find(path);
            if (file != null && type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset { name = System.IO.Path.GetFileName(path), path = file };
            else o = Asset(type, System.IO.Path.GetFileName(path));
            cache[key] = o;
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return (T[])LoadAll(path, typeof(T)); }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        static Object[] LoadAll(string path, Type type)
        {
            var list = new List<Object>();
            if (type.IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(Root + path))
                foreach (string f in Directory.GetFiles(Root + path))
                    if (!f.EndsWith(".meta")) list.Add(Load(path + "/" + System.IO.Path.GetFileNameWithoutExtension(f), f.EndsWith(".prefab") ? typeof(GameObject) : typeof(TextAsset)));
            Array a = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
            return (Object[])a;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject go in Engine.Objects())
            {
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
            }
            Array a = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
            return (Object[])a;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        static string Find(string path)
        {
            string dir = System.IO.Path.GetDirectoryName(Root + path), name = System.IO.Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, name + ".*")) if (!f.EndsWith(".meta")) return f;
            return null;
        }

        // A blank object of type t: a placeholder prefab for GameObject and components (the
        // component on its root), else a new empty asset.
        internal static Object Asset(Type t, string name)
        {
            if (t == typeof(GameObject) || t == typeof(Object) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = Engine.Placeholder(name, null, true);
                return t == typeof(GameObject) || t == typeof(Object) ? go : (Object)go.GetComponent(t);
            }
            if (t.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        internal static void Clear() { cache.Clear(); }
    }

    public class AssetBundle : Object
    {
        public Object LoadAsset(string name, Type type) { return Resources.Asset(type, name); }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
