// A stand-in for the iTween plug-in, written for running this code outside the engine: Hash and FadeTo only.
using System;
using System.Collections;
using UnityEngine;

// A running tween is a component on its target, advanced by its Update (so by Host.PlayFrame).
public class iTween : MonoBehaviour
{
    private double startTime;
    private float delay;
    private float duration = 1f;
    private float toAlpha;
    private bool fading;
    private float fromAlpha;
    private object onComplete;
    private object onCompleteParams;

    // The arguments as pairs of name and value: Hash("alpha", 0f, "time", 0.2f, ...).
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween.Hash needs an even number of arguments (name, value pairs).");
        }
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[Convert.ToString(args[i])] = args[i + 1];
        }
        return table;
    }

    // After "delay" seconds (default 0), fades the alpha of the target's renderer material from its current
    // value to "alpha" over "time" seconds (default 1) in a straight line; then calls "oncomplete" if it is an
    // Action<object> (with "oncompleteparams", or null) and removes the tween. A target without a renderer
    // just waits and completes.
    public static void FadeTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.startTime = Host.preciseTime;
        tween.delay = Number(args, "delay", 0f);
        tween.duration = Number(args, "time", 1f);
        tween.toAlpha = Number(args, "alpha", 0f);
        tween.onComplete = args["oncomplete"];
        tween.onCompleteParams = args["oncompleteparams"];
    }

    private static float Number(Hashtable args, string key, float fallback)
    {
        object value = args[key];
        return value == null ? fallback : Convert.ToSingle(value);
    }

    private void Update()
    {
        float elapsed = (float)(Host.preciseTime - startTime - delay);
        if (!fading)
        {
            if (!Host.Reached(startTime + delay))
            {
                return;
            }
            fading = true;
            Renderer target = GetComponent<Renderer>();
            fromAlpha = target != null ? target.material.color.a : toAlpha;
        }
        float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        if (Host.Reached(startTime + delay + duration))
        {
            t = 1f;
        }
        SetAlpha(t >= 1f ? toAlpha : fromAlpha + (toAlpha - fromAlpha) * t);
        if (t >= 1f)
        {
            enabled = false;
            Action<object> callback = onComplete as Action<object>;
            if (callback != null)
            {
                callback(onCompleteParams);
            }
            Destroy(this);
        }
    }

    private void SetAlpha(float alpha)
    {
        Renderer target = GetComponent<Renderer>();
        if (target != null)
        {
            Color c = target.material.color;
            c.a = alpha;
            target.material.color = c;
        }
    }
}
