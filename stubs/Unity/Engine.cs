// Stand-in for the Unity engine's player loop: the frame loop, the object registry and the
// MonoBehaviour lifecycle. Used by the start and the tests:
//   Engine.Reset()        forget every object, scene, coroutine, input and clock state
//   Engine.Fast           true: each frame advances the clock by 1/30 s (1 ms real, more while pool work waits)
//   Engine.Frame()        run one frame (scene loads, Start, FixedUpdate, Update, invokes,
//                         coroutines, LateUpdate, end-of-frame destruction)
//   Engine.Run(seconds)   run frames until that many seconds have passed on the clock
//   SceneManager.RegisterScene(name, build) registers the builder LoadScene runs for a scene name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        public static bool Fast;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<MonoBehaviour.Invocation> invokes = new List<MonoBehaviour.Invocation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static Stopwatch clock = Stopwatch.StartNew();
        static double lastReal;
        internal static float time, deltaTime, realtime;
        internal static int frameCount;

        public static void Reset()
        {
            // The old objects read as destroyed ("== null"), as after a quit, so singletons find the new ones.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    if (c is Animator) ((Animator)c).Gone();
                }
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            time = deltaTime = realtime = 0f;
            frameCount = 0;
            clock = Stopwatch.StartNew();
            lastReal = 0;
            Input.Clear();
            Resources.Clear();
            SceneManagement.SceneManager.Clear();
            EventSystems.EventSystem.current = null;
            Application.quitRequested = false;
        }

        public static void Run(float seconds)
        {
            float end = realtime + seconds;
            while (realtime < end && !Application.quitRequested) Frame();
        }

        public static void Frame()
        {
            double now = clock.Elapsed.TotalSeconds;
            float dt = Fast ? FrameTime : (float)Math.Min(now - lastReal, 1.0 / 3.0);
            lastReal = now;
            frameCount++;
            realtime = Fast ? realtime + FrameTime : (float)now;
            deltaTime = dt;
            time += deltaTime;

            SceneManagement.SceneManager.LoadPending();
            StartAll();
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it on its own
            // fixed timestep, so a frame there may call it zero, one or several times.
            Each("FixedUpdate");
            Coroutine.Resume(true);
            Each("Update");
            MonoBehaviour.RunInvokes();
            Animator.EnterPending();
            Coroutine.Resume(false);
            Each("LateUpdate");
            DestroyDue();
            Input.EndFrame();
            if (!Fast)
            {
                double left = FrameTime - (clock.Elapsed.TotalSeconds - now);
                if (left > 0) Thread.Sleep(TimeSpan.FromSeconds(left));
            }
            else
            {
                // The clock does not wait for the program's other threads (socket, downloads, a server in the same
                // process), so a fast frame lets them answer: it sleeps while work waits for a pool thread, at most a second.
                Stopwatch waited = Stopwatch.StartNew();
                do Thread.Sleep(1); while (ThreadPool.PendingWorkItemCount > 0 && waited.ElapsedMilliseconds < 1000);
            }
        }

        static void StartAll()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
                    b.started = again = true;
                    MethodInfo m = Method(b.GetType(), "Start", 0);
                    if (m == null) continue;
                    object r = Call(b, m, null);
                    if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
                }
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started || b.destroyed || !b.isActiveAndEnabled) continue;
                MethodInfo m = Method(b.GetType(), message, 0);
                if (m != null) Call(b, m, null);
            }
        }

        // A method by name on the type or its bases, any access; argCount -1 takes 0 or 1 parameter.
        internal static MethodInfo Method(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == name && (argCount < 0 ? n <= 1 : n == argCount)) { found = m; break; }
                }
            methods[key] = found;
            return found;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static void Register(GameObject go)
        {
            go.scene = SceneManagement.SceneManager.active;
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go;
        }

        internal static List<T> FindAll<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (GameObject go in Objects())
                if (includeInactive || go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is T && !c.destroyed) list.Add((T)(object)c);
            return list;
        }

        // A placeholder has a RectTransform from the start, so a UI component added on request
        // doesn't replace a Transform the code already holds.
        internal static GameObject Placeholder(string name, Transform parent, bool asset)
        {
            var go = new GameObject(name, asset) { placeholder = true };
            go.transform.MakeRect();
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        // A component was added: Awake and OnEnable at once when its object is active.
        internal static void Added(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null) return;
            behaviours.Add(b);
            if (c.go.activeInHierarchy) Wake(b);
        }

        internal static void Track(MonoBehaviour b) { behaviours.Add(b); }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awake)
            {
                b.awake = true;
                Send(b, "Awake");
            }
            if (b.mEnabled && !b.live && !b.destroyed && b.go.activeInHierarchy)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour b)
        {
            if (!b.live) return;
            b.live = false;
            Send(b, "OnDisable");
        }

        static void Send(MonoBehaviour b, string message)
        {
            MethodInfo m = Method(b.GetType(), message, 0);
            if (m != null) Call(b, m, null);
        }

        // Awake/OnEnable for every behaviour under go that is now active in the hierarchy.
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) Wake((MonoBehaviour)c);
            foreach (Transform t in go.transform.children.ToArray()) Wake(t.go);
        }

        static void SleepAll(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour)
                {
                    Sleep((MonoBehaviour)c);
                    Coroutine.StopAll((MonoBehaviour)c);
                }
            foreach (Transform t in go.transform.children.ToArray()) SleepAll(t.go);
        }

        internal static void ActiveChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (!before && after) Wake(go);
            else if (before && !after) SleepAll(go);
        }

        internal static void EnabledChanged(Behaviour c)
        {
            var b = c as MonoBehaviour;
            if (b == null || !b.go.activeInHierarchy) return;
            if (b.mEnabled) Wake(b); else Sleep(b);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj != null) doomed.Add(new KeyValuePair<Object, float>(obj, time + delay));
        }

        static void DestroyDue()
        {
            foreach (var d in doomed.ToArray())
                if (d.Value <= time)
                {
                    doomed.Remove(d);
                    DestroyNow(d.Key);
                }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = obj as Component;
                // Destroying a Transform is ignored silently here, while Unity refuses it and logs
                // an error.
                if (c is Transform) return;
                if (c is MonoBehaviour) Gone((MonoBehaviour)c);
                if (c != null) c.go.components.Remove(c);
                obj.destroyed = true;
                return;
            }
            foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.go);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour) Gone((MonoBehaviour)c);
                if (c is Animator) ((Animator)c).Gone();
                c.destroyed = true;
            }
            Transform p = go.transform.mParent;
            if (p != null) p.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Gone(MonoBehaviour b)
        {
            Sleep(b);
            Coroutine.StopAll(b);
            invokes.RemoveAll(i => i.owner == b);
            if (b.awake) Send(b, "OnDestroy");
            b.destroyed = true;
            behaviours.Remove(b);
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).go : null);
            if (go != null) go.transform.root.go.scene = 0;
        }

        // Destroys the root objects of the given scene (every loaded scene when handle is -1).
        internal static void DestroyScene(int handle)
        {
            foreach (GameObject go in Objects())
                if (go.transform.mParent == null && go.scene != 0 && (handle < 0 || go.scene == handle)) DestroyNow(go);
        }
    }
}
