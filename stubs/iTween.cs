// Replacement for iTween, an outside tweening library that no registry serves. Written from its callers here: each
// call adds a tween to the object that moves, scales or turns it over the engine's frames, on scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutQuad, easeInOutQuad, easeOutSine, easeInBack, easeOutBack, easeOutBounce }
    public enum LoopType { none, pingPong }

    string kind;
    Hashtable args;
    EaseType? ease;
    bool pingPong, begun;
    float time, delay, elapsed;
    Vector3 from, to;

    public static Hashtable Hash(params object[] pairs)
    {
        var hash = new Hashtable();
        // An odd count drops the last item here; iTween instead logs an error and returns null.
        for (int i = 0; i + 1 < pairs.Length; i += 2)
            hash[pairs[i]] = pairs[i + 1];
        return hash;
    }

    /// <summary>Keys: x, y, z or position (world), time, delay, easetype (enum or name), looptype.</summary>
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "position", args);
    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotation", args);

    /// <summary>Called each frame: moves the value a step toward the target, a larger step the larger the speed.</summary>
    public static float FloatUpdate(float current, float target, float speed) => current + (target - current) * Mathf.Clamp01(speed * Time.deltaTime);

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = tween.Number("time", 1);
        tween.delay = tween.Number("delay", 0);
        // With no easetype given this stub eases linearly (Ease falls to its default case); iTween
        // defaults to easeOutExpo.
        tween.ease = args["easetype"] is string name ? Enum.Parse<EaseType>(name) : (EaseType?)args["easetype"];
        tween.pingPong = args["looptype"] is LoopType.pingPong;
    }

    Vector3 Value
    {
        get => kind == "position" ? transform.position : kind == "scale" ? transform.localScale : transform.eulerAngles;
        set
        {
            if (kind == "position")
                transform.position = value;
            else if (kind == "scale")
                transform.localScale = value;
            else
                transform.eulerAngles = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        if (!begun)
        {
            begun = true;
            from = Value;
            var goal = args[kind] is Vector3 given ? given : from;
            to = new Vector3(Number("x", goal.x), Number("y", goal.y), Number("z", goal.z));
        }
        float t = Mathf.Clamp01((elapsed - delay) / time);
        Value = from + (to - from) * Ease(ease, t);
        if (t < 1)
            return;
        // A finished tween that does not ping-pong is only disabled and stays on the object;
        // iTween destroys its component when done.
        if (pingPong)
        {
            (from, to) = (to, from);
            elapsed = delay;
        }
        else
            enabled = false;
    }

    float Number(string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    static float Ease(EaseType? ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeOutQuad: return t * (2 - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            case EaseType.easeOutSine: return MathF.Sin(t * MathF.PI / 2);
            case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
            case EaseType.easeOutBack: return 1 - Ease(EaseType.easeInBack, 1 - t);
            case EaseType.easeOutBounce: return Bounce(t);
            default: return t;
        }
    }

    static float Bounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1 / d)
            return n * t * t;
        if (t < 2 / d)
            return n * (t -= 1.5f / d) * t + 0.75f;
        if (t < 2.5f / d)
            return n * (t -= 2.25f / d) * t + 0.9375f;
        return n * (t -= 2.625f / d) * t + 0.984375f;
    }
}
