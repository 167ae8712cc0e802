/*
 * Runs the in-game HUD singleton, which mirrors game and bonus state onto labels, sprites and
 * buttons. Start shows the current bonus icon, turns every UI sound on or off from the "sound"
 * pref, and hides hearts the car is not allowed. Update refreshes one widget group per frame in a
 * five-step cycle. The bonus charge bar eases every frame unless the flash coroutine is holding it
 * full.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HUD : SingletonBehaviour<HUD>
{
	
	public UIButton lifebutton;
	public UIButton nitrobutton;
	public UIButton nukebutton;
	public UIPanel hud;
	public UIPanel pause;
	public GameObject doublePoints;
	
	public UILabel gold;
	public UISprite speedArrow;
	public UISprite[] hearts;
	public UISprite[] heartsOn;
	public UILabel score;
	public UILabel time;
	public UILabel nukes;
	public UILabel nitros;
	public UILabel lives;
	public UIButton turbo;
	public UISprite bonusPowerSlider;
	public UILabel reviveText;
	public GameObject reviveButton;
	public UISprite life;
	public UISprite nuke;
	public UISprite nitro;
	private bool powerupResetting = false;
	

	public UIPlaySound[] uiPlaySounds;
	
	void SetSpeed (float normalizedSpeed)
	{
		Vector3 rotation = speedArrow.transform.localRotation.eulerAngles;
		// Speed 0 points the arrow at 50 degrees and speed 1 at -220 degrees; 0.5 gives -(135)+50
		// = -85.
		float newAngle = -(270 * normalizedSpeed) + 50;
		rotation.z = newAngle;
		speedArrow.transform.localRotation = Quaternion.Euler(rotation); 
	}
	private void Start(){
				
		uiPlaySounds = transform.root.GetComponentsInChildren<UIPlaySound>(true);
		
		life.gameObject.SetActive(false);
		nuke.gameObject.SetActive(false);
		nitro.gameObject.SetActive(false);
		
		if(BonusManager.instance.currentBonus == 0){
			life.gameObject.SetActive(true);
		}
		if(BonusManager.instance.currentBonus == 1){
			nuke.gameObject.SetActive(true);
		}
		if(BonusManager.instance.currentBonus == 2){
			nitro.gameObject.SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("sound",1) == 1){
			foreach(UIPlaySound uiPlaySound in uiPlaySounds){
				uiPlaySound.volume = 1.0f;
			}
		}else{
			foreach(UIPlaySound uiPlaySound in uiPlaySounds){				
				uiPlaySound.volume = 0.0f;
			}
		}
		
		// Hides hearts from index 4 down to carIndex+2. Car 0 keeps two hearts and car 3 keeps all
		// five. The hearts array needs at least five entries.
		for(int i = 4 ; i > GameManager.instance.carIndex  + 1; i--){
			hearts[i].gameObject.SetActive(false);
		}
		
	}
	
	void OnDisable ()
	{
		
	}
	
	public void UpdatePowerupIcon(){
		
		StartCoroutine(PowerupIconBlow());
	}
	
	IEnumerator PowerupIconBlow(){
		// Holds the bar full and blocks Update's easing while all icons blink green and white ten
		// times at 0.1 s each. It then hides the icons and shows the current bonus icon after a
		// short gap.
		bonusPowerSlider.fillAmount = 1f;
		powerupResetting = true;
		for(int i = 0 ; i < 10 ; i++){
			Color color;	
			if(i % 2 == 0){
				color = new Color(0f,255f,0f);
			}else{
				color = new Color(255f,255f,255f);
			}
			
			bonusPowerSlider.color = color;
			
			life.color = color;
			nuke.color = color;
			nitro.color = color;
			yield return new WaitForSeconds(0.1f);
		}
		
		life.gameObject.SetActive(false);
		nuke.gameObject.SetActive(false);
		nitro.gameObject.SetActive(false);
		
		powerupResetting = false;
		yield return new WaitForSeconds(0.185f);
		if(BonusManager.instance.currentBonus == 0){
			life.gameObject.SetActive(true);
		}
		if(BonusManager.instance.currentBonus == 1){
			nuke.gameObject.SetActive(true);
		}
		if(BonusManager.instance.currentBonus == 2){
			nitro.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Selects which group Update refreshes, so each group updates once every five frames.
	/// </summary>
	private int pass = 0;
	void Update ()
	{		
		if(pass == 0){
			if(GameManager.instance.oppositeLane && GameManager.instance.playerHP > 0){
				doublePoints.SetActive(true);
			}else{
				doublePoints.SetActive(false);
			}
			pass = 1;
		}else if(pass == 1){
			SetSpeed( GameManager.instance.speedMultiplier * GameManager.instance.speed / 90);
			
			// HP is scaled by five and rounded up, so 0.45 lights three hearts. Only the first
			// carIndex+2 hearts are touched.
			int heartscount = Mathf.CeilToInt(GameManager.instance.playerHP * 5);
			
			for(int i = 0 ; i < (GameManager.instance.carIndex + 2) ; i++){
				heartsOn[i].gameObject.SetActive(i<heartscount);
			}
			
			pass = 2;
		}else if(pass == 2){
			nitros.text = BonusManager.instance.nitrosNumber.ToString();
			nukes.text = BonusManager.instance.nukesNumber.ToString();
			score.text = GameManager.instance.score.ToString();
			

			
			pass = 3;
		}
		else if(pass == 3){
			
			// Revive is enabled only with lives left and HP at or below zero. Nuke and nitro are
			// enabled only with stock left and HP above zero.
			lifebutton.isEnabled = BonusManager.instance.livesNumber > 0 ? (GameManager.instance.playerHP > 0 ? false : true) : false; 
			nukebutton.isEnabled = BonusManager.instance.nukesNumber > 0 ? (GameManager.instance.playerHP > 0 ? true : false) : false;
			nitrobutton.isEnabled = BonusManager.instance.nitrosNumber > 0 ? (GameManager.instance.playerHP > 0 ? true : false) : false;
			
			pass = 4;
		}else if(pass == 4){
			gold.text = GameManager.instance.coins.ToString();
			lives.text = GameManager.instance.livesCount.ToString();
			pass = 0;
		}
		
		if(!powerupResetting){
			// Closes about a sixth of the remaining gap per frame at 60 fps.
			bonusPowerSlider.fillAmount = Mathf.Lerp(bonusPowerSlider.fillAmount,BonusManager.instance.bonusPowerCharge,Time.deltaTime * 10);
		}
	}
}
