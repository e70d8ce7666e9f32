// Stand-in for the Unity engine's UnityEngine.MonoBehaviour, coroutines and yield instructions
// (null, WaitForSeconds, WaitForFixedUpdate, AsyncOperation, nested IEnumerator such as WWW, and
// Coroutine) and Invoke/InvokeRepeating/CancelInvoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awake, live, started;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, root = routine };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine) { Engine.coroutines.RemoveAll(c => c.owner == this && c.root == routine && c.Stop()); }
        // Unity stops by name only coroutines started by name; the game starts none that way.
        public void StopCoroutine(string methodName) { }
        public void StopAllCoroutines() { Coroutine.StopAll(this); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }

        internal static void RunInvokes()
        {
            foreach (Invocation i in Engine.invokes.ToArray())
            {
                if (i.due > Time.time || !Engine.invokes.Contains(i)) continue;
                if (i.rate < 0f) Engine.invokes.Remove(i); else i.due += Math.Max(i.rate, 0.0001f);
                MethodInfo m = Engine.Method(i.owner.GetType(), i.method, 0);
                if (m != null) Engine.Call(i.owner, m, null);
                else Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;

        internal bool Stop()
        {
            done = true;
            return true;
        }

        internal static void StopAll(MonoBehaviour b) { Engine.coroutines.RemoveAll(c => c.owner == b && c.Stop()); }

        // Runs the routine until its next yield (nested IEnumerators run inside it).
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    stack.Clear();
                }
                if (!more)
                {
                    if (stack.Count > 0) stack.Pop();
                    if (stack.Count == 0)
                    {
                        done = true;
                        Engine.coroutines.Remove(this);
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                wait = y;
                frame = Engine.frameCount;
                if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        bool Ready(bool fixedStep)
        {
            if (wait is WaitForFixedUpdate) return fixedStep;
            if (fixedStep || frame == Engine.frameCount) return false;
            if (wait is WaitForSeconds) return Time.time >= until;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            return !(wait is AsyncOperation) || ((AsyncOperation)wait).isDone;
        }

        internal static void Resume(bool fixedStep)
        {
            foreach (Coroutine c in Engine.coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed || !c.Ready(fixedStep)) continue;
                c.Step();
            }
        }
    }
}
