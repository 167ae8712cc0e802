/*
 * Runs races through the shared session and checks the gameplay. Each test starts a run with
 * Drive, which stores the chosen car and presses play, and then steers, waits or calls game
 * objects directly before asking GameManager, BonusManager, SoundManager and ragdolldude for their
 * state. Some tests clear the barriers first so the car can drive freely. Tests that need a second
 * setup call Program.Start again and set preferences before driving.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RunTests : Session
{
	[Fact]
	public void StartLoadsTheRunWithTheChosenCar()
	{
		// Car 2 starts with 0.8 health, speed 22, a multiplier of 1.4 and four hearts (heart0 to
		// heart3), and the banner stays hidden during the run.
		GameManager game = Drive(2);
		Assert.Equal("game", Application.loadedLevelName);
		Assert.Equal(0.8f, game.playerHP, 3);
		Assert.Equal(22, game.speed, 0);
		Assert.Equal(1.4f, Get<CarBehaviour>("player").speedMultipler);
		Assert.True(Active("heart3"));
		Assert.False(Active("heart4"));
		Assert.False(AdMobController.bannerShown);
	}

	[Fact]
	public void TheCarDrivesGasAndBrakeChangeItsSpeedAndTheHudFollows()
	{
		GameManager game = Drive();
		float z = GameObject.Find("player").transform.position.z;
		// Two seconds of gas carry the car more than 20 units forward while the camera keeps its
		// fixed offset; two seconds of brake then push the multiplier below 0.4.
		Do("hold gas", "wait 2");
		Vector3 car = GameObject.Find("player").transform.position;
		Assert.True(car.z > z + 20);
		Assert.Equal(car + Object.FindObjectOfType<StraightEndlessCamera>().offset, Camera.main.transform.position);
		Assert.True(game.speedMultiplier > 1);
		Do("release gas", "hold brake", "wait 2");
		Assert.True(game.speedMultiplier < 0.4f);
		Assert.Equal(game.score.ToString(), Text("score"));
		Assert.True(game.score > 0);
		Assert.NotEqual(50, Get<UISprite>("speedArrow").transform.localRotation.eulerAngles.z, 0);
	}

	[Fact]
	public void ScoreDoublesAfterASecondInTheOppositeLaneWhereTheSignShowsAfterHalfASecond()
	{
		GameManager game = Drive();
		// The road is cleared so no barrier interrupts the run, and the car's multiplier is raised
		// before the in-lane points are measured.
		ClearRoad();
		game.playerCarBehaviour.speedMultipler = 10;
		Do("wait 3");
		int before = game.score;
		Do("wait 1");
		int inLane = game.score - before;
		// Moving one track left puts the car on track 15 within 0.4 s. The sign appears between
		// 0.4 and 0.6 s, and doubling starts once the car has spent a second in that lane, so the
		// points gained over the next second are about twice inLane.
		game.playerCarBehaviour.ChangeTrack(-1, false);
		Do("wait 0.4");
		Assert.Equal(15, Track);
		Assert.False(Active("doublePoints"));
		Do("wait 0.2");
		Assert.True(Active("doublePoints"));
		Do("wait 0.5");
		before = game.score;
		Do("wait 1");
		Assert.InRange(game.score - before, 1.9 * inLane, 2.1 * inLane);
	}

	[Fact]
	public void TiltArrowsAndTheWheelSteerTheCarTrackByTrack()
	{
		Drive();
		// Tilting left for 0.1 s ends on a track from 12 to 15, and holding the right arrow for
		// 0.1 s ends on a track from 17 to 22, starting from track 16.
		Do("tilt -0.3 0 0", "wait 0.1", "tilt 0 0 0");
		Assert.InRange(Track, 12, 15);

		Program.Start();
		PlayerPrefs.SetInt("steering", 1);
		Drive();
		Do("hold right", "wait 0.1", "release right");
		Assert.InRange(Track, 17, 22);

		Program.Start();
		PlayerPrefs.SetInt("steering", 2);
		Drive();
		// Forty touches circle the wheel in 10° steps (390° in all) at 0.1 viewport units from its
		// centre, scaled to the 1280×720 screen; turning with increasing angle gives a positive
		// steer value and a track left of 16.
		Vector3 center = Object.FindObjectOfType<UICamera>().camera.WorldToViewportPoint(GameObject.Find("wheel").transform.position);
		for (int i = 0; i < 40; i++) {
			float a = i * 10 * Mathf.Deg2Rad;
			Host.Touch(i == 0 ? TouchPhase.Began : TouchPhase.Moved, new Vector2((center.x + 0.1f * Mathf.Cos(a)) * 1280, (center.y + 0.1f * Mathf.Sin(a)) * 720));
			Host.Frame();
		}
		Assert.True(TouchSteering.instance.steerValue > 0.1f);
		Assert.True(Track < 16);
	}

	[Fact]
	public void CoinsAddUpAndABarrierPushesTheCarTwoTracksAndHurts()
	{
		// Coins picked up in two seconds are added up and shown; a barrier 1.5 s later moves the
		// car to track 14 and takes 0.1 of its health.
		GameManager game = Drive();
		Do("wait 2");
		Assert.True(game.coins > 0);
		Assert.True(Get<AudioSource>("coinSound").isPlaying);
		Assert.Equal(game.coins.ToString(), Text("gold"));
		Assert.Equal(0.4f, game.playerHP);
		Do("wait 1.5");
		Assert.Equal(14, Track);
		Assert.Equal(0.3f, game.playerHP, 3);
	}

	[Fact]
	public void DamageHasAGraceTimeAndTheShieldHalvesIt()
	{
		// A second hit within 0.1 s is ignored, leaving 0.9; with the shield, a hit of 0.1 takes
		// only 0.05, giving 0.85.
		GameManager game = Drive(3);
		Do("wait 0.2");
		game.DamagePlayer(0.1f, true);
		Do("wait 0.1");
		game.DamagePlayer(0.1f, true);
		Assert.Equal(0.9f, game.playerHP, 3);
		Do("wait 0.1");
		game.shield = true;
		game.DamagePlayer(-0.1f, true);
		Assert.Equal(0.85f, game.playerHP, 3);
	}

	[Fact]
	public void NitroNukeAndShootWorkWhileTheButtonsAllowThem()
	{
		// One nitro and one nuke are stored; the life button stays disabled while no lives are
		// left.
		PlayerPrefs.SetInt("ni", 1);
		PlayerPrefs.SetInt("nu", 1);
		GameManager game = Drive();
		Do("wait 0.1");
		Assert.False(HUD.instance.lifebutton.isEnabled);
		int barriers = Barriers, score = game.score;
		// A shot removes one barrier and adds 5 to the crash label; the nuke removes the rest, so
		// the label reads 5 times (barriers − 1), and the score rises by at least 2 per barrier.
		Do("press shoot", "wait 0.05");
		Assert.Equal(barriers - 1, Barriers);
		Assert.Equal("Cop Crash + 5", Text("copCrashLabel"));
		Do("press nuke", "wait 0.05");
		Assert.Equal(0, Barriers);
		Assert.Equal("Cop Crash + " + (barriers - 1) * 5, Text("copCrashLabel"));
		Assert.True(game.score >= score + 2 * barriers);
		Do("wait 2.1");
		Assert.False(Active("copCrashLabel"));
		Assert.False(Get<UIButton>("nuke").isEnabled);

		Assert.True(Get<UIButton>("nitro").isEnabled);
		// Nitro uses up the stored charge and starts the turbo sound with the sirens running;
		// after 6 s it ends, and pressing again with none left starts nothing.
		Do("press nitro", "wait 0.3");
		Assert.True(game.isNitroActive);
		Assert.True(Get<AudioSource>("turbo").isPlaying);
		Siren[] sirens = GameObject.Find("player").GetComponentsInChildren<Siren>();
		Assert.All(sirens, s => Assert.False(s.pause));
		Assert.Equal(0, Pref("ni"));
		Do("wait 6", "press nitro");
		Assert.False(game.isNitroActive);
		Assert.False(Get<AudioSource>("turbo").isPlaying);
		Assert.All(sirens, s => Assert.False(s.renderer.enabled));
	}

	[Fact]
	public void AFullChargeGrantsTheBonusShownAndDrawsTheNext()
	{
		Drive();
		BonusManager bonus = BonusManager.instance;
		// With nukes as the current bonus and a 0.5 s charge, a full charge grants one nuke and
		// saves it, then charging starts again from near zero.
		bonus.currentBonus = 1;
		bonus.chargeTime = 0.5f;
		Do("wait 0.55");
		Assert.Equal(1, bonus.nukesNumber);
		Assert.Equal(1, Pref("nu"));
		Assert.True(bonus.bonusPowerCharge < 0.2f);
		Assert.Equal(1f, Get<UISprite>("bonusCharge").fillAmount);
		// The static helpers write straight to the preferences: nitros, lives and coins.
		BonusManager.addNitros(2);
		BonusManager.addRevives(1);
		BonusManager.addCash(10);
		Assert.Equal(new[] { 2, 1, 10 }, new[] { "ni", "li", "tg" }.Select(Pref));
	}

	[Fact]
	public void PauseResumeRestartAndHome()
	{
		GameManager game = Drive();
		// Pausing stops the car and swaps the HUD for the pause panel; resuming moves it again.
		Do("press pause", "wait 0.5");
		float z = GameObject.Find("player").transform.position.z;
		Assert.True(Active("pausePanel"));
		Assert.False(Active("hudPanel"));
		Do("wait 0.5");
		Assert.Equal(z, GameObject.Find("player").transform.position.z);
		Do("press resume", "wait 0.5");
		Assert.False(game.pause);
		Assert.True(GameObject.Find("player").transform.position.z > z);
		// Restarting reloads the game level with a new GameManager, and going home loads the menu
		// level with the menu panel open.
		Do("press pause", "press restart", "wait 0.05");
		Assert.NotSame(game, GameManager.instance);
		Assert.Equal("game", Application.loadedLevelName);
		Do("press pause", "press home", "wait 0.05");
		Assert.Equal("main menu", Application.loadedLevelName);
		Assert.True(Active("menu"));
	}

	[Fact]
	public void ACrashThrowsThePolicemanCountsHisInjuriesAndEndsOnTheGameOverPanel()
	{
		PlayerPrefs.SetInt("tg", 100);
		GameManager game = Drive();
		ClearRoad();
		Do("wait 2");
		int coins = game.coins, score = game.score;
		// Zero health starts the crash: a death sound plays, time slows to 0.4, nine injuries are
		// recorded and the crash camera circles the hips at a distance of about 4.
		game.playerHP = 0;
		Do("wait 0.5");
		Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), a => a.name.StartsWith("death") && a.isPlaying);
		Assert.Equal(0.4f, Time.timeScale);
		Assert.False(Active("heart0On"));
		Assert.Equal(9, ragdolldude.instance.injuriesList.Count);
		Assert.True(Active("brokenGlass"));
		Camera crash = Get<Camera>("CrashCamera");
		Assert.Equal(1, crash.depth);
		Assert.Equal("hips", crash.GetComponent<CameraOrbit>().target.name);
		Do("wait 1");
		Assert.Equal(4, Vector3.Distance(crash.transform.position, crash.GetComponent<CameraOrbit>().target.position), 1);
		// Bone points counted after the crash come to between 90 and 145; each injury label rises
		// and is gone 3 s later.
		Do("wait 7");
		int bones = bonesCounter.bonesScore;
		Assert.InRange(bones, 90, 145);
		TimeText injury = Object.FindObjectsOfType(typeof(TimeText)).Cast<TimeText>().First(t => t.GetComponent<UILabel>().text.EndsWith("pts"));
		Assert.True(injury.transform.localPosition.y > 0);
		Do("wait 3");
		Assert.True(injury == null);
		// The game-over panel appears about 18 s after the crash, with normal time again. The
		// best, total and last scores are all saved as score plus bones, the run's coins as the
		// last gold, and those coins are added to the 100 already stored.
		Do("wait 7");
		Assert.Equal("main menu", Application.loadedLevelName);
		Assert.True(Active("gameover"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(game.score >= score + bones);
		int total = game.score + bones;
		Assert.Equal(new[] { total, total, total, coins, 100 + coins }, new[] { "hsc", "tsc", "lsc", "lg", "tg" }.Select(Pref));
	}

	[Fact]
	public void AReviveDuringTheCountdownRespawnsKeepingCoinsScoreAndCharge()
	{
		PlayerPrefs.SetInt("li", 1);
		GameManager game = Drive();
		ClearRoad();
		Do("wait 2");
		// With a life stored, the countdown shows 3 and no bones are counted yet; reviving starts
		// a new GameManager that keeps the coins, score and charge, uses up the life and restores
		// normal time.
		game.playerHP = 0;
		Do("wait 3");
		Assert.Equal("3", Text("reviveCount"));
		Assert.Equal(0, bonesCounter.bonesScore);
		int coins = game.coins, score = game.score;
		float charge = BonusManager.instance.bonusPowerCharge;
		Do("press revive", "wait 0.05");
		GameManager again = GameManager.instance;
		Assert.NotSame(game, again);
		Assert.Equal(new[] { coins, score, 0 }, new[] { again.coins, again.score, Pref("li") });
		Assert.Equal(charge, BonusManager.instance.bonusPowerCharge, 2);
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.1");
		// The body is hidden 0.1 s after the revive and shown again by 1.3 s.
		Assert.False(GameObject.Find("player").transform.Find("body").renderer.enabled);
		Do("wait 1.2");
		Assert.True(GameObject.Find("player").transform.Find("body").renderer.enabled);
	}

	[Fact]
	public void TheRKeyErasesThePreferencesAndReloadsTheLevel()
	{
		PlayerPrefs.SetInt("tg", 100);
		GameManager game = Drive();
		// R clears every preference and reloads the current level.
		Do("key R", "wait 0.05");
		Assert.Equal(0, Pref("tg"));
		Assert.NotSame(game, GameManager.instance);
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void SoundsFollowTheSoundSetting()
	{
		Drive();
		foreach (CoinBehaviour c in Object.FindObjectsOfType(typeof(CoinBehaviour))) Object.Destroy(c.gameObject);
		SoundManager sounds = SoundManager.instance;
		AudioSource coin = Get<AudioSource>("coinSound");
		// A second pickup at once raises the coin pitch by 0.01; after 0.3 s the pitch is back
		// between 0.95 and 0.99.
		sounds.CoinPickUp();
		float pitch = coin.pitch;
		sounds.CoinPickUp();
		Assert.Equal(pitch + 0.01f, coin.pitch, 4);
		Do("wait 0.3");
		sounds.CoinPickUp();
		Assert.InRange(coin.pitch, 0.95f, 0.99f);
		sounds.PlayHitSound();
		sounds.PlayBonesCountSound();
		sounds.PlayBonesSumSound();
		Assert.All(new[] { "coinSound", "bonesCount", "bonesSum" }, n => Assert.True(Get<AudioSource>(n).isPlaying));
		Assert.Contains(sounds.hitSounds, s => s.isPlaying);

		Program.Start();
		// With sound off, coins, hits and turbo play nothing, but the ragdoll cry still plays.
		PlayerPrefs.SetInt("sound", 0);
		GameManager game = Drive();
		Do("wait 2");
		Assert.True(game.coins > 0);
		SoundManager.instance.PlayHitSound();
		SoundManager.instance.TurboSound(1);
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), s => s.isPlaying);
		SoundManager.instance.playCry();
		Assert.Contains(SoundManager.instance.ragdollSounds, s => s.isPlaying);
	}

	[Fact]
	public void HudElementsDetachableWheelsFollowersAndRandomHelpersDoTheirPart()
	{
		Drive();
		HudElementController element = Get<HudElementController>("hudAnchor");
		// The anchor's position lands at the viewport's top-right corner, 0.3 units in front of
		// the camera.
		element.UpdateElement();
		Vector3 onScreen = Camera.main.WorldToViewportPoint(element.transform.position);
		Assert.Equal(new[] { 1f, 1f, 0.3f }, new[] { onScreen.x, onScreen.y, onScreen.z }.Select(f => (float)System.Math.Round(f, 3)));
		GameObject sign = new GameObject("sign", typeof(MeshRenderer));
		sign.transform.position = new Vector3(5, 0, 0);
		sign.transform.localScale = new Vector3(2, 1, 1);
		element.IsScreenAligned = false;
		element.ParentObject = sign.transform;
		element.IsWidthRelative = true;
		element.WidthScale = 0.5f;
		// Attached to a sign at x 5 with an x scale of 2 and a width scale of 0.5, the element
		// ends at x 6, that is 5 plus 0.5 × 2.
		element.UpdateElement();
		Assert.Equal(6, element.transform.position.x, 3);

		Transform player = GameObject.Find("player").transform;
		Do("wait 0.05");
		Assert.Equal(player.position.z, GameObject.Find("carLight").transform.position.z, 3);
		GameObject wheel = player.Find("frontWheel").gameObject;
		Collider tyre = wheel.transform.Find("tyre").collider;
		Assert.False(tyre.enabled);
		// The tyre's collider stays off until ActivateCollider; a detached wheel loses its parent,
		// weighs 0.2 and is destroyed within 2 s.
		Do("send frontWheel ActivateCollider");
		Assert.True(tyre.enabled);
		wheel.GetComponent<DetachableWheel>().DetachWheel(Vector3.up);
		Do("wait 0.1");
		Assert.Null(wheel.transform.parent);
		Assert.Equal(0.2f, wheel.rigidbody.mass);
		Do("wait 2");
		Assert.True(wheel == null);

		// NextExcluding never returns the excluded values, whether given as an array or as a
		// single value, and mod gives a non-negative result: mod(-1, 5) is 4.
		var drawn = Enumerable.Range(0, 300).Select(i => GnatMisc.random.NextExcluding(5, new[] { 1, 0 })).Distinct().OrderBy(i => i);
		Assert.Equal(new[] { 2, 3, 4 }, drawn);
		Assert.Equal(new[] { 0, 2 }, Enumerable.Range(0, 100).Select(i => GnatMisc.random.NextExcluding(3, 1)).Distinct().OrderBy(i => i));
		Assert.Equal(4, GnatMisc.mod(-1, 5));
	}

	[Fact]
	public void InjuriesGrowWithTheSpeedOfTheCrashOncePerPoliceman()
	{
		GameManager game = Drive();
		// Each new policeman gets injuries by crash speed: 6 at 0.3, 12 at 1.5, 15 at 3 and 0 at
		// 3.5, and a second call on the same policeman adds none.
		foreach (var crash in new[] { (0.3f, 6), (1.5f, 12), (3f, 15), (3.5f, 0) }) {
			Object.Instantiate(Resources.Load("Cop/POLICEMAN"));
			game.speedMultiplier = crash.Item1;
			ragdolldude.injurePlayerInCrash();
			ragdolldude.injurePlayerInCrash();
			Assert.Equal(crash.Item2, ragdolldude.instance.injuriesList.Count);
		}
	}
}
