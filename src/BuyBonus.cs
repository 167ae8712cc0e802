/*
 * Sells one powerup per press. If the "tg" balance covers that powerup's price, its counter ("li",
 * "nu" or "ni") goes up by one and the price is deducted. Otherwise the no-cash panel opens.
 */
using UnityEngine;

public class BuyBonus : MonoBehaviour {	
	
	public Powerup powerup;
	public int lifePrice = 2000;
	public int nitroPrice = 2000;
	public int nukePrice = 2000;
	
	public enum Powerup{
		nitro, life, nuke
	}	
	
	private void OnPress(bool isDown){
		if(isDown){	
			// Only one branch runs per press. A balance equal to the price is enough, so 2000
			// against a price of 2000 leaves 0.
			if(powerup == Powerup.life && PlayerPrefs.GetInt("tg",0) >= lifePrice){
				PlayerPrefs.SetInt("li",PlayerPrefs.GetInt("li",0)+1);
				PlayerPrefs.SetInt("tg",PlayerPrefs.GetInt("tg",0)-lifePrice);
			}else if(powerup == Powerup.nuke && PlayerPrefs.GetInt("tg",0) >= nukePrice){
				PlayerPrefs.SetInt("nu",PlayerPrefs.GetInt("nu",0)+1);
				PlayerPrefs.SetInt("tg",PlayerPrefs.GetInt("tg",0)-nukePrice);
			}else if(powerup == Powerup.nitro && PlayerPrefs.GetInt("tg",0) >= nitroPrice){
				PlayerPrefs.SetInt("ni",PlayerPrefs.GetInt("ni",0)+1);
				PlayerPrefs.SetInt("tg",PlayerPrefs.GetInt("tg",0)-nitroPrice);
			}else{
				PanelSwitcher.instance.noCashPanel.SetActive(true);
			}
							
		}
	}
}
