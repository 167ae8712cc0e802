/*
 * Circles the target each late frame: angle grows by degreesPerSecond times deltaTime, and the
 * camera sits distance back, pitched 20° and turned by angle, facing the target.
 */
using UnityEngine;

// The crash camera: circles its target at distance.
public class CameraOrbit : MonoBehaviour {
	public Transform target;
	public float distance = 4f;
	public float degreesPerSecond = 30f;

	float angle;

	void LateUpdate () {
		if (target == null) return;
		angle += degreesPerSecond * Time.deltaTime;
		transform.position = target.position + Quaternion.Euler(20, angle, 0) * (Vector3.back * distance);
		transform.LookAt(target);
	}
}
