/*
 * Shows the sound on/off marker and the one steering mark that match the saved preferences, but
 * only when UpdateButtons is called. A steering value outside 0–2 hides all the marks.
 */
using UnityEngine;

public class PanelMenu : SingletonBehaviour<PanelMenu> {
	public GameObject soundOn;
	public GameObject soundOff;
	public GameObject[] steeringMarks; //by "steering": 0 tilt, 1 touch, 2 wheel

	public void UpdateButtons () {
		bool sound = PlayerPrefs.GetInt("sound", 1) == 1;
		soundOn.SetActive(sound);
		soundOff.SetActive(!sound);
		int steering = PlayerPrefs.GetInt("steering", 0);
		for (int i = 0; i < steeringMarks.Length; i++) {
			steeringMarks[i].SetActive(i == steering);
		}
	}
}
