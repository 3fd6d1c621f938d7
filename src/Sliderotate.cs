/*
 * Turns the player by touch drags on the right part of the screen. Touches at index 0 and 1 each
 * keep their own previous and current positions, and the per-frame difference, scaled by 0.1 and
 * the sensitivity, sets yaw and a pitch clamped to ±35°. In MouseXAndY mode, yaw goes on this
 * transform and pitch on the LookObject transform. MouseX mode adds a short drag dead zone and
 * puts both angles on this transform. Sensitivity comes from PlayerPrefs and is changed by
 * OnSliderChange.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Sliderotate")]
public class Sliderotate : MonoBehaviour {

	public enum RotationAxes {
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2		
	}
	
	public RotationAxes axes;
	private float sensitivityX = 6F;
	private float sensitivityY = 6F;
		
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	private float minimumY = -35F;
	private float maximumY = 35F;
	
	float rotationX = 0F;
	float rotationY = 0F;
	
	public int movedcount;
	
	private int dragFrameCount;
	
	public bool rotationDisabled;
	
	public bool isRotating;
	
	public bool isRotating1;
	
	private int rotateCacheTime;
	
	private float preX;
	private float curX;
	
	private float preY;
	private float curY;
	
	private float preX1;
	private float curX1;
	
	private float preY1;
	private float curY1;
	
	private Transform cameratransform;

	void OnSliderChange(float val)
	{
		// Maps the slider value to sensitivity. Example: 0.5 gives 1 + 3 = 4, and 0 to 1 gives 1
		// to 7.
		sensitivityX = sensitivityY = 1.0f + val * 6.0f;
		PlayerPrefs.SetFloat("Sensitivity", sensitivityX);
	}
	
	void Update () {
		isRotating = false;
		isRotating1 = false;
		for(int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Moved)
			{
				// Only moving touches at or right of 35% of the screen width and at or below 72%
				// of its height count.
				if(Input.GetTouch(i).position.x >= Screen.width * 0.35 && Input.GetTouch(i).position.y <= Screen.height * 0.72)
				{
					Touch touch = Input.GetTouch(i);
					
					if(i == 0)
					{
						// All-zero values mean tracking has not started, so the first frame sets
						// previous equal to current and the delta is zero.
						if(preX == 0 && preY == 0 && curX == 0 && curY == 0)
						{
							preX = curX = touch.position.x;
							preY = curY = touch.position.y;	
						}	
						else
						{
							preX = curX;
							curX = touch.position.x;
							preY = curY;
							curY = touch.position.y;	
						}
						
						isRotating = true;
					}
					
					if(i == 1)
					{
						if(preX1 == 0 && preY1 == 0 && curX1 == 0 && curY1 == 0)
						{
							preX1 = curX1 = touch.position.x;
							preY1 = curY1 = touch.position.y;	
						}	
						else
						{
							preX1 = curX1;
							curX1 = touch.position.x;
							preY1 = curY1;
							curY1 = touch.position.y;	
						}
						isRotating1 = true;
					}
				}
			}
			
		}
		
		if (axes == RotationAxes.MouseXAndY)
		{
			if(isRotating && !isRotating1)
			{
				// Example: a 20-pixel horizontal drag gives 2, times sensitivity 6, so 12° of yaw
				// this frame.
				float xDelta = (curX - preX)*0.1f;
				float yDelta = (curY - preY)*0.1f;
				
				rotationX = transform.localEulerAngles.y + xDelta * sensitivityX;
				rotationY = rotationY + yDelta * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				transform.localEulerAngles = new Vector3(0, rotationX, 0);
				cameratransform.localEulerAngles = new Vector3(-rotationY,0,0);
			}
			else if(!isRotating && isRotating1)
			{
				float xDelta = (curX1 - preX1)*0.1f;
				float yDelta = (curY1 - preY1)*0.1f;
				
				rotationX = transform.localEulerAngles.y + xDelta * sensitivityX;
				rotationY = rotationY + yDelta * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				transform.localEulerAngles = new Vector3(0, rotationX, 0);
				cameratransform.localEulerAngles = new Vector3(-rotationY,0,0);
			}
			else if(isRotating && isRotating1)
			{
				// With two touches dragging, their deltas add, so two fingers turn about twice as
				// fast.
				float xDelta = ((curX - preX) + (curX1 - preX1))*0.1f;
				float yDelta = ((curY - preY) + (curY1 - preY1))*0.1f;
				
				rotationX = transform.localEulerAngles.y + xDelta * sensitivityX;
				rotationY = rotationY + yDelta * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				transform.localEulerAngles = new Vector3(0, rotationX, 0);
				cameratransform.localEulerAngles = new Vector3(-rotationY,0,0);
			}
			else if(!isRotating && !isRotating1)
			{
				// When no touch drags, all positions go back to zero, so the next drag starts from
				// a zero delta.
				preX = curX = preY = curY = 0;
				preX1 = curX1 = preY1 = curY1 = 0;
			}
		}
		else if (axes == RotationAxes.MouseX)
		{
			// Counts consecutive dragging frames. The first two are discarded and their positions
			// reset, the third starts tracking with zero delta, and turning begins on the fourth.
			dragFrameCount = isRotating ? dragFrameCount + 1 : 0;
			if(dragFrameCount <= 2)
			{
				preX = curX = preY = curY = 0;
				isRotating = false;
				return;
			}
			
			
			isRotating = true;
			rotateCacheTime = 2;
			float xDelta = (curX - preX)*0.1f;
				float yDelta = (curY - preY)*0.1f;
			
			rotationX = transform.localEulerAngles.y + xDelta * sensitivityX;
				rotationY = rotationY + yDelta * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
		}
		else
		{
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
		this.cameratransform = GameObject.Find("LookObject").transform;
		if (rigidbody){
		   rigidbody.freezeRotation = true;
		}
		// Falls back to 3.2 when no sensitivity has been saved.
		sensitivityX = sensitivityY = PlayerPrefs.GetFloat("Sensitivity", 3.2f);
	}
}
