using UnityEngine;

// The car in play: drives forward while the player is alive and slides sideways to its track.
public class CarBehaviour : MonoBehaviour {
	public static CarBehaviour instance;

	public float speedMultipler = 1;
	public float sideSpeed = 10f;
	public GameObject brokenGlass;

	int track;

	void Awake () {
		instance = this;
	}

	void Start () {
		track = StraightEndlessGenerator.XTrack(transform.position.x);
	}

	void FixedUpdate () {
		GameManager gm = GameManager.instance;
		if (gm.pause || gm.playerHP <= 0) return;
		Vector3 p = transform.position;
		p.z += gm.speed * gm.speedMultiplier * Time.fixedDeltaTime;
		p.x = Mathf.MoveTowards(p.x, (track - 16) * StraightEndlessGenerator.trackWidth, sideSpeed * Time.fixedDeltaTime);
		transform.position = p;
	}

	// One track left (-1) or right (+1); every caller passes false.
	public void ChangeTrack (int direction, bool unused) {
		track = Mathf.Clamp(track + direction, 0, 31);
	}

	public void crashGlass () {
		brokenGlass.SetActive(true);
	}

	// Blows up the nearest barrier ahead in this car's track.
	public void Shoot () {
		RoadBarrierBehaviour nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (RoadBarrierBehaviour b in FindObjectsOfType(typeof(RoadBarrierBehaviour))) {
			float distance = b.transform.position.z - transform.position.z;
			if (distance > 0 && distance < nearestDistance && StraightEndlessGenerator.XTrack(b.transform.position.x) == track) {
				nearest = b;
				nearestDistance = distance;
			}
		}
		if (nearest == null) return;
		Destroy(nearest.gameObject);
		GameManager.instance.showCrashCopsLabel(1);
	}
}
