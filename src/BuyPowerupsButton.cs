/*
 * When pressed, asks the panel switcher to show the "powerup" panel.
 */
using UnityEngine;

public class BuyPowerupsButton : MonoBehaviour {
	
	private void OnPress(bool isDown){
		if(isDown){	
			PanelSwitcher.instance.ShowPanel("powerup");			
		}					
	}	
}
