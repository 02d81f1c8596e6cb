// Stand-in for LeanTween (tweening library): LeanTween, LTDescr, LeanTweenType. Tweens move their value over
// frames, driven by a hidden object's Update, then call their completion callbacks; tweens whose object was
// destroyed are dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    notUsed, linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInQuart, easeOutQuart, easeInOutQuart,
    easeInCirc, easeOutCirc, easeInOutCirc, punch, once, clamp, pingPong, animationCurve
}

public class LTDescr
{
    public enum Kind { MoveX, MoveY, MoveZ, Move, MoveLocalX, MoveLocalY, MoveLocalZ, MoveLocal, Scale, RotateX, RotateY, RotateZ, Value }

    public GameObject gameObject;
    public Kind kind;
    public Vector3 from, to;
    public float time, delay, passed;
    public bool hasStarted, toggle = true, cancelled;
    public LeanTweenType tweenType = LeanTweenType.linear, loopType = LeanTweenType.once;
    public AnimationCurve animationCurve;
    public int loopCount;
    public Action onComplete;
    public Action<float> onUpdateFloat;
    public string onUpdateMethod, onCompleteMethod;
    public GameObject onCompleteTarget;

    public LTDescr setEase(LeanTweenType easeType) { tweenType = easeType; return this; }
    // A curve without keys (not set in the editor) eases linearly.
    public LTDescr setEase(AnimationCurve curve) { animationCurve = curve; tweenType = curve != null && curve.length > 0 ? LeanTweenType.animationCurve : LeanTweenType.linear; return this; }
    public LTDescr setDelay(float d) { delay = d; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
    public LTDescr setLoopCount(int count) { loopCount = count; if (loopType == LeanTweenType.once) loopType = LeanTweenType.clamp; return this; }
    public LTDescr setLoopType(LeanTweenType type) { loopType = type; return this; }
    public LTDescr setLoopPingPong() { loopType = LeanTweenType.pingPong; if (loopCount == 0) loopCount = -1; return this; }

    Vector3 Current()
    {
        Transform t = gameObject.transform;
        switch (kind)
        {
            case Kind.MoveX: case Kind.MoveY: case Kind.MoveZ: case Kind.Move: return t.position;
            case Kind.Scale: return t.localScale;
            case Kind.RotateX: case Kind.RotateY: case Kind.RotateZ: return t.localEulerAngles;
            case Kind.Value: return from;
            default: return t.localPosition;
        }
    }

    void Apply(float k)
    {
        Vector3 v = from + (to - from) * k;
        if (kind == Kind.Value)
        {
            if (onUpdateFloat != null) onUpdateFloat(v.x);
            if (onUpdateMethod != null) gameObject.SendMessage(onUpdateMethod, v.x);
            return;
        }
        Transform t = gameObject.transform;
        switch (kind)
        {
            case Kind.MoveX: t.position = new Vector3(v.x, t.position.y, t.position.z); break;
            case Kind.MoveY: t.position = new Vector3(t.position.x, v.y, t.position.z); break;
            case Kind.MoveZ: t.position = new Vector3(t.position.x, t.position.y, v.z); break;
            case Kind.Move: t.position = v; break;
            case Kind.MoveLocalX: t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z); break;
            case Kind.MoveLocalY: t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z); break;
            case Kind.MoveLocalZ: t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, v.z); break;
            case Kind.MoveLocal: t.localPosition = v; break;
            case Kind.Scale: t.localScale = v; break;
            case Kind.RotateX: t.localEulerAngles = new Vector3(v.x, t.localEulerAngles.y, t.localEulerAngles.z); break;
            case Kind.RotateY: t.localEulerAngles = new Vector3(t.localEulerAngles.x, v.y, t.localEulerAngles.z); break;
            case Kind.RotateZ: t.localEulerAngles = new Vector3(t.localEulerAngles.x, t.localEulerAngles.y, v.z); break;
        }
    }

    float Ease(float t)
    {
        // The punch case here is a single half sine wave, unlike LeanTween, whose punch curve
        // overshoots back and forth several times before settling at the start value.
        switch (tweenType)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2 - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            case LeanTweenType.easeInQuart: return t * t * t * t;
            case LeanTweenType.easeOutQuart: return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
            case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - 8 * (1 - t) * (1 - t) * (1 - t) * (1 - t);
            case LeanTweenType.easeInCirc: return 1 - (float)Math.Sqrt(1 - t * t);
            case LeanTweenType.easeOutCirc: return (float)Math.Sqrt(1 - (1 - t) * (1 - t));
            case LeanTweenType.easeInOutCirc: return t < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * t * t)) / 2 : (1 + (float)Math.Sqrt(1 - (2 - 2 * t) * (2 - 2 * t))) / 2;
            // A punch goes out to the target and comes back to where it started.
            case LeanTweenType.punch: return (float)Math.Sin(Math.PI * t);
            case LeanTweenType.animationCurve: return animationCurve.Evaluate(t);
            default: return t;
        }
    }

    static float Near(float a, float b)
    {
        while (b - a > 180) b -= 360;
        while (b - a < -180) b += 360;
        return b;
    }

    // Advances by dt seconds; returns true when the tween is finished.
    internal bool Tick(float dt)
    {
        if (delay > 0) { delay -= dt; if (delay > 0) return false; dt = -delay; delay = 0; }
        if (!hasStarted)
        {
            hasStarted = true;
            Vector3 cur = Current();
            if (kind != Kind.Value) from = cur;
            // A single-axis tween keeps the other axes where they are.
            if (kind == Kind.MoveX || kind == Kind.MoveLocalX || kind == Kind.RotateX) to = new Vector3(to.x, cur.y, cur.z);
            if (kind == Kind.MoveY || kind == Kind.MoveLocalY || kind == Kind.RotateY) to = new Vector3(cur.x, to.y, cur.z);
            if (kind == Kind.MoveZ || kind == Kind.MoveLocalZ || kind == Kind.RotateZ) to = new Vector3(cur.x, cur.y, to.z);
            // Rotations take the short way round.
            if (kind >= Kind.RotateX && kind <= Kind.RotateZ) to = new Vector3(Near(from.x, to.x), Near(from.y, to.y), Near(from.z, to.z));
        }
        passed += toggle ? dt : -dt;
        bool legDone = toggle ? passed >= time : passed <= 0;
        if (passed > time) passed = time;
        if (passed < 0) passed = 0;
        Apply(Ease(time > 0 ? passed / time : 1f));
        if (!legDone) return false;
        if (loopType == LeanTweenType.once || loopCount == 0 || loopCount == 1) return true;
        if (loopCount > 1) loopCount--;
        if (loopType == LeanTweenType.pingPong) toggle = !toggle; else passed = 0;
        return false;
    }

    internal void Finish()
    {
        if (onComplete != null) onComplete();
        if (onCompleteMethod != null)
        {
            GameObject target = onCompleteTarget != null ? onCompleteTarget : gameObject;
            if (target != null) target.SendMessage(onCompleteMethod);
        }
    }
}

