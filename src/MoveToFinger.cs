/*
 * Moves the object to each finger-down position, converted from screen to world space with the
 * main camera.
 */
using UnityEngine;

public class MoveToFinger : MonoBehaviour
{
	/// <summary>
	/// Subscribing on enable and unsubscribing on disable stops a disabled object from still
	/// getting finger events.
	/// </summary>
	void OnEnable()
	{
		FingerGestures.OnFingerDown += OnFingerDown;
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerDown -= OnFingerDown;
	}
	
	void OnFingerDown( int fingerIndex, Vector2 fingerPos )
	{
		transform.position = GetWorldPos( fingerPos );
	}
	
	Vector3 GetWorldPos( Vector2 screenPos )
	{
		Camera cam = Camera.main;
		// The depth is the z gap between object and camera, so with a camera facing along z the
		// object keeps its distance.
		return cam.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, Mathf.Abs( transform.position.z - cam.transform.position.z ) ) );
	}
}
