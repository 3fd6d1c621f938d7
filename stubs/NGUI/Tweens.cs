// Stand-in for NGUI's tweens UITweener, TweenAlpha, TweenPosition (NGUI not available here): the value moves over the duration, frame by frame.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    public Method method = Method.Linear;
    public float duration = 1f;
    float mFactor;

    // Advances by Time.deltaTime each frame while enabled; disables itself at the end.
    protected void Update()
    {
        mFactor = duration > 0f ? Math.Min(1f, mFactor + Time.deltaTime / duration) : 1f;
        Sample(mFactor);
        if (mFactor >= 1f)
            enabled = false;
    }

    // Back to the start value; plays again while enabled.
    public void Reset()
    {
        mFactor = 0f;
        Sample(0f);
        enabled = true;
    }

    protected void Sample(float factor)
    {
        double f = factor;
        switch (method)
        {
            case Method.EaseIn: f = 1.0 - Math.Sin(0.5 * Math.PI * (1.0 - f)); break;
            case Method.EaseOut: f = Math.Sin(0.5 * Math.PI * f); break;
            case Method.EaseInOut: f = f - Math.Sin(2.0 * Math.PI * f) / (2.0 * Math.PI); break;
        }
        OnUpdate((float)f);
    }

    protected abstract void OnUpdate(float factor);

    // The tween on go is reused if present, else added; it starts over from 0.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
            comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.enabled = true;
        return comp;
    }

    protected void FinishAtOnce()
    {
        if (duration <= 0f)
        {
            mFactor = 1f;
            Sample(1f);
            enabled = false;
        }
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    // The alpha of the object's widget; an object without one (a panel) stands for every widget under it.
    public float alpha
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w == null)
                w = GetComponentInChildren<UIWidget>();
            return w != null ? w.alpha : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null)
                w.alpha = value;
            else
                SetBelow(transform, value);
        }
    }

    static void SetBelow(Transform t, float value)
    {
        foreach (Transform child in t)
        {
            UIWidget w = child.GetComponent<UIWidget>();
            if (w != null)
                w.alpha = value;
            SetBelow(child, value);
        }
    }

    protected override void OnUpdate(float factor)
    {
        alpha = from + (to - from) * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        comp.FinishAtOnce();
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.transform.localPosition;
        comp.to = pos;
        comp.FinishAtOnce();
        return comp;
    }
}
