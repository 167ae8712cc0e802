// Stand-in for NGUI (not the real library): the widgets the scripts touch, with their data as public fields.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour {
	public float fillAmount = 1f;
	public Color color = Color.white;
}

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
}

public class UIPanel : MonoBehaviour {
}

public class UIPlaySound : MonoBehaviour {
	public float volume = 1f;
}

// Sits on the UI camera's object; the host delivers presses through Press.
public class UICamera : MonoBehaviour {
	// A press reaches an active object whose UIButton, if any, is enabled.
	public static void Press(GameObject go, bool isDown) {
		if (go == null || !go.activeInHierarchy)
			return;
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
			return;
		go.SendMessage("OnPress", isDown);
	}
}

public static class NGUITools {
	// Instantiates the prefab under the parent with local position, rotation and scale reset.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
		return go;
	}
}
