/*
 * Runs a reward button with a four-hour cooldown. Update reads the last reward time from
 * PlayerPrefs and shows either "Free Cash" or a countdown. A press plays a Vungle ad, or an
 * AdColony ad when none is available. The reward stores the current time under the button's key
 * and adds 250 to "tg".
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

#pragma warning disable 618

public class SocialButtons : MonoBehaviour {
	public enum WatButton {
		Facebook,
		Twitter,
		VungleAd
	}
	
	public WatButton watButton;
	public UILabel text;
	
	DateTime currentDate;
	bool buttonEnabled = true;
	string lastAd = string.Empty;
	float volume = 0.4f;
	
	bool paused;
	
	private void Update() {
		currentDate = DateTime.Now;
		// Facebook uses its own key, while Twitter and VungleAd share "lastvid", so their
		// cooldowns are linked.
		string lastAdTime = "lastvid";
		if(watButton == WatButton.Facebook) {
			lastAdTime = "lastfb";
		}
		
		string _lastLoginTime = PlayerPrefs.GetString(lastAdTime);
		if(_lastLoginTime != String.Empty) {
			// The value is DateTime.ToBinary text, written by done and adCShown.
			long lastLoginTimeLong = System.Convert.ToInt64(_lastLoginTime);
			System.DateTime oldDate = System.DateTime.FromBinary(lastLoginTimeLong);
			TimeSpan diff = oldDate.AddHours(4).Subtract(DateTime.Now);
			if(diff < TimeSpan.Zero) {
				text.text = "Free Cash";
				buttonEnabled = true;
			}
			else {
				// The parts are not zero-padded, so 1 h 5 min 9 s shows as 1:5:9.
				text.text = "Next free cash in \n " + diff.Hours + ":" + diff.Minutes + ":" + diff.Seconds;
				buttonEnabled = false;
			}
		} else {
			text.text = "Free Cash";
			buttonEnabled = true;	
		}
	}
	
	private void OnPress(bool isDown) {
		if(isDown) {
			if(!buttonEnabled)
				return;

			switch(watButton) {
				case WatButton.Facebook: Facebook(); break;
				case WatButton.Twitter: Twitter(); break;
				case WatButton.VungleAd: VunglePlay(); break;
			}
		}
	}
	
	private void Facebook() {
		showAd("lastfb");
	}

	private void Twitter() {
	}

	private void VunglePlay() {
		showAd("lastvid");
	}
	
	private void unPause() {
		paused = false;
	}
	
	void showAd(string ad) {
		if(paused)
			return;
		paused = true;
		// paused blocks repeat presses for two seconds. Invoke finds unPause by its name, so
		// renaming that method stops the reset.
		Invoke("unPause", 2f);
		lastAd = ad;
		if(Vungle.isAdvertAvailable()) {
			Vungle.playAd();
			// The Vungle path rewards right after playAd is called. The AdColony path rewards when
			// the video-started callback runs adCShown.
			done();
		} else {
			adColonyDo();
		}
	}
	
	void done(System.Collections.Generic.Dictionary<string, object> data = null) {
		buttonEnabled = false;
		PlayerPrefs.SetString(lastAd, DateTime.Now.ToBinary().ToString());
		PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg") + 250);
		// stinky hardcoding
		SingletonBehaviour<VungleController>.instance.transform.parent.GetComponent<AudioSource>().volume = volume;
	}
	
	void adCShown() {
		buttonEnabled = false;
		PlayerPrefs.SetString(lastAd, DateTime.Now.ToBinary().ToString());
		PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg") + 250);
		// stinky hardcoding
		SingletonBehaviour<VungleController>.instance.transform.parent.GetComponent<AudioSource>().volume = volume;
	}
	
	void adColonyDo() {

		ADCAdManager.AddOnVideoStartedMethod(new AdColony.VideoStartedDelegate(adCShown));
		SingletonBehaviour<ADColonyController>.instance.ShowAdd("Car x");
	}
}
