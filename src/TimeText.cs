using UnityEngine;

// A floating label: GoUp or GoRight sends it drifting, fading out, gone after 1 s.
public class TimeText : MonoBehaviour {
	public float speed = 60f; //local units per second

	Vector3 direction;
	UILabel label;
	float startAlpha;

	public void GoUp () {
		Go(Vector3.up);
	}

	public void GoRight () {
		Go(Vector3.right);
	}

	void Go (Vector3 dir) {
		direction = dir;
		label = GetComponent<UILabel>();
		startAlpha = label.color.a;
		Destroy(gameObject, 1f);
	}

	void Update () {
		if (label == null) return;
		transform.localPosition += direction * speed * Time.deltaTime;
		Color c = label.color;
		c.a = Mathf.MoveTowards(c.a, 0, startAlpha * Time.deltaTime);
		label.color = c;
	}
}
