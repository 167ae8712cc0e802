/*
 * Drives the main menu through the shared session, which restarts the program before each test.
 * Each test sends text commands (press a button, send a message to a named object, wait some
 * seconds) and then checks which named objects are active, what their labels read and which
 * integer preferences were written. The tests cover panel switching, ads, the powerup and upgrade
 * shops, unlocking cars, store purchases, settings and the timed free-cash video.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : Session
{
	[Fact]
	public void ButtonsOpenThePanelsByNameAndIndex()
	{
		// The menu panel is up as soon as a session starts, and each button replaces it with its
		// own panel; the switcher also opens panels by number, where 9 is the roads panel.
		Assert.True(Active("menu"));
		Do("press upgrade");
		Assert.True(Active("upgrade"));
		Assert.False(Active("menu"));
		Do("press back", "press powerups");
		Assert.True(Active("powerup"));
		Do("send switcher ShowPanel 9");
		Assert.True(Active("roads"));
		Do("press back");
		Assert.True(Active("menu"));
	}

	[Fact]
	public void EveryThirdMenuVisitAndGameOverShowsAnInterstitialAndPanelsFiveAndSevenSwitchTheBanner()
	{
		// The panel is opened once before counting, so exactly one of the next three openings
		// shows an interstitial: one for every third visit.
		foreach (string panel in new[] { "menu", "gameover" }) {
			PanelSwitcher.instance.ShowPanel(panel);
			int shown = AdMobController.interstitialsShown;
			for (int i = 0; i < 3; i++) PanelSwitcher.instance.ShowPanel(panel);
			Assert.Equal(shown + 1, AdMobController.interstitialsShown);
		}
		// Panel 7 hides the banner and panel 5 shows it again.
		PanelSwitcher.instance.ShowPanel(7);
		Assert.False(AdMobController.bannerShown);
		PanelSwitcher.instance.ShowPanel(5);
		Assert.True(AdMobController.bannerShown);
	}

	[Fact]
	public void ShopSellsPowerupsForCoinsAndShowsTheCounts()
	{
		// 6000 coins buy one life, one nuke and one nitro with nothing left over, so the fourth
		// purchase fails, shows the no-cash panel and leaves the life count at 1.
		PlayerPrefs.SetInt("tg", 6000);
		Do("press powerups", "press buyLife", "press buyNuke", "press buyNitro", "wait 0.05");
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { "li", "nu", "ni", "tg" }.Select(Pref));
		Assert.Equal("1", Text("revives"));
		Do("press buyLife");
		Assert.Equal(1, Pref("li"));
		Assert.True(Active("nocash"));
		// Reopening the shop reads the counts and the emptied balance back into its labels.
		Do("press back", "press powerups");
		Assert.Equal(new[] { "1", "1", "0" }, new[] { "nukes", "nitros", "coins" }.Select(Text));
	}

	[Fact]
	public void UpgradesCostFiveHundredALevelMoreUpToLevelFour()
	{
		// Each level costs 500 more than the one before: 500 and 1000 leave 4000 of 5500 and make
		// the next cost 1500; then 1500 and 2000 reach level four with 500 left, and the fifth
		// press is refused as maxed without showing the no-cash panel.
		PlayerPrefs.SetInt("tg", 5500);
		Do("press upgrade");
		Assert.Equal("500", Text("speedCost"));
		Do("press buyspeed", "press buyspeed");
		Assert.Equal(2, Pref("c_us0"));
		Assert.Equal(4000, Pref("tg"));
		Assert.Equal("1500", Text("speedCost"));
		Assert.Equal("4000", Text("upCoins"));
		Do("press buyspeed", "press buyspeed", "press buyspeed");
		Assert.Equal(4, Pref("c_us0"));
		Assert.Equal(500, Pref("tg"));
		Assert.Equal("   maxed", Text("speedCost"));
		Assert.False(Active("speedCoin"));
		Assert.False(Active("nocash"));
		// The bars are read only after a second has passed; at level four they are half full.
		Do("wait 1");
		Assert.Equal(0.5f, Get<UISprite>("speedBar").fillAmount, 2);
		Assert.Equal(0.5f, Get<UISprite>("speedTop").fillAmount, 2);
		// The first braking level costs 500 and empties the balance, so the second press is
		// refused with the no-cash panel.
		Do("press buybraking", "press buybraking");
		Assert.Equal(1, Pref("c_ub0"));
		Assert.Equal(0, Pref("tg"));
		Assert.True(Active("nocash"));
	}

	[Fact]
	public void CarsUnlockForCoinsAndTheSelectedOneIsDriven()
	{
		// Car 1 starts locked: unlocking it with no coins changes nothing, with 1500 coins it
		// costs 1000, and after switching away and back the select button replaces the unlock
		// button.
		Do("send switcher ShowPanel 8", "send cars ChangeCar 1");
		Assert.True(Active("unlock"));
		Assert.False(Active("select"));
		Do("press unlock", "send cars UnlockCar");
		Assert.Equal(0, Pref("sergeant"));
		Assert.True(Active("nocash"));
		PlayerPrefs.SetInt("tg", 1500);
		Do("send cars UnlockCar");
		Assert.Equal(500, Pref("tg"));
		Do("send cars ChangeCar 0", "send cars ChangeCar 1");
		Assert.True(Active("select"));
		Do("press select");
		Assert.Equal(1, Pref("car"));
		Assert.True(Active("start"));
		// The car saved in the car preference is the one the run's GameManager uses.
		Do("press go", "wait 0.05");
		Assert.Equal(1, GameManager.instance.carIndex);
	}

	[Fact]
	public void StoreRefusesUnpaidAndRewardsEachCompletedPurchaseOnce()
	{
		Do("send switcher ShowPanel 0");
		// A purchase that is never confirmed grants nothing; a confirmed one is applied once even
		// when reported twice, and Restore does not add it again.
		UnibillScript.Buy(UnibillScript.captainMode);
		Assert.False(UnibillScript.captainModeBuyed());
		Unibiller.CompletePurchaseForTest("sergeant");
		Unibiller.CompletePurchaseForTest("sergeant");
		Do("send store Restore");
		Assert.Equal(new[] { 1, 1, 500, 1, 1, 1, 0 }, new[] { "ni", "li", "tg", "c_u1", "car", "desert", "country" }.Select(Pref));
		Assert.True(UnibillScript.modeBuyed(1));
		Assert.False(UnibillScript.carBuyed(1));
		// Later packs add to the earlier counts: nitros go from 1 to 3, lives from 1 to 4 and
		// coins from 500 to 1500, and the car preference moves to the last car bought.
		Unibiller.CompletePurchaseForTest("detective");
		Unibiller.CompletePurchaseForTest("captaincar");
		Assert.Equal(new[] { 3, 4, 1500, 3, 1 }, new[] { "ni", "li", "tg", "car", "country" }.Select(Pref));
		Assert.True(UnibillScript.carBuyed(3));
		Assert.True(Active("removeads"));
		// Removing ads hides the banner and the remove-ads button.
		Unibiller.CompletePurchaseForTest("remove_ads");
		Do("wait 0.05");
		Assert.False(AdMobController.bannerShown);
		Assert.False(Active("removeads"));
	}

	[Fact]
	public void SettingsChooseTheSteeringAndSwitchTheSound()
	{
		Do("press wheel");
		Assert.Equal(2, Pref("steering"));
		Assert.True(Active("wheelMark"));
		Assert.False(Active("tiltMark"));
		Do("press arrows");
		Assert.Equal(1, Pref("steering"));
		AudioSource music = Get<AudioSource>("music");
		Assert.True(music.isPlaying);
		Do("press sound");
		Assert.Equal(0, Pref("sound"));
		Assert.True(Active("soundOff"));
		Assert.False(Active("soundOn"));
		Assert.Equal(0, music.volume);
		Assert.All(Object.FindObjectsOfType(typeof(UIPlaySound)).Cast<UIPlaySound>(), s => Assert.Equal(0, s.volume));
		Do("press sound");
		Assert.True(Active("soundOn"));
		Assert.False(Active("soundOff"));
		Assert.Equal(1, music.volume);
	}

	[Fact]
	public void AVideoGivesFreeCashThenTheButtonWaitsFourHours()
	{
		// A watched video pays 250 coins, lowers the music to 0.4 while it plays and turns the
		// label into a four-hour countdown; a second press before then pays nothing.
		Do("send switcher ShowPanel 1", "wait 0.05");
		Assert.Equal("Free Cash", Text("videoLabel"));
		Do("press video", "wait 0.05");
		Assert.Equal(250, Pref("tg"));
		Assert.Equal(0.4f, Get<AudioSource>("music").volume);
		Assert.StartsWith("Next free cash in \n 3:59:", Text("videoLabel"));
		Do("wait 2.1", "press video");
		Assert.Equal(250, Pref("tg"));
		// Moving the stored time of the last video (in DateTime binary form) just over four hours
		// back lets the next press pay again.
		PlayerPrefs.SetString("lastvid", DateTime.Now.AddHours(-4).AddSeconds(-1).ToBinary().ToString());
		Do("wait 0.05", "press video");
		Assert.Equal(500, Pref("tg"));
		// The Facebook button also pays 250, but only once an advert is ready, and then starts its
		// own countdown.
		Vungle.advertReady = true;
		Do("press facebook", "wait 0.05");
		Assert.Equal(750, Pref("tg"));
		Assert.StartsWith("Next free cash", Text("facebookLabel"));
	}
}
