/*
 * Two gesture components: each stores the finger index and position, fires its C# event and then
 * sends its message.
 */
using UnityEngine;

[AddComponentMenu("FingerGestures/Toolbox/LongPress")]
public class TBLongPress : TBComponent
{
	public TBComponent.Message message = new TBComponent.Message("OnLongPress");

	public event TBComponent.EventHandler<TBLongPress> OnLongPress;

	public bool RaiseLongPress(int fingerIndex, Vector2 fingerPos)
	{
		// These are set before the event so handlers can read them from the component.
		FingerIndex = fingerIndex;
		FingerPos = fingerPos;

		if (OnLongPress != null)
			OnLongPress(this);

		Send(message);
		return true;
	}
}

[AddComponentMenu("FingerGestures/Toolbox/Tap")]
public class TBTap : TBComponent
{
	public int tapCount = 1;
	public TBComponent.Message message = new TBComponent.Message("OnTap");

	public event TBComponent.EventHandler<TBTap> OnTap;

	public bool RaiseTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		// A mismatch returns false and raises nothing; a single tap on a component set to 2 fails.
		if (tapCount != this.tapCount)
			return false;

		FingerIndex = fingerIndex;
		FingerPos = fingerPos;

		if (OnTap != null)
			OnTap(this);

		Send(message);
		return true;
	}
}
