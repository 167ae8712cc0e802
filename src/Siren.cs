/*
 * Blinks the renderer, on for blinkTime and off for blinkTime, only while pause is false.
 */
using UnityEngine;

public class Siren : MonoBehaviour {
	public bool pause = true;
	public float blinkTime = 0.25f;

	void Update () {
		renderer.enabled = !pause && Mathf.Repeat(Time.time, blinkTime * 2) < blinkTime;
	}
}
