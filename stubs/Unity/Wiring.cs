// Stand-in for the Unity engine's serialization: the inspector wiring of scenes and prefabs
// (Fields.Fill gives each null serialized Object field a blank object named after the field) and
// the copy Instantiate makes (Cloner: serialized fields copied, references inside the copy remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Unity never fills an unassigned reference and leaves it null. Here the blanks nest at most
    /// five fills deep, and a type already being filled is not filled again, so those fields stay
    /// null as they would in Unity.
    /// </summary>
    static class Fields
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly List<Type> filling = new List<Type>();

        internal static bool IsEngine(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

        // Hidden fields are serialized too (Instantiate copies them) but are not filled.
        internal static bool Serialized(FieldInfo f, bool shown = true)
        {
            if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic ? !shown || !f.IsDefined(typeof(HideInInspector)) : f.IsDefined(typeof(SerializeField));
        }

        // The game's own fields, base classes included (the engine's own types fill nothing).
        internal static IEnumerable<FieldInfo> Of(Type type)
        {
            for (Type t = type; t != null && !IsEngine(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared)) yield return f;
        }

        internal static void Fill(Component c)
        {
            if (filling.Count > 4 || filling.Contains(c.GetType())) return;
            filling.Add(c.GetType());
            try
            {
                foreach (FieldInfo f in Of(c.GetType()))
                    if (Serialized(f) && typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null && !filling.Contains(f.FieldType))
                    {
                        Object v = Blank(f.FieldType, f.Name, c.transform);
                        if (v != null) f.SetValue(c, v);
                    }
            }
            finally
            {
                filling.RemoveAt(filling.Count - 1);
            }
        }

        static Object Blank(Type t, string name, Transform parent)
        {
            if (t.IsAbstract || t == typeof(Object)) return null;
            if (!typeof(GameObject).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t)) return Resources.Asset(t, name);
            GameObject go = Engine.Placeholder(name, parent, parent.root.go.asset);
            if (t == typeof(GameObject)) return go;
            return go.AddComponent(t);
        }
    }

    static class Cloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = Tree(src, null, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            foreach (var p in pairs) if (p.Value is MonoBehaviour) Engine.Track((MonoBehaviour)p.Value);
            return copy;
        }

        static GameObject Tree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, mActive = src.mActive, placeholder = src.placeholder };
            if (src.transform is RectTransform) go.transform.MakeRect();
            Transform st = src.transform, t = go.transform;
            t.mLocalPosition = st.mLocalPosition;
            t.mLocalRotation = st.mLocalRotation;
            t.mLocalScale = st.mLocalScale;
            if (parent != null)
            {
                t.mParent = parent;
                parent.children.Add(t);
            }
            map[src] = go;
            map[st] = t;
            pairs.Add(new KeyValuePair<Component, Component>(st, t));
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = go;
                go.components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in st.children) if (!child.destroyed) Tree(child.go, t, map, pairs);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour) ((Behaviour)dst).mEnabled = ((Behaviour)src).mEnabled;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (!Fields.IsEngine(t) && !Fields.Serialized(f, false)) continue;
                    object v;
                    if (Value(f.GetValue(src), map, out v)) f.SetValue(dst, v);
                }
        }

        // The copy of a serialized value; false where the value is not serialized (kept as built).
        static bool Value(object v, Dictionary<Object, Object> map, out object copy)
        {
            copy = v;
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v is Delegate) return true;
            if (v is Object)
            {
                Object o;
                if (map.TryGetValue((Object)v, out o)) copy = o;
                return true;
            }
            Type t = v.GetType();
            if (v is Events.UnityEventBase)
            {
                // An event that is not a UnityEvent comes out of the copy with no listeners in
                // this stub, whereas Unity's Instantiate copies the persistent listeners of every
                // serialized event, generic ones included.
                copy = Activator.CreateInstance(t);
                if (v is Events.UnityEvent) ((Events.UnityEvent)v).CopyTo((Events.UnityEvent)copy, map);
                return true;
            }
            if (v is Array)
            {
                var a = (Array)v;
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    n.SetValue(Value(a.GetValue(i), map, out e) ? e : a.GetValue(i), i);
                }
                copy = n;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    object e;
                    n.Add(Value(item, map, out e) ? e : item);
                }
                copy = n;
                return true;
            }
            if (t.Assembly != typeof(Object).Assembly || !t.IsSerializable && !Fields.IsEngine(t)) return false;
            if (t.IsValueType && Fields.IsEngine(t)) return true;
            copy = t.IsValueType ? v : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, map);
            return true;
        }
    }
}
