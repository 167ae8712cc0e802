/*
 * Turns device tilt, arrow buttons or a touch wheel into ChangeTrack calls on the player car, and
 * eases the game speed multiplier toward a target each frame. Start reads the steering mode and
 * per-car tuning from PlayerPrefs. Update then limits how often tracks change, so stronger input
 * changes tracks more often.
 */
using UnityEngine;

public class PlayerInput : SingletonBehaviour<PlayerInput> {

	private Vector3 _touchCoords;
	private float _horizontal;
	private float minTick = 0.965f;
	private float lastTick;

	private CarBehaviour carBehaviour {
		get { return GameManager.instance.playerCarBehaviour; }
	}


	public float speedChangeResponsiveness = 2.5f;
	
	
	[Range(0f, 1f)]
	public float steering = 1f;
	
	public int buttonDirection;
	public GameObject[] arrows;
	public GameObject wheel;
	int steeringMode;
	float vMax;
	int car;
	
	private void Start() {
		Screen.sleepTimeout = -1;
		// minTick caps steering strength and sets the shortest gap between changes. Update
		// recomputes it every frame; for example, steering 0.3 gives 0.971.
		minTick = steering * 0.02f + 0.965f;
		steeringMode = PlayerPrefs.GetInt("steering", 0);
		
		if(steeringMode == 1) {
			foreach(GameObject go in arrows) {
				go.SetActive(true);
			}
			wheel.SetActive(false);
		} else if(steeringMode == 2) {
			wheel.SetActive(true);
		} else if(steeringMode == 0) {
			wheel.SetActive(false);
		}
		
		car = PlayerPrefs.GetInt("car",0);
		// Tuning grows with the car index and its stored upgrade levels. Car 2 with c_uh at 3
		// gives steering 0.3 + 0.3 + 0.15 = 0.75.
		steering = 0.3f + (car * 0.15f) + (PlayerPrefs.GetInt("c_uh" + car.ToString(),0)* 0.05f);
		vMax = 1.1f + (car * 0.05f) + (PlayerPrefs.GetInt("c_us" + car.ToString(),0)* 0.025f);
		speedChangeResponsiveness+= (0.5f * PlayerPrefs.GetInt("car",0)) + (PlayerPrefs.GetInt("c_ub" + car.ToString(),0) * 0.075f);
	}
	
	private float _max_Z_Accel = 0.3f;
	private float _min_Y_Accel = 0.05f;
	private float _max_Y_Accel = 0.6f;

	
	
	private void Update() {
		minTick = steering * 0.02f + 0.965f;
		if(GameManager.instance.playerCarBehaviour == null)
			return;
		
		Vector3 direction = Input.acceleration;
		float temp = direction.x;
		// After the swap, direction.y holds Input.acceleration.x and direction.x holds the negated
		// y.
		direction.x = -direction.y;
		direction.y = temp;

		if(Input.acceleration.z < -_max_Z_Accel) 
		{
		}
		else if(Input.acceleration.z > _max_Z_Accel)
		{
		}
		float targetS = Mathf.Clamp((-Input.acceleration.z) * 1.5f*0 , 0.675f, vMax);
		
		
		
		// Scaling the Lerp factor by deltaTime makes the multiplier approach targetS gradually
		// instead of jumping to it.
		GameManager.instance.speedMultiplier = Mathf.Lerp(GameManager.instance.speedMultiplier,targetS,Time.deltaTime * speedChangeResponsiveness );
		
		if (steeringMode == 0) {
			// Tilt within ±0.05 gives zero. Beyond that, the magnitude is capped at 0.6 and scaled
			// to at most 0.8 in one direction and 0.6 in the other.
			if(direction.y < -_min_Y_Accel)
			{
				float val = Mathf.Abs(direction.y);
				val =  Mathf.Clamp(val, 0,_max_Y_Accel);
				_horizontal = -0.8f * (val / _max_Y_Accel);
				
			}
			else if(direction.y > _min_Y_Accel)
			{
				
				float val = Mathf.Abs(direction.y);
				val =  Mathf.Clamp(val, 0,_max_Y_Accel);
				_horizontal = 0.6f * (val / _max_Y_Accel);
				
			}
			else
			{
				_horizontal = 0;
			}
		
			// Tilt 0.1 gives 0.1, times 4.5 is 0.45, so a change may fire every 0.55 s. Tilt 0.3
			// clamps to minTick, allowing a change about every 0.03 s at steering 0.3.
			_horizontal = Mathf.Clamp(_horizontal*4.5f, -minTick, minTick);
			
			if(Time.time - lastTick > (1f - Mathf.Abs(_horizontal)) && Mathf.Abs(_horizontal) > 0.1f) {
				carBehaviour.ChangeTrack((int)Mathf.Sign(_horizontal),false);
				lastTick = Time.time;
			}
			
		}
		
		else if(steeringMode == 1) {
			// A held button repeats at the fixed gap 1 - minTick.
			if(buttonDirection == 1 && Time.time - lastTick > (1 - minTick)) {
				lastTick = Time.time;
				carBehaviour.ChangeTrack(1,false);
			}
			if(buttonDirection == -1 && Time.time - lastTick > (1 - minTick)) {
				lastTick = Time.time;
				carBehaviour.ChangeTrack(-1,false);
			}
		}
		
		else {
			// The wheel value is negated and clamped, then uses the same magnitude-based gap as
			// tilt.
			_horizontal = -Mathf.Clamp(TouchSteering.instance.steerValue, -minTick, minTick);
			
			if(Time.time - lastTick > (1f - Mathf.Abs(_horizontal)) && Mathf.Abs(_horizontal) > 0.1f) {
				carBehaviour.ChangeTrack((int)Mathf.Sign(_horizontal),false);
				lastTick = Time.time;
			}
		}
	}
}
