/*
 * Runs one driving session. Awake spawns the car chosen in the "car" preference, derives its speed
 * and HP, and restores values saved by Respawn before a scene reload. Update adds score, times how
 * long the player stays in the opposite lane, and applies gas, brake and nitro to speedMultiplier.
 * When HP reaches zero, Update schedules the crash slow motion, an optional revive countdown and
 * End. End writes score and coin totals to PlayerPrefs, sets the static gameEnded flag that the
 * menu reads, and loads the main menu.
 */
using UnityEngine;
using System.Collections;

public class GameManager : SingletonBehaviour <GameManager>
{
	public CarBehaviour playerCarBehaviour
	;
	public Transform playerTransform;
	public float speed;
	public float playerHP;
	public GameObject[] carPrefabs;
	public bool pause;
	public int coins;
	public int nitroCount;
	public int nukeCount;
	public int livesCount {
		get { return BonusManager.instance.livesNumber; }
		set { BonusManager.instance.livesNumber = value; }
	}
	private float fScore; //score is later converted to int value
	public int score {
		get { return Mathf.RoundToInt(fScore); }
	}
	public bool respawnReady;
	public int carIndex;
	public bool shield;
	public bool nitroboost;
	public bool doublescore;

	float oppositeLaneDuration; //time on opposite lane
	/// <summary>
	/// True only after more than half a second in a row in the opposite lane; Update resets the
	/// timer to zero as soon as the player leaves it.
	/// </summary>
	public bool oppositeLane {
		get { return oppositeLaneDuration > 0.5f; }
	}

	public float gameTime; //game duration in seconds
	public static bool gameEnded = false;
	public static GameManager instance = null;

	public void AddScore (float qty)
	{
		fScore += qty;
	}

	/// <summary>
	/// Saves coins, score and bonus charge with a respawn flag, then reloads the current scene; the
	/// new instance's Awake adds them back through getValuesForRespawn.
	/// </summary>
	public void Respawn() {
		saveValuesForRespawn();
		Application.LoadLevel(Application.loadedLevelName);
	}

	private void saveValuesForRespawn() {
		PlayerPrefs.SetInt("coins", coins);
		PlayerPrefs.SetInt("score", score);
		PlayerPrefs.SetInt("respawn", 1);
		PlayerPrefs.SetFloat("charge", BonusManager.instance.bonusPowerCharge);
	}

	private void getValuesForRespawn() {
		// The flag is cleared after reading, so a normal scene load does not add the saved coins
		// and score a second time.
		if (PlayerPrefs.GetInt("respawn") == 1) {
			coins += PlayerPrefs.GetInt("coins");
			fScore += PlayerPrefs.GetInt("score");
			PlayerPrefs.SetInt("respawn", 0);
			BonusManager.instance.bonusPowerCharge = PlayerPrefs.GetFloat("charge");
			StartCoroutine(BlinkAfterRespawn());
		}
		else return;
	}

