/*
 * Mutable copy of a Unity Touch's finger id, phase and positions. It can be built empty, from a
 * screen position, or from a real Touch, then refilled with Set or cleared with Reset. The visited
 * and debugTouch flags ride alongside the copied fields.
 */
using UnityEngine;

public class VCTouchWrapper
{
    public int fingerId;
    public TouchPhase phase;
    public Vector2 position;
    public Vector2 deltaPosition;
	
		// extra variables (these aren't in the real Touch)
    public bool visited;
	
		// extra variables for debug only
    public bool debugTouch;

    /// <summary>
    /// Starts as Canceled with fingerId -1, so Active is false.
    /// </summary>
    public VCTouchWrapper()
    {
        visited = false;
        position = new Vector2();
        deltaPosition = new Vector2();
        phase = TouchPhase.Canceled;
        fingerId = -1;
    }

    /// <summary>
    /// Starts as Began with fingerId 0 and visited set, so Active is true at once.
    /// </summary>
    public VCTouchWrapper( Vector2 position )
    {
        visited = true;
        this.position = position;
        deltaPosition = new Vector2();
        fingerId = 0;
        phase = TouchPhase.Began;
    }

    public VCTouchWrapper( Touch touch )
    {
        Set( touch );
    }

    /// <summary>
    /// Leaves the phase at Ended rather than the Canceled used by the empty constructor; either way
    /// Active is false.
    /// </summary>
    public void Reset()
    {
        visited = false;
        position = Vector2.zero;
        deltaPosition = Vector2.zero;
		
        phase = TouchPhase.Ended;
		
        fingerId = -1;
        debugTouch = false;
    }

    /// <summary>
    /// Returns whether this touch is alive or dead.
    /// </summary>
    public bool Active
    {
        get
        {
            return phase == TouchPhase.Began || phase == TouchPhase.Moved || phase == TouchPhase.Stationary;
        }
    }

    /// <summary>
    /// Copies the four Touch fields and marks visited, but leaves debugTouch as it was.
    /// </summary>
    public void Set( Touch touch )
    {
        visited = true;
		
        position = touch.position;
        deltaPosition = touch.deltaPosition;
        phase = touch.phase;
        fingerId = touch.fingerId;
    }
}
