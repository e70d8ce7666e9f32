// Stand-in for the Unity engine's UnityEngine.GameObject: name, tag, layer, activation and the
// component list. Placeholder objects (blank prefabs for missing art) add a component on first request.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool mActive = true;
        internal bool placeholder;
        internal bool asset;
        internal int scene;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            Attach(typeof(Transform), false);
            if (!asset) Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActive; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) if (!t.go.mActive || t.go.asset) return false;
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (mActive == value) return;
            bool before = activeInHierarchy;
            mActive = value;
            Engine.ActiveChanged(this, before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return Attach(type, true); }

        internal Component Attach(Type type, bool wake)
        {
            if (typeof(Transform).IsAssignableFrom(type) && components.Count > 0)
            {
                if (type == typeof(RectTransform) && !(components[0] is RectTransform)) ((Transform)components[0]).MakeRect();
                return components[0];
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            if (c is Transform && components.Count > 0) components[0] = c; else components.Add(c);
            if (c is EventSystems.UIBehaviour || c is Canvas) Attach(typeof(RectTransform), false);
            if (!(c is Transform)) Fields.Fill(c);
            if (wake) Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            Component c = Existing(type);
            // Where Unity returns null for a missing component, a placeholder here gets a new one
            // of that type.
            if (c == null && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return AddComponent(type);
            return c;
        }

        internal Component Existing(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
            return null;
        }

        internal IEnumerable<T> All<T>(bool includeInactive)
        {
            if (!includeInactive && !mActive) yield break;
            foreach (Component c in components) if (c is T && !c.destroyed) yield return (T)(object)c;
            foreach (Transform child in transform.children.ToArray()) foreach (T c in child.go.All<T>(includeInactive)) yield return c;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            foreach (T c in All<T>(false)) return c;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return new List<T>(All<T>(includeInactive)).ToArray(); }

        public void SendMessage(string methodName, object value)
        {
            // A message that no component handles passes silently here, whereas Unity's
            // SendMessage logs an error by default.
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Engine.Method(c.GetType(), methodName, -1);
                if (m != null) Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Objects())
                if (go.activeInHierarchy && (name.Contains("/") ? Transform.PathEndsWith(go.transform, name.TrimStart('/')) : go.name == name)) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null here, unlike Unity, which throws.
            foreach (GameObject go in Engine.Objects()) if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
    }
}
