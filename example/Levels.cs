/*
 * Builds the two scenes the host loads by name. Each builder makes bare GameObjects carrying only
 * the components the game scripts look up, fills in their public fields, and deactivates what must
 * start hidden. Make is the base helper; Add, Sound and Button build on it and return the new
 * typed component. In Game, order matters: the HUD buttons are made and still active when the
 * GameObject.Find lookups run, and they are hidden only afterwards.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The two levels, built from the game's own classes as the engine would load its scenes: blank
/// objects with only what the scripts look up or are handed.
/// </summary>
public static class Levels
{
	public static void Register()
	{
		// These names are the ones Application.LoadLevel is given.
		Host.RegisterLevel("main menu", MainMenu);
		Host.RegisterLevel("game", Game);
	}

	/// <summary>
	/// A null parent leaves the object at the scene root.
	/// </summary>
	static GameObject Make(string name, Transform parent, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	static T Add<T>(string name, Transform parent, params Type[] more) where T : Component
	{
		// T goes first in the type list, so it is the component GetComponent<T> returns. For
		// example, Add<UICamera>(..., typeof(Camera)) makes {UICamera, Camera} and returns the
		// UICamera.
		return Make(name, parent, new[] { typeof(T) }.Concat(more).ToArray()).GetComponent<T>();
	}

	static AudioSource Sound(string name, Transform parent, bool loop = false)
	{
		// Looping matters to the AudioSource here: a non-looping source counts as playing for one
		// second, and a looping one until Stop.
		AudioSource s = Add<AudioSource>(name, parent);
		s.loop = loop;
		return s;
	}

	/// <summary>A button: its script, a click sound, and a UIButton where NGUI may disable it.</summary>
	static T Button<T>(string name, Transform parent, bool uiButton = false) where T : Component
	{
		// UIPlaySound is always added. UIButton is added only on request, and UICamera.Press
		// refuses presses while a UIButton's isEnabled is false.
		T script = Add<T>(name, parent, typeof(UIPlaySound));
		if (uiButton) script.gameObject.AddComponent<UIButton>();
		return script;
	}

	static void MainMenu()
	{
		Transform ui = Make("UI Root", null).transform;
		Add<UICamera>("UICamera", ui, typeof(Camera)).camera.orthographic = true;
		PanelSwitcher switcher = Add<PanelSwitcher>("switcher", ui);
		// A panel's index is its position in this array, and the numbered comments below use those
		// indexes. The name "menu" also matters, because it is the only panel left active at the
		// end.
		string[] names = { "cash", "free", "gameover", "menu", "powerup", "start", "upgrade", "loading", "cars", "roads" };
		switcher.panels = names.Select(n => Make(n, ui)).ToArray();
		Transform[] panel = switcher.panels.Select(p => p.transform).ToArray();
		// noCashPanel is not one of the ten panels, but it is hidden along with them at the end.
		switcher.noCashPanel = Make("nocash", ui);

		// 0 cash: the store's ad removal.
		Button<BuyCashButton>("removeads", panel[0]);
		Button<HomeButton>("back", panel[0]);

		// 1 free cash for a video.
		foreach (SocialButtons.WatButton kind in new[] { SocialButtons.WatButton.Facebook, SocialButtons.WatButton.VungleAd }) {
			// The label child is named from the button, giving "facebookLabel" or "videoLabel".
			SocialButtons b = Button<SocialButtons>(kind == SocialButtons.WatButton.Facebook ? "facebook" : "video", panel[1]);
			b.watButton = kind;
			b.text = Add<UILabel>(b.name + "Label", b.transform);
		}
		Button<HomeButton>("back", panel[1]);

		// 2 game over.
		Button<HomeButton>("home", panel[2]);

		// 3 menu: start, shop, upgrades, settings.
		PanelMenu menu = panel[3].gameObject.AddComponent<PanelMenu>();
		menu.soundOn = Make("soundOn", panel[3]);
		menu.soundOff = Make("soundOff", panel[3]);
		// The mark order tilt, arrows, wheel matches PanelMenu's "steering" values 0, 1, 2.
		menu.steeringMarks = new[] { "tiltMark", "arrowsMark", "wheelMark" }.Select(n => Make(n, panel[3])).ToArray();
		Button<StartButton>("play", panel[3]);
		Button<UpgradeCarButton>("upgrade", panel[3]);
		Button<BuyPowerupsButton>("powerups", panel[3]);
		Button<SoundButton>("sound", panel[3]);
		Button<DrivingModeButtons>("tilt", panel[3]).drivingMode = DrivingModeButtons.DrivingMode.accel;
		// The "arrows" button selects touch mode.
		Button<DrivingModeButtons>("arrows", panel[3]).drivingMode = DrivingModeButtons.DrivingMode.touch;
		Button<DrivingModeButtons>("wheel", panel[3]).drivingMode = DrivingModeButtons.DrivingMode.wheel;

		// 4 power-up shop.
		PanelCash cash = panel[4].gameObject.AddComponent<PanelCash>();
		cash.nukes = Add<UILabel>("nukes", panel[4]);
		cash.nitros = Add<UILabel>("nitros", panel[4]);
		cash.score = Add<UILabel>("coins", panel[4]);
		// The label sits on the same object as RevivesHuehue, and its text field points to it.
		RevivesHuehue revives = Add<RevivesHuehue>("revives", panel[4], typeof(UILabel));
		revives.text = revives.GetComponent<UILabel>();
		Button<BuyBonus>("buyLife", panel[4]).powerup = BuyBonus.Powerup.life;
		Button<BuyBonus>("buyNuke", panel[4]).powerup = BuyBonus.Powerup.nuke;
		Button<BuyBonus>("buyNitro", panel[4]).powerup = BuyBonus.Powerup.nitro;
		Button<HomeButton>("back", panel[4]);

		// 5 start, 7 loading.
		Button<StartButton>("go", panel[5]);
		// Panel 7 is still active at this point; it is deactivated with the others at the end.
		panel[7].gameObject.AddComponent<LoadingPanel>();

		// 6 upgrades.
		PanelUpgrade upgrade = panel[6].gameObject.AddComponent<PanelUpgrade>();
		upgrade.nukes = Add<UILabel>("upNukes", panel[6]);
		upgrade.nitros = Add<UILabel>("upNitros", panel[6]);
		upgrade.score = Add<UILabel>("upCoins", panel[6]);
		upgrade.speed = Add<UISprite>("speedBar", panel[6]);
		upgrade.handling = Add<UISprite>("handlingBar", panel[6]);
		upgrade.braking = Add<UISprite>("brakingBar", panel[6]);
		upgrade.speedU = Add<UISprite>("speedTop", panel[6]);
		upgrade.handlingU = Add<UISprite>("handlingTop", panel[6]);
		upgrade.brakingU = Add<UISprite>("brakingTop", panel[6]);
		// One button is made for each UpgradeType value, named "buy" plus the value. Its cost
		// label and coin icon are children named from the value too.
		foreach (BuyUpgradeButton.UpgradeType type in Enum.GetValues(typeof(BuyUpgradeButton.UpgradeType))) {
			BuyUpgradeButton b = Button<BuyUpgradeButton>("buy" + type, panel[6]);
			b.upgradeType = type;
			b.costText = Add<UILabel>(type + "Cost", b.transform);
			b.monetkaIcon = Add<UISprite>(type + "Coin", b.transform);
		}
		Button<HomeButton>("back", panel[6]);

		// 8 car choice.
		Unlockcars cars = panel[8].gameObject.AddComponent<Unlockcars>();
		cars.carPrize = 1000;
		// These bars hang under panel 8 itself, because cars sits on that panel's object.
		cars.speed = Add<UISprite>("carSpeed", cars.transform);
		cars.handling = Add<UISprite>("carHandling", cars.transform);
		cars.braking = Add<UISprite>("carBraking", cars.transform);
		cars.speedU = Add<UISprite>("carSpeedTop", cars.transform);
		cars.handlingU = Add<UISprite>("carHandlingTop", cars.transform);
		cars.brakingU = Add<UISprite>("carBrakingTop", cars.transform);
		// Unlock and select are both UnlockMenu. Only the unlock one has isUnlockButton set.
		UnlockMenu unlock = Button<UnlockMenu>("unlock", cars.transform);
		unlock.isUnlockButton = true;
		cars.unlockButton = unlock.gameObject;
		cars.selectButton = Button<UnlockMenu>("select", cars.transform).gameObject;
		Button<HomeButton>("back", cars.transform);

		// 9 roads.
		Button<HomeButton>("back", panel[9]);

		// The music (with the Vungle controller under it), the ads and the store.
		MusicManager music = Add<MusicManager>("music", null, typeof(AudioSource));
		music.music = music.GetComponent<AudioSource>();
		music.music.loop = true;
		// The Vungle controller goes under the music object, whose AudioSource is the parent's.
		Make("vungle", music.transform, typeof(VungleController));
		Make("admob", null, typeof(AdMobController));
		Make("adcolony", null, typeof(ADColonyController));
		Make("store", null, typeof(UnibillScript));

		// Panels other than the menu wait hidden, as PanelSwitcher leaves them.
		foreach (GameObject p in switcher.panels.Where(p => p.name != "menu").Concat(new[] { switcher.noCashPanel })) p.SetActive(false);
	}

	static void Game()
	{
		// BonusManager is made first in this level.
		Make("bonus", null, typeof(BonusManager));
		SoundManager sounds = Add<SoundManager>("sounds", null);
		sounds.coin = Sound("coinSound", sounds.transform);
		sounds.deathSounds = new[] { Sound("death1", sounds.transform), Sound("death2", sounds.transform) };
		sounds.hitSounds = new[] { Sound("hit1", sounds.transform), Sound("hit2", sounds.transform) };
		// There are seven ragdoll sounds, named ragdoll0 to ragdoll6.
		sounds.ragdollSounds = Enumerable.Range(0, 7).Select(i => Sound("ragdoll" + i, sounds.transform)).ToArray();
		// Turbo is the only looping sound, so it counts as playing until stopped.
		sounds.turboSound = Sound("turbo", sounds.transform, true);
		sounds.bonesCounting = Sound("bonesCount", sounds.transform);
		sounds.bonesSum = Sound("bonesSum", sounds.transform);

		Camera main = Add<Camera>("Main Camera", null, typeof(StraightEndlessCamera));
		// The tag is what Camera.main searches for.
		main.tag = "MainCamera";
		// The crash camera has depth -2, below the main camera's default 0.
		Add<Camera>("CrashCamera", null, typeof(CameraOrbit)).depth = -2;

		// The cars, as prefabs: a kinematic body, a box, its renderers, two sirens and the hidden broken glass.
		GameManager game = Make("game", null).AddComponent<GameManager>();
		game.speed = 20;
		// Four car prefabs are made, car0 to car3, with speedMultipler 1, 1.2, 1.4 and 1.6.
		game.carPrefabs = Enumerable.Range(0, 4).Select(i => {
			CarBehaviour car = Add<CarBehaviour>("car" + i, null, typeof(Rigidbody), typeof(BoxCollider));
			// A kinematic body is not moved by its velocity; CarBehaviour sets the position
			// itself.
			car.rigidbody.isKinematic = true;
			// The box is 0.4 wide, 1.5 high and 4 long on z.
			car.GetComponent<BoxCollider>().size = new Vector3(0.4f, 1.5f, 4);
			car.speedMultipler = 1 + i * 0.2f;
			Make("body", car.transform, typeof(MeshRenderer));
			Make("sirenLeft", car.transform, typeof(MeshRenderer), typeof(Siren));
			Make("sirenRight", car.transform, typeof(MeshRenderer), typeof(Siren));
			// The broken glass stays hidden until CarBehaviour.crashGlass shows it.
			car.brokenGlass = Make("brokenGlass", car.transform, typeof(MeshRenderer));
			car.brokenGlass.SetActive(false);
			// The tyre's MeshCollider sits on a child of the DetachableWheel object.
			Make("tyre", Make("frontWheel", car.transform, typeof(DetachableWheel)).transform, typeof(MeshCollider));
			return Host.Prefab(car.gameObject);
		}).ToArray();

		// The policeman thrown out in a crash.
		GameObject cop = Make("POLICEMAN", null, typeof(ragdolldude));
		// The only Rigidbody is on hips, under metarig.
		Make("hips", Make("metarig", cop.transform).transform, typeof(Rigidbody));
		Host.Prefab(cop, "Cop/POLICEMAN");

		// The HUD.
		Transform ui = Make("UI Root", null).transform;
		// The HUD gets its own UI root and orthographic camera, as the menu did.
		Add<UICamera>("UICamera", ui, typeof(Camera)).camera.orthographic = true;
		HUD hud = Add<HUD>("HUD", ui);
		hud.hud = Add<UIPanel>("hudPanel", ui);
		hud.pause = Add<UIPanel>("pausePanel", ui);
		// h is the HUD panel and p is the pause panel; most widgets below go under h.
		Transform h = hud.hud.transform, p = hud.pause.transform;
		hud.doublePoints = Make("doublePoints", h);
		hud.gold = Add<UILabel>("gold", h);
		hud.score = Add<UILabel>("score", h);
		hud.time = Add<UILabel>("time", h);
		hud.nukes = Add<UILabel>("nukes", h);
		hud.nitros = Add<UILabel>("nitros", h);
		hud.lives = Add<UILabel>("lives", h);
		hud.speedArrow = Add<UISprite>("speedArrow", h);
		hud.bonusPowerSlider = Add<UISprite>("bonusCharge", h);
		hud.life = Add<UISprite>("bonusLife", h);
		hud.nuke = Add<UISprite>("bonusNuke", h);
		hud.nitro = Add<UISprite>("bonusNitro", h);
		// Five hearts, heart0 to heart4, each get a child named with "On" added, such as heart0On.
		hud.hearts = Enumerable.Range(0, 5).Select(i => Add<UISprite>("heart" + i, h)).ToArray();
		hud.heartsOn = hud.hearts.Select(s => Add<UISprite>(s.name + "On", s.transform)).ToArray();

		PlayerInput input = Add<PlayerInput>("input", null);
		foreach (HUDButtons.Action action in Enum.GetValues(typeof(HUDButtons.Action))) {
			// Home, resume and restart go on the pause panel; every other action goes on the HUD
			// panel. Each button carries a UIButton so that HUD can disable it.
			bool paused = action == HUDButtons.Action.home || action == HUDButtons.Action.resume || action == HUDButtons.Action.restart;
			// The object is named after the action, and the Find calls below look up "revive",
			// "nitro", "nuke", "gas", "left" and "right" by those names.
			HUDButtons b = Button<HUDButtons>(action.ToString(), paused ? p : h, true);
			b.action = action;
		}
		hud.lifebutton = GameObject.Find("revive").GetComponent<UIButton>();
		hud.nitrobutton = GameObject.Find("nitro").GetComponent<UIButton>();
		hud.nukebutton = GameObject.Find("nuke").GetComponent<UIButton>();
		hud.turbo = GameObject.Find("gas").GetComponent<UIButton>();
		hud.reviveButton = hud.lifebutton.gameObject;
		// The revive count label is a child of the revive button.
		hud.reviveText = Add<UILabel>("reviveCount", hud.reviveButton.transform);
		input.arrows = new[] { GameObject.Find("left"), GameObject.Find("right") };
		input.wheel = Make("wheel", h);
		// The wheel sits at (-3, -2, 5), and TouchSteering gets its transform.
		input.wheel.transform.position = new Vector3(-3, -2, 5);
		Add<TouchSteering>("touchSteering", null).steeringWheel = input.wheel.transform;
		foreach (GameObject hidden in input.arrows.Concat(new[] { hud.reviveButton, hud.pause.gameObject })) hidden.SetActive(false);

		Add<UILabel>("copCrashLabel", h);
		bonesCounter bones = Add<bonesCounter>("bones", ui);
		// The injury label with TimeText serves as the bones counter's prefab.
		bones.prefab = Host.Prefab(Make("injury", null, typeof(UILabel), typeof(TimeText))).transform;

		// A light that follows the car, and an anchor at the screen's right top.
		Make("carLight", null, typeof(follow));
		HudElementController anchor = Add<HudElementController>("hudAnchor", null);
		// The anchor is aligned to the screen's right top.
		anchor.IsScreenAligned = true;
		anchor.AlignPosition = HudElementController.BorderPart.RightTop;

		// The road ahead: coins on the car's track and the one to its left, a barrier just right of the
		// car's track, then lines of barriers across the road.
		for (int i = 1; i <= 40; i++) {
			// Coins are triggers, so CoinBehaviour's OnTriggerEnter fires on contact.
			GameObject coin = Make("coin", null, typeof(BoxCollider), typeof(CoinBehaviour), typeof(MeshRenderer));
			coin.collider.isTrigger = true;
			// For i = 1 to 4 and 10 to 14 the coin is at x 0 (track 16); for 5 to 9 it is at -0.5
			// (track 15). The z values run from -4945 to -4750 in steps of 5.
			coin.transform.position = new Vector3(i % 10 < 5 ? 0 : -StraightEndlessGenerator.trackWidth, 0, -4950 + 5 * i);
			coin.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		}
		// x 0.3 gives XTrack RoundToInt(0.6) + 16 = 17.
		Barrier(0.3f, -4905);
		// Eight lines are placed, z -4880 to -4530 every 50. Each spans tracks 10 to 22, x -3 to
		// 3, which makes 13 barriers a line and 104 in all.
		for (int line = 0; line < 8; line++)
			for (int track = 10; track <= 22; track++) Barrier((track - 16) * StraightEndlessGenerator.trackWidth, -4880 + 50 * line);
	}

	static void Barrier(float x, float z)
	{
		GameObject barrier = Make("barrier", null, typeof(BoxCollider), typeof(RoadBarrierBehaviour), typeof(MeshRenderer));
		barrier.transform.position = new Vector3(x, 0, z);
		// The collider is the default unit box, so this scale gives a barrier 0.4 wide.
		barrier.transform.localScale = new Vector3(0.4f, 1, 1);
	}
}
