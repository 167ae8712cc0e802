/*
 * Starts the remove-ads purchase when pressed, and destroys itself once that purchase reports as
 * owned, checking at Start and then every frame.
 */
using UnityEngine;

public class BuyCashButton : MonoBehaviour {
	
	public int amount;
	public string remoteName = string.Empty;
	
	public void Start(){
		if(UnibillScript.removeAdsBuyed()){
			Destroy(gameObject);
		}
	}
	
	private void OnPress(bool isDown){
		if(isDown){	
			UnibillScript.Buy(UnibillScript.removeAds);
			if(PanelCash.instance != null){
				PanelCash.instance.UpdateStats();
			}
			
		}					
	}
	
	private void Update(){
		if(UnibillScript.removeAdsBuyed()){
			Destroy(gameObject);
		}
	}
}
