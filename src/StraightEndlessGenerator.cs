using UnityEngine;

// The road: 32 tracks numbered 0..31 from the left, track 16 at x = 0; below 16 is the opposite lane.
public class StraightEndlessGenerator : MonoBehaviour {
	public const float trackWidth = 0.5f;

	public static int XTrack (float x) {
		return Mathf.RoundToInt(x / trackWidth) + 16;
	}
}
