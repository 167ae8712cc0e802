using UnityEngine;

// On panel 7: showing it starts the run.
public class LoadingPanel : MonoBehaviour {
	void OnEnable () {
		Application.LoadLevel("game");
	}
}
