/*
 * Each late frame puts the camera at the target plus offset, 3 up and 6 behind by default.
 */
using UnityEngine;

public class StraightEndlessCamera : SingletonBehaviour<StraightEndlessCamera> {
	public Rigidbody target;
	public Vector3 offset = new Vector3(0, 3, -6);

	void LateUpdate () {
		if (target != null) transform.position = target.transform.position + offset;
	}
}