public class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static GameObject driver;

    class Driver : MonoBehaviour
    {
        void Update() { LeanTween.update(Time.deltaTime); }
    }

    /// <summary>
    /// maxSimultaneousTweens is ignored in this stub and the tween list grows without limit,
    /// whereas LeanTween sizes its pool of tween slots from it.
    /// </summary>
    public static void init(int maxSimultaneousTweens)
    {
        if (driver != null) return;
        driver = new GameObject("~LeanTween");
        driver.AddComponent<Driver>();
        UnityEngine.Object.DontDestroyOnLoad(driver);
    }

    public static void update(float dt)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.cancelled) continue;
            if (d.gameObject == null) { d.cancelled = true; continue; }
            if (d.Tick(dt)) { d.cancelled = true; tweens.Remove(d); d.Finish(); }
        }
        tweens.RemoveAll(d => d.cancelled);
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in tweens) if (d.gameObject == gameObject) d.cancelled = true;
        tweens.RemoveAll(d => d.cancelled);
    }

    static LTDescr Add(GameObject go, LTDescr.Kind kind, Vector3 to, float time, object[] optional)
    {
        init(0);
        LTDescr d = new LTDescr { gameObject = go, kind = kind, to = to, time = time };
        // Old-style options: "ease", "delay", "onComplete" (method name or Action) and "onCompleteTarget".
        for (int i = 0; optional != null && i + 1 < optional.Length; i += 2)
        {
            object v = optional[i + 1];
            // Only these four keys are read in this stub and any other key, such as onUpdate or
            // onCompleteParam, is silently skipped, whereas LeanTween acts on those keys too.
            switch (optional[i] as string)
            {
                case "ease": if (v is LeanTweenType) d.tweenType = (LeanTweenType)v; else if (v is AnimationCurve) d.setEase((AnimationCurve)v); break;
                case "delay": d.delay = Convert.ToSingle(v); break;
                case "onComplete": if (v is string) d.onCompleteMethod = (string)v; else d.onComplete = v as Action; break;
                case "onCompleteTarget": d.onCompleteTarget = v as GameObject; break;
            }
        }
        tweens.Add(d);
        return d;
    }

    public static LTDescr moveX(GameObject go, float to, float time, object[] optional = null) { return Add(go, LTDescr.Kind.MoveX, new Vector3(to, 0, 0), time, optional); }
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time, object[] optional = null) { return Add(go, LTDescr.Kind.MoveLocal, to, time, optional); }
    public static LTDescr moveLocalX(GameObject go, float to, float time, object[] optional = null) { return Add(go, LTDescr.Kind.MoveLocalX, new Vector3(to, 0, 0), time, optional); }
    public static LTDescr moveLocalY(GameObject go, float to, float time, object[] optional = null) { return Add(go, LTDescr.Kind.MoveLocalY, new Vector3(0, to, 0), time, optional); }
    public static LTDescr moveLocalZ(GameObject go, float to, float time, object[] optional = null) { return Add(go, LTDescr.Kind.MoveLocalZ, new Vector3(0, 0, to), time, optional); }
    public static LTDescr scale(GameObject go, Vector3 to, float time, object[] optional = null) { return Add(go, LTDescr.Kind.Scale, to, time, optional); }
    public static LTDescr rotateY(GameObject go, float to, float time, object[] optional = null) { return Add(go, LTDescr.Kind.RotateY, new Vector3(0, to, 0), time, optional); }
    public static LTDescr rotateZ(GameObject go, float to, float time, object[] optional = null) { return Add(go, LTDescr.Kind.RotateZ, new Vector3(0, 0, to), time, optional); }

    public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time, object[] optional = null)
    {
        LTDescr d = Add(go, LTDescr.Kind.Value, new Vector3(to, 0, 0), time, optional);
        d.from = new Vector3(from, 0, 0);
        d.onUpdateFloat = callOnUpdate;
        return d;
    }

    // The named method is called on the object with each new value.
    public static LTDescr value(GameObject go, string callOnUpdate, float from, float to, float time, object[] optional = null)
    {
        LTDescr d = Add(go, LTDescr.Kind.Value, new Vector3(to, 0, 0), time, optional);
        d.from = new Vector3(from, 0, 0);
        d.onUpdateMethod = callOnUpdate;
        return d;
    }
}
