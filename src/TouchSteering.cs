/*
 * Turns touch motion around an on-screen wheel into a rotation angle and a steerValue from -1 to
 * 1. Touch is handled only when the "steering" pref is 2. A touch that begins in the lower-left
 * 60% of the screen is claimed by fingerId and tracked in viewport units. Without a claimed touch,
 * the wheel springs back to centre.
 */
using UnityEngine;

public class TouchSteering : SingletonBehaviour<TouchSteering>
{
	
	/// <summary>
	/// A value of -1 means no finger holds the wheel, so only one touch steers at a time.
	/// </summary>
	private int activeTouch = -1;
	public Transform steeringWheel;
	public bool buttonSteering = false;
	
	public float steerValue;
	public float angle = 0;
	public float maxAngle = 540;
	private int direction = 0;
	
	private float steeringWheelRotationSpeed = 3;

	private Rect touchZone;
	private Vector2 wheelCenter;
	private Vector2 startPosition;
	private Vector2 lastPosition;
	private Vector2 touchPosition;
	private Vector2 relativePosition;
	private Vector2 desiredPosition;
	private Vector2 lastRelativePosition;
	private Vector2 tmpPosition;
	private bool steering = false;
	
	private Ray ray;
	private RaycastHit hit;
		
	private void Start(){
		// Gets the wheel centre in viewport units from the UI camera. It is compared with touch
		// positions divided by the main camera's pixel size.
		wheelCenter = (UICamera.FindObjectOfType(typeof(UICamera)) as UICamera).GetComponent<Camera>().WorldToViewportPoint(steeringWheel.transform.position);	
		buttonSteering = PlayerPrefs.GetInt("steering",0) != 2 ? true : false ;
	}
	
	private void Update(){
		
		// Touches are read only when one to five are present.
		if(Input.touchCount > 0 && Input.touchCount < 6){
			
			foreach (Touch touch in Input.touches){
				
				tmpPosition = touch.position;
				
				tmpPosition.x = tmpPosition.x / Camera.main.pixelWidth;
				tmpPosition.y = tmpPosition.y / Camera.main.pixelHeight;
								
				if(!buttonSteering){
					
					if(touch.phase == TouchPhase.Began && activeTouch == -1 && tmpPosition.x < 0.6f && tmpPosition.y < 0.6f){
						activeTouch = touch.fingerId;
						steering = true;
						
						startPosition = touch.position;
						startPosition.x = startPosition.x / Camera.main.pixelWidth;
						startPosition.y = startPosition.y / Camera.main.pixelHeight;
						
						relativePosition = startPosition;
						lastRelativePosition = relativePosition;
						lastPosition = relativePosition - wheelCenter;
						// lastPosition equals the new offset here, so AngleDir gets parallel
						// vectors and direction starts at 0.
						direction = (int)AngleDir(lastPosition, relativePosition - wheelCenter, Vector3.forward);
						
					}
					
					if(touch.fingerId == activeTouch){
						touchPosition = touch.position;
						relativePosition.x = touchPosition.x / Camera.main.pixelWidth;
						relativePosition.y = touchPosition.y / Camera.main.pixelHeight;
					}
					
					if(touch.fingerId == activeTouch && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) ){
						activeTouch = -1;
						steering = false;
						direction = 0;
					}
					
				}
				
			}
		}
		
		if(!buttonSteering){
			
			if(relativePosition.x <0.6f && relativePosition.y < 0.6f && steering){
				// Slerps the offset from the wheel centre toward the finger. The angle between the
				// old and new smoothed offsets is added or subtracted according to which way the
				// finger moved around the centre.
				desiredPosition = Vector3.Slerp(lastPosition,relativePosition - wheelCenter,Time.deltaTime * 4);
				
				direction = -(int)AngleDir(lastRelativePosition - wheelCenter,relativePosition - wheelCenter, Vector3.forward);
				
				if(direction == -1){
					angle += Vector3.Angle(desiredPosition,lastPosition);
				}else if(direction == 1){
					angle -= Vector3.Angle(desiredPosition,lastPosition);
				}
				
				angle = Mathf.Clamp(angle,-maxAngle,maxAngle);
				
				if(Mathf.Abs(angle) < maxAngle){
					steeringWheel.transform.localRotation = Quaternion.Euler(0, 0, angle);
					steerValue = angle/maxAngle;
				}
				
				lastPosition = desiredPosition;
				lastRelativePosition = relativePosition;	
			}else{
				
				// Springs back at 3 steerValue units per second, so from 1 it takes about 0.3 s to
				// drop under 0.1, then it snaps to zero. The angle is resynced so a new touch
				// continues from the current rotation.
				if(Mathf.Abs(steerValue) > 0.1f){			

					steerValue -= steeringWheelRotationSpeed * Time.deltaTime * Mathf.Sign(steerValue);	
					steeringWheel.transform.localRotation = Quaternion.Euler(0, 0, steerValue * maxAngle);
				
				}else{
					steeringWheel.transform.localRotation = Quaternion.Euler(0, 0, 0);
					steerValue = 0;
				}		
				
				angle = steerValue * maxAngle;
			}
		}
	}
	
	
	private void OnDisable(){
		if(steeringWheel != null && Application.isPlaying){
			steeringWheel.gameObject.SetActive(false);	
		}		
	}
	private void OnEnable(){
		if(steeringWheel != null){
			steeringWheel.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Returns the sign of the cross product along up, so 1 and -1 give the two turning senses from
	/// fwd to targetDir. It returns 0 when they are parallel.
	/// </summary>
	private float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up) {
		
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		
		if (dir > 0.0) {
			return 1.0f;
		} else if (dir < 0.0) {
			return -1.0f;
		} else {
			return 0.0f;
		}
	}
}
