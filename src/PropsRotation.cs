using UnityEngine;

public class PropsRotation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// 190 degrees per second about world Y, independent of frame rate.
		transform.Rotate (0, rotateSpeed * Time.deltaTime, 0, Space.World);
	}
	
	private float rotateSpeed = 190f;
}
