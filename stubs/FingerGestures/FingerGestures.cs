// Stand-in for the FingerGestures plug-in (touch gestures): OnFingerDown, the toolbox base TBComponent, and the host's FingerGesturesInput.
using System.Reflection;
using UnityEngine;

public static class FingerGestures
{
    public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);

    public static event FingerDownEventHandler OnFingerDown;

    internal static void RaiseFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        if (OnFingerDown != null) OnFingerDown(fingerIndex, fingerPos);
    }
}

/// <summary>Base of the toolbox gesture components (TBTap, TBLongPress).</summary>
public class TBComponent : MonoBehaviour
{
    public class Message
    {
        public string methodName;

        public Message(string methodName)
        {
            this.methodName = methodName;
        }
    }

    public delegate void EventHandler<T>(T sender);

    public int FingerIndex { get; protected set; }
    public Vector2 FingerPos { get; protected set; }

    /// <summary>Sends the message's method name to this object (no receiver needed).</summary>
    protected void Send(Message msg)
    {
        gameObject.SendMessage(msg.methodName, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>
/// Host-facing control of the FingerGestures stand-in (not plug-in API): the host's fingers.
/// TBTap and TBLongPress live in the scripts (src/TBTriggers.cs), which this assembly cannot name,
/// so their Raise methods are found by name on the object's TBComponents.
/// </summary>
public static class FingerGesturesInput
{
    public static void FingerDown(int finger, Vector2 pos)
    {
        FingerGestures.RaiseFingerDown(finger, pos);
    }

    /// <summary>RaiseTap(0, screen position of the object's centre, count) on each TBTap of go.</summary>
    public static void Tap(GameObject go, int count)
    {
        Raise(go, "RaiseTap", 0, ScreenPos(go), count);
    }

    /// <summary>RaiseLongPress(0, screen position of the object's centre) on each TBLongPress of go.</summary>
    public static void LongPress(GameObject go)
    {
        Raise(go, "RaiseLongPress", 0, ScreenPos(go));
    }

    static void Raise(GameObject go, string method, params object[] args)
    {
        foreach (TBComponent c in go.GetComponents<TBComponent>())
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m != null && m.GetParameters().Length == args.Length) m.Invoke(c, args);
        }
    }

    static Vector2 ScreenPos(GameObject go)
    {
        Camera cam = Camera.main;
        if (cam == null) return new Vector2(Screen.width / 2f, Screen.height / 2f);
        Vector3 p = cam.WorldToScreenPoint(go.transform.position);
        return new Vector2(p.x, p.y);
    }
}
