using UnityEngine;

// Bonus stocks ("li", "ni", "nu") and the charge that grants currentBonus when it fills.
public class BonusManager : SingletonBehaviour<BonusManager> {
	/// <summary>
	/// The charge runs from 0 to 1 and fills after chargeTime seconds of play, 30 by default.
	/// </summary>
	public float bonusPowerCharge;
	public int currentBonus; //0 life, 1 nuke, 2 nitro
	public float chargeTime = 30f; //seconds for a full charge

	int lives, nitros, nukes;

	public int livesNumber {
		get { return lives; }
		// Each setter saves its value at once.
		set { lives = value; PlayerPrefs.SetInt("li", value); }
	}
	public int nitrosNumber {
		get { return nitros; }
		set { nitros = value; PlayerPrefs.SetInt("ni", value); }
	}
	public int nukesNumber {
		get { return nukes; }
		set { nukes = value; PlayerPrefs.SetInt("nu", value); }
	}

	void Awake () {
		lives = PlayerPrefs.GetInt("li", 0);
		nitros = PlayerPrefs.GetInt("ni", 0);
		nukes = PlayerPrefs.GetInt("nu", 0);
		// Drawn here because HUD shows its icon in Start.
		currentBonus = Random.Range(0, 3);
	}

	void Update () {
		GameManager gm = GameManager.instance;
		// The charge does not grow while paused or dead.
		if (gm.pause || gm.playerHP <= 0) return;
		bonusPowerCharge += Time.deltaTime / chargeTime;
		if (bonusPowerCharge >= 1) {
			// currentBonus 0 gives a life, 1 a nuke, and anything else a nitro.
			if (currentBonus == 0) livesNumber++;
			else if (currentBonus == 1) nukesNumber++;
			else nitrosNumber++;
			bonusPowerCharge = 0;
			currentBonus = Random.Range(0, 3);
			HUD.instance.UpdatePowerupIcon();
		}
	}

	public static int getRevives () {
		return PlayerPrefs.GetInt("li", 0);
	}

	public void UseNitro () {
		// A second nitro cannot start while one is active.
		if (nitrosNumber <= 0 || GameManager.instance.isNitroActive) return;
		nitrosNumber--;
		GameManager.instance.startNitro();
	}

	public void UseNuke () {
		if (nukesNumber <= 0) return;
		nukesNumber--;
		float z = GameManager.instance.playerTransform.position.z;
		int booms = 0;
		foreach (RoadBarrierBehaviour b in FindObjectsOfType(typeof(RoadBarrierBehaviour))) {
			// Only barriers ahead of the player (at greater z) are destroyed.
			if (b.transform.position.z > z) {
				Destroy(b.gameObject);
				booms++;
			}
		}
		GameManager.instance.showCrashCopsLabel(booms);
	}

	public void UseLife () {
		// A life can be used only after death and only with one in stock.
		if (livesNumber <= 0 || GameManager.instance.playerHP > 0) return;
		livesNumber--;
		// Normal time, as GameManager.End restores it.
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		GameManager.instance.Respawn();
	}

	// The store calls these from the menu, where there is no BonusManager.
	public static void addNitros (int n) {
		PlayerPrefs.SetInt("ni", PlayerPrefs.GetInt("ni", 0) + n);
	}
	public static void addRevives (int n) {
		PlayerPrefs.SetInt("li", PlayerPrefs.GetInt("li", 0) + n);
	}
	public static void addCash (int n) {
		PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + n);
	}
}
