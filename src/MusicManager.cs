/*
 * Plays or mutes the music from the "sound" preference, where 1 or a missing value means on.
 * Muting sets the volume to 0 without stopping the music.
 */
using UnityEngine;

public class MusicManager : SingletonBehaviour<MusicManager> {
	public AudioSource music;

	void Start () {
		Refresh();
	}

	public void Refresh () {
		if (PlayerPrefs.GetInt("sound", 1) == 1) {
			music.volume = 1;
			if (!music.isPlaying) music.Play();
		} else {
			music.volume = 0;
		}
	}
}
