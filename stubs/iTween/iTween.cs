// Stand-in for iTween, the tweening plug-in: a small working replacement for the calls the game makes (MoveTo,
// ScaleTo, ColorTo, FadeTo, FadeFrom with a Hash of "x"/"y"/"z", "scale", "a"/"amount", "time", "islocal",
// "ignoretimescale", "easetype"; keys in any case). Each tween is a component on its target that runs in Update.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Launch removes any running tween of the same kind on the target, adds a fresh component and
/// stores its settings. Start captures the starting position, scale or alpha on the first frame.
/// Update then advances by scaled or real time, eases the fraction and writes the blended value,
/// and removes the component once the full time has passed.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutExpo,
        easeOutElastic
    }

    string kind;
    Hashtable args;
    float time, elapsed, lastRealTime, fromAlpha, toAlpha;
    bool isLocal, ignoreTimeScale;
    EaseType easeType;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "move", 0f);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale", 0f);
    }

    public static void ColorTo(GameObject target, Hashtable args)
    {
        Fade(target, args, "a", false);
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        Fade(target, args, "amount", false);
    }

    public static void FadeFrom(GameObject target, Hashtable args)
    {
        Fade(target, args, "amount", true);
    }

    // Colour tweens act on the target and all its children; a "from" tween sets the value now and tweens back.
    static void Fade(GameObject target, Hashtable args, string key, bool isFrom)
    {
        float alpha = args.Contains(key) ? Convert.ToSingle(args[key]) : GetAlpha(target);
        if (isFrom)
        {
            float current = GetAlpha(target);
            SetAlpha(target, alpha);
            alpha = current;
        }
        Launch(target, args, "color", alpha);
        foreach (Transform child in target.transform)
            Fade(child.gameObject, args, key, isFrom);
    }

    // A new tween replaces a running one of the same kind on the same object.
    static void Launch(GameObject target, Hashtable args, string kind, float alpha)
    {
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.kind == kind)
            {
                old.enabled = false;
                Destroy(old);
            }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.toAlpha = alpha;
        // Keys that iTween honours, such as delay or oncomplete, are ignored here, and EaseType
        // holds only two of iTween's curves.
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
        tween.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
        tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
    }

    void Start()
    {
        lastRealTime = Time.realtimeSinceStartup;
        if (kind == "move")
        {
            from = isLocal ? transform.localPosition : transform.position;
            to = Axes(from);
        }
        else if (kind == "scale")
        {
            from = transform.localScale;
            to = args.Contains("scale") ? (Vector3)args["scale"] : Axes(from);
        }
        else
            fromAlpha = GetAlpha(gameObject);
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        elapsed += ignoreTimeScale ? now - lastRealTime : Time.deltaTime;
        lastRealTime = now;
        bool done = elapsed >= time;
        float t = done ? 1f : Ease(elapsed / time);
        if (kind == "color")
            SetAlpha(gameObject, fromAlpha + (toAlpha - fromAlpha) * t);
        else
        {
            Vector3 value = from + (to - from) * t;
            if (kind == "scale")
                transform.localScale = value;
            else if (isLocal)
                transform.localPosition = value;
            else
                transform.position = value;
        }
        if (done)
            Destroy(this);
    }

    Vector3 Axes(Vector3 current)
    {
        return new Vector3(Axis("x", current.x), Axis("y", current.y), Axis("z", current.z));
    }

    float Axis(string key, float current)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : current;
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.easeOutElastic:
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
            default:
                return (float)(1 - Math.Pow(2, -10 * t));
        }
    }

    static float GetAlpha(GameObject go)
    {
        Renderer r = go.renderer;
        return r != null ? r.material.color.a : 1f;
    }

    static void SetAlpha(GameObject go, float alpha)
    {
        Renderer r = go.renderer;
        if (r == null)
            return;
        Color c = r.material.color;
        c.a = alpha;
        r.material.color = c;
    }
}