	IEnumerator BlinkAfterRespawn() {
		playerTransform.collider.enabled = true;
		// Twelve toggles 0.1 s apart is an even count, so each renderer ends in the state it had
		// before the blinking started.
		for (int i = 0; i < 12; i++) {
			yield return new WaitForSeconds(0.1f);
			MeshRenderer[] renderers = playerTransform.GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer r in renderers) r.enabled = !r.enabled;
		}
	}

	void Awake()
	{
		GameManager.instance = this;
		carIndex = PlayerPrefs.GetInt ("car");
		// The stored "car" index picks the prefab, so it must lie inside carPrefabs.
		GameObject newCar = Instantiate(carPrefabs[carIndex], Vector3.back * 4950 , Quaternion.identity) as GameObject;
		newCar.name = "player";
		playerCarBehaviour = newCar.GetComponent<CarBehaviour>();
		playerTransform = newCar.transform;
		StraightEndlessCamera.instance.target = newCar.rigidbody;
		speed += carIndex;
		// Higher car indices start with more HP: car 0 gets 0.4 and car 3 gets 1.0. DamagePlayer
		// then keeps HP within 0 to 1.
		playerHP = (carIndex+2)*0.2f;
		copCrashLabel = GameObject.Find("copCrashLabel").GetComponent<UILabel>();
		copCrashLabel.gameObject.SetActive(false);
		// Runs last so the blink coroutine finds playerTransform already set.
		getValuesForRespawn();
	}

	void Start () {
		StraightEndlessCamera.instance.target = playerCarBehaviour.rigidbody;
		GameManager.gameEnded = false;
		int carIndex = PlayerPrefs.GetInt("car", 0);
		// Example: car 2 with three "c_ub" upgrades gives 1 + 1.0 + 0.225 = 2.225, so gasPressed
		// changes speedMultiplier that many times faster.
		speedChangeResponsiveness += 0.5f*PlayerPrefs.GetInt("car", 0) + PlayerPrefs.GetInt("c_ub" + carIndex, 0) * 0.075f;
		bonesCounter.bonesScore = 0;
	}

	public static Vector3 crashPosition;
	public static UILabel copCrashLabel;


	void invokeEnd() {
		StartCoroutine(End(ragdolldude.instance.injuriesList.Count*1f));
	}
	
	void drawBones() {
		bonesCounter.drawBones();
	}

	void showRagdollDude() {
		if (!ragdollShown) {
			// Slow motion at 0.05, with fixedDeltaTime scaled by the same factor so physics keeps
			// stepping in proportion; setDudesCamera later raises timeScale to 0.4 and restores
			// the saved step.
			Time.timeScale = 0.05f;
			float oldFixedDeltaTime = Time.fixedDeltaTime;
			Time.fixedDeltaTime = 0.1f * Time.timeScale;
			GameObject cop = (GameObject) Instantiate(Resources.Load("Cop/POLICEMAN") as GameObject, playerTransform.transform.position + playerTransform.forward * 1f + playerTransform.up * 0.5f, Quaternion.identity);
			ragdolldude.injurePlayerInCrash();
			StartCoroutine(setDudesCamera(0.0f, cop, oldFixedDeltaTime));
			StartCoroutine(crashGlass(0.02f));

			float forwardForce = 10;
			float upForce = 1.5f;
			// An impulse on the ragdoll hips throws the spawned policeman forward and slightly up.
			cop.transform.FindChild("metarig").transform.FindChild("hips").rigidbody.AddRelativeForce(Vector3.forward  * forwardForce + cop.transform.up * upForce, ForceMode.Impulse);
			SoundManager.instance.playCry();
		}
	}

	IEnumerator crashGlass(float t) {
		yield return new WaitForSeconds(t);
		CarBehaviour.instance.crashGlass();
	}

	IEnumerator setDudesCamera(float t, GameObject cop, float oldFixedDeltaTime) {
		yield return new WaitForSeconds(t);
		Time.timeScale = 0.4f;
		Time.fixedDeltaTime = oldFixedDeltaTime;
		cop.GetComponent<ragdolldude>().setDudesCamera();
		foreach (Camera c in Camera.allCameras) {
			if (c.name == "CrashCamera") {
				c.GetComponent<CameraOrbit>().distance = 4.0f;
			}
		}
	}



	void Update () {
		if (Input.GetKeyDown(KeyCode.A)) {
		}
		if (playerHP <= 0) {
			// game over!
			this.enabled = false;
			// With revives left, PreEnd offers a countdown before ending; otherwise bones are
			// drawn at 3 s and invokeEnd runs at 6 s.
			if (BonusManager.getRevives() > 0) {
				StartCoroutine(PreEnd(1f));
			}
			else {
				Invoke("invokeEnd", 6f);
				Invoke("drawBones", 3f);
			}
			SingletonBehaviour<SoundManager>.instance.PlayDeathSound();
			Invoke("showRagdollDude", 0.2f);
		}

		// An XTrack value below 16 counts as the opposite lane.
		if(StraightEndlessGenerator.XTrack(playerTransform.position.x)<16){
			oppositeLaneDuration += Time.deltaTime;
		}
		else{
			oppositeLaneDuration = 0;
		}

		// Every 0.25 s the score rises by 0.5 × speedMultiplier² × the car's speedMultipler³,
		// doubled after one second in the opposite lane. For example, speedMultiplier 2 and car
		// multiplier 1 add 2 per tick, or 4 when doubled.
		if(lastScoreAddTimestamp + 0.25f < Time.time) {
			fScore += 0.5f*speedMultiplier*speedMultiplier * playerCarBehaviour.speedMultipler*playerCarBehaviour.speedMultipler*playerCarBehaviour.speedMultipler * (oppositeLaneDuration>1? 2:1);
			lastScoreAddTimestamp = Time.time;
		}
		if (!pause) gameTime += Time.deltaTime;
		gasPressed();

		// Pressing R wipes every saved preference and restarts the scene.
		if(Input.GetKeyDown(KeyCode.R)){
			PlayerPrefs.DeleteAll();
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	IEnumerator PreEnd(float t) {
		yield return new WaitForSeconds(t);
		respawnReady = true;
		for (int i = 3; i >= 0; i--) {
			// The countdown stops at once when no lives remain; otherwise it shows 3, 2, 1, 0.
			if (livesCount == 0) break;
			HUD.instance.reviveButton.SetActive(true);
			HUD.instance.reviveText.text = i.ToString();
			// WaitForSeconds counts scaled time, so multiplying by timeScale keeps each countdown
			// step near one real second during slow motion.
			yield return new WaitForSeconds(1f * Time.timeScale);
		}
		HUD.instance.reviveButton.SetActive(false);
		Invoke("invokeEnd", 3f);
		Invoke("drawBones", 0f);
	}

	/// <summary>
	/// The delay t is one second per recorded injury, as passed by invokeEnd.
	/// </summary>
	IEnumerator End(float t) {
		yield return new WaitForSeconds(t);
		float speed = 0.09f;
		// The camera glides forward for 40 physics steps, each 4% slower than the last, covering
		// about 1.8 units in total.
		for (int i = 0; i < 40; i++) {
			StraightEndlessCamera.instance.enabled = false;
			StraightEndlessCamera.instance.transform.position += new Vector3(0,0,speed);
			speed *= 0.96f;
			yield return new WaitForFixedUpdate();
		}
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		pause = true;
		respawnReady = true;
		// The total is score plus bones score. It is kept as the high score "hsc" if larger, added
		// to "tsc" and stored as "lsc"; coins go to "lg" and are added to "tg".
		int hsc=PlayerPrefs.GetInt("hsc",0);
		if(hsc<(score+bonesCounter.bonesScore)){
			PlayerPrefs.SetInt("hsc",(score+bonesCounter.bonesScore));
		}
		PlayerPrefs.SetInt("tsc",PlayerPrefs.GetInt("tsc",0)+(score+bonesCounter.bonesScore));
		PlayerPrefs.SetInt("lsc",(score+bonesCounter.bonesScore));
		PlayerPrefs.SetInt("lg", coins);
		PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + coins);
		// PanelSwitcher reads this flag after the menu loads to open the game-over panel.
		GameManager.gameEnded = true;
		ragdolldude.instance = null;
		AdMobController.instance.ShowBanner();
		Application.LoadLevel("main menu");
	}
	
	public void DamagePlayer(float amount, bool includeResistance) {
		// Hits within 0.15 s of the last accepted one are ignored, and a shield halves the damage.
		// For example, HP 0.4 hit for 0.3 with a shield drops to 0.25.
		if (lastDamageTimestamp < Time.time - 0.15f) {
			playerHP = Mathf.Clamp01(playerHP - Mathf.Abs(amount / (shield?2:1)));
			if(playerHP>0){
				SingletonBehaviour<SoundManager>.instance.PlayHitSound();
			}
			lastDamageTimestamp = Time.time;
		} else {
			Debug.Log(lastDamageTimestamp.ToString() + " > "  + (Time.time - 0.05f).ToString());
		}
	}

	private float lastScoreAddTimestamp;
	private bool ragdollShown;
	private float lastDamageTimestamp;

	void FixedUpdate () {
		// Base speed grows by acceleration on each physics step until this component is disabled
		// at game over.
		speed += acceleration;
	}

	public void showCrashCopsLabel(int booms) {
		copCrashLabel.gameObject.SetActive(true);
		copCrashLabel.text = "Cop Crash + " + booms*5;
		// Cancelling first restarts the hide timer, so the label stays up two seconds after the
		// latest crash.
		CancelInvoke("hideCrashCopsLabel");
		Invoke("hideCrashCopsLabel", 2f);
		AddScore(booms*2);
	}
	
	void hideCrashCopsLabel() {
		copCrashLabel.gameObject.SetActive(false);
	}


	void setCameraThingy(){
		ragdolldude r = (ragdolldude)FindObjectOfType(typeof(ragdolldude));
		var cam = transform.Find("CrashCamera").camera;
		camera.GetComponent<CameraThingy>().orbitActive = true;
	}



	public bool gassIsPressed;
	public bool brakeIsPressed;


	public bool isNitroActive;
	public float speedMultiplier = 1;
	public float acceleration = 0.01f;
	private float speedChangeResponsiveness = 1;

	/// <summary>
	/// Called every frame from Update, with each rate scaled by speedChangeResponsiveness. Nitro
	/// raises speedMultiplier at double rate, up to 3. Otherwise gas raises it up to 2 and brake
	/// lowers it down to 0.1; both apply if both flags are set.
	/// </summary>
	public void gasPressed() {
		if (isNitroActive) {
			speedMultiplier += 2 * Time.deltaTime * speedChangeResponsiveness;
			if (speedMultiplier > 3) instance.speedMultiplier = 3;
		}
		else {
			if (gassIsPressed) {
				speedMultiplier += 1 * Time.deltaTime * speedChangeResponsiveness;
				if (speedMultiplier > 2) instance.speedMultiplier = 2;
			}
			if (brakeIsPressed) {
				speedMultiplier -= 1 * Time.deltaTime * speedChangeResponsiveness;
				if (speedMultiplier < 0.1f) instance.speedMultiplier = 0.1f;
			}
		}
	}

	public void startNitro() {
		isNitroActive = true;
		// Nitro lasts six seconds, after which stopNitro turns the turbo sound and the sirens off
		// again.
		Invoke("stopNitro", 6.0f);
		SingletonBehaviour<SoundManager>.instance.TurboSound(0.5f);		
		turnLights();
	}
	
	private void stopNitro() {
		isNitroActive = false;
		SingletonBehaviour<SoundManager>.instance.TurboSound(0f);		
		offLights();
	}

	private void turnLights() {
		// The Siren scripts on the player car are unpaused to serve as nitro lights.
		Siren[] scripts = CarBehaviour.instance.transform.GetComponentsInChildren<Siren>();
		foreach (Siren s in scripts) s.pause=false;
	}
	private void offLights() {
		Siren[] scripts = CarBehaviour.instance.transform.GetComponentsInChildren<Siren>();
		foreach (Siren s in scripts) s.pause=true;
	}
}
