// Stands in for iTween, the tweening plug-in: ScaleTo/ScaleFrom, MoveTo/MoveBy, FadeTo/FadeFrom, each driven by a
// Hashtable of arguments from Hash(). A tween is an iTween component added to its target: it waits its "delay",
// moves with the frames in Update (unscaled frame time when "ignoretimescale"), calls its "oncomplete" by name
// through SendMessage and removes itself when done; Stop ends them. Fades tween an alpha and apply it to the
// target's SpriteRenderer or tk2dBaseSprite colour when it has one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
        easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic, punch
    }

    public enum LoopType { none, loop, pingPong }

    enum Kind { Scale, Move, MoveBy, Fade }

    // Every tween not yet ended, for Stop and for the conflict check (a starting tween ends a running one of its kind).
    static readonly List<iTween> live = new List<iTween>();

    Kind kind;
    Hashtable args;
    float time, delay, waited, elapsed;
    EaseType easeType;
    LoopType loopType;
    bool isLocal, realTime, preset, running, reverse, stopped;
    Vector3 from, to, applied;   // fades keep their alpha in x

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }

    // The From variants set the given value at once and tween back to the current one.
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 current = target.transform.localScale;
        Vector3 start = Goal(args, "scale", current);
        target.transform.localScale = start;
        Launch(target, args, Kind.Scale, true, start, current);
    }

    // "amount" (else "alpha") is the alpha to start from; the tween ends at the current alpha.
    public static void FadeFrom(GameObject target, Hashtable args)
    {
        float current = GetAlpha(target);
        float start = AlphaGoal(args, current);
        SetAlpha(target, start);
        Launch(target, args, Kind.Fade, true, new Vector3(start, 0f, 0f), new Vector3(current, 0f, 0f));
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in live.ToArray())
            if (tween != null && tween.gameObject == target) tween.Dispose();
    }

    public static void Stop(GameObject target, bool includechildren)
    {
        Stop(target);
        if (includechildren)
            foreach (Transform child in target.transform) Stop(child.gameObject, true);
    }

    static void Launch(GameObject target, Hashtable args, Kind kind, bool preset = false, Vector3 from = default, Vector3 to = default)
    {
        live.RemoveAll(t => t == null);
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.preset = preset;
        tween.from = from;
        tween.to = to;
        tween.time = Num(args, "time", 1f);
        tween.delay = Num(args, "delay", 0f);
        tween.easeType = Pick(args["easetype"], EaseType.easeOutExpo);
        tween.loopType = Pick(args["looptype"], LoopType.none);
        tween.isLocal = args["islocal"] is bool local && local;
        tween.realTime = args["ignoretimescale"] is bool real && real;
        live.Add(tween);
    }

    void Update()
    {
        if (stopped) return;
        float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!running)
        {
            waited += dt;
            if (waited < delay) return;
            Begin();
            dt = waited - delay;
        }
        elapsed += dt;
        if (elapsed < time)
        {
            float p = elapsed / time;
            Apply(Mix(from, to, Ease(easeType, reverse ? 1f - p : p)));
            return;
        }
        Apply(reverse ? from : to);
        if (loopType == LoopType.none) Dispose();
        else { elapsed = 0f; if (loopType == LoopType.pingPong) reverse = !reverse; }
        if (args["oncomplete"] is string method)
        {
            GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
            if (receiver != null) receiver.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
        }
    }

    // Takes the start values (after the delay, as the plug-in does) and ends a running tween of the same kind.
    void Begin()
    {
        running = true;
        foreach (iTween other in live.ToArray())
            if (other != null && other != this && other.running && !other.stopped && other.kind == kind && other.gameObject == gameObject)
                other.Dispose();
        if (preset) return;
        Transform t = transform;
        switch (kind)
        {
            case Kind.Scale: from = t.localScale; to = Goal(args, "scale", from); break;
            case Kind.Move: from = isLocal ? t.localPosition : t.position; to = Goal(args, "position", from); break;
            case Kind.MoveBy: from = applied = Vector3.zero; to = Goal(args, "amount", from); break;
            default: from = new Vector3(GetAlpha(gameObject), 0f, 0f); to = new Vector3(AlphaGoal(args, from.x), 0f, 0f); break;
        }
    }

    void Apply(Vector3 v)
    {
        Transform t = transform;
        switch (kind)
        {
            case Kind.Scale: t.localScale = v; break;
            case Kind.Move: if (isLocal) t.localPosition = v; else t.position = v; break;
            // As the plug-in: translated in the object's own space, whatever "islocal" says.
            case Kind.MoveBy: t.Translate(new Vector3(v.x - applied.x, v.y - applied.y, v.z - applied.z)); applied = v; break;
            default: SetAlpha(gameObject, v.x); break;
        }
    }

    void Dispose()
    {
        stopped = true;
        live.Remove(this);
        Destroy(this);
    }

    // The Vector3 under key, else current with the "x", "y", "z" given put in.
    static Vector3 Goal(Hashtable args, string key, Vector3 current)
    {
        if (args[key] is Vector3 v) return v;
        return new Vector3(Num(args, "x", current.x), Num(args, "y", current.y), Num(args, "z", current.z));
    }

    static float AlphaGoal(Hashtable args, float current) { return Num(args, "amount", Num(args, "alpha", current)); }

    static float Num(Hashtable args, string key, float fallback) { return args[key] == null ? fallback : Convert.ToSingle(args[key]); }

    static T Pick<T>(object value, T fallback) where T : struct, Enum
    {
        if (value is T e) return e;
        return value is string s && Enum.TryParse(s, true, out T parsed) ? parsed : fallback;
    }

    static float GetAlpha(GameObject go)
    {
        SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
        if (renderer != null) return renderer.color.a;
        tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
        return sprite != null ? sprite.color.a : 1f;
    }

    static void SetAlpha(GameObject go, float alpha)
    {
        SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
        if (renderer != null) renderer.color = WithAlpha(renderer.color, alpha);
        tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
        if (sprite != null) sprite.color = WithAlpha(sprite.color, alpha);
    }

    static Color WithAlpha(Color c, float alpha) { c.a = alpha; return c; }

    static Vector3 Mix(Vector3 a, Vector3 b, float e)
    {
        return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
    }

    // Progress 0..1 -> eased 0..1 (Penner's curves). The eased families come in threes: in, out, in-out.
    static float Ease(EaseType type, float t)
    {
        if (type == EaseType.linear) return t;
        if (type == EaseType.spring) return (MathF.Sin(t * MathF.PI * (0.2f + 2.5f * t * t * t)) * MathF.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
        if (type == EaseType.punch) return t <= 0f || t >= 1f ? 0f : MathF.Pow(2f, -10f * t) * MathF.Sin(t * 2f * MathF.PI / 0.3f);
        int i = (int)type;
        int family = i < 21 ? i / 3 : 7 + (i - 23) / 3, mode = i < 21 ? i % 3 : (i - 23) % 3;
        if (mode == 0) return In(family, t);
        if (mode == 1) return 1f - In(family, 1f - t);
        return t < 0.5f ? In(family, 2f * t) / 2f : 1f - In(family, 2f - 2f * t) / 2f;
    }

    // The "in" curve of each family: quad, cubic, quart, quint, sine, expo, circ, bounce, back, elastic.
    static float In(int family, float t)
    {
        switch (family)
        {
            case 4: return 1f - MathF.Cos(t * MathF.PI / 2f);
            case 5: return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
            case 6: return 1f - MathF.Sqrt(1f - t * t);
            case 7: return 1f - BounceOut(1f - t);
            case 8: return t * t * (2.70158f * t - 1.70158f);
            case 9: return t <= 0f || t >= 1f ? t : -MathF.Pow(2f, 10f * (t - 1f)) * MathF.Sin((t - 1.075f) * 2f * MathF.PI / 0.3f);
            default: return MathF.Pow(t, family + 2);
        }
    }

    static float BounceOut(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
