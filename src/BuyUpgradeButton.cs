/*
 * Shows and sells one upgrade track (speed, handling or braking) for the car index stored in
 * "car". Levels are kept per car under a key prefix plus that index, and the next level costs
 * level*500+500 from "tg". OnEnable reads the levels, computes the cost and sets the label.
 * OnPress spends and then reruns OnEnable, so the cost and label reflect the new level.
 */
using UnityEngine;

public class BuyUpgradeButton : MonoBehaviour {
	public UpgradeType upgradeType;
	public UILabel costText;
	public UISprite monetkaIcon;
	private int cost;
	private int speedlevel;
	private int brakelevel;
	private int handlinglevel;
	
	public enum UpgradeType{
		speed, handling, braking
	}
	
	private void OnEnable(){
		speedlevel = PlayerPrefs.GetInt("c_us" + PlayerPrefs.GetInt("car", 0).ToString(),0);
		brakelevel = PlayerPrefs.GetInt("c_ub" + PlayerPrefs.GetInt("car", 0).ToString(),0);
		handlinglevel = PlayerPrefs.GetInt("c_uh" + PlayerPrefs.GetInt("car", 0).ToString(),0);
		
		if(upgradeType == UpgradeType.braking){
			// Worked costs: level 0 costs 500 and level 3 costs 2000. Level 4 gives 2500, which
			// the code below treats as maxed.
			cost = PlayerPrefs.GetInt("c_ub"+ PlayerPrefs.GetInt("car",0).ToString()) * 500 + 500;
		}
		if(upgradeType == UpgradeType.handling){
			cost = PlayerPrefs.GetInt("c_uh" + PlayerPrefs.GetInt("car",0).ToString()) * 500 + 500;
		}
		if(upgradeType == UpgradeType.speed){			
			cost = PlayerPrefs.GetInt("c_us" + PlayerPrefs.GetInt("car",0).ToString()) * 500 + 500;
		}
		
		// Any cost from 2500 up shows the maxed label instead of a number. The coin icon is hidden
		// only at exactly 2500.
		costText.text = cost < 2500 ? cost.ToString() : "   maxed";
		
		if(cost == 2500){
			monetkaIcon.gameObject.SetActive(false);
		}else{
			monetkaIcon.gameObject.SetActive(true);
		}
	}
	
	private void OnPress(bool isDown){
		if(isDown){
						
			if(upgradeType == UpgradeType.speed && PlayerPrefs.GetInt("tg", 0) >= cost){
							
				// Only levels 0 through 3 can still rise, and the clamp keeps the stored level at
				// 4 or below.
				if(PlayerPrefs.GetInt("c_us" + PlayerPrefs.GetInt("car",0).ToString()) <= 3){									
					
					PlayerPrefs.SetInt("c_us"+ PlayerPrefs.GetInt("car",0), Mathf.Clamp(speedlevel + 1 , 0 , 4));
					PanelUpgrade.instance.UpdateStats();
					
					PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg",0) - cost);
				}
			}else if(upgradeType == UpgradeType.braking && PlayerPrefs.GetInt("tg", 0) >= cost){			
				if(PlayerPrefs.GetInt("c_ub" + PlayerPrefs.GetInt("car",0).ToString()) <= 3){					
					
					PlayerPrefs.SetInt("c_ub"+ PlayerPrefs.GetInt("car",0), Mathf.Clamp(brakelevel + 1 , 0, 4));
					PanelUpgrade.instance.UpdateStats();
					
					
					PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg",0) - cost);
				}
			}else if(upgradeType == UpgradeType.handling && PlayerPrefs.GetInt("tg", 0) >= cost){
				
				if(PlayerPrefs.GetInt("c_uh" + PlayerPrefs.GetInt("car",0).ToString()) <= 3){
					
					PlayerPrefs.SetInt("c_uh"+ PlayerPrefs.GetInt("car",0), Mathf.Clamp(handlinglevel + 1 , 0, 4));
					PanelUpgrade.instance.UpdateStats();
					
					
					PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg",0) - cost);
				}
			}else if(PlayerPrefs.GetInt("tg", 0) < cost && cost != 2500){
				PanelSwitcher.instance.noCashPanel.SetActive(true);
			}
			OnEnable();
			PanelUpgrade.instance.UpdateStats();
		}
	}
}
