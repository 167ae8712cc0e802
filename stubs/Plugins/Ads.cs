// Stand-in for the AdMob, Vungle and AdColony plug-ins (not the real libraries): no ads are shown, only logged and counted.
using System.Collections.Generic;
using UnityEngine;

public class AdMobController : MonoBehaviour {
	public static AdMobController instance;
	public static bool bannerShown;
	public static int interstitialsShown;

	void Awake() {
		instance = this;
	}

	public void ShowBanner() {
		Debug.Log("AdMob: show banner");
		bannerShown = true;
	}

	public void HideBanner() {
		Debug.Log("AdMob: hide banner");
		bannerShown = false;
	}

	public void ShowAd() {
		interstitialsShown++;
		Debug.Log("AdMob: show interstitial " + interstitialsShown);
	}
}

public static class Vungle {
	// No Vungle ad is ever ready here unless a test sets this.
	public static bool advertReady;

	public static bool isAdvertAvailable() {
		return advertReady;
	}

	public static void playAd() {
		Debug.Log("Vungle: play ad");
	}
}

// Placed under the music object (SocialButtons sets its parent's AudioSource volume).
public class VungleController : MonoBehaviour {
}

public class AdColony {
	public delegate void VideoStartedDelegate();
}

public static class ADCAdManager {
	static List<AdColony.VideoStartedDelegate> onVideoStarted = new List<AdColony.VideoStartedDelegate>();

	public static void AddOnVideoStartedMethod(AdColony.VideoStartedDelegate method) {
		onVideoStarted.Add(method);
	}

	// Calls the delegates added so far, then forgets them, so one video rewards once.
	internal static void VideoStarted() {
		AdColony.VideoStartedDelegate[] methods = onVideoStarted.ToArray();
		onVideoStarted.Clear();
		foreach (AdColony.VideoStartedDelegate m in methods)
			m();
	}
}

public class ADColonyController : MonoBehaviour {
	// The stand-in video starts at once.
	public void ShowAdd(string zone) {
		Debug.Log("AdColony: show video in zone " + zone);
		ADCAdManager.VideoStarted();
	}
}
