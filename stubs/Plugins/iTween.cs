// Stand-in for the iTween tweening library: each tween is an iTween component on its target that
// moves the value from where it is to its end over "time" seconds (default 1) after "delay", then
// calls "oncomplete" by name on "oncompletetarget" (else the target) with "oncompleteparams".
// "onupdate" is called each frame the same way. A new tween ends older ones on the same value.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad, easeOutBounce }

    public enum LoopType { none, pingPong }

    enum Kind { MoveTo, MoveBy, Shake, RotateTo, LookTo, ScaleTo, ScaleBy, FadeTo }

    static readonly List<iTween> sTweens = new List<iTween>();

    Kind mKind;
    Hashtable mArgs;
    float mTime, mDelay, mElapsed;
    bool mStarted;
    Vector3 mFrom, mTo;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
    public static void MoveBy(GameObject target, Vector3 amount, float time) { MoveBy(target, Hash("amount", amount, "time", time)); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, Kind.RotateTo, Hash("rotation", rotation, "time", time)); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }
    public static void ScaleBy(GameObject target, Vector3 amount, float time) { Launch(target, Kind.ScaleBy, Hash("amount", amount, "time", time)); }
    public static void FadeTo(GameObject target, float alpha, float time) { Launch(target, Kind.FadeTo, Hash("alpha", alpha, "time", time)); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }
    public static void LookTo(GameObject target, Hashtable args) { Launch(target, Kind.LookTo, args); }

    public static void Stop()
    {
        foreach (iTween t in sTweens.ToArray()) t.End();
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.mKind = kind;
        t.mArgs = args;
        // Only "time" sets the length here; a "speed" argument, which iTween accepts instead of
        // "time", is not read, so such a tween lasts one second.
        t.mTime = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        t.mDelay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        sTweens.Add(t);
    }

    void End()
    {
        sTweens.Remove(this);
        Destroy(this);
    }

    int Channel { get { return mKind <= Kind.Shake ? 0 : mKind <= Kind.LookTo ? 1 : mKind <= Kind.ScaleBy ? 2 : 3; } }

    Vector3 Arg(string key, Func<Transform, Vector3> ofTransform)
    {
        object v = mArgs[key];
        return v is Transform ? ofTransform((Transform)v) : (Vector3)v;
    }

    Vector3 Amount()
    {
        if (mArgs.Contains("amount")) return (Vector3)mArgs["amount"];
        Func<string, float> f = k => mArgs.Contains(k) ? Convert.ToSingle(mArgs[k]) : 0f;
        return new Vector3(f("x"), f("y"), f("z"));
    }

    void Begin()
    {
        mStarted = true;
        foreach (iTween t in sTweens.ToArray())
            if (t != this && t.gameObject == gameObject && t.Channel == Channel) t.End();
        Transform tr = transform;
        switch (mKind)
        {
            // Only a "position" entry (a Vector3 or a Transform) is read; iTween's separate "x",
            // "y" and "z" keys are ignored here.
            case Kind.MoveTo: mFrom = tr.position; mTo = Arg("position", p => p.position); break;
            case Kind.MoveBy: mFrom = tr.position; mTo = mFrom + tr.rotation * Amount(); break;
            case Kind.Shake: mFrom = mTo = tr.position; break;
            case Kind.RotateTo: mFrom = tr.eulerAngles; mTo = Arg("rotation", p => p.eulerAngles); break;
            case Kind.LookTo:
                mFrom = tr.eulerAngles;
                Vector3 d = Arg("looktarget", p => p.position) - tr.position;
                float pitch = -(float)Math.Asin(d.y / Math.Max(d.magnitude, 1e-6f)) * Mathf.Rad2Deg;
                mTo = Quaternion.Euler(pitch, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f).eulerAngles;
                break;
            case Kind.ScaleTo: mFrom = tr.localScale; mTo = Arg("scale", p => p.localScale); break;
            case Kind.ScaleBy:
                mFrom = tr.localScale;
                Vector3 a = Amount();
                mTo = new Vector3(mFrom.x * a.x, mFrom.y * a.y, mFrom.z * a.z);
                break;
            case Kind.FadeTo:
                Renderer r = GetComponentInChildren<Renderer>();
                mFrom = new Vector3(r != null ? r.material.color.a : 1f, 0f, 0f);
                mTo = new Vector3(Convert.ToSingle(mArgs["alpha"]), 0f, 0f);
                break;
        }
    }

    void Apply(float t)
    {
        // Every tween here moves linearly because "easetype" is never read, unlike iTween, which
        // applies the given easing curve.
        Vector3 v = Vector3.Lerp(mFrom, mTo, t);
        switch (Channel)
        {
            case 0:
                if (mKind == Kind.Shake && t < 1f)
                {
                    Vector3 a = Amount() * (1f - t);
                    v += new Vector3(UnityEngine.Random.Range(-a.x, a.x), UnityEngine.Random.Range(-a.y, a.y), UnityEngine.Random.Range(-a.z, a.z));
                }
                transform.position = v;
                break;
            case 1: transform.eulerAngles = v; break;
            case 2: transform.localScale = v; break;
            case 3:
                foreach (Renderer r in GetComponentsInChildren<Renderer>())
                    foreach (Material m in r.materials) m.color = new Color(m.color.r, m.color.g, m.color.b, v.x);
                break;
        }
    }

    void Callback(string key)
    {
        string method = mArgs[key] as string;
        if (method == null) return;
        GameObject target = mArgs[key + "target"] as GameObject ?? gameObject;
        target.SendMessage(method, mArgs[key + "params"]);
    }

    void Update()
    {
        if (mDelay > 0f)
        {
            mDelay -= Time.deltaTime;
            return;
        }
        if (!mStarted) Begin();
        mElapsed += Time.deltaTime;
        float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        Apply(t);
        Callback("onupdate");
        if (t < 1f) return;
        // Only pingPong repeats here; iTween's plain "loop" type has no value in this enum, so any
        // other loop setting ends the tween.
        if (mArgs["looptype"] is LoopType && (LoopType)mArgs["looptype"] == LoopType.pingPong)
        {
            Vector3 from = mFrom;
            mFrom = mTo;
            mTo = from;
            mElapsed = 0f;
            return;
        }
        End();
        Callback("oncomplete");
    }

    void OnDestroy() { sTweens.Remove(this); }
}
