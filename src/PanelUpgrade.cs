/*
 * Shows nuke, nitro and coin counts from preferences, plus three stat bars for the selected car.
 * Each bar restarts at 0.1 when the panel is enabled and eases toward its target every frame.
 */
using UnityEngine;

public class PanelUpgrade : SingletonBehaviour<PanelUpgrade>{

	public UILabel nukes;
	public UILabel nitros;
	public UILabel score;
	public UISprite braking;
	public UISprite handling;
	public UISprite speed;
	public UISprite brakingU;
	public UISprite handlingU;
	public UISprite speedU;

	int currentCar;
	float speed_;
	float handling_;
	float braking_;

	void OnEnable(){
		currentCar = PlayerPrefs.GetInt("car");
		UpdateStats();
		speed.fillAmount = 0.1f;
		handling.fillAmount = 0.1f;
		braking.fillAmount = 0.1f;
	}

	void Update(){
		// A lerp factor of deltaTime × 10 closes most of the gap within a fraction of a second.
		speed.fillAmount = Mathf.Lerp(speed.fillAmount, speed_, Time.deltaTime*10);
		handling.fillAmount = Mathf.Lerp(handling.fillAmount, handling_, Time.deltaTime*10);
		braking.fillAmount = Mathf.Lerp(braking.fillAmount, braking_, Time.deltaTime*10);
	}

	public void UpdateStats(){
		nukes.text = PlayerPrefs.GetInt("nu").ToString();
		nitros.text = PlayerPrefs.GetInt("ni").ToString();
		score.text = PlayerPrefs.GetInt("tg").ToString();
		// Car indices outside 0 to 3 keep the previous targets.
		if(currentCar == 0){
			speed_ = 0.3f;
			handling_ = 0.25f;
			braking_ = 0.4f;
		}
		else if(currentCar == 1){
			speed_ = 0.5f;
			handling_ = 0.43f;
			braking_ = 0.52f;
		}
		else if(currentCar == 2){
			speed_ = 0.7f;
			handling_ = 0.61f;
			braking_ = 0.7f;
		}
		else if(currentCar == 3){
			speed_ = 0.8f;
			handling_ = 0.75f;
			braking_ = 0.8f;
		}

		// The U sprites use the base stat plus 0.2, set before upgrades are added; each upgrade
		// level then adds 0.05. For example, car 1 with two speed upgrades gets a bar of 0.6 and a
		// U sprite of 0.7.
		speedU.fillAmount = speed_ + 0.2f;
		handlingU.fillAmount = handling_ + 0.2f;
		brakingU.fillAmount = braking_ + 0.2f;
		speed_ += 0.05f*PlayerPrefs.GetInt("c_us"+currentCar);
		handling_ += 0.05f*PlayerPrefs.GetInt("c_uh"+currentCar);
		braking_ += 0.05f*PlayerPrefs.GetInt("c_ub"+currentCar);
	}
}
