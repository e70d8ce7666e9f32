// Stand-in for the Unity player's screen and finger: a console that reads one command a line
// between frames. ConsolePlayer.Run(input) runs the frame loop until "quit", the end of input or
// Application.Quit; ConsolePlayer.Execute(line) runs one command and returns what it prints.
// Commands: show | click NAME | type NAME TEXT | drag FROM TO | key NAME | wait SECONDS | quit
// (NAME: an object name or the end of its path, e.g. Login/Main/BtnGuest; NAME#2 the second tappable one).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class ConsolePlayer
    {
        static bool quit;

        public static void Run(TextReader input)
        {
            quit = false;
            var lines = new BlockingCollection<string>();
            if (!Engine.Fast)
                new Thread(() =>
                {
                    for (string l; (l = input.ReadLine()) != null;) lines.Add(l);
                    lines.CompleteAdding();
                }) { IsBackground = true }.Start();
            while (!quit && !Application.quitRequested)
            {
                string line;
                if (Engine.Fast) line = input.ReadLine();
                else if (!lines.TryTake(out line))
                {
                    if (lines.IsCompleted) break;
                    Engine.Frame();
                    continue;
                }
                if (line == null) break;
                string output = Execute(line);
                if (output.Length > 0) Console.Write(output);
            }
            // The player closes: every object is destroyed (OnDestroy), as Unity does on quitting.
            foreach (GameObject go in Engine.Objects()) if (go.transform.parent == null) Engine.DestroyNow(go);
        }

        public static string Execute(string line)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            switch (w[0])
            {
                case "show": return Show();
                case "wait":
                    Engine.Run(w.Length > 1 ? float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
                    return "";
                case "quit":
                    quit = true;
                    return "";
                case "key":
                    KeyCode k;
                    if (w.Length < 2 || !Enum.TryParse(w[1], true, out k)) return "no key " + (w.Length > 1 ? w[1] : "") + "\n";
                    Input.Press(k);
                    Engine.Frame();
                    return "";
            }
            if (w.Length < 2) return "usage: " + w[0] + " NAME\n";
            GameObject target = Match(w[1]);
            if (target == null) return "no " + w[1] + "\n";
            switch (w[0])
            {
                case "click":
                    Click(target);
                    return "";
                case "type": // an input field's text, or a slider's value
                    Slider slider = (Slider)target.Existing(typeof(Slider));
                    if (slider != null && w.Length > 2) { slider.value = float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture); Engine.Frame(); return ""; }
                    InputField field = target.GetComponent<InputField>() ?? target.GetComponentInChildren<InputField>();
                    if (field == null) return "no input field " + w[1] + "\n";
                    field.text = w.Length > 2 ? w[2] : "";
                    field.onEndEdit.Invoke(field.text);
                    Engine.Frame();
                    return "";
                case "drag":
                    GameObject to = w.Length > 2 ? Match(w[2]) : null;
                    if (to == null) return "no " + (w.Length > 2 ? w[2] : "target") + "\n";
                    Drag(target, to);
                    return "";
            }
            return "unknown command " + w[0] + "\n";
        }

        static string Show()
        {
            var sb = new StringBuilder();
            var taps = new List<GameObject>();
            foreach (GameObject go in Active())
            {
                foreach (Component c in go.components)
                {
                    string text = c is Text && ((Text)c).enabled ? ((Text)c).text : c is TextMesh ? ((TextMesh)c).text : c is InputField ? "[" + ((InputField)c).text + "]"
                        : c is Slider ? "<" + ((Slider)c).value.ToString(System.Globalization.CultureInfo.InvariantCulture) + ">" : null;
                    if (!string.IsNullOrEmpty(text)) sb.Append(go.transform.Path()).Append(": ").Append(text.Replace("\n", "\\n")).Append('\n');
                }
                if (Tappable(go)) taps.Add(go);
            }
            sb.Append("tap:");
            foreach (GameObject go in taps)
            {
                bool shared = taps.Exists(o => o != go && o.name == go.name) && go.transform.parent != null;
                sb.Append(' ').Append(shared ? go.transform.parent.name + "/" + go.name : go.name);
            }
            return sb.Append('\n').ToString();
        }

        // Active objects in hierarchy order.
        static List<GameObject> Active()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Engine.Objects()) if (go.transform.parent == null) Walk(go, list);
            return list;
        }

        static void Walk(GameObject go, List<GameObject> list)
        {
            if (!go.activeSelf) return;
            list.Add(go);
            foreach (Transform t in go.transform.children.ToArray()) Walk(t.go, list);
        }

        static bool Tappable(GameObject go)
        {
            foreach (Component c in go.components)
            {
                if (c is Selectable) return c is Button && ((Button)c).interactable && ((Button)c).enabled;
                if (EnabledCollider(c)) return true;
                if (c is IPointerClickHandler || c is IBeginDragHandler) return ((Behaviour)c).enabled;
            }
            return false;
        }

        static GameObject Match(string name)
        {
            int hash = name.LastIndexOf('#'), nth;
            if (hash <= 0 || !int.TryParse(name.Substring(hash + 1), out nth)) nth = 1;
            else name = name.Substring(0, hash);
            GameObject any = null;
            foreach (GameObject go in Active())
                if (go.name == name || Transform.PathEndsWith(go.transform, name))
                {
                    if (Tappable(go) && --nth == 0) return go;
                    if (any == null) any = go;
                }
            return any;
        }

        static PointerEventData Data(GameObject press)
        {
            return new PointerEventData(EventSystem.current) { position = Input.mousePosition, pressPosition = press.transform.position };
        }

        // Raises T on the nearest object from go upward that handles it; returns that object.
        static GameObject Raise<T>(GameObject go, Action<T> call)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                bool found = false;
                foreach (Component c in t.go.components.ToArray())
                    if (c is T && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled))
                    {
                        found = true;
                        try
                        {
                            call((T)(object)c);
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                if (found) return t.go;
            }
            return null;
        }

        // What a tap reaches: an enabled collider, 3D or 2D.
        static bool EnabledCollider(Component c)
        {
            return c is Collider && ((Collider)c).enabled || c is Collider2D && ((Collider2D)c).enabled;
        }

        // OnMouse* messages go to the object whose enabled collider the pointer hits; none without one.
        static void Mouse(GameObject go, string message)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.go.components.Exists(EnabledCollider))
                {
                    t.go.SendMessage(message, null);
                    return;
                }
        }

        static void Click(GameObject go)
        {
            Input.Point(go, true);
            Mouse(go, "OnMouseEnter");
            Mouse(go, "OnMouseDown");
            Engine.Frame();
            Input.Point(go, false);
            // Only OnPointerClick is raised on release; Unity's event system would also send
            // pointer-down and pointer-up events, which nothing here raises.
            Raise<IPointerClickHandler>(go, h => h.OnPointerClick(Data(go)));
            Mouse(go, "OnMouseUp");
            Mouse(go, "OnMouseUpAsButton");
            Engine.Frame();
        }

        static void Drag(GameObject from, GameObject to)
        {
            Input.Point(from, true);
            Mouse(from, "OnMouseEnter");
            Mouse(from, "OnMouseDown");
            Engine.Frame();
            GameObject dragged = Raise<IBeginDragHandler>(from, h => h.OnBeginDrag(Data(from)));
            Vector3 start = from.transform.position, end = to.transform.position;
            // The pointer moves in three steps of one frame each and reaches the target at i = 3;
            // IDragHandler.OnDrag is never raised, whereas Unity calls it on each pointer move
            // during a drag.
            for (int i = 1; i <= 3; i++)
            {
                Input.Point(to, null);
                Input.mousePosition = start + (end - start) * (i / 3f);
                Mouse(from, "OnMouseDrag");
                Engine.Frame();
            }
            Input.Point(to, false);
            // The object under the release point gets no drop event, unlike Unity, which sends
            // IDropHandler.OnDrop to it.
            if (dragged != null) Raise<IEndDragHandler>(dragged, h => h.OnEndDrag(Data(from)));
            Mouse(from, "OnMouseUp");
            Engine.Frame();
        }
    }
}
